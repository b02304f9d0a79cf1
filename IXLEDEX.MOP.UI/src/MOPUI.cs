/*
 * Shows one mode-of-payment record as a view whose controls take their values from a presentation
 * model. The constructor builds the controls, keeps the model and the user action, and subscribes
 * to the model's DataBindingChanged event; each time that event fires, SetDataBinding rebuilds
 * every control-to-model binding. When the view is shown, Display and Edit actions load the record
 * through the model's Get with the action's FilterCriteria, while Create loads nothing. On
 * closing, the view drops its bindings and disposes the model. The Escape key clicks the Cancel
 * button, which removes the view from its host region.
 */
#region USING DIRECTIVES
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;

using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms;
using VeldeBex.Core;
using IXLEDEX.MOP.UI.Presentation;

#endregion

namespace IXLEDEX.MOP.UI
{
    /// <summary>
    /// This view manages the Mode Of Payments UI. Buttons are used from C1 tools,
    /// group boxes from Infra tools. And for the Error Provider and Validation we 
    /// import the Ent. Lib tools
    /// </summary>
	public class MOPUI : ViewPart
	{
        /// <summary>
        /// Set once in the constructor and set to null by UnbindFromPresentationModel, after which
        /// every member that reads it without a null check will fail.
        /// </summary>
        private MOPPresentation _pmodel;
        /// <summary>
        /// Decides in ViewPart_Showing whether a record is loaded and in cmdOK_Click whether the
        /// view closes; may be null, which ViewPart_Showing tolerates.
        /// </summary>
        private VeldeBex.Core.UserAction _action;
		public static int refcount;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
		private System.Windows.Forms.Label lblPrefix;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblFirstName;
		private System.Windows.Forms.CheckBox chkExtinct;
		private System.Windows.Forms.TextBox txtShortCode;
		private System.Windows.Forms.CheckBox chkPreventOverTendering;
		/// <summary>
		/// Reports its results through errorProvider1 and checks txtName and txtShortCode against
		/// the Name and ShortCode properties of MOPPresentation, as set up in InitializeComponent.
		/// </summary>
		private ValidationProvider validationProvider1;
        private ErrorProvider errorProvider1;
        private System.Windows.Forms.TextBox txtCurrency;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCurrencyLookup;
		private System.Windows.Forms.CheckBox chkAllowSettlement;
		private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMOPId;
        private System.Windows.Forms.Label Id;
        private System.Windows.Forms.CheckBox chkDenoApplicable;
        private System.Windows.Forms.Panel pnlBlockedPromoTypes;
        private System.Windows.Forms.RadioButton radBlockBothTypesOfPromo;
        private System.Windows.Forms.RadioButton radBlockBillLevelPromo;
        private System.Windows.Forms.RadioButton radBlockItemPromo;
        private System.Windows.Forms.CheckBox chkBlockedPromotions;
		/// <summary>
		/// Declared internal, unlike the other controls, so other code in the same assembly can
		/// reach this check box directly.
		/// </summary>
		internal System.Windows.Forms.CheckBox chkAllowNegative;
        private System.Windows.Forms.LinkLabel lblWalletConfig;
        private System.Windows.Forms.RadioButton radWallet;
        private System.Windows.Forms.RadioButton radDebitNoteAdjusted;
        private System.Windows.Forms.RadioButton radDebitNoteIssued;
        private System.Windows.Forms.RadioButton radGiftVoucher;
        private System.Windows.Forms.RadioButton radRedemtionToken;
        private System.Windows.Forms.RadioButton radCreditCard;
        private System.Windows.Forms.RadioButton radCash;
        private System.Windows.Forms.RadioButton radVoucher;
        private System.Windows.Forms.RadioButton radCreditNoteIssued;
        private System.Windows.Forms.RadioButton radCreditNoteReceived;
        private CheckBox chkCountApplicable;
        private CheckBox chkRestrictLoyalty;
		private System.ComponentModel.IContainer components = null;
        #region CONSTRUCTORS
        /// <summary>
        /// Standard constructor to overload the definition of a View and have default actions processed
        /// </summary>
        /// <param name="pmodel">The object containing the presentation related code</param>
        /// <param name="action">The user action that instantiated the view</param>
        /// <see cref="MOPPresentation"/>
        /// <see cref="UserAction"/>
        public MOPUI(MOPPresentation pmodel, UserAction action)
        {
            // Controls are created first so that every binding call that follows can find them.
            InitializeComponent();
            this._pmodel = pmodel;  
            _action = action;        
            // Only subscribes here; no control is bound until the model raises DataBindingChanged,
            // so the view stays blank until then.
            BindToPresentationModel();
        }
        #endregion

        private void BindToPresentationModel()
        {
            // Bind a view to its presentation model and register the needed event handlers
            if (_pmodel == null) return;
            // Returning early on a null model leaves the view with no bindings and no
            // subscription.
            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            // break the control binding with properties on presentation
            // also dispose the presentation model instance
            if (_pmodel == null) return;
            // A new delegate instance still unsubscribes, because delegates compare equal by
            // target and method.
            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Bindings are cleared before the model is disposed so that no control is still bound
            // to the disposed object.
            WindowsHelper.ClearDataBinding(this);

            _pmodel.Dispose();
            // Setting the field to null makes a second call stop at the null guard, so the model
            // is not disposed twice.
            _pmodel = null;
        }

        /// <summary>
        /// Clearing first matters because the handler can run many times, and WinForms throws an
        /// ArgumentException when a second binding is added for a control property that is already
        /// bound.
        /// </summary>
        private void SetDataBinding()
        {
            // Each control declares a binding to a property on the presentation model
            // When the property value changes, the binding will cause the control to
            // be updated automatically
            WindowsHelper.ClearDataBinding(this);

            // Arguments are the control, the data source, the control property and the model
            // property, in that order.
            WindowsHelper.AddDataBinding(txtMOPId, _pmodel, "Text", "Id");
            WindowsHelper.AddDataBinding(txtName, _pmodel, "Text", "Name");
            WindowsHelper.AddDataBinding(txtShortCode, _pmodel, "Text", "ShortCode");
            WindowsHelper.AddDataBinding(radCash, _pmodel, "Checked", "CashChecked");
            WindowsHelper.AddDataBinding(radCreditCard, _pmodel, "Checked", "CreditCardChecked");
            WindowsHelper.AddDataBinding(radVoucher, _pmodel, "Checked", "VoucherChecked");
            WindowsHelper.AddDataBinding(radCreditNoteReceived, _pmodel, "Checked", "CreditNoteReceived");
            WindowsHelper.AddDataBinding(radCreditNoteIssued, _pmodel, "Checked", "CreditNoteIssued");
            WindowsHelper.AddDataBinding(radGiftVoucher, _pmodel, "Checked", "GiftVoucherChecked");
            WindowsHelper.AddDataBinding(chkDenoApplicable, _pmodel, "Checked", "IsDenoApplicableChecked");
            WindowsHelper.AddDataBinding(chkAllowNegative, _pmodel, "Checked", "IsAllowNegativeValue");
            // Enabled and Visible both follow IsPresentWalletTypeMOP, so the link appears and
            // works only while that flag is true; the designer starts it hidden.
            WindowsHelper.AddDataBinding(lblWalletConfig, _pmodel, "Enabled", "IsPresentWalletTypeMOP");
            WindowsHelper.AddDataBinding(lblWalletConfig, _pmodel, "Visible", "IsPresentWalletTypeMOP");
            WindowsHelper.AddDataBinding(radWallet, _pmodel, "Checked", "Wallet");
            WindowsHelper.AddDataBinding(chkCountApplicable, _pmodel, "Checked", "IsCountApplicableChecked");
            // The dotted member path reads CurrencyName through the model's Currency property.
            WindowsHelper.AddDataBinding(txtCurrency, _pmodel, "Text", "Currency.CurrencyName");
            WindowsHelper.AddDataBinding(chkAllowSettlement, _pmodel, "Checked", "AllowSettlementChecked");
            WindowsHelper.AddDataBinding(chkPreventOverTendering, _pmodel, "Checked", "PreventOverTenderingChecked");
            // These calls add bindings straight to DataBindings, with the control property, source
            // and member in the same order. The three promotion radios sit in
            // pnlBlockedPromoTypes, so WinForms groups them apart from the payment-type radios.
            radBlockItemPromo.DataBindings.Add("Checked", _pmodel, "BlockItemLevelPromotions");
            radBlockBillLevelPromo.DataBindings.Add("Checked", _pmodel, "BlockMemoLevelPromotions");
            radBlockBothTypesOfPromo.DataBindings.Add("Checked", _pmodel, "BlockBothTypesOfPromotions");
            radRedemtionToken.DataBindings.Add("Checked", _pmodel, "RedemtionTokenChecked");
            chkBlockedPromotions.DataBindings.Add("Checked", _pmodel, "BlockedPromotionChecked");
            radDebitNoteIssued.DataBindings.Add("Checked", _pmodel, "DNIChecked");
            radDebitNoteAdjusted.DataBindings.Add("Checked", _pmodel, "DNAChecked");
            WindowsHelper.AddDataBinding(chkExtinct, _pmodel, "Checked", "ExtinctChecked");
            // chkBlockedPromotions gets a second binding here, for Enabled, alongside the Checked
            // binding added earlier.
            chkBlockedPromotions.DataBindings.Add("Enabled", _pmodel, "BlockedPromotionEnabled");
            chkAllowNegative.DataBindings.Add("Enabled", _pmodel, "AllowNegativeValueEnabled");
            // Six type radios share TypesEnabled. Gift voucher, wallet and both debit-note radios
            // get no Enabled binding, so they stay disabled as the designer sets them.
            WindowsHelper.AddDataBinding(radCash, _pmodel, "Enabled", "TypesEnabled");
            WindowsHelper.AddDataBinding(radCreditCard, _pmodel, "Enabled", "TypesEnabled");
            WindowsHelper.AddDataBinding(radVoucher, _pmodel, "Enabled", "TypesEnabled");
            WindowsHelper.AddDataBinding(radCreditNoteReceived, _pmodel, "Enabled", "TypesEnabled");
            WindowsHelper.AddDataBinding(radCreditNoteIssued, _pmodel, "Enabled", "TypesEnabled");
            WindowsHelper.AddDataBinding(radRedemtionToken, _pmodel, "Enabled", "TypesEnabled");
            WindowsHelper.AddDataBinding(btnCurrencyLookup, _pmodel, "Enabled", "CurrencySelectEnabled");
            WindowsHelper.AddDataBinding(chkExtinct, _pmodel, "Enabled", "ExtinctEnabled");
            WindowsHelper.AddDataBinding(txtCurrency, _pmodel, "Enabled", "CurrencyEnabled");
            WindowsHelper.AddDataBinding(chkRestrictLoyalty, _pmodel, "Checked", "RestrictLoyaltyBenefit");
            WindowsHelper.AddDataBinding(chkRestrictLoyalty, _pmodel, "Enabled", "RestrictLoyaltyBenefitEnabled");
            // This sets the title for the view
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }
        #region PROPERTIES
        /// <summary>
        /// Returns whether the view has any 'dirty' (i.e unsaved) information
        /// </summary>
        public override bool IsDirty
        {
            // Delegates to the model; reading it after the view has closed dereferences the nulled
            // field.
            get { return this._pmodel.IsDirty; }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Provides common cleanup code centrally
        /// </summary>
        protected override void ViewPart_Closing()
        {
            // All cleanup for this view goes through UnbindFromPresentationModel.
            UnbindFromPresentationModel();
        }
        /// <summary>
        /// Provides common initialization code before the view is finally shown on the screen
        /// </summary>
        protected override void ViewPart_Showing()
        {
            /// Do any shared initialization here
            if (_action != null)
            {
                // Display and Edit both cast ActionData to FilterCriteria and load the record; the
                // cast throws if ActionData is another type. Create and any other action load
                // nothing, so the model keeps its initial state.
                switch (_action.Action)
                {
                    case UserActions.Create:
                        break;
                    case UserActions.Display:
                        _pmodel.Get((FilterCriteria)this._action.ActionData);
                        break;
                    case UserActions.Edit:
                        _pmodel.Get((FilterCriteria)this._action.ActionData);
                        break;
                }
            }
        }
        #region REGION MANAGEMENT
        /// <summary>
        /// Generally views own regions for loading dependent forms and toolbar
		/// menus and toolbars to these regions. In the Register_Regions override
		/// they could implement any custom loading / merging code.
		/// </summary>
		protected override void Register_Regions()
		{
		}

		/// <summary>
        /// Generally views own regions for loading dependent forms and toolbar
		/// menus and toolbars to these regions. In the Unregister_Regions override
		/// they could implement any additional unloading / cleanup code.
		/// </summary>
		protected override void Unregister_Regions()
		{
		}
		#endregion
        /// <summary>
        /// Registers actions that the view can process either via UI manipulation
        /// such as using menus / buttons or even via shortcut keys. The real logic
        /// for the actions is implemented in the view through a presentation class
        /// that implements the required interfaces.
        /// </summary>
        protected override void Register_Actions()
		{
		}
        #region Overrides of VeldeBex.ViewPart
        /// <summary>
        /// This is common pattern in winforms to handle keyboard shortcuts at a view level
        /// You handle ProcessParentKeyDownEvent on the Parent view (which in this case
        /// is also the host view).
        /// You should call this method in the parent when you handle KeyDown for form parent.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Any other key is ignored; Escape goes through the button so that it behaves exactly
            // like a click on Cancel.
            if (e.KeyCode == Keys.Escape)
                this.btnCancel.PerformClick();
        }
        #endregion
        #endregion

        #region EVENT HANDLER
        /// <summary>
        /// Action to be implemented is code you want to execute as a response
        /// to an on-screen event. In this case a close button is clicked the
        /// logic for which is implemented here.
        /// </summary>
        private void cmdClose_Click(object sender, EventArgs e)
		{
			// Removes this view from its host region by its registered name; btnCancel's Click
			// event is wired to this handler.
			this.HostRegion.RemoveView(RegisteredName);
		}

        /// <summary>
        /// Action to be implemented is code you want to execute as a response
        /// to an on-screen event. In this case an OK button is clicked the
        /// logic for which is implemented here.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The view closes only for a Display action; for Create or Edit it stays open. A
                // null action raises an exception that reaches the catch below.
                if (this._action.Action == UserActions.Display)
                    this.HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                // The Enterprise Library policy logs or replaces the exception and returns true
                // when it should be rethrown; a bare throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        /// <summary>
        /// Each notification rebuilds every binding rather than patching single ones.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }
        /// <summary>
        /// Here We navigate to the MOP Configuration for Wallet type Mode of Payment.
        /// </summary>
        private void lblWalletConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opening the wallet configuration is left entirely to the model; failures go
                // through the same UI exception policy as cmdOK_Click.
                this._pmodel.WalletTypeMOPConfig();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        #endregion

        #region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true, meaning Dispose was
			// called directly and not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					// The container holds errorProvider1, which was created with this.components
					// as its owner.
					components.Dispose();
				}
			}
			// The base class releases the controls and its own resources.
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// Builds every control and places ID, name and short code plus two group boxes inside
		/// veldeBexPanel1, with chkExtinct and btnCancel outside it. BeginInit and SuspendLayout
		/// calls are matched by EndInit and ResumeLayout at the end. Many fields start disabled or
		/// read-only, and later bindings may change Enabled. txtName is limited to 50 characters
		/// and txtShortCode to 5.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCurrencyLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtCurrency = new System.Windows.Forms.TextBox();
            this.chkAllowSettlement = new System.Windows.Forms.CheckBox();
            this.chkPreventOverTendering = new System.Windows.Forms.CheckBox();
            this.txtShortCode = new System.Windows.Forms.TextBox();
            this.lblPrefix = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.chkExtinct = new System.Windows.Forms.CheckBox();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.txtMOPId = new System.Windows.Forms.TextBox();
            this.Id = new System.Windows.Forms.Label();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.radWallet = new System.Windows.Forms.RadioButton();
            this.lblWalletConfig = new System.Windows.Forms.LinkLabel();
            this.radDebitNoteAdjusted = new System.Windows.Forms.RadioButton();
            this.radDebitNoteIssued = new System.Windows.Forms.RadioButton();
            this.radGiftVoucher = new System.Windows.Forms.RadioButton();
            this.radRedemtionToken = new System.Windows.Forms.RadioButton();
            this.radCreditCard = new System.Windows.Forms.RadioButton();
            this.radCash = new System.Windows.Forms.RadioButton();
            this.radVoucher = new System.Windows.Forms.RadioButton();
            this.radCreditNoteIssued = new System.Windows.Forms.RadioButton();
            this.radCreditNoteReceived = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkCountApplicable = new System.Windows.Forms.CheckBox();
            this.chkAllowNegative = new System.Windows.Forms.CheckBox();
            this.pnlBlockedPromoTypes = new System.Windows.Forms.Panel();
            this.radBlockBothTypesOfPromo = new System.Windows.Forms.RadioButton();
            this.radBlockBillLevelPromo = new System.Windows.Forms.RadioButton();
            this.radBlockItemPromo = new System.Windows.Forms.RadioButton();
            this.chkBlockedPromotions = new System.Windows.Forms.CheckBox();
            this.chkDenoApplicable = new System.Windows.Forms.CheckBox();
            this.chkRestrictLoyalty = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.pnlBlockedPromoTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(601, 397);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // btnCurrencyLookup
            // 
            this.btnCurrencyLookup.Location = new System.Drawing.Point(229, 225);
            this.btnCurrencyLookup.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCurrencyLookup.Name = "btnCurrencyLookup";
            this.btnCurrencyLookup.Size = new System.Drawing.Size(23, 21);
            this.btnCurrencyLookup.TabIndex = 6;
            this.btnCurrencyLookup.TabStop = false;
            this.btnCurrencyLookup.Text = "...";
            this.btnCurrencyLookup.UseVisualStyleBackColor = true;
            this.btnCurrencyLookup.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // txtCurrency
            // 
            this.txtCurrency.Enabled = false;
            this.txtCurrency.Location = new System.Drawing.Point(73, 226);
            this.txtCurrency.Name = "txtCurrency";
            this.txtCurrency.Size = new System.Drawing.Size(150, 20);
            this.txtCurrency.TabIndex = 80;
            // 
            // chkAllowSettlement
            // 
            this.chkAllowSettlement.AutoSize = true;
            this.chkAllowSettlement.Enabled = false;
            this.chkAllowSettlement.Location = new System.Drawing.Point(15, 216);
            this.chkAllowSettlement.Name = "chkAllowSettlement";
            this.chkAllowSettlement.Size = new System.Drawing.Size(102, 17);
            this.chkAllowSettlement.TabIndex = 4;
            this.chkAllowSettlement.Text = "Allow settlement";
            this.chkAllowSettlement.UseVisualStyleBackColor = true;
            this.chkAllowSettlement.Visible = false;
            // 
            // chkPreventOverTendering
            // 
            this.chkPreventOverTendering.AutoSize = true;
            this.chkPreventOverTendering.Enabled = false;
            this.chkPreventOverTendering.Location = new System.Drawing.Point(15, 236);
            this.chkPreventOverTendering.Name = "chkPreventOverTendering";
            this.chkPreventOverTendering.Size = new System.Drawing.Size(168, 17);
            this.chkPreventOverTendering.TabIndex = 5;
            this.chkPreventOverTendering.Text = "Prevent cashier overtendering";
            this.chkPreventOverTendering.UseVisualStyleBackColor = true;
            this.chkPreventOverTendering.Visible = false;
            // 
            // txtShortCode
            // 
            this.txtShortCode.BackColor = System.Drawing.Color.White;
            this.txtShortCode.Enabled = false;
            this.txtShortCode.Location = new System.Drawing.Point(107, 64);
            this.txtShortCode.MaxLength = 5;
            this.txtShortCode.Name = "txtShortCode";
            this.validationProvider1.SetPerformValidation(this.txtShortCode, true);
            this.txtShortCode.ReadOnly = true;
            this.txtShortCode.Size = new System.Drawing.Size(200, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtShortCode, "ShortCode");
            this.txtShortCode.TabIndex = 2;
            // 
            // lblPrefix
            // 
            this.lblPrefix.AutoSize = true;
            this.lblPrefix.Location = new System.Drawing.Point(18, 67);
            this.lblPrefix.Name = "lblPrefix";
            this.lblPrefix.Size = new System.Drawing.Size(59, 13);
            this.lblPrefix.TabIndex = 61;
            this.lblPrefix.Text = "Shortcode:";
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.Enabled = false;
            this.txtName.Location = new System.Drawing.Point(107, 38);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.validationProvider1.SetPerformValidation(this.txtName, true);
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(300, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtName, "Name");
            this.txtName.TabIndex = 1;
            // 
            // lblFirstName
            // 
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.Location = new System.Drawing.Point(18, 41);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(38, 13);
            this.lblFirstName.TabIndex = 68;
            this.lblFirstName.Text = "Name:";
            // 
            // chkExtinct
            // 
            this.chkExtinct.AutoSize = true;
            this.chkExtinct.Location = new System.Drawing.Point(8, 403);
            this.chkExtinct.Name = "chkExtinct";
            this.chkExtinct.Size = new System.Drawing.Size(123, 17);
            this.chkExtinct.TabIndex = 5;
            this.chkExtinct.Text = "This record is extinct";
            this.chkExtinct.UseVisualStyleBackColor = true;
            // 
            // validationProvider1
            // 
            this.validationProvider1.DXErrorProvider = null;
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "IXLEDEX.MOP.UI.Presentation.MOPPresentation,IXLEDEX.MOP.UI";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.txtMOPId);
            this.veldeBexPanel1.Controls.Add(this.Id);
            this.veldeBexPanel1.Controls.Add(this.ultraGroupBox1);
            this.veldeBexPanel1.Controls.Add(this.ultraGroupBox2);
            this.veldeBexPanel1.Controls.Add(this.txtName);
            this.veldeBexPanel1.Controls.Add(this.lblFirstName);
            this.veldeBexPanel1.Controls.Add(this.lblPrefix);
            this.veldeBexPanel1.Controls.Add(this.txtShortCode);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(690, 379);
            this.veldeBexPanel1.TabIndex = 69;
            // 
            // txtMOPId
            // 
            this.txtMOPId.BackColor = System.Drawing.Color.White;
            this.txtMOPId.Enabled = false;
            this.txtMOPId.Location = new System.Drawing.Point(107, 12);
            this.txtMOPId.Name = "txtMOPId";
            this.txtMOPId.Size = new System.Drawing.Size(150, 20);
            this.txtMOPId.TabIndex = 114;
            // 
            // Id
            // 
            this.Id.AutoSize = true;
            this.Id.Location = new System.Drawing.Point(18, 15);
            this.Id.Name = "Id";
            this.Id.Size = new System.Drawing.Size(21, 13);
            this.Id.TabIndex = 113;
            this.Id.Text = "ID:";
            // 
            // ultraGroupBox1
            // 
            appearance1.BackColor = System.Drawing.Color.Linen;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            this.ultraGroupBox1.ContentAreaAppearance = appearance1;
            this.ultraGroupBox1.ContentPadding.Bottom = 10;
            this.ultraGroupBox1.ContentPadding.Left = 10;
            this.ultraGroupBox1.ContentPadding.Right = 10;
            this.ultraGroupBox1.ContentPadding.Top = 10;
            this.ultraGroupBox1.Controls.Add(this.radWallet);
            this.ultraGroupBox1.Controls.Add(this.lblWalletConfig);
            this.ultraGroupBox1.Controls.Add(this.radDebitNoteAdjusted);
            this.ultraGroupBox1.Controls.Add(this.radDebitNoteIssued);
            this.ultraGroupBox1.Controls.Add(this.radGiftVoucher);
            this.ultraGroupBox1.Controls.Add(this.radRedemtionToken);
            this.ultraGroupBox1.Controls.Add(this.radCreditCard);
            this.ultraGroupBox1.Controls.Add(this.radCash);
            this.ultraGroupBox1.Controls.Add(this.radVoucher);
            this.ultraGroupBox1.Controls.Add(this.radCreditNoteIssued);
            this.ultraGroupBox1.Controls.Add(this.radCreditNoteReceived);
            this.ultraGroupBox1.Controls.Add(this.label1);
            this.ultraGroupBox1.Controls.Add(this.txtCurrency);
            this.ultraGroupBox1.Controls.Add(this.btnCurrencyLookup);
            appearance2.BackColor = System.Drawing.Color.Cyan;
            appearance2.BackColor2 = System.Drawing.Color.White;
            appearance2.FontData.Name = "Tahoma";
            this.ultraGroupBox1.HeaderAppearance = appearance2;
            this.ultraGroupBox1.Location = new System.Drawing.Point(18, 97);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(316, 264);
            this.ultraGroupBox1.TabIndex = 112;
            this.ultraGroupBox1.Text = "Select Mode Of Payment:";
            this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.XP;
            // 
            // radWallet
            // 
            this.radWallet.AutoSize = true;
            this.radWallet.Enabled = false;
            this.radWallet.Location = new System.Drawing.Point(11, 109);
            this.radWallet.Name = "radWallet";
            this.radWallet.Size = new System.Drawing.Size(89, 17);
            this.radWallet.TabIndex = 98;
            this.radWallet.TabStop = true;
            this.radWallet.Text = "Mobile Wallet";
            this.radWallet.UseVisualStyleBackColor = true;
            // 
            // lblWalletConfig
            // 
            this.lblWalletConfig.AutoSize = true;
            this.lblWalletConfig.Location = new System.Drawing.Point(15, 177);
            this.lblWalletConfig.Name = "lblWalletConfig";
            this.lblWalletConfig.Size = new System.Drawing.Size(132, 13);
            this.lblWalletConfig.TabIndex = 88;
            this.lblWalletConfig.TabStop = true;
            this.lblWalletConfig.Text = "&Show Wallet Configuration";
            this.lblWalletConfig.Visible = false;
            this.lblWalletConfig.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblWalletConfig_LinkClicked);
            // 
            // radDebitNoteAdjusted
            // 
            this.radDebitNoteAdjusted.AutoSize = true;
            this.radDebitNoteAdjusted.Enabled = false;
            this.radDebitNoteAdjusted.Location = new System.Drawing.Point(162, 134);
            this.radDebitNoteAdjusted.Name = "radDebitNoteAdjusted";
            this.radDebitNoteAdjusted.Size = new System.Drawing.Size(120, 17);
            this.radDebitNoteAdjusted.TabIndex = 97;
            this.radDebitNoteAdjusted.TabStop = true;
            this.radDebitNoteAdjusted.Text = "Debit Note Adjusted";
            this.radDebitNoteAdjusted.UseVisualStyleBackColor = true;
            // 
            // radDebitNoteIssued
            // 
            this.radDebitNoteIssued.AutoSize = true;
            this.radDebitNoteIssued.Enabled = false;
            this.radDebitNoteIssued.Location = new System.Drawing.Point(162, 109);
            this.radDebitNoteIssued.Name = "radDebitNoteIssued";
            this.radDebitNoteIssued.Size = new System.Drawing.Size(110, 17);
            this.radDebitNoteIssued.TabIndex = 96;
            this.radDebitNoteIssued.TabStop = true;
            this.radDebitNoteIssued.Text = "Debit Note Issued";
            this.radDebitNoteIssued.UseVisualStyleBackColor = true;
            // 
            // radGiftVoucher
            // 
            this.radGiftVoucher.AutoSize = true;
            this.radGiftVoucher.Enabled = false;
            this.radGiftVoucher.Location = new System.Drawing.Point(162, 82);
            this.radGiftVoucher.Name = "radGiftVoucher";
            this.radGiftVoucher.Size = new System.Drawing.Size(84, 17);
            this.radGiftVoucher.TabIndex = 95;
            this.radGiftVoucher.TabStop = true;
            this.radGiftVoucher.Text = "Gift Voucher";
            this.radGiftVoucher.UseVisualStyleBackColor = true;
            // 
            // radRedemtionToken
            // 
            this.radRedemtionToken.AutoSize = true;
            this.radRedemtionToken.Location = new System.Drawing.Point(162, 57);
            this.radRedemtionToken.Name = "radRedemtionToken";
            this.radRedemtionToken.Size = new System.Drawing.Size(110, 17);
            this.radRedemtionToken.TabIndex = 94;
            this.radRedemtionToken.TabStop = true;
            this.radRedemtionToken.Text = "Redemtion Token";
            this.radRedemtionToken.UseVisualStyleBackColor = true;
            // 
            // radCreditCard
            // 
            this.radCreditCard.AutoSize = true;
            this.radCreditCard.Location = new System.Drawing.Point(11, 57);
            this.radCreditCard.Name = "radCreditCard";
            this.radCreditCard.Size = new System.Drawing.Size(77, 17);
            this.radCreditCard.TabIndex = 90;
            this.radCreditCard.TabStop = true;
            this.radCreditCard.Text = "Credit Card";
            this.radCreditCard.UseVisualStyleBackColor = true;
            // 
            // radCash
            // 
            this.radCash.AutoSize = true;
            this.radCash.Location = new System.Drawing.Point(11, 32);
            this.radCash.Name = "radCash";
            this.radCash.Size = new System.Drawing.Size(49, 17);
            this.radCash.TabIndex = 89;
            this.radCash.TabStop = true;
            this.radCash.Text = "Cash";
            this.radCash.UseVisualStyleBackColor = true;
            // 
            // radVoucher
            // 
            this.radVoucher.AutoSize = true;
            this.radVoucher.Location = new System.Drawing.Point(11, 83);
            this.radVoucher.Name = "radVoucher";
            this.radVoucher.Size = new System.Drawing.Size(65, 17);
            this.radVoucher.TabIndex = 91;
            this.radVoucher.TabStop = true;
            this.radVoucher.Text = "Voucher";
            this.radVoucher.UseVisualStyleBackColor = true;
            // 
            // radCreditNoteIssued
            // 
            this.radCreditNoteIssued.AutoSize = true;
            this.radCreditNoteIssued.Location = new System.Drawing.Point(11, 134);
            this.radCreditNoteIssued.Name = "radCreditNoteIssued";
            this.radCreditNoteIssued.Size = new System.Drawing.Size(112, 17);
            this.radCreditNoteIssued.TabIndex = 93;
            this.radCreditNoteIssued.TabStop = true;
            this.radCreditNoteIssued.Text = "Credit Note Issued";
            this.radCreditNoteIssued.UseVisualStyleBackColor = true;
            // 
            // radCreditNoteReceived
            // 
            this.radCreditNoteReceived.AutoSize = true;
            this.radCreditNoteReceived.Location = new System.Drawing.Point(162, 32);
            this.radCreditNoteReceived.Name = "radCreditNoteReceived";
            this.radCreditNoteReceived.Size = new System.Drawing.Size(127, 17);
            this.radCreditNoteReceived.TabIndex = 92;
            this.radCreditNoteReceived.TabStop = true;
            this.radCreditNoteReceived.Text = "Credit Note Received";
            this.radCreditNoteReceived.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 229);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 83;
            this.label1.Text = "Currency:";
            // 
            // ultraGroupBox2
            // 
            appearance3.BackColor = System.Drawing.Color.Linen;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.Color.DarkGray;
            this.ultraGroupBox2.ContentAreaAppearance = appearance3;
            this.ultraGroupBox2.ContentPadding.Bottom = 10;
            this.ultraGroupBox2.ContentPadding.Left = 10;
            this.ultraGroupBox2.ContentPadding.Right = 10;
            this.ultraGroupBox2.ContentPadding.Top = 10;
            this.ultraGroupBox2.Controls.Add(this.chkRestrictLoyalty);
            this.ultraGroupBox2.Controls.Add(this.chkCountApplicable);
            this.ultraGroupBox2.Controls.Add(this.chkAllowNegative);
            this.ultraGroupBox2.Controls.Add(this.pnlBlockedPromoTypes);
            this.ultraGroupBox2.Controls.Add(this.chkBlockedPromotions);
            this.ultraGroupBox2.Controls.Add(this.chkDenoApplicable);
            this.ultraGroupBox2.Controls.Add(this.chkPreventOverTendering);
            this.ultraGroupBox2.Controls.Add(this.chkAllowSettlement);
            appearance4.BackColor = System.Drawing.Color.Cyan;
            appearance4.BackColor2 = System.Drawing.Color.White;
            appearance4.FontData.Name = "Tahoma";
            this.ultraGroupBox2.HeaderAppearance = appearance4;
            this.ultraGroupBox2.Location = new System.Drawing.Point(351, 97);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(318, 264);
            this.ultraGroupBox2.TabIndex = 111;
            this.ultraGroupBox2.Text = "Point Of Sale behaviour for this Mode Of Payment:";
            this.ultraGroupBox2.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.XP;
            // 
            // chkCountApplicable
            // 
            this.chkCountApplicable.AutoSize = true;
            this.chkCountApplicable.Enabled = false;
            this.chkCountApplicable.Location = new System.Drawing.Point(15, 176);
            this.chkCountApplicable.Name = "chkCountApplicable";
            this.chkCountApplicable.Size = new System.Drawing.Size(263, 17);
            this.chkCountApplicable.TabIndex = 7;
            this.chkCountApplicable.Text = "Count based payment transfer and session closure";
            this.chkCountApplicable.UseVisualStyleBackColor = true;
            // 
            // chkAllowNegative
            // 
            this.chkAllowNegative.AutoSize = true;
            this.chkAllowNegative.Location = new System.Drawing.Point(15, 56);
            this.chkAllowNegative.Name = "chkAllowNegative";
            this.chkAllowNegative.Size = new System.Drawing.Size(215, 17);
            this.chkAllowNegative.TabIndex = 1;
            this.chkAllowNegative.Text = "Allow the user to provide negative value";
            this.chkAllowNegative.UseVisualStyleBackColor = true;
            // 
            // pnlBlockedPromoTypes
            // 
            this.pnlBlockedPromoTypes.Controls.Add(this.radBlockBothTypesOfPromo);
            this.pnlBlockedPromoTypes.Controls.Add(this.radBlockBillLevelPromo);
            this.pnlBlockedPromoTypes.Controls.Add(this.radBlockItemPromo);
            this.pnlBlockedPromoTypes.Location = new System.Drawing.Point(17, 99);
            this.pnlBlockedPromoTypes.Name = "pnlBlockedPromoTypes";
            this.pnlBlockedPromoTypes.Size = new System.Drawing.Size(260, 72);
            this.pnlBlockedPromoTypes.TabIndex = 3;
            // 
            // radBlockBothTypesOfPromo
            // 
            this.radBlockBothTypesOfPromo.AutoSize = true;
            this.radBlockBothTypesOfPromo.Location = new System.Drawing.Point(23, 50);
            this.radBlockBothTypesOfPromo.Name = "radBlockBothTypesOfPromo";
            this.radBlockBothTypesOfPromo.Size = new System.Drawing.Size(139, 17);
            this.radBlockBothTypesOfPromo.TabIndex = 2;
            this.radBlockBothTypesOfPromo.TabStop = true;
            this.radBlockBothTypesOfPromo.Text = "Any promotion is applied";
            this.radBlockBothTypesOfPromo.UseVisualStyleBackColor = true;
            // 
            // radBlockBillLevelPromo
            // 
            this.radBlockBillLevelPromo.AutoSize = true;
            this.radBlockBillLevelPromo.Location = new System.Drawing.Point(23, 27);
            this.radBlockBillLevelPromo.Name = "radBlockBillLevelPromo";
            this.radBlockBillLevelPromo.Size = new System.Drawing.Size(172, 17);
            this.radBlockBillLevelPromo.TabIndex = 1;
            this.radBlockBillLevelPromo.TabStop = true;
            this.radBlockBillLevelPromo.Text = "Bill level promotions are applied";
            this.radBlockBillLevelPromo.UseVisualStyleBackColor = true;
            // 
            // radBlockItemPromo
            // 
            this.radBlockItemPromo.AutoSize = true;
            this.radBlockItemPromo.Location = new System.Drawing.Point(23, 4);
            this.radBlockItemPromo.Name = "radBlockItemPromo";
            this.radBlockItemPromo.Size = new System.Drawing.Size(179, 17);
            this.radBlockItemPromo.TabIndex = 0;
            this.radBlockItemPromo.TabStop = true;
            this.radBlockItemPromo.Text = "Item level promotions are applied";
            this.radBlockItemPromo.UseVisualStyleBackColor = true;
            // 
            // chkBlockedPromotions
            // 
            this.chkBlockedPromotions.AutoSize = true;
            this.chkBlockedPromotions.Location = new System.Drawing.Point(15, 80);
            this.chkBlockedPromotions.Name = "chkBlockedPromotions";
            this.chkBlockedPromotions.Size = new System.Drawing.Size(233, 17);
            this.chkBlockedPromotions.TabIndex = 2;
            this.chkBlockedPromotions.Text = "Do not accept payments in this mode when:";
            this.chkBlockedPromotions.UseVisualStyleBackColor = true;
            // 
            // chkDenoApplicable
            // 
            this.chkDenoApplicable.AutoSize = true;
            this.chkDenoApplicable.Enabled = false;
            this.chkDenoApplicable.Location = new System.Drawing.Point(15, 32);
            this.chkDenoApplicable.Name = "chkDenoApplicable";
            this.chkDenoApplicable.Size = new System.Drawing.Size(206, 17);
            this.chkDenoApplicable.TabIndex = 0;
            this.chkDenoApplicable.Text = "Accept denomination based payments";
            this.chkDenoApplicable.UseVisualStyleBackColor = true;
            // 
            // chkRestrictLoyalty
            // 
            this.chkRestrictLoyalty.AutoSize = true;
            this.chkRestrictLoyalty.Location = new System.Drawing.Point(15, 196);
            this.chkRestrictLoyalty.Name = "chkRestrictLoyalty";
            this.chkRestrictLoyalty.Size = new System.Drawing.Size(289, 17);
            this.chkRestrictLoyalty.TabIndex = 8;
            this.chkRestrictLoyalty.Text = "Restrict customer loyalty points for this mode of payment";
            this.chkRestrictLoyalty.UseVisualStyleBackColor = true;
            // 
            // MOPUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.veldeBexPanel1);
            this.Controls.Add(this.chkExtinct);
            this.Controls.Add(this.btnCancel);
            this.Name = "MOPUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(709, 442);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            this.pnlBlockedPromoTypes.ResumeLayout(false);
            this.pnlBlockedPromoTypes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
