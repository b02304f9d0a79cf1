/*
 * A point-of-sale side panel that lays out a vertical column of action buttons and sends each
 * click to the hosting invoice view. The presentation model drives the buttons' enabled state and
 * some captions through data bindings. These bindings are rebuilt when the part is shown, when the
 * model raises DataBindingChanged, and when the IInvoice service from the Unity container raises
 * UserSwitched. Closing unsubscribes both events, clears the bindings, and disposes and drops the
 * model. Escape and F2–F9 forwarded from the parent are passed to the invoice view.
 */
using System;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.Presentation;
using System.ComponentModel;
using System.Windows.Forms;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// This is the user control responsible for displaying the "Task" task list
    /// </summary>
    public class TaskActions : ViewPart
    {
        #region Member declarations
        // declare reference to PresentationModel
        private InvoicePresentation _pmodel;
        /// <summary>
        /// Host view that every click handler except blind close, and the key handling, delegate
        /// to.
        /// </summary>
        private Invoice _invoiceUI;
        /// <summary>
        /// Used only for its UserSwitched event, which triggers a rebind.
        /// </summary>
        private IInvoice _invoice;
        #endregion
        #region CTOR: TaskActions
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pmodel">A reference to the PresentationModel</param>
        /// <param name="invoiceUI">The invoice view hosting this task list</param>
        public TaskActions(InvoicePresentation pmodel, Invoice invoiceUI)
        {
            // Needed for windows forms designer support
            InitializeComponent();
            // assign reference to parent presentation model
            _pmodel = pmodel;
            _invoiceUI = invoiceUI;
            // Must be resolved before BindToPresentationModel, which subscribes to this instance's
            // event and would fail on a null reference.
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            BindToPresentationModel();
        }
        #endregion


        #region Helpers
        private void BindToPresentationModel()
        {
            // With no model, neither event is subscribed, so bindings would only be attempted from
            // ViewPart_Showing.
            if (_pmodel != null)
            {
				_invoice.UserSwitched += _invoice_UserSwitched;

				_pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
            }
        }

        /// <summary>
        /// Runs on closing. Because _pmodel is set to null at the end, a second call falls through
        /// the null check and does nothing.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel != null)
            {
				// Handlers are detached before the model is disposed so that a later event cannot
				// call SetDataBinding against the disposed model.
				_invoice.UserSwitched -= _invoice_UserSwitched;

				_pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;

                // Bindings are cleared before disposal so the controls stop reading properties
                // from the model being released.
                WindowsHelper.ClearDataBinding(this);
                _pmodel.Dispose();
                _pmodel = null;
            }
        }

        /// <summary>
        /// Called from three places: showing, model DataBindingChanged and UserSwitched. Clearing
        /// first makes each call replace the earlier set instead of adding a second binding to the
        /// same control property.
        /// </summary>
        private void SetDataBinding()
        {
            // first, clear data binding
            WindowsHelper.ClearDataBinding(this);

            // The print and return-mode buttons are bound for both Text and Enabled, so the model
            // controls their captions as well as their availability.
            WindowsHelper.AddDataBinding(btnTaskToggleOnlinePrint, _pmodel, "Text", "PrintButtonText");
            WindowsHelper.AddDataBinding(btnTaskReturnModeSetting, _pmodel, "Text", "ReturnButtonText");
            WindowsHelper.AddDataBinding(btnTaskReturnModeSetting, _pmodel, "Enabled", "ReturnModeEnabled");
            WindowsHelper.AddDataBinding(btnTaskDrawerSummary, _pmodel, "Enabled", "AllowDrawerSummaryView");
            WindowsHelper.AddDataBinding(btnTaskCloseSessionBlind, _pmodel, "Enabled", "AllowBlindSessionClosure");
            WindowsHelper.AddDataBinding(btnTaskEnterOpening, _pmodel, "Enabled", "OpeningAmountEntryEnabled");
            WindowsHelper.AddDataBinding(btnTaskEnterClosing, _pmodel, "Enabled", "ClosingAmountEntryEnabled");
            WindowsHelper.AddDataBinding(btnTaskToggleOnlinePrint, _pmodel, "Enabled", "OnlinePrintingEnabled");
            WindowsHelper.AddDataBinding(btnTaskCloseSession, _pmodel, "Enabled", "CloseSessionEnabled");
            // Pay In and Pay Out share one model flag, so they are always enabled or disabled
            // together. Payment Drop has its own flag.
            WindowsHelper.AddDataBinding(btnTaskPayIn, _pmodel, "Enabled", "BelroZaInOutEnabled");
            WindowsHelper.AddDataBinding(btnTaskPayOut, _pmodel, "Enabled", "BelroZaInOutEnabled");
            WindowsHelper.AddDataBinding(btnTaskPayDrop, _pmodel, "Enabled", "BelroZaDropEnabled");
            WindowsHelper.AddDataBinding(btnTaskCreateSession, _pmodel, "Enabled", "CreateSessionEnabled");
            WindowsHelper.AddDataBinding(btnTakeDeposit, _pmodel, "Enabled", "DepositBillCreationAllowed");
            WindowsHelper.AddDataBinding(btnPOSOrder, _pmodel, "Enabled", "TakeOrderEnabled");
            WindowsHelper.AddDataBinding(btnOpenCashDrawer, _pmodel, "Enabled", "CashDrawerOpenEnabled");

            // Binds the view part's own DisplayName, not a button, to the model.
            WindowsHelper.AddDataBinding(this, _pmodel, "DisplayName", "DisplayName");
        }
        #endregion

        /// <summary>
        /// Dirty state
        /// </summary>
        public override bool IsDirty
        {
            // Dirty state comes entirely from the presentation model.
            get { return _pmodel.IsDirty; }
        }
        #region ViewPart overrides

        /// <summary>
        /// On ViewPart new instance
        /// </summary>
        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();

            }
            catch (Exception ex)
            {
                // The exception goes to the "WinFormUIPolicy" handling policy and is rethrown only
                // when that policy asks for it. Otherwise the part shows with whatever bindings
                // were added before the failure.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// On ViewPart Close
        /// </summary>
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }


        /// <summary>
        /// Register Regions
        /// </summary>
        protected override void Register_Regions()
        {
        }

        /// <summary>
        /// Unregister Regions
        /// </summary>
        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

		/// <summary>
		/// Escape first calls HandleEscapeKeyPress and then also HandleFunctionKeyPress, in that
		/// order. F2–F9 reach only HandleFunctionKeyPress, and every other key is ignored.
		/// </summary>
		public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _invoiceUI.HandleEscapeKeyPress();

            if ((e.KeyCode == Keys.F2 ||
                e.KeyCode == Keys.F3 ||
                e.KeyCode == Keys.F4 ||
                e.KeyCode == Keys.F5 ||
                e.KeyCode == Keys.F6 ||
                e.KeyCode == Keys.F7 ||
                e.KeyCode == Keys.F8 ||
                e.KeyCode == Keys.F9)
                || e.KeyCode == Keys.Escape)
            {
                // invokedFromMouseClick: false tells the host the action came from the keyboard
                // rather than from a button.
                _invoiceUI.HandleFunctionKeyPress(e.KeyCode, invokedFromMouseClick: false);
            }
        }
        #endregion ViewPart overrides
        #region Model events

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #endregion Model events

        #region Events

        private void btnTaskEnterOpening_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.ShowOpeningAmt();
        }

        private void btnTaskEnterClosing_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.ShowClosingAmt();
        }


        private void btnTaskCloseSession_Click(object sender, System.EventArgs e)
        {
            // The normal close goes through the host view with false. The blind variant below
            // bypasses the host.
            _invoiceUI.CloseSession(false);
        }

        private void btnTaskDrawerSummary_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.DrawerSummary();
        }

        private void btnTaskReprintLastBill_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.ReprintLastBill();
        }

        private void btnTaskShowStock_Click(object sender, System.EventArgs e)
        {

        }

        private void btnTaskOnlinePrintOnOff_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.SetPrinterState();
        }

        private void btnTaskCloseSessionBlind_Click(object sender, System.EventArgs e)
        {
            // Blind close calls the presentation model directly, then returns focus to the barcode
            // entry on the host view.
            _pmodel.CloseSession(isBlind: true);

            _invoiceUI.SetFocusToBarcode();
        }

        private void btnTaskCreateSession_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.CreateSession();
        }

        private void btnTaskReturnModeSetting_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.SetReturnMode();
        }

        private void btnTaskSwitchUser_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.SwitchUser();
        }

        /// <summary>
        /// After a user switch the model's flags may report different values, so bindings are
        /// rebuilt to make the buttons follow them.
        /// </summary>
        private void _invoice_UserSwitched(object sender, UserSwitchedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnTakeDeposit_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.ShowDepositUI();
        }

        private void btnPOSOrder_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.ShowPOSOrderUI();
        }
        private void btnOpenCashDrawer_Click(object sender, System.EventArgs e)
        {
           _invoiceUI.OpenCashDrawer();
        }
        private void btnTaskPayIn_Click(object sender, System.EventArgs e)
        {
            // "I" here and "O" in the Pay Out handler are the only difference between the two
            // buttons, which share OpenPayinPayout.
            _invoiceUI.OpenPayinPayout("I");
        }

        private void btnTaskPayOut_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.OpenPayinPayout("O");
        }

        private void btnTaskPayDrop_Click(object sender, System.EventArgs e)
        {
            _invoiceUI.ShowPayDropUI();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The buttons sit at x = 0, each 39–40 px tall, starting at y = 29 below the 27 px header
        /// panel. Their TabIndex 0–14 follows top-to-bottom order, for example Create Session at 29
        /// (tab 0) and Take Order at 609 (tab 14), ending at 648 within the 649 px control.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private VeldeBexC1Button btnTaskEnterOpening;
        private VeldeBexC1Button btnTaskEnterClosing;
        private VeldeBexC1Button btnTaskDrawerSummary;
        private VeldeBexC1Button btnTaskCloseSession;
        private VeldeBexC1Button btnTaskCloseSessionBlind;
        private VeldeBexC1Button btnTaskToggleOnlinePrint;
        private VeldeBexC1Button btnTaskReturnModeSetting;
        private System.Windows.Forms.Label label1;
        private VeldeBexC1Button btnTaskCreateSession;
        private VeldeBexC1Button btnTaskSwitchUser;
        private VeldeBexC1Button btnTakeDeposit;
        private VeldeBexC1Button btnPOSOrder;
        private VeldeBexC1Button btnOpenCashDrawer;
        private VeldeBexC1Button btnTaskPayIn;
        private VeldeBexC1Button btnTaskPayOut;
        private VeldeBexC1Button btnTaskPayDrop;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here. The presentation model is disposed
            // separately in UnbindFromPresentationModel on closing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnTaskEnterOpening = new VeldeBexC1Button();
            this.btnTaskEnterClosing = new VeldeBexC1Button();
            this.btnTaskDrawerSummary = new VeldeBexC1Button();
            this.btnTaskCloseSession = new VeldeBexC1Button();
            this.btnTaskCloseSessionBlind = new VeldeBexC1Button();
            this.btnTaskToggleOnlinePrint = new VeldeBexC1Button();
            this.btnTaskReturnModeSetting = new VeldeBexC1Button();
            this.btnTaskCreateSession = new VeldeBexC1Button();
            this.btnTaskSwitchUser = new VeldeBexC1Button();
            this.btnTakeDeposit = new VeldeBexC1Button();
            this.btnPOSOrder = new VeldeBexC1Button();
            this.btnOpenCashDrawer = new VeldeBexC1Button();
            this.btnTaskPayIn = new VeldeBexC1Button();
            this.btnTaskPayOut = new VeldeBexC1Button();
            this.btnTaskPayDrop = new VeldeBexC1Button();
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
            this.panel1.TabIndex = 53;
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
            // btnTaskEnterOpening
            // 
            this.btnTaskEnterOpening.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskEnterOpening.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskEnterOpening.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTaskEnterOpening.Location = new System.Drawing.Point(0, 71);
            this.btnTaskEnterOpening.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskEnterOpening.Name = "btnTaskEnterOpening";
            this.btnTaskEnterOpening.Size = new System.Drawing.Size(250, 40);
            this.btnTaskEnterOpening.TabIndex = 1;
            this.btnTaskEnterOpening.Text = "Enter Opening Amount";
            this.btnTaskEnterOpening.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskEnterOpening.UseVisualStyleBackColor = true;
            this.btnTaskEnterOpening.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskEnterOpening.Click += new System.EventHandler(this.btnTaskEnterOpening_Click);
            // 
            // btnTaskEnterClosing
            // 
            this.btnTaskEnterClosing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskEnterClosing.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskEnterClosing.Location = new System.Drawing.Point(0, 113);
            this.btnTaskEnterClosing.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskEnterClosing.Name = "btnTaskEnterClosing";
            this.btnTaskEnterClosing.Size = new System.Drawing.Size(250, 40);
            this.btnTaskEnterClosing.TabIndex = 2;
            this.btnTaskEnterClosing.Text = "Enter Closing Amount";
            this.btnTaskEnterClosing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskEnterClosing.UseVisualStyleBackColor = true;
            this.btnTaskEnterClosing.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskEnterClosing.Click += new System.EventHandler(this.btnTaskEnterClosing_Click);
            // 
            // btnTaskDrawerSummary
            // 
            this.btnTaskDrawerSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskDrawerSummary.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskDrawerSummary.Location = new System.Drawing.Point(0, 318);
            this.btnTaskDrawerSummary.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskDrawerSummary.Name = "btnTaskDrawerSummary";
            this.btnTaskDrawerSummary.Size = new System.Drawing.Size(250, 40);
            this.btnTaskDrawerSummary.TabIndex = 7;
            this.btnTaskDrawerSummary.Text = "Drawer Summary";
            this.btnTaskDrawerSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskDrawerSummary.UseVisualStyleBackColor = true;
            this.btnTaskDrawerSummary.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskDrawerSummary.Click += new System.EventHandler(this.btnTaskDrawerSummary_Click);
            // 
            // btnTaskCloseSession
            // 
            this.btnTaskCloseSession.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskCloseSession.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskCloseSession.Location = new System.Drawing.Point(0, 360);
            this.btnTaskCloseSession.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskCloseSession.Name = "btnTaskCloseSession";
            this.btnTaskCloseSession.Size = new System.Drawing.Size(250, 40);
            this.btnTaskCloseSession.TabIndex = 8;
            this.btnTaskCloseSession.Text = "Close Session";
            this.btnTaskCloseSession.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskCloseSession.UseVisualStyleBackColor = true;
            this.btnTaskCloseSession.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskCloseSession.Click += new System.EventHandler(this.btnTaskCloseSession_Click);
            // 
            // btnTaskCloseSessionBlind
            // 
            this.btnTaskCloseSessionBlind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskCloseSessionBlind.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskCloseSessionBlind.Location = new System.Drawing.Point(0, 402);
            this.btnTaskCloseSessionBlind.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskCloseSessionBlind.Name = "btnTaskCloseSessionBlind";
            this.btnTaskCloseSessionBlind.Size = new System.Drawing.Size(250, 40);
            this.btnTaskCloseSessionBlind.TabIndex = 9;
            this.btnTaskCloseSessionBlind.Text = "Close Session (Blind)";
            this.btnTaskCloseSessionBlind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskCloseSessionBlind.UseVisualStyleBackColor = true;
            this.btnTaskCloseSessionBlind.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskCloseSessionBlind.Click += new System.EventHandler(this.btnTaskCloseSessionBlind_Click);
            // 
            // btnTaskToggleOnlinePrint
            // 
            this.btnTaskToggleOnlinePrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskToggleOnlinePrint.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskToggleOnlinePrint.Location = new System.Drawing.Point(0, 444);
            this.btnTaskToggleOnlinePrint.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskToggleOnlinePrint.Name = "btnTaskToggleOnlinePrint";
            this.btnTaskToggleOnlinePrint.Size = new System.Drawing.Size(250, 40);
            this.btnTaskToggleOnlinePrint.TabIndex = 10;
            this.btnTaskToggleOnlinePrint.Text = "Online Printing On/Off";
            this.btnTaskToggleOnlinePrint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskToggleOnlinePrint.UseVisualStyleBackColor = true;
            this.btnTaskToggleOnlinePrint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskToggleOnlinePrint.Click += new System.EventHandler(this.btnTaskOnlinePrintOnOff_Click);
            // 
            // btnTaskReturnModeSetting
            // 
            this.btnTaskReturnModeSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskReturnModeSetting.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskReturnModeSetting.Location = new System.Drawing.Point(0, 486);
            this.btnTaskReturnModeSetting.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskReturnModeSetting.Name = "btnTaskReturnModeSetting";
            this.btnTaskReturnModeSetting.Size = new System.Drawing.Size(250, 39);
            this.btnTaskReturnModeSetting.TabIndex = 11;
            this.btnTaskReturnModeSetting.Text = "Set Return Mode On/Off";
            this.btnTaskReturnModeSetting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskReturnModeSetting.UseVisualStyleBackColor = true;
            this.btnTaskReturnModeSetting.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskReturnModeSetting.Click += new System.EventHandler(this.btnTaskReturnModeSetting_Click);
            // 
            // btnTaskCreateSession
            // 
            this.btnTaskCreateSession.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskCreateSession.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskCreateSession.Location = new System.Drawing.Point(0, 29);
            this.btnTaskCreateSession.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskCreateSession.Name = "btnTaskCreateSession";
            this.btnTaskCreateSession.Size = new System.Drawing.Size(250, 40);
            this.btnTaskCreateSession.TabIndex = 0;
            this.btnTaskCreateSession.Text = "Create Session";
            this.btnTaskCreateSession.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskCreateSession.UseVisualStyleBackColor = true;
            this.btnTaskCreateSession.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskCreateSession.Click += new System.EventHandler(this.btnTaskCreateSession_Click);
            // 
            // btnTaskSwitchUser
            // 
            this.btnTaskSwitchUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskSwitchUser.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskSwitchUser.Location = new System.Drawing.Point(0, 527);
            this.btnTaskSwitchUser.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskSwitchUser.Name = "btnTaskSwitchUser";
            this.btnTaskSwitchUser.Size = new System.Drawing.Size(250, 39);
            this.btnTaskSwitchUser.TabIndex = 12;
            this.btnTaskSwitchUser.Text = "Switch User";
            this.btnTaskSwitchUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskSwitchUser.UseVisualStyleBackColor = true;
            this.btnTaskSwitchUser.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskSwitchUser.Click += new System.EventHandler(this.btnTaskSwitchUser_Click);
            // 
            // btnTakeDeposit
            // 
            this.btnTakeDeposit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTakeDeposit.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTakeDeposit.Location = new System.Drawing.Point(0, 568);
            this.btnTakeDeposit.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTakeDeposit.Name = "btnTakeDeposit";
            this.btnTakeDeposit.Size = new System.Drawing.Size(250, 39);
            this.btnTakeDeposit.TabIndex = 13;
            this.btnTakeDeposit.Text = "Take Deposit";
            this.btnTakeDeposit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTakeDeposit.UseVisualStyleBackColor = true;
            this.btnTakeDeposit.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTakeDeposit.Click += new System.EventHandler(this.btnTakeDeposit_Click);
            // 
            // btnPOSOrder
            // 
            this.btnPOSOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPOSOrder.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPOSOrder.Location = new System.Drawing.Point(0, 609);
            this.btnPOSOrder.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnPOSOrder.Name = "btnPOSOrder";
            this.btnPOSOrder.Size = new System.Drawing.Size(250, 39);
            this.btnPOSOrder.TabIndex = 14;
            this.btnPOSOrder.Text = "Take Order";
            this.btnPOSOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPOSOrder.UseVisualStyleBackColor = true;
            this.btnPOSOrder.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPOSOrder.Click += new System.EventHandler(this.btnPOSOrder_Click);
            // 
            // btnOpenCashDrawer
            // 
            this.btnOpenCashDrawer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenCashDrawer.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenCashDrawer.Location = new System.Drawing.Point(0, 277);
            this.btnOpenCashDrawer.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnOpenCashDrawer.Name = "btnOpenCashDrawer";
            this.btnOpenCashDrawer.Size = new System.Drawing.Size(250, 40);
            this.btnOpenCashDrawer.TabIndex = 6;
            this.btnOpenCashDrawer.Text = "Open Cash Drawer";
            this.btnOpenCashDrawer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenCashDrawer.UseVisualStyleBackColor = true;
            this.btnOpenCashDrawer.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOpenCashDrawer.Click += new System.EventHandler(this.btnOpenCashDrawer_Click);
            // 
            // btnTaskPayIn
            // 
            this.btnTaskPayIn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskPayIn.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskPayIn.Location = new System.Drawing.Point(0, 154);
            this.btnTaskPayIn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskPayIn.Name = "btnTaskPayIn";
            this.btnTaskPayIn.Size = new System.Drawing.Size(250, 39);
            this.btnTaskPayIn.TabIndex = 3;
            this.btnTaskPayIn.Text = "Pay In";
            this.btnTaskPayIn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskPayIn.UseVisualStyleBackColor = true;
            this.btnTaskPayIn.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskPayIn.Click += new System.EventHandler(this.btnTaskPayIn_Click);
            // 
            // btnTaskPayOut
            // 
            this.btnTaskPayOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskPayOut.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskPayOut.Location = new System.Drawing.Point(0, 195);
            this.btnTaskPayOut.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskPayOut.Name = "btnTaskPayOut";
            this.btnTaskPayOut.Size = new System.Drawing.Size(250, 39);
            this.btnTaskPayOut.TabIndex = 4;
            this.btnTaskPayOut.Text = "Pay Out";
            this.btnTaskPayOut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskPayOut.UseVisualStyleBackColor = true;
            this.btnTaskPayOut.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskPayOut.Click += new System.EventHandler(this.btnTaskPayOut_Click);
            // 
            // btnTaskPayDrop
            // 
            this.btnTaskPayDrop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskPayDrop.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskPayDrop.Location = new System.Drawing.Point(0, 236);
            this.btnTaskPayDrop.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskPayDrop.Name = "btnTaskPayDrop";
            this.btnTaskPayDrop.Size = new System.Drawing.Size(250, 39);
            this.btnTaskPayDrop.TabIndex = 5;
            this.btnTaskPayDrop.Text = "Payment Drop";
            this.btnTaskPayDrop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskPayDrop.UseVisualStyleBackColor = true;
            this.btnTaskPayDrop.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskPayDrop.Click += new System.EventHandler(this.btnTaskPayDrop_Click);
            // 
            // TaskActions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Linen;
            this.Controls.Add(this.btnTaskPayDrop);
            this.Controls.Add(this.btnTaskPayOut);
            this.Controls.Add(this.btnTaskPayIn);
            this.Controls.Add(this.btnOpenCashDrawer);
            this.Controls.Add(this.btnPOSOrder);
            this.Controls.Add(this.btnTakeDeposit);
            this.Controls.Add(this.btnTaskSwitchUser);
            this.Controls.Add(this.btnTaskCreateSession);
            this.Controls.Add(this.btnTaskReturnModeSetting);
            this.Controls.Add(this.btnTaskToggleOnlinePrint);
            this.Controls.Add(this.btnTaskCloseSessionBlind);
            this.Controls.Add(this.btnTaskCloseSession);
            this.Controls.Add(this.btnTaskDrawerSummary);
            this.Controls.Add(this.btnTaskEnterClosing);
            this.Controls.Add(this.btnTaskEnterOpening);
            this.Controls.Add(this.panel1);
            this.Name = "TaskActions";
            this.Size = new System.Drawing.Size(250, 649);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
