/*
 * Edit form for a single reason, built with a ReasonPresentation and the UserAction passed in by
 * the list. Showing the view runs that action: Add starts a new reason, while Edit and Copy load
 * one using the action's filter criteria. In each case the presentation raises DataBindingChanged,
 * and SetDataBinding binds the id, the reason text and the type combo to it. Closing detaches from
 * and disposes the presentation, which disposes the reason model.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using IXLEDEX.Reason.UI.WinForm.Presentation;
using NPOS.Types.Reason;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.Reason.UI.WinForm
{
    public partial class ReasonUI : ViewPart
    {
        public ReasonUI(ReasonPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
           // Only subscribes to DataBindingChanged; the controls are bound later, once
           // ViewPart_Showing has loaded data.
           BindToPresentationModel();
        }

        #region private helpers
		private void BindToPresentationModel() {
            if (_pmodel == null) return;
            this.Name = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel() {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding() {
            // Cleared first because each New or Get raises DataBindingChanged again.
            WindowsHelper.ClearDataBinding(this);
            WindowsHelper.AddDataBinding(txtReasonId, _pmodel, "Text", "Id");
            WindowsHelper.AddDataBinding(txtReason, _pmodel, "Text", "Reason");

            // The combo gets its rows and value column before SelectedValue is bound, so a
            // ReasonType code such as POSRT can select the row shown as POS Return.
            cmbReasonType.DataSource = _pmodel.ReasonTypes;
            cmbReasonType.DisplayMember = "typeDisplay";
            cmbReasonType.ValueMember = "type";
            WindowsHelper.AddDataBinding(cmbReasonType, _pmodel, "SelectedValue","ReasonType");

            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty
        {
            // Reads the presentation, so it holds only from construction until closing sets
            // _pmodel to null.
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing() {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing() {
            // A view built without an action loads nothing and never binds its controls.
            if (_action == null) return;
            switch (_action.Action) {
                case UserActions.Add:
                    _pmodel.New();
                    break;
                case UserActions.Edit:
                    // ActionData is cast to FilterCriteria, as built by Edit in the list
                    // presentation. Add passes null data and is never cast.
                    _pmodel.Get((FilterCriteria)_action.ActionData);
                    break;
                case UserActions.Copy:
                    // Copy loads the source reason exactly as Edit does.
                    _pmodel.Get((FilterCriteria)_action.ActionData);
                    break;
            }
        }

        protected override void Register_Regions() {
        }

        protected override void Unregister_Regions() {
        }

        protected override void Register_Actions() {
        }
        #endregion

        #region events
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Cancel button so that it takes the same path as a click.
            if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();
        }

        private void cmdCancel_Click(object sender, EventArgs e) {
            // Removes this view by its registered name from the region that hosts it.
            this.HostRegion.RemoveView(this.RegisteredName, true);
        }

        private void cmdOK_Click(object sender, EventArgs e) {
            try {
                _pmodel.Save();

                txtReason.Focus();

                if (_action.Action == UserActions.Edit)
                    this.HostRegion.RemoveView(this.RegisteredName);
              }
            catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
		}

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }
        #endregion

        #region Private Class Members
        private IContainer components = null;
        private ReasonPresentation _pmodel;
        private UserAction _action;
        #endregion
        public static int refcount;
    }
}
