/*
 * Shows the reason list in a flex grid bound to a ReasonListPresentation supplied by the
 * constructor. The view binds only when the presentation raises DataBindingChanged, which the
 * first read of List in ViewPart_Showing triggers; each rebinding clears earlier bindings first.
 * Double-clicking a row clicks the Edit button, whose text follows the user's edit rights. Closing
 * the view detaches from and disposes the presentation, and with it the reason model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Reason.UI.WinForm.Presentation;


namespace IXLEDEX.Reason.UI.WinForm
{
    public partial class ReasonList : ViewPart
    {
        public ReasonList(ReasonListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            // Routes grid double-clicks through the Edit button, so both paths run btnEdit_Click.
            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("ReasonList", true);
            BindToPresentationModel();
        }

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
            // Clearing first keeps a repeated DataBindingChanged from adding a second binding to
            // the same property, which WinForms rejects.
            WindowsHelper.ClearDataBinding(this);
            // This read returns the BindingSource already loaded by the read in ViewPart_Showing.
            flexList.SetDataBinding(_pmodel.List, "");
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        protected override void ViewPart_Closing() {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing() {
			if (_pmodel == null) return;
			// The read itself matters: on first use it loads the rows and so triggers
			// SetDataBinding.
			_list = _pmodel.List;
        }

        protected override void Register_Regions() {
        }

        protected override void Unregister_Regions() {
        }

        protected override void Register_Actions() {
        }

        private void btnAdd_Click(object sender, EventArgs e) {
            try {
                _pmodel.Add();
            }
            catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
			}
		}
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e) {
            SetDataBinding();
        }
        private void btnCancel_Click(object sender, EventArgs e) {
            // Wired to the Close button; it removes this view by its registered name from the
            // region that hosts it.
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void btnEdit_Click(object sender, EventArgs e) {
            try {
                _pmodel.Edit();
            }
            catch (Exception ex) {
                // WinFormUIPolicy decides how the failure is handled, and the exception is
                // rethrown only when the policy asks for it.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e) {
            _pmodel.Refresh();
        }

        #region Private Class Members
		private IContainer components = null;
        private ReasonListPresentation _pmodel;
		private BindingSource _list;
		#endregion
    }
}
