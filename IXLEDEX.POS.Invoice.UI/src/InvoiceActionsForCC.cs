/*
 * A side panel of invoice action buttons whose clicks are forwarded to the owning Invoice UI
 * object, while most buttons' Enabled state and the view's DisplayName are bound to
 * InvoicePresentation properties. The event subscriptions are made in the constructor, but the
 * bindings are first applied when the view is shown. They are rebuilt whenever the presentation
 * model raises DataBindingChanged or the business invoice raises UserSwitched. Closing
 * unsubscribes both events, clears the bindings, and disposes and drops the presentation model.
 * Key presses from the parent view are routed to the Invoice UI.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Sizer;
using C1.Win.C1Input;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Newtonsoft.Json;
using VeldeBex.EventBroker;
using System.Drawing;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    public class InvoiceActionsForCC : ViewPart
    {
        #region Private Members

        /// <summary>
        /// Receives every button action and every forwarded key press.
        /// </summary>
        private Invoice _invoiceUI;
        private InvoicePresentation _pmodel;
        private IInvoice _invoice;

        private System.Windows.Forms.Panel panel1;
        private VeldeBexC1Button btnInvoiceDiscount;
        private VeldeBexC1Button btnInvoiceDetails;
        private VeldeBexC1Button btnInvoiceVoid;
        private VeldeBexC1Button btnInvoiceClear;
        private System.Windows.Forms.Label label1;
        private VeldeBexC1Button btnInvoiceReprint;
        private VeldeBexC1Button btnOtherInformation;
        private VeldeBexC1Button btnPickDeliverySlip;
        private VeldeBexC1Button btnRemoveDS;
        private VeldeBexC1Button btnDSWiseDiscount;
        private VeldeBexC1Button btnHoldBill;
        private VeldeBexC1Button btnRecallHeldBill;
        private VeldeBexC1Button btnTaskReprintLastBill;
        private System.ComponentModel.IContainer components = null;

        #endregion


        #region Public Interface of This View Part

        public InvoiceActionsForCC(InvoicePresentation pmodel, Invoice invoiceUI)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _invoiceUI = invoiceUI;
            // Resolved from the Unity container; in this class it is used only for its
            // UserSwitched event.
            _invoice = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Invoice.Business.IInvoice>();

            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            // With no presentation model, neither event is subscribed, so nothing refreshes the
            // bindings later.
            if (_pmodel == null) return;

            _invoice.UserSwitched += _invoice_UserSwitched;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            _invoice.UserSwitched -= _invoice_UserSwitched;
            // Removing through a new delegate instance works because delegates compare equal by
            // target and method.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            this.ClearDataBinding();
            // The view disposes the model it was given in the constructor, so the caller must not
            // keep using that model after the view closes.
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Called on every Showing, DataBindingChanged and UserSwitched; clearing first stops
            // repeated calls from stacking duplicate bindings on the same properties.
            this.ClearDataBinding();
            // Bindings name the model properties as strings, so renaming a model property fails
            // only at run time. Clear, Remarks, Pick Delivery Slip and Remove Delivery Slip get no
            // binding here.
            this.AddDataBinding(btnInvoiceDiscount, _pmodel, "Enabled", "InvoiceDiscountEnabled");
            this.AddDataBinding(btnInvoiceVoid, _pmodel, "Enabled", "VoidBillEnabled");
            this.AddDataBinding(btnInvoiceReprint, _pmodel, "Enabled", "BillReprintEnabled");
            this.AddDataBinding(btnOtherInformation, _pmodel, "Enabled", "IsUDFInfoEnabled");

            this.AddDataBinding(btnDSWiseDiscount, _pmodel, "Enabled", "DSWiseDiscountEnabled");
            this.AddDataBinding(btnHoldBill, _pmodel, "Enabled", "HoldOperationInCCEnabled");
            this.AddDataBinding(btnRecallHeldBill, _pmodel, "Enabled", "RecallOperationInCCEnabled");

            this.AddDataBinding(this, _pmodel, "DisplayName", "DisplayName");
            this.AddDataBinding(btnTaskReprintLastBill, _pmodel, "Enabled", "BillReprintLastEnabled");


        }

        /// <summary>
        /// Get the dirty status of current user control.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                // Dirtiness comes entirely from the presentation model.
                return _pmodel.IsDirty;
            }
        }
        #endregion


        #region ViewPart Members

        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();
            }
            catch (Exception ex)
            {
                // The "WinFormUIPolicy" exception policy decides the outcome; if it does not ask
                // for a rethrow, the view still shows without fresh bindings.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }



        protected override void Register_Regions()
        {


        }

        protected override void Unregister_Regions()
        {
        }



        protected override void Register_Actions()
        {
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape reaches the Invoice UI twice: first HandleEscapeKeyPress, then
            // HandleFunctionKeyPress(Keys.Escape, false) through the list below.
            if (e.KeyCode == Keys.Escape) _invoiceUI.HandleEscapeKeyPress();

            // F1, F10 to F12 and all other keys are ignored by this view.
            if (e.KeyCode == Keys.F2 ||
                e.KeyCode == Keys.F3 ||
                e.KeyCode == Keys.F4 ||
                e.KeyCode == Keys.F5 ||
                e.KeyCode == Keys.F6 ||
                e.KeyCode == Keys.F7 ||
                e.KeyCode == Keys.F8 ||
                e.KeyCode == Keys.F9 ||
                e.KeyCode == Keys.Escape)
            {
                _invoiceUI.HandleFunctionKeyPress(e.KeyCode, false);
            }
        }

        #endregion

        #region Event Handler registration & Events Handlers

        void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnInvoiceDiscount_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowInvoiceDiscount();
        }

        /// <summary>
        /// The button with this handler is btnInvoiceDetails, which is captioned "Remarks".
        /// </summary>
        private void btnInvoiceRemarks_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowInvoiceComment();
        }

        private void btnInvoiceReprint_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowBillSearchForReprintBill();
        }

        private void btnInvoiceClear_Click(object sender, EventArgs e)
        {
            // The invoice is cleared before search mode is stopped; Hold follows the same order.
            _invoiceUI.ClearInvoice();
            _invoiceUI.StopSearchMode();
        }

        private void btnInvoiceVoid_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowBillSearchForVoidBill();
        }

        #endregion

        /// <summary>
        /// Re-applying the bindings makes every bound button read the model's current values again.
        /// </summary>
        void _invoice_UserSwitched(object sender, IXLEDEX.POS.Invoice.Business.UserSwitchedEventArgs e)
        {
           SetDataBinding();
        }

        private void btnOtherInformation_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowUDFInformation();
        }
        //To Pick Delivery slip in QSR.
        private void btnPickDeliverySlip_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowDeliverySlipSearchUIToPick();
        }
        private void btnRemoveDS_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowDeliverySlipRemoveUI();
        }

        private void btnDSWiseDiscount_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowDeliverySlipWiseDiscountUI();
        }

        private void btnHoldBill_Click(object sender, EventArgs e)
        {
            _invoiceUI.HoldBill();
            _invoiceUI.StopSearchMode();
        }

        private void btnRecallHeldBill_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowHeldBillList();
        }

        private void btnTaskReprintLastBill_Click(object sender, EventArgs e)
        {
            _invoiceUI.ReprintLastBill();
        }

        #region Component Designer generated code

        /// <summary>
        /// Only the designer container is disposed here; the presentation model is disposed in
        /// ViewPart_Closing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons are stacked 42 pixels apart below the 27-pixel header: Pick Delivery Slip at
        /// y=29, then 71, 113, 155 and so on up to Recall Held Bill at 490. The on-screen order
        /// follows Location, not the order of the Controls.Add calls.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnInvoiceDiscount = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnInvoiceDetails = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnInvoiceVoid = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnInvoiceClear = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnInvoiceReprint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOtherInformation = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPickDeliverySlip = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnRemoveDS = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnDSWiseDiscount = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnHoldBill = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnRecallHeldBill = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskReprintLastBill = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(8, 97, 137);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(250, 27);
            this.panel1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(8, 97, 137);
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select Action";
            // 
            // btnInvoiceDiscount
            // 
            this.btnInvoiceDiscount.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnInvoiceDiscount.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInvoiceDiscount.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnInvoiceDiscount.Location = new System.Drawing.Point(0, 155);
            this.btnInvoiceDiscount.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnInvoiceDiscount.Name = "btnInvoiceDiscount";
            this.btnInvoiceDiscount.Size = new System.Drawing.Size(250, 40);
            this.btnInvoiceDiscount.TabIndex = 3;
            this.btnInvoiceDiscount.Text = "Discount";
            this.btnInvoiceDiscount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnInvoiceDiscount.UseVisualStyleBackColor = true;
            this.btnInvoiceDiscount.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnInvoiceDiscount.Click += new System.EventHandler(this.btnInvoiceDiscount_Click);
            // 
            // btnInvoiceDetails
            // 
            this.btnInvoiceDetails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnInvoiceDetails.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInvoiceDetails.Location = new System.Drawing.Point(0, 197);
            this.btnInvoiceDetails.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnInvoiceDetails.Name = "btnInvoiceDetails";
            this.btnInvoiceDetails.Size = new System.Drawing.Size(250, 40);
            this.btnInvoiceDetails.TabIndex = 4;
            this.btnInvoiceDetails.Text = "Remarks";
            this.btnInvoiceDetails.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnInvoiceDetails.UseVisualStyleBackColor = true;
            this.btnInvoiceDetails.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnInvoiceDetails.Click += new System.EventHandler(this.btnInvoiceRemarks_Click);
            // 
            // btnInvoiceVoid
            // 
            this.btnInvoiceVoid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnInvoiceVoid.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInvoiceVoid.Location = new System.Drawing.Point(0, 364);
            this.btnInvoiceVoid.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnInvoiceVoid.Name = "btnInvoiceVoid";
            this.btnInvoiceVoid.Size = new System.Drawing.Size(250, 40);
            this.btnInvoiceVoid.TabIndex = 7;
            this.btnInvoiceVoid.Text = "Void";
            this.btnInvoiceVoid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnInvoiceVoid.UseVisualStyleBackColor = true;
            this.btnInvoiceVoid.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnInvoiceVoid.Click += new System.EventHandler(this.btnInvoiceVoid_Click);
            // 
            // btnInvoiceClear
            // 
            this.btnInvoiceClear.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnInvoiceClear.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInvoiceClear.Location = new System.Drawing.Point(0, 406);
            this.btnInvoiceClear.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnInvoiceClear.Name = "btnInvoiceClear";
            this.btnInvoiceClear.Size = new System.Drawing.Size(250, 40);
            this.btnInvoiceClear.TabIndex = 8;
            this.btnInvoiceClear.Text = "Clear";
            this.btnInvoiceClear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnInvoiceClear.UseVisualStyleBackColor = true;
            this.btnInvoiceClear.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnInvoiceClear.Click += new System.EventHandler(this.btnInvoiceClear_Click);
            // 
            // btnInvoiceReprint
            // 
            this.btnInvoiceReprint.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnInvoiceReprint.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInvoiceReprint.Location = new System.Drawing.Point(0, 281);
            this.btnInvoiceReprint.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnInvoiceReprint.Name = "btnInvoiceReprint";
            this.btnInvoiceReprint.Size = new System.Drawing.Size(250, 40);
            this.btnInvoiceReprint.TabIndex = 6;
            this.btnInvoiceReprint.Text = "Reprint";
            this.btnInvoiceReprint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnInvoiceReprint.UseVisualStyleBackColor = true;
            this.btnInvoiceReprint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnInvoiceReprint.Click += new System.EventHandler(this.btnInvoiceReprint_Click);
            // 
            // btnOtherInformation
            // 
            this.btnOtherInformation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnOtherInformation.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOtherInformation.Location = new System.Drawing.Point(0, 239);
            this.btnOtherInformation.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnOtherInformation.Name = "btnOtherInformation";
            this.btnOtherInformation.Size = new System.Drawing.Size(250, 40);
            this.btnOtherInformation.TabIndex = 5;
            this.btnOtherInformation.Text = "Other Information";
            this.btnOtherInformation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOtherInformation.UseVisualStyleBackColor = true;
            this.btnOtherInformation.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOtherInformation.Click += new System.EventHandler(this.btnOtherInformation_Click);
            // 
            // btnPickDeliverySlip
            // 
            this.btnPickDeliverySlip.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnPickDeliverySlip.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPickDeliverySlip.Location = new System.Drawing.Point(0, 29);
            this.btnPickDeliverySlip.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnPickDeliverySlip.Name = "btnPickDeliverySlip";
            this.btnPickDeliverySlip.Size = new System.Drawing.Size(250, 40);
            this.btnPickDeliverySlip.TabIndex = 0;
            this.btnPickDeliverySlip.Text = "Pick Delivery Slip";
            this.btnPickDeliverySlip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPickDeliverySlip.UseVisualStyleBackColor = true;
            this.btnPickDeliverySlip.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPickDeliverySlip.Click += new System.EventHandler(this.btnPickDeliverySlip_Click);
            // 
            // btnRemoveDS
            // 
            this.btnRemoveDS.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnRemoveDS.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveDS.Location = new System.Drawing.Point(0, 71);
            this.btnRemoveDS.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnRemoveDS.Name = "btnRemoveDS";
            this.btnRemoveDS.Size = new System.Drawing.Size(250, 40);
            this.btnRemoveDS.TabIndex = 1;
            this.btnRemoveDS.Text = "&Remove Delivery Slip";
            this.btnRemoveDS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRemoveDS.UseVisualStyleBackColor = true;
            this.btnRemoveDS.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRemoveDS.Click += new System.EventHandler(this.btnRemoveDS_Click);
            // 
            // btnDSWiseDiscount
            // 
            this.btnDSWiseDiscount.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnDSWiseDiscount.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDSWiseDiscount.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDSWiseDiscount.Location = new System.Drawing.Point(0, 113);
            this.btnDSWiseDiscount.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnDSWiseDiscount.Name = "btnDSWiseDiscount";
            this.btnDSWiseDiscount.Size = new System.Drawing.Size(250, 40);
            this.btnDSWiseDiscount.TabIndex = 2;
            this.btnDSWiseDiscount.Text = "Delivery Slip Wise Discount";
            this.btnDSWiseDiscount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDSWiseDiscount.UseVisualStyleBackColor = true;
            this.btnDSWiseDiscount.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnDSWiseDiscount.Click += new System.EventHandler(this.btnDSWiseDiscount_Click);
            // 
            // btnHoldBill
            // 
            this.btnHoldBill.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnHoldBill.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHoldBill.Location = new System.Drawing.Point(0, 448);
            this.btnHoldBill.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnHoldBill.Name = "btnHoldBill";
            this.btnHoldBill.Size = new System.Drawing.Size(250, 40);
            this.btnHoldBill.TabIndex = 9;
            this.btnHoldBill.Text = "&Hold";
            this.btnHoldBill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHoldBill.UseVisualStyleBackColor = true;
            this.btnHoldBill.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnHoldBill.Click += new System.EventHandler(this.btnHoldBill_Click);
            // 
            // btnRecallHeldBill
            // 
            this.btnRecallHeldBill.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnRecallHeldBill.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRecallHeldBill.Location = new System.Drawing.Point(0, 490);
            this.btnRecallHeldBill.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnRecallHeldBill.Name = "btnRecallHeldBill";
            this.btnRecallHeldBill.Size = new System.Drawing.Size(250, 40);
            this.btnRecallHeldBill.TabIndex = 10;
            this.btnRecallHeldBill.Text = "Re&call Held Bill";
            this.btnRecallHeldBill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRecallHeldBill.UseVisualStyleBackColor = true;
            this.btnRecallHeldBill.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRecallHeldBill.Click += new System.EventHandler(this.btnRecallHeldBill_Click);
            // 
            // btnTaskReprintLastBill
            // 
            this.btnTaskReprintLastBill.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnTaskReprintLastBill.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskReprintLastBill.Location = new System.Drawing.Point(0, 323);
            this.btnTaskReprintLastBill.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskReprintLastBill.Name = "btnTaskReprintLastBill";
            this.btnTaskReprintLastBill.Size = new System.Drawing.Size(250, 39);
            this.btnTaskReprintLastBill.TabIndex = 63;
            this.btnTaskReprintLastBill.Text = "Reprint Last Bill";
            this.btnTaskReprintLastBill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskReprintLastBill.UseVisualStyleBackColor = true;
            this.btnTaskReprintLastBill.Click += new System.EventHandler(this.btnTaskReprintLastBill_Click);
            // 
            // InvoiceActionsForCC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Cornsilk;
            this.Controls.Add(this.btnTaskReprintLastBill);
            this.Controls.Add(this.btnRecallHeldBill);
            this.Controls.Add(this.btnHoldBill);
            this.Controls.Add(this.btnDSWiseDiscount);
            this.Controls.Add(this.btnRemoveDS);
            this.Controls.Add(this.btnPickDeliverySlip);
            this.Controls.Add(this.btnOtherInformation);
            this.Controls.Add(this.btnInvoiceClear);
            this.Controls.Add(this.btnInvoiceVoid);
            this.Controls.Add(this.btnInvoiceReprint);
            this.Controls.Add(this.btnInvoiceDetails);
            this.Controls.Add(this.btnInvoiceDiscount);
            this.Controls.Add(this.panel1);
            this.Name = "InvoiceActionsForCC";
            this.Size = new System.Drawing.Size(250, 531);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
