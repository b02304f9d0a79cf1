/*
 * Hosts the charge list view: a read-only grid with Edit, Refresh and Close buttons, all driven by
 * the ChargeListPresentation passed to the constructor. The view subscribes to the model's
 * DataBindingChanged event and rebuilds its bindings each time it fires; the model raises it when
 * its List is first read. Edit and Refresh hand the work to the model and send any exception
 * through the "WinFormUIPolicy" handler. On closing, the view unsubscribes, clears its bindings
 * and disposes the model, so after ViewPart_Closing it holds no model.
 */
using System.Windows.Forms;
using System.Collections.Generic;

using VeldeBex;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Windows.Forms.Composite;

using IXLEDEX.Charge.UI.WinForm.Presentation;
using NPOS.Types.Charge;
using IXLEDEX.Charge.Business;

using VeldeBex.Windows.Forms.Controls;

namespace IXLEDEX.Charge.UI.WinForm
{
    public partial class ChargeList : ViewPart
    {
        private ChargeListPresentation _pmodel;
        BindingSource _list;

        public ChargeList(ChargeListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;

            // Assigning btnEdit as the grid's double-click action button ties row double-clicks to
            // the same Edit path as the button.
            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("ChargeList", true);

            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            // With a null model nothing is subscribed and Name keeps the value the designer set.
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged += new System.EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            this.Name = _pmodel.DisplayName;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged -= new System.EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Bindings are cleared before the model is disposed so no control keeps reading from
            // it.
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Cleared first because this runs on every DataBindingChanged, and WinForms throws if
            // a second binding is added to a property that is already bound.
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

            // Reading List loads and shapes the charge data on its first access.
            flexList.SetDataBinding(_pmodel.List, "");
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");

            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        //Extra Init Behaviour that you want to do on the View's Showing.
        protected override void ViewPart_Showing()
        {
            // Reading List here loads the data if it has not been loaded yet, which raises
            // DataBindingChanged and binds the grid.
            _list = (BindingSource)_pmodel.List;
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

        private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #region Static Stuff

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Close removes this view from its host region under the name it was registered with.
            HostRegion.RemoveView(RegisteredName);
        }

        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.Edit();
            }
            catch (System.Exception x)
            {
                // The policy decides whether the exception is handled here or must propagate; a
                // bare throw keeps the original stack trace.
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(x, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.Refresh();
            }
            catch (System.Exception x)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(x, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        
        #endregion //Static Stuff
    }
}
