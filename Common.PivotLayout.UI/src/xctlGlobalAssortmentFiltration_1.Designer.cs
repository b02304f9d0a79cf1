using Common;
using System.Windows.Forms;
using Common.Lookups;
using DevExpress.XtraEditors;
using Common.Types;

namespace Common.PivotLayout.UI
{
    public partial class xctlGlobalAssortmentFiltration_1 : DevExpress.XtraEditors.XtraUserControl
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public xctlGlobalAssortmentFiltration_1()
            : base()
        {
            //This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Dispose of the object and its resources.
        /// </summary>
        /// <param name="disposing">True to release all managed and unmanaged resources; otherwise, false.</param>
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

        #endregion

        internal DevExpress.XtraTab.XtraTabControl xtraTabCriteria;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPgBuildCriteria;
        internal System.Windows.Forms.Panel panel1;
        internal DevExpress.XtraEditors.PanelControl panelControl1;
        internal System.Windows.Forms.Panel pnlMainOperation;
        internal DevExpress.XtraEditors.SimpleButton btnOk;
        internal DevExpress.XtraEditors.SimpleButton btnReset;
        internal DevExpress.XtraEditors.SimpleButton btnOkSave;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        internal System.Windows.Forms.Panel pnlMain;
        internal DevExpress.XtraEditors.LabelControl labelControl3;
        internal DevExpress.XtraEditors.LabelControl labelControl1;
        internal DevExpress.XtraEditors.PanelControl panelControl2;
        internal DevExpress.XtraLayout.LayoutControlGroup lygDSD;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        internal DevExpress.XtraEditors.LabelControl labelControl9;
        internal DevExpress.XtraEditors.LabelControl labelControl6;
        internal DevExpress.XtraEditors.MemoEdit meCriteria;
        internal DevExpress.XtraEditors.LabelControl labelControl8;
        internal DevExpress.XtraEditors.LabelControl labelControl7;
        internal DevExpress.XtraEditors.SimpleButton btnSaveDB;
        internal DevExpress.XtraEditors.SimpleButton btnCancelDB;
        internal DevExpress.XtraEditors.TextEdit tttt;
        internal DevExpress.XtraEditors.TextEdit txtToAmt;
        internal DevExpress.XtraEditors.TextEdit txtAmt;
        internal DevExpress.XtraEditors.LookUpEdit lueAmountTyp;
        internal DevExpress.XtraEditors.ButtonEdit btnEditDescription6;
        internal DevExpress.XtraEditors.ButtonEdit btnEditDescription5;
        internal DevExpress.XtraEditors.ButtonEdit btnEditDescription4;
        internal DevExpress.XtraEditors.ButtonEdit btnEditDescription3;
        internal DevExpress.XtraEditors.ButtonEdit btnEditDescription2;
        internal DevExpress.XtraEditors.ButtonEdit btnEditDescription1;
        internal DevExpress.XtraEditors.ButtonEdit btnEditCategory6;
        internal DevExpress.XtraEditors.ButtonEdit btnEditCategory5;
        internal DevExpress.XtraEditors.ButtonEdit btnEditCategory4;
        internal DevExpress.XtraEditors.ButtonEdit btnEditCategory3;
        internal DevExpress.XtraEditors.ButtonEdit btnEditCategory2;
        internal DevExpress.XtraEditors.ButtonEdit btnEditCategory1;
        internal DevExpress.XtraEditors.ButtonEdit btnEditArticle;
        internal DevExpress.XtraEditors.ButtonEdit btnEditDepartment;
        internal DevExpress.XtraEditors.ButtonEdit btnEditItem;
        internal DevExpress.XtraEditors.ButtonEdit btnEditSection;
        internal DevExpress.XtraEditors.ButtonEdit btnEditDivision;
        internal DevExpress.XtraEditors.LookUpEdit lueAssrtComp;
        internal System.Windows.Forms.RadioButton rbMRP;
        internal System.Windows.Forms.RadioButton rbRSP;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        internal DevExpress.XtraLayout.LayoutControlGroup lygCategory;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        internal DevExpress.XtraLayout.LayoutControlGroup lygDescription;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        internal DevExpress.XtraLayout.LayoutControlGroup lygItemPrice;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        internal DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        internal DevExpress.XtraLayout.LayoutControlItem lycToAmount;
        internal DevExpress.XtraLayout.LayoutControlGroup lygItem;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        internal DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        internal DevExpress.XtraLayout.LayoutControlGroup lygCrireriaName;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        internal DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        internal DevExpress.XtraLayout.LayoutControl layoutControl2;
        internal DevExpress.XtraEditors.TextEdit textEdit1;
        internal DevExpress.XtraEditors.TextEdit textEdit2;
        internal DevExpress.XtraEditors.LookUpEdit lookUpEdit1;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit1;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit2;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit3;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit4;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit5;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit6;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit7;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit8;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit9;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit10;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit11;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit12;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit13;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit14;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit15;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit16;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit17;
        internal DevExpress.XtraEditors.LookUpEdit lookUpEdit2;
        internal System.Windows.Forms.RadioButton radioButton1;
        internal System.Windows.Forms.RadioButton radioButton2;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem40;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem41;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem42;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem43;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem44;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem45;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem46;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem47;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem48;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem49;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem50;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem51;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem52;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem53;
        private DevExpress.XtraEditors.PanelControl pnlAssortment;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        internal DevExpress.XtraLayout.LayoutControl layoutControl3;
        internal DevExpress.XtraEditors.TextEdit textEdit3;
        internal DevExpress.XtraEditors.TextEdit textEdit4;
        internal DevExpress.XtraEditors.LookUpEdit lookUpEdit3;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit18;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit19;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit20;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit21;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit22;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit23;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit24;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit25;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit26;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit27;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit28;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit29;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit30;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit31;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit32;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit33;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit34;
        internal DevExpress.XtraEditors.LookUpEdit lookUpEdit4;
        internal System.Windows.Forms.RadioButton radioButton3;
        internal System.Windows.Forms.RadioButton radioButton4;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup10;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem54;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem55;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem56;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem57;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem58;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup11;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem59;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem60;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem61;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem62;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem63;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem64;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup12;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem65;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem66;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem67;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem68;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem69;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem70;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup13;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem71;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem72;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem73;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem74;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem75;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup14;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem76;
        private DevExpress.XtraEditors.PanelControl PnlAssortmentRight;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        internal DevExpress.XtraEditors.SimpleButton btnRemove;
        internal DevExpress.XtraGrid.GridControl grdCriteriaList;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridViewCriteriaList;
        private DevExpress.XtraEditors.PanelControl PnlCriteriaName;
        internal DevExpress.XtraEditors.RadioGroup rbdAssortmentParameter;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.Panel pnlBarcodeAssortment;
        private System.Windows.Forms.Panel PnlBarcodeMiddle;
        private DevExpress.XtraEditors.GroupControl grpBarcodeList;
        internal DevExpress.XtraGrid.GridControl xtraGridBarcode;
        internal DevExpress.XtraGrid.Views.Grid.GridView gvBarcode;
        private System.Windows.Forms.Panel pnlBarcodeBottom;
        private System.Windows.Forms.Panel pnlBarcodeScan;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlBarcodeTop;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.Panel pnlDSDAssortment;
        private System.Windows.Forms.Panel pnlDSDBottom;
        private System.Windows.Forms.Panel pnlDSDMiddle;
        private DevExpress.XtraLayout.LayoutControl layoutControl4;

        internal DevExpress.XtraEditors.TextEdit textEdit5;
        internal DevExpress.XtraEditors.TextEdit textEdit6;
        internal DevExpress.XtraEditors.LookUpEdit lookUpEdit5;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit35;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit36;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit37;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit38;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit39;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit40;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit41;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit42;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit43;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit44;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit45;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit46;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit47;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit48;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit49;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit50;
        internal DevExpress.XtraEditors.ButtonEdit buttonEdit51;
        internal DevExpress.XtraEditors.LookUpEdit lookUpEdit6;
        internal System.Windows.Forms.RadioButton radioButton5;
        internal System.Windows.Forms.RadioButton radioButton6;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup15;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup16;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem77;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem78;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem79;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem80;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem81;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup17;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem82;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem83;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem84;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem85;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem86;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem87;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup18;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem88;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem89;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem90;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem91;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem92;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem93;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup19;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem94;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem95;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem96;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem97;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem98;
        internal DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup20;
        internal DevExpress.XtraLayout.LayoutControlItem layoutControlItem99;
        internal DevExpress.XtraEditors.TextEdit txtBarcode;
        internal DevExpress.XtraEditors.TextEdit txtCriteriaName;
        internal DevExpress.XtraEditors.PanelControl pnlAssortLeft;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit rehlBarcodeRemove;
        private DevExpress.XtraGrid.Columns.GridColumn colBarcode;
        private DevExpress.XtraGrid.Columns.GridColumn colItemName;
        internal DevExpress.XtraGrid.Columns.GridColumn colRemove;
        internal BindingSource barcodeListDataTableBindingSource;
        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components = null;
    }
}
