/*
 * Hosts the terminal editing view: a ViewPart whose controls mirror a TerminalPresentation model,
 * which holds the data and carries out lookups, removals and saving. The constructor only
 * subscribes to the model's DataBindingChanged event, and SetDataBinding builds the control
 * bindings each time that event fires. ViewPart_Showing asks the model for a new record or loads
 * one using the UserAction's filter. Each button handler forwards one call to the model and passes
 * any exception to the "WinFormUIPolicy" exception policy. ViewPart_Closing detaches the event,
 * clears the bindings and disposes the model, after which the view holds no model.
 */
using System;
using System.ComponentModel;
using System.Drawing.Text;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using IXLEDEX.Terminal.UI.WinForm.Presentation;
using NPOS.Types.Terminal;
using IXLEDEX.Terminal;


namespace IXLEDEX.Terminal.UI.WinForm 
{
	public partial class TerminalUI : ViewPart 
	{

        /// <summary>
        /// The model every control binds to and every action is forwarded to; it is set in the
        /// constructor and released, disposed and nulled, only by UnbindFromPresentationModel.
        /// </summary>
        TerminalPresentation _pmodel = null;
        /// <summary>
        /// The request that opened the view; its Action picks New or Get in ViewPart_Showing and
        /// decides in cmdOK_Click whether a successful save also closes the view.
        /// </summary>
        UserAction _action;

        #region Constructor and Destructor

        /// <summary>
        /// InitializeComponent has to run before BindToPresentationModel because the bindings refer
        /// to the controls it creates. A null pmodel leaves the view unbound, but IsDirty and every
        /// handler read _pmodel, so a model is expected here.
        /// </summary>
        public TerminalUI(TerminalPresentation pmodel, UserAction action)
        {
			InitializeComponent();

            _pmodel = pmodel;
            _action = action;

			BindToPresentationModel();
        }

		void BindToPresentationModel() {

            // Without a model there is nothing to bind, so the event subscription below is skipped
            // as well.
            if (_pmodel == null)
                return;

			Name = _pmodel.DisplayName;
            // Only the subscription happens here; control bindings are created in SetDataBinding
            // when the model raises DataBindingChanged, so until then the controls keep their
            // designer defaults.
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

        }

		void UnbindFromPresentationModel()
		{
			// Because this method ends by setting _pmodel to null, the check makes any second call
			// a no-op.
			if (_pmodel == null)
				return;

            // A new delegate for the same instance method compares equal to the one subscribed in
            // BindToPresentationModel, so this removes that handler.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

			// Bindings are cleared before the model is disposed so no control keeps reading from
			// or writing to it afterwards.
			VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

			_pmodel.Dispose();
            _pmodel = null;
        }

		void SetDataBinding()
		{
			// This runs on every DataBindingChanged, so existing bindings are cleared first;
			// WinForms refuses a second binding on the same control property.
			VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
			
			// Each call binds the control property named third to the model member path named
			// fourth; dotted paths such as OutStockPoint.StockPointName reach into nested objects.
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtID, _pmodel, "Text", "Id");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtName, _pmodel, "Text", "Name");
            // The same text box also takes its Enabled state from the model, so whether the name
            // can be edited is decided there.
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtName, _pmodel, "Enabled", "TerminalNameEnabled");
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtInitial, _pmodel, "Text", "Initial");
			// The stock point and scheme boxes are read-only and disabled in the designer; their
			// text only follows the model, which the lookup buttons call into.
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtStockPointName, _pmodel, "Text", "OutStockPoint.StockPointName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSDocSchemeName, _pmodel, "Text", "POSDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtGVDocScheme, _pmodel, "Text", "GVDocScheme.SchemeName");

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtDepositeBillDocScheme, _pmodel, "Text", "DepositBillDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtRefundBillDocScheme, _pmodel, "Text", "RefundBillDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPettyCashDocScheme, _pmodel, "Text", "PTCBillDocScheme.SchemeName");
			
			// The two access radios bind to separate model flags with OnPropertyChanged, so a
			// click reaches the model at once rather than when focus leaves the control.
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radTerminalActive, _pmodel, "Checked", "TerminalAccessAllowedChecked", true, DataSourceUpdateMode.OnPropertyChanged);
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radTerminalBlocked, _pmodel, "Checked", "TerminalAccessBlockedChecked", true, DataSourceUpdateMode.OnPropertyChanged);

            #region Print Reports   

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSGraphicsMode, _pmodel, "Checked", "GraphicsChecked", true, DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSTextMode, _pmodel, "Checked", "TextChecked", true, DataSourceUpdateMode.OnPropertyChanged);

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrientationPortrait, _pmodel, "Checked", "PortraitChecked", true, DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrientationLandscape, _pmodel, "Checked", "LandscapeChecked", true, DataSourceUpdateMode.OnPropertyChanged);

            // Orientation is only selectable in graphics mode: both orientation radios take
            // Enabled from GraphicsChecked, so a false GraphicsChecked disables them.
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrientationPortrait, _pmodel, "Enabled", "GraphicsChecked", true, DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrientationLandscape, _pmodel, "Enabled", "GraphicsChecked", true, DataSourceUpdateMode.OnPropertyChanged);
            
            // The panel and both mode radios share PrintModeSelectionEnabled, so one model flag
            // locks or unlocks the whole printing-mode choice.
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.pnlPrintingMode, _pmodel, "Enabled", "PrintModeSelectionEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSGraphicsMode, _pmodel, "Enabled", "PrintModeSelectionEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSTextMode, _pmodel, "Enabled", "PrintModeSelectionEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
            
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSPrinter, _pmodel, "Text", "TerminalReportSettings.PrinterName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSPaperSize, _pmodel, "Text", "TerminalReportSettings.PaperSize");
            
            // Layout name and engine version both come from TerminalReportSettings.ReportLayout,
            // so changing or removing the layout in the model moves both boxes together.
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSReportLayoutName, _pmodel, "Text", "TerminalReportSettings.ReportLayout.LayoutName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSPrintingVersion, _pmodel, "Text", "TerminalReportSettings.ReportLayout.PrintingVersion");

            // The category list is filled through DataSource rather than a binding and is
            // reassigned on every run of this method; its items display their CategoryDisplay
            // member.
            this.lstReportCategory.DataSource = _pmodel.ReportCategoryList;
            this.lstReportCategory.DisplayMember = "CategoryDisplay";
           
            #endregion

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.chkPlutusIntegratedYes, _pmodel, "Checked", "PlutusIntegratedYesChecked", true, DataSourceUpdateMode.OnPropertyChanged);
            // The combo is a drop-down list, so only its designer items can be chosen and
            // PlutusVersion receives one of them; its Enabled state comes from
            // PlutusVersionEnabled.
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.cmbPlutusVersion, _pmodel, "SelectedItem", "PlutusVersion", true, DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.cmbPlutusVersion, _pmodel, "Enabled", "PlutusVersionEnabled");
			
			
			VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtRFIDPort, _pmodel, "Text", "RFIDPort");

            // The weighing-machine check box and the one-character separator box meet in the
            // model, whose BarcodeSeparatorEnabled decides whether the separator can be typed.
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.chkIsWeighingMechineIntegrated, _pmodel, "Checked", "WeighingMachineYesChecked", true, DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtSeparator, _pmodel, "Text", "BarcodeSeparator");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtSeparator, _pmodel, "Enabled", "BarcodeSeparatorEnabled");
            
            // Whether saving is allowed is decided by the model; the OK button only mirrors
            // SaveEnabled.
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnOK, _pmodel, "Enabled", "SaveEnabled");

			// Binds the view's own DisplayName to the model's, keeping it in step with the model
			// after the one-time Name assignment in BindToPresentationModel.
			this.DataBindings.Add("DisplayName", _pmodel, "DisplayName", true);
		}
		
		#endregion
		
		#region Public Methods
        
        /// <summary>
        /// Delegates to the model, so it can only be read while _pmodel is set, that is before
        /// ViewPart_Closing has run.
        /// </summary>
        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        #endregion

        #region Overriden

        protected override void ViewPart_Closing()
        {
            
            // Releases the model when the view closes; UnbindFromPresentationModel handles the
            // order of unsubscribe, unbind and dispose.
            UnbindFromPresentationModel();
        }


        protected override void Register_Regions()
        {
        }

        /// <summary>
        /// Unregister the GUI References
        /// </summary>
        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        protected override void ViewPart_Showing()
        {
            // A null action leaves the model untouched, as does any action other than Add, View or
            // Edit.
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case UserActions.Add:
                        {
                            _pmodel.New();
                            break;
                        }
                    case UserActions.View:
                        {
                            // View and Edit load the same way; ActionData must be a
                            // FilterCriteria, or the cast throws InvalidCastException before Get
                            // is called.
                            _pmodel.Get((FilterCriteria)_action.ActionData);
                            break;
                        }
                    case UserActions.Edit:
                        {
                            _pmodel.Get((FilterCriteria)_action.ActionData);
                            break;
                        }

                }
            }
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape is routed through the Cancel button, so it follows exactly the path of a
            // click on it.
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }

        #endregion

        #region UI Events handling

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Closes the view by its registered name without calling Save.
            this.HostRegion.RemoveView(this.RegisteredName, true);
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            try {

                // If Save throws, the view stays open and the exception goes to the policy
                // handling below.
                _pmodel.Save();
                
                // Only the View action closes the view after a successful save; Add and Edit keep
                // it open.
                if(_action.Action == UserActions.View)
                    this.HostRegion.RemoveView(this.RegisteredName);

			}
            catch (Exception ex) {
				// HandleException applies the named Enterprise Library policy and returns true
				// when that policy asks for a rethrow; the bare throw keeps the original stack
				// trace. Every handler below repeats this pattern.
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
			}
        }

        void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            // This is the only call site of SetDataBinding, so each model notification rebuilds
            // the full set of bindings.
            SetDataBinding();
        }


        #endregion

        #region --LookUp Events handling----
        private void btnStockPointLookUp_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Lookup buttons only forward to the model, which performs the lookup and holds
                // the result; the bound read-only text box then shows it.
                _pmodel.LookupStockPoint();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnDocSchemeLookUp_Click(object sender, System.EventArgs e)
        {

            try
            {
                _pmodel.LookupPOSDocScheme();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnGVDocSheme_Click(object sender, System.EventArgs e)
        {

            try
            {
                _pmodel.LookupGVDocScheme();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        #region --POS ---
        private void btnPOSGraphicsPrinterLookup_Click(object sender, EventArgs e)
        {
            try
            {
                // Printer and paper size are looked up separately and each has its own remove
                // button.
                _pmodel.LookupPrinters();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnPOSGraphicsPrinterRemove_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPrinter();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnPOSGraphicspaperSizeLookup_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinterPaperSizes();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnPOSGraphicsPaperSizeRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Paper-size removal takes a report category: this POS button passes
                // ReportCategory.POS, while the GRT handler further down passes
                // ReportCategory.GRT.
                _pmodel.RemoveGraphicsPaperSize(ReportCategory.POS);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnPOSReportLayoutLookup_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupReportLayouts();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnPOSReportLayoutRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the report layout in the model; the layout name and engine version boxes
                // both follow it.
                _pmodel.RemoveReportLayout();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        #endregion

        #region --GRT-- 
        /// <summary>
        /// The GRT handlers call the same model methods as the POS ones; only paper-size removal
        /// passes a different category.
        /// </summary>
        private void btnGRTPrinterAdd_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinters();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnGRTPrinterRemove_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPrinter();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnGRTPaperSize_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinterPaperSizes();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnGRTPaperRemove_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPaperSize(ReportCategory.GRT);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        

        #endregion

        #region --GV-- 

        /// <summary>
        /// The GV handlers also call the shared printer and paper-size methods of the model.
        /// </summary>
        private void btnGVAddPrinter_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinters();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnGVPrinterRemove_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPrinter();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnGvAddPaperSize_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinterPaperSizes();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnGVRemovePaper_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPrinter();

            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        #endregion
        #region Send Tab
        private void radio_Click(object sender, EventArgs e)
        {
            // Shift+Tab followed by Tab: SendKeys queues both keystrokes to the active window,
            // moving focus to the previous control in tab order and then forward again.
            System.Windows.Forms.SendKeys.Send("+{TAB}");
            System.Windows.Forms.SendKeys.Send("{TAB}");
        }
        #endregion
      
        
        #endregion

        #region Additional Functions
        private void btnDepositeBillDocScheme_Click(object sender, EventArgs e)
        {
            try
            {
                // The deposit, refund and petty-cash buttons each forward to their own model
                // lookup, whose result appears in the matching read-only scheme box.
                _pmodel.LookupDepositBillDocScheme();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnRefundBillDocScheme_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupRefundBillDocScheme();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnPettyCashDocScheme_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupPettyCashBillDocScheme();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        #endregion
    }



}
