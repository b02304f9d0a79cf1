/*
 * Hosts the edit view for a calculated field: a field name box and a read-only expression box
 * whose values come from data bindings to a PivotLayoutCalculatedFieldPresentation model. The
 * constructor subscribes to the model's DataBindingChanged, and each time that event fires the
 * controls are rebound from scratch. When the view is shown, the user action decides whether the
 * model starts a new field or loads one by filter criteria. OK saves and then closes through the
 * Close button, and closing the view unbinds, disposes and drops the model, so the view cannot be
 * reused afterwards.
 */
using System;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Common.PivotLayoutManager.UI.WinForm.Presentation;
using VeldeBex;
using VeldeBex.Core;

namespace Common.PivotLayoutManager.UI.WinForm
{
    public partial class PivotLayoutCalculatedFieldDetails : ViewPart
    {
        PivotLayoutCalculatedFieldPresentation _pmodel;
        UserAction _action;

        public PivotLayoutCalculatedFieldDetails(PivotLayoutCalculatedFieldPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
            this.InitialFocus = txtFieldName;

            // Subscribing here, before ViewPart_Showing calls New or Get, means a binding change
            // raised by those calls reaches SetDataBinding.
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Showing()
        {
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case VeldeBex.UserActions.New:
                        // Any action other than New or Open, or a null action, leaves the model
                        // untouched. For Open, ActionData must be a FilterCriteria or the cast
                        // throws.
                        _pmodel.New();
                        break;
                    case VeldeBex.UserActions.Open:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    
                }
            }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        public override void ProcessParentKeyDownEvent(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape) btnClose.PerformClick();
        }

        private void SetDataBinding()
        {
            // Bindings are cleared first because the model can raise DataBindingChanged more than
            // once. WinForms rejects a second binding to the same control property, so the Add
            // calls would throw without this step.
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            txtFieldName.DataBindings.Add("Text", _pmodel, "FieldName", true);
            txtExpression.DataBindings.Add("Text", _pmodel, "Expression", true);
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(this.RegisteredName, true);
        }

        private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Close runs only after Save returns. If Save throws, the view stays open with the
                // user's input, and the WinFormUIPolicy policy decides whether the exception is
                // rethrown.
                _pmodel.Save();
                btnClose.PerformClick();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnSelectExpression_Click(object sender, EventArgs e)
        {
            try
            {
                // The expression box is disabled in the designer, so this editor is the only way
                // to change it in the view. The new value shows up through the Expression binding.
                _pmodel.OpenUnboundExpressionEditor();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

    }
}
