/*
 * Hosts the reason list grid and its filter panel and hands data and actions to
 * ReasonListPresentation. The constructor links grid double-clicks to the Edit button, adds the
 * filter builder and listens for DataBindingChanged. Showing the view reads List, whose first load
 * raises that event and so binds the grid, the edit button text and the display name. Closing
 * unbinds and disposes the presentation model.
 */
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Reason.UI.Presentation;
using System;
using System.Windows.Forms;

namespace IXLEDEX.Reason.UI
{
    public partial class ReasonList : ViewPart
    {
        private ReasonListPresentation _pmodel;
        private BindingSource _list;

        public ReasonList(ReasonListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            
            // Double-clicking a row acts as a click on Edit.
            flexList.DoubleClickActionButton = btnEdit;            
            
            flexList.ShowContextMenu("ReasonList", true);
            
            BindToPresentationModel();
            _pmodel.NewFilterCriteria(pnlFilter);            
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
            // Disposing the model also unregisters its event broker subscription and releases the
            // reason model.
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Cleared first so a repeated event does not add a second binding to the same
            // property, which Windows Forms rejects.
            WindowsHelper.ClearDataBinding(this);

            flexList.SetDataBinding(_pmodel.List, "");
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");

            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            // The read itself is what matters: the first read loads the rows and triggers
            // SetDataBinding.
            _list = _pmodel.List;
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

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(this.RegisteredName);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Edit();
            }
            catch (Exception ex)
            {
                // HandleException returns whether the named policy asks for a rethrow; a bare
                // throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            _pmodel.Refresh();
        }
    }
}
