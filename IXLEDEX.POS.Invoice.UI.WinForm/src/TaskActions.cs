/*
 * A side panel of point-of-sale action buttons: each click is passed on to the owning Invoice
 * form, or, for the blind session close, to the presentation model. Each button's Enabled state,
 * and the text of two buttons, are bound to presentation-model properties. The constructor stores
 * the model and form, resolves IInvoice from the Unity container and subscribes to UserSwitched
 * and DataBindingChanged. Those two events and the Showing step all rebuild the bindings through
 * SetDataBinding. Closing unsubscribes, clears the bindings, then disposes the model and sets it
 * to null.
 */
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POS.Invoice.UI.WinForm.Presentation;
using System;
using IXLEDEX.POS.Invoice.UI.WinForm;
using System.Data.SqlClient;


using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Windows.Forms.VisualStyles;

using Microsoft.Practices.Unity;


namespace IXLEDEX.POS.Invoice.UI.WinForm
{ 
    public class TaskActions : ViewPart
    {

        private System.Windows.Forms.Panel panel1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskEnterOpening;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskEnterClosing;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskDrawerSummary;
        
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskCloseSession;
        
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskCloseSessionBlind;

        
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskToggleOnlinePrint;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskReturnModeSetting;
        private System.Windows.Forms.Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskCreateSession;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskReprintLastBill;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskSwitchUser;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTakeDeposit;

        /// <summary>
        /// Source of every bound property and of IsDirty; this view disposes it and sets it to null
        /// when closing.
        /// </summary>
        private IXLEDEX.POS.Invoice.UI.WinForm.Presentation.InvoicePresentation _pmodel;
        private Invoice _invoiceUI;
        /// <summary>
        /// Taken from the Unity container rather than the constructor; only used here for its
        /// UserSwitched event.
        /// </summary>
        private IXLEDEX.POS.Invoice.Business.IInvoice _invoice;
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
      

        /// <summary>
        /// Buttons stack vertically under the 27-pixel header: Create Session at y=29, then
        /// 42-pixel steps (71, 113, ... 323), then 41-pixel steps for the 39-high buttons (364,
        /// 405, 446), so 446 + 39 gives the control height of 485.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnTaskEnterOpening = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskEnterClosing = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskDrawerSummary = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskCloseSession = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskCloseSessionBlind = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskToggleOnlinePrint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskReturnModeSetting = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskCreateSession = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskReprintLastBill = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskSwitchUser = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTakeDeposit = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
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
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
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
            this.btnTaskEnterOpening.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnTaskEnterClosing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnTaskDrawerSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskDrawerSummary.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskDrawerSummary.Location = new System.Drawing.Point(0, 155);
            this.btnTaskDrawerSummary.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskDrawerSummary.Name = "btnTaskDrawerSummary";
            this.btnTaskDrawerSummary.Size = new System.Drawing.Size(250, 40);
            this.btnTaskDrawerSummary.TabIndex = 3;
            this.btnTaskDrawerSummary.Text = "Drawer Summary";
            this.btnTaskDrawerSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskDrawerSummary.UseVisualStyleBackColor = true;
            this.btnTaskDrawerSummary.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskDrawerSummary.Click += new System.EventHandler(this.btnTaskDrawerSummary_Click);
            // 
            // btnTaskCloseSession
            // 
            this.btnTaskCloseSession.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskCloseSession.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskCloseSession.Location = new System.Drawing.Point(0, 197);
            this.btnTaskCloseSession.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskCloseSession.Name = "btnTaskCloseSession";
            this.btnTaskCloseSession.Size = new System.Drawing.Size(250, 40);
            this.btnTaskCloseSession.TabIndex = 4;
            this.btnTaskCloseSession.Text = "Close Session";
            this.btnTaskCloseSession.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskCloseSession.UseVisualStyleBackColor = true;
            this.btnTaskCloseSession.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskCloseSession.Click += new System.EventHandler(this.btnTaskCloseSession_Click);
            // 
            // btnTaskCloseSessionBlind
            // 
            this.btnTaskCloseSessionBlind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskCloseSessionBlind.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskCloseSessionBlind.Location = new System.Drawing.Point(0, 239);
            this.btnTaskCloseSessionBlind.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskCloseSessionBlind.Name = "btnTaskCloseSessionBlind";
            this.btnTaskCloseSessionBlind.Size = new System.Drawing.Size(250, 40);
            this.btnTaskCloseSessionBlind.TabIndex = 5;
            this.btnTaskCloseSessionBlind.Text = "Close Session (Blind)";
            this.btnTaskCloseSessionBlind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskCloseSessionBlind.UseVisualStyleBackColor = true;
            this.btnTaskCloseSessionBlind.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskCloseSessionBlind.Click += new System.EventHandler(this.btnTaskCloseSessionBlind_Click);
            // 
            // btnTaskToggleOnlinePrint
            // 
            this.btnTaskToggleOnlinePrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskToggleOnlinePrint.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskToggleOnlinePrint.Location = new System.Drawing.Point(0, 281);
            this.btnTaskToggleOnlinePrint.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskToggleOnlinePrint.Name = "btnTaskToggleOnlinePrint";
            this.btnTaskToggleOnlinePrint.Size = new System.Drawing.Size(250, 40);
            this.btnTaskToggleOnlinePrint.TabIndex = 6;
            this.btnTaskToggleOnlinePrint.Text = "Online Printing On/Off";
            this.btnTaskToggleOnlinePrint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskToggleOnlinePrint.UseVisualStyleBackColor = true;
            this.btnTaskToggleOnlinePrint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskToggleOnlinePrint.Click += new System.EventHandler(this.btnTaskOnlinePrintOnOff_Click);
            // 
            // btnTaskReturnModeSetting
            // 
            this.btnTaskReturnModeSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskReturnModeSetting.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskReturnModeSetting.Location = new System.Drawing.Point(0, 323);
            this.btnTaskReturnModeSetting.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskReturnModeSetting.Name = "btnTaskReturnModeSetting";
            this.btnTaskReturnModeSetting.Size = new System.Drawing.Size(250, 39);
            this.btnTaskReturnModeSetting.TabIndex = 7;
            this.btnTaskReturnModeSetting.Text = "Set Return Mode On/Off";
            this.btnTaskReturnModeSetting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskReturnModeSetting.UseVisualStyleBackColor = true;
            this.btnTaskReturnModeSetting.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskReturnModeSetting.Click += new System.EventHandler(this.btnTaskReturnModeSetting_Click);
            // 
            // btnTaskCreateSession
            // 
            this.btnTaskCreateSession.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            // btnTaskReprintLastBill
            // 
            this.btnTaskReprintLastBill.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskReprintLastBill.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskReprintLastBill.Location = new System.Drawing.Point(0, 364);
            this.btnTaskReprintLastBill.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskReprintLastBill.Name = "btnTaskReprintLastBill";
            this.btnTaskReprintLastBill.Size = new System.Drawing.Size(250, 39);
            this.btnTaskReprintLastBill.TabIndex = 8;
            this.btnTaskReprintLastBill.Text = "Reprint Last Bill";
            this.btnTaskReprintLastBill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskReprintLastBill.UseVisualStyleBackColor = true;
            this.btnTaskReprintLastBill.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskReprintLastBill.Click += new System.EventHandler(this.btnTaskReprintLastBill_Click);
            // 
            // btnTaskSwitchUser
            // 
            this.btnTaskSwitchUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskSwitchUser.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskSwitchUser.Location = new System.Drawing.Point(0, 405);
            this.btnTaskSwitchUser.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskSwitchUser.Name = "btnTaskSwitchUser";
            this.btnTaskSwitchUser.Size = new System.Drawing.Size(250, 39);
            this.btnTaskSwitchUser.TabIndex = 54;
            this.btnTaskSwitchUser.Text = "Switch User";
            this.btnTaskSwitchUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskSwitchUser.UseVisualStyleBackColor = true;
            this.btnTaskSwitchUser.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskSwitchUser.Click += new System.EventHandler(this.btnTaskSwitchUser_Click);
            // 
            // btnTakeDeposit
            // 
            this.btnTakeDeposit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTakeDeposit.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTakeDeposit.Location = new System.Drawing.Point(0, 446);
            this.btnTakeDeposit.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTakeDeposit.Name = "btnTakeDeposit";
            this.btnTakeDeposit.Size = new System.Drawing.Size(250, 39);
            this.btnTakeDeposit.TabIndex = 55;
            this.btnTakeDeposit.Text = "Take Deposit";
            this.btnTakeDeposit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTakeDeposit.UseVisualStyleBackColor = true;
            this.btnTakeDeposit.Click += new System.EventHandler(this.btnTakeDeposit_Click);
            // 
            // TaskActions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Linen;
            this.Controls.Add(this.btnTakeDeposit);
            this.Controls.Add(this.btnTaskSwitchUser);
            this.Controls.Add(this.btnTaskReprintLastBill);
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
            this.Size = new System.Drawing.Size(250, 485);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        

        public TaskActions(InvoicePresentation pmodel, Invoice invoiceUI)
        {
            // Controls must exist before any event can fire SetDataBinding, which binds to these
            // buttons.
            InitializeComponent();
            _pmodel = pmodel;
            _invoiceUI = invoiceUI;
            this._invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            BindToPresentationModel();
        }

        /// <summary>
        /// Without a model nothing is subscribed, so neither a user switch nor a model change will
        /// rebind.
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            _invoice.UserSwitched += new IXLEDEX.POS.Invoice.Business.UserSwitchedEventHandler(_invoice_UserSwitched);
            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// Removing with fresh delegate instances works because delegate equality compares target
        /// and method. Clearing bindings comes before Dispose so no control stays attached to a
        /// disposed model.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            _invoice.UserSwitched -= new IXLEDEX.POS.Invoice.Business.UserSwitchedEventHandler(_invoice_UserSwitched);
            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Called on Showing, on DataBindingChanged and on UserSwitched, so it clears first and
        /// rebuilds every binding from scratch instead of adding to the existing ones.
        /// </summary>
        private void SetDataBinding()
        {
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskToggleOnlinePrint, this._pmodel, "Text", "PrintButtonText");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskReturnModeSetting, this._pmodel, "Text", "ReturnButtonText");
            // The return-mode button has two bindings on different properties: its Text and its
            // Enabled state.
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskReturnModeSetting, this._pmodel, "Enabled", "ReturnModeEnabled");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskDrawerSummary, this._pmodel, "Enabled", "AllowDrawerSummaryView");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskCloseSessionBlind, this._pmodel, "Enabled", "AllowBlindSessionClosure");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskEnterOpening, this._pmodel, "Enabled", "OpeningAmountEntryEnabled");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskEnterClosing, this._pmodel, "Enabled", "ClosingAmountEntryEnabled");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskToggleOnlinePrint, this._pmodel, "Enabled", "OnlinePrintingEnabled");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskReprintLastBill, this._pmodel, "Enabled", "BillReprintEnabled");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskCloseSession, this._pmodel, "Enabled", "CloseSessionEnabled");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTaskCreateSession, this._pmodel, "Enabled", "CreateSessionEnabled");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(btnTakeDeposit, this._pmodel, "Enabled", "DepositBillCreationAllowed");
            // Binds the view's own DisplayName, not a button property, so the host can show the
            // model's title.
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        /// <summary>
        /// Reads straight from the presentation model, so this holds only while the model is set.
        /// </summary>
        public override Boolean IsDirty
        {
            get
            {
                return this._pmodel.IsDirty;
            }
        }

        /// <summary>
        /// Bindings are made here, not in the constructor, so they attach when the view is shown.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();
            }
            catch (Exception ex)
            {
                // When the WinFormUIPolicy handler returns false, the exception is swallowed. Any
                // bindings added before the failure stay in place.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        #region Region methods
        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }
        #endregion

        #region Action methods
        protected override void Register_Actions()
        {
        }
        #endregion

        #region Event handling methods

        /// <summary>
        /// Escape matches both conditions, so it reaches HandleEscapeKeyPress and then
        /// HandleFunctionKeyPress(Keys.Escape). F2–F9 go only to the second handler, and all other
        /// keys, F1 and F10 included, are ignored.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) _invoiceUI.HandleEscapeKeyPress();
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
                _invoiceUI.HandleFunctionKeyPress(e.KeyCode);
            }
        } 

        /// <summary>
        /// The model raises this when its bound values need reattaching, and the whole binding set
        /// is rebuilt.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }
        private void btnTaskEnterOpening_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowOpeningAmt();
        }

        private void btnTaskEnterClosing_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowClosingAmt();
        }

        /// <summary>
        /// Passes false for the non-blind close; the blind variant below passes true.
        /// </summary>
        private void btnTaskCloseSession_Click(object sender, EventArgs e)
        {
            _invoiceUI.CloseSession(false);

        }

        private void btnTaskDrawerSummary_Click(object sender, EventArgs e)
        {
            _invoiceUI.DrawerSummary();
        }

        private void btnTaskReprintLastBill_Click(object sender, EventArgs e)
        {
            _invoiceUI.ReprintLastBill();
            
        }

        private void btnTaskShowStock_Click(object sender, EventArgs e)
        {
            
        }
        
        private void btnTaskOnlinePrintOnOff_Click(object sender, EventArgs e)
        {
            _invoiceUI.SetPrinterState();
        }

        /// <summary>
        /// Unlike the other buttons, this one calls the presentation model directly, not the form.
        /// It then moves focus back to the barcode entry so scanning can continue.
        /// </summary>
        private void btnTaskCloseSessionBlind_Click(object sender, EventArgs e)
        {
            _pmodel.CloseSession(true);
            _invoiceUI.SetFocusToBarcode();
        }

        private void btnTaskCreateSession_Click(object sender, EventArgs e)
        {
            _invoiceUI.CreateSession();
        }

       

        private void btnTaskReturnModeSetting_Click(object sender, EventArgs e)
        {
            _invoiceUI.SetReturnMode();
        }

        private void btnTaskSwitchUser_Click(object sender, EventArgs e)
        {
            _invoiceUI.SwitchUser();
        }

       

        /// <summary>
        /// Rebinds after a user switch so the bound states reflect the model's values for the new
        /// user.
        /// </summary>
        private void _invoice_UserSwitched(object sender, IXLEDEX.POS.Invoice.Business.UserSwitchedEventArgs e)
        {
            SetDataBinding();
        }

        /// <summary>
        /// The deposit button is bound to DepositBillCreationAllowed, so this click is only
        /// possible when that property is true.
        /// </summary>
        private void btnTakeDeposit_Click(object sender, EventArgs e)
        {
            _invoiceUI.ShowDepositUI();
        }
        #endregion
    }
}
