/*
 * Shows a bill-entry form whose fields are bound to a presentation model, and loads a new or
 * existing record when the view is shown, based on the requested user action. The constructor only
 * subscribes to the model's DataBindingChanged event. Each time the model raises that event, every
 * control binding is rebuilt. OK saves through the model, the account button runs the model's
 * lookup, and exceptions from either go through the "WinFormUIPolicy" exception policy. Closing
 * the view unbinds everything and disposes the model.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using IXLEDEX.PTCBill.UI.Presentation;
using VeldeBex.Windows;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using NPOS.Types;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using C1.Win.C1Input;

namespace IXLEDEX.PTCBill.UI
{
    public partial class PTCBillUI : VeldeBex.Windows.Forms.Composite.ViewPart
    {
        /// <summary>
        /// This view owns the model: it is disposed and set to null in UnbindFromPresentationModel.
        /// </summary>
        private PTCBillPresentation _pmodel;
        /// <summary>
        /// Decides which load path ViewPart_Showing takes and whether a successful save closes the
        /// view.
        /// </summary>
        private UserAction _action;

        public PTCBillUI(PTCBillPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
            // Only the event is hooked here; controls are bound later, when the model raises
            // DataBindingChanged.
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            // With a null model nothing is subscribed, so no bindings are ever created.
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            // Unsubscribing comes first so a late event cannot rebuild bindings against a model
            // that is about to be disposed; the bindings are also cleared before disposal.
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            this.ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Every rebuild starts from no bindings, so a repeated DataBindingChanged does not
            // bind the same control property twice.
            this.ClearDataBinding();
            this.AddDataBinding(this.txtBillNo, _pmodel, "Text", "BillNo");
            this.dtpBillDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            // OnPropertyChanged writes each date change to the model as soon as it happens, not
            // when the control is validated.
            this.AddDataBinding(this.dtpBillDate, _pmodel, "Value", "BillDate", true, DataSourceUpdateMode.OnPropertyChanged);
            this.AddDataBinding(this.txtAccount, _pmodel, "Text", "PTCHead.PTCName"); //Display Account Name
            // The item list comes from the model; the chosen item exposes PTCHeadType as its value
            // and PTCHeadTypeDisplay as its text.
            this.dtpType.DataSource = _pmodel.PTCHeadTypeList;
            this.dtpType.DisplayMember = "PTCHeadTypeDisplay";
            this.dtpType.ValueMember = "PTCHeadType";            
            this.AddDataBinding(this.dtpType, _pmodel, "Enabled", "TypeEnabled");
            // dtpBillDate has two bindings on different properties: Value and Enabled.
            this.AddDataBinding(this.dtpBillDate, _pmodel, "Enabled", "PTCBillDateEnabled");
            this.AddDataBinding(this.txtRemarks, _pmodel, "Text", "Remarks");
            this.txtAmount.CustomFormat = VeldeBex.AppContext.NumberFormatAmount;
            this.AddDataBinding(this.txtAmount, _pmodel, "Value", "Amount", true);
            this.AddDataBinding(this.btnOK, _pmodel, "Enabled", "SaveEnabled");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
            this.AddDataBinding(this.txtRefDocNo, _pmodel, "Text", "RefDocNo");   // reference bill no
            this.dtpRefDocDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            this.AddDataBinding(this.dtpRefDocDate, _pmodel, "Value", "RefDocDate", true, DataSourceUpdateMode.OnPropertyChanged);  //Reference bill Date
        }

        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Showing()
        {
            // With a null action, or an action other than the three listed, nothing is loaded into
            // the model.
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case UserActions.New:
                        _pmodel.New();
                        break;
                    case UserActions.Edit:
                        // Edit and Open load the same way; ActionData must be a FilterCriteria, or
                        // the cast throws.
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    case UserActions.Open:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                }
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
            // Escape goes through the Cancel button, so it closes the view the same way Cancel
            // does.
            if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void btnAccountLookup_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupPTCHead();
            }
            catch (Exception ex)
            {
                // HandleException applies the named policy and returns whether the exception
                // should be rethrown; a bare throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Save();
                // Only Edit closes the view after saving; a New or Open view stays open.
                if (_action.Action == UserActions.Edit)
                    HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
    }
}
