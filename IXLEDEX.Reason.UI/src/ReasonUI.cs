/*
 * Detail view for one reason, created by the list's Edit with a UserAction saying what to load.
 * When shown, it asks ReasonPresentation to start a new record or to fetch one by the action's
 * filter criteria. The model's DataBindingChanged event then binds the id, reason text and reason
 * type controls to its properties. The model answers IsDirty, and closing the view unbinds and
 * disposes it.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Reason.UI.Presentation;
using System;
using System.Windows.Forms;

namespace IXLEDEX.Reason.UI
{
    public partial class ReasonUI : ViewPart
    {
        private ReasonPresentation _pmodel;
        /// <summary>
        /// Set at construction and read when the view is shown. If it is null, nothing is loaded.
        /// </summary>
        private UserAction _action;

        public static int refcount = 0;

        public ReasonUI(ReasonPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            this.Name = _pmodel.DisplayName;

            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Cleared first so a repeated DataBindingChanged does not bind the same properties
            // twice.
            WindowsHelper.ClearDataBinding(this);
                      
            WindowsHelper.AddDataBinding(txtReasonId, _pmodel, "Text", "Id");
            WindowsHelper.AddDataBinding(txtReason, _pmodel, "Text", "Reason");
            // The list source and its display and value members are set before SelectedValue is
            // bound, so the bound ReasonType is matched against the type column of ReasonTypes.
            cmbReasonType.DataSource = _pmodel.ReasonTypes;
            cmbReasonType.DisplayMember = "typeDisplay";
            cmbReasonType.ValueMember = "type";
            WindowsHelper.AddDataBinding(cmbReasonType, _pmodel, "SelectedValue", "ReasonType");            

            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            if (_action != null)
            {
                // Edit and Read both load through Get. The list view sends Edit with criteria such
                // as "REASONID = 7".
                switch (_action.Action)
                {
                    case UserActions.New:
                        _pmodel.New();
                        break;
                    case UserActions.Edit:
                        // ActionData must hold a FilterCriteria here, or the cast throws
                        // InvalidCastException.
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    case UserActions.Read:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                }
            }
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
            // Escape acts like the Cancel button and closes the view.
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(this.RegisteredName, true);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Save();
                txtReason.Focus();
                
                if (_action.Action == UserActions.Edit)                  
                    HostRegion.RemoveView(this.RegisteredName);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }
    }
}
