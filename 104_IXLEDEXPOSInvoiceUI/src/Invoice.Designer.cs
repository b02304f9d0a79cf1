#pragma warning disable CS1591
namespace IXLEDEX.POS.Invoice.UI
{
    partial class Invoice
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        private C1.Win.C1Sizer.C1Sizer c1SizerBottom;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panelRightBottomRight;
        private System.Windows.Forms.Panel panelRightBottomLeft;
        private System.Windows.Forms.Panel panelRightBottomMiddle;
        private System.Windows.Forms.Label lblCustomerEmail;
        private System.Windows.Forms.Label lblEMRCustomerInfo;
        private System.Windows.Forms.Label lblCustomerMobile;
        private System.Windows.Forms.Label lblCustomerName1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblHolBillOrTaggedDS;
        private C1.Win.C1Input.C1Button btnPrinterSettings;
        private System.Windows.Forms.LinkLabel lblCustomerName;
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblCurrencyCaption;
        private System.Windows.Forms.Label lblInvoiceAmount;
        private System.Windows.Forms.Label lblReturnQty;
        private System.Windows.Forms.Label lblSaleQty;
        private System.Windows.Forms.Label lblReturnQtyCaption;
        private System.Windows.Forms.Label lblSaleQtyCaption;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblLoginTime;
		private System.Windows.Forms.Label lblBillsOnHoldOrTaggedDS;
		private System.Windows.Forms.Label lblCashierName;
        private System.Windows.Forms.Label lblTerminalName;
		private System.Windows.Forms.Label label15;
        private Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer1;
		private System.Windows.Forms.Panel pnlApplcblPromo;
		private DevExpress.XtraEditors.HyperLinkEdit lblApplicablePromo;
		private System.Windows.Forms.Panel pnlAppldPromo;
		private System.Windows.Forms.Label lblBillDiscountDetails;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label lblRSP;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblMDiscountAmt;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label lblSalesPerson;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label lblGroupDisplay;
		private System.Windows.Forms.Label lblItemBarcode;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label8;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton btnItemEditPrice;
		private DevExpress.XtraEditors.SimpleButton btnItemDiscount;
		private DevExpress.XtraEditors.SimpleButton btnViewImage;
		private DevExpress.XtraEditors.SimpleButton btnItemRemove;
		private DevExpress.XtraEditors.SimpleButton btnItemSaleReturn;
		private DevExpress.XtraEditors.SimpleButton btnItemEditQty;
		
		#region Button declaration

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.Panel panelRightItem;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton7;

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton4;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton3;
		private C1.Win.C1Input.C1Button btnSlide;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton6;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Panel panelLeftTop;
        private System.Windows.Forms.Label lblScan;
		private System.Windows.Forms.Panel panelRightBottom;
		private System.Windows.Forms.Panel panelMainBottom;
        private C1.Win.C1Sizer.C1Sizer panelTerminal;
        private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblReturnAmt;
        private System.Windows.Forms.Label lblSaleAmt;
        private DevExpress.XtraEditors.LabelControl lblBarcode;
        private DevExpress.XtraEditors.LabelControl lblDeliverySlip;
        private C1.Win.C1Sizer.C1Sizer panelCustomer;
		private C1.Win.C1Input.C1Button btnCustomerDetail;    
        private C1.Win.C1Sizer.C1Sizer panelItemDetail;
		private C1.Win.C1Sizer.C1Sizer panelAmount;
		private C1.Win.C1Input.C1Button btnTerminalDetail;
		private C1.Win.C1Input.C1Button btnAmountDetail;
		private DevExpress.XtraEditors.RadioGroup radGroupBcodeDS;
		private DevExpress.XtraEditors.PanelControl panelRightButtons;
		private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexPOSBillItems;
		private DevExpress.XtraEditors.HyperLinkEdit lblPromoApplied;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label lblDeliverySlipNo;
		private System.Windows.Forms.Label lblDSNo;
		private System.Windows.Forms.Label label13;
		private DevExpress.XtraEditors.LabelControl lblReturnRemarks;
		private DevExpress.XtraEditors.HyperLinkEdit lblItemRemarks;
		private System.Windows.Forms.Panel panelRightBottomMember;
		private System.Windows.Forms.Label lblCardno;
		private System.Windows.Forms.Panel panelLeftMiddle;
		#endregion
	}
}
#pragma warning restore CS1591
