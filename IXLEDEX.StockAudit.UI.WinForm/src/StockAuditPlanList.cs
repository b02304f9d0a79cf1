/*
 * Hosts the stock audit plan list grid with View and Close buttons. The view part subscribes to
 * its presentation model's `DataBindingChanged` event. When the view is shown, it reads `List`,
 * which loads the data on first read and raises that event, and the handler then binds the grid.
 * Closing unbinds from the model and disposes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IXLEDEX.StockAudit.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.StockAudit.UI.WinForm
{
    public partial class StockAuditPlanList : VeldeBex.Windows.Forms.Composite.ViewPart
    {
        #region Attributes

        private StockAuditPlanListPresentation _pmodel;
        BindingSource _list;

        #endregion

        #region Constructors

        public StockAuditPlanList(StockAuditPlanListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            // Double-clicking a grid row acts like pressing View.
            flexList.DoubleClickActionButton = btnView;
            flexList.ShowContextMenu("AuditPlanList", true);
            BindToPresentationModel();
        }
        #endregion

        #region UI-Model binding

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            this.Name = _pmodel.DisplayName;
            // Binding waits for this event, which the model raises when `List` is first read in
            // `ViewPart_Showing`.
            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Existing bindings are cleared first; otherwise adding a second binding for
            // "DisplayName" on a repeat call would fail.
            WindowsHelper.ClearDataBinding(this);
            flexList.SetDataBinding((object)_pmodel.List,"");
            base.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }

        #endregion

        #region General events

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(this.RegisteredName);
        }

        private void btnView_Click(object sender, EventArgs e)
        {

            try
            {
                _pmodel.View();

            }
            catch (Exception ex)
            {
                // The "WinFormUIPolicy" exception policy decides whether the error is rethrown or
                // handled here.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }

        }

        #endregion

        #region Abstracts from viewpart

        protected override void ViewPart_Closing()
        {
            // Unbinds from the presentation model and disposes it, and that in turn disposes the
            // domain model.
            UnbindFromPresentationModel();
        }

        protected override void Register_Regions()
        {   //nothing to do here
        }

        protected override void Unregister_Regions()
        {   //nothing to do here
        }

        protected override void Register_Actions()
        {
        }

        protected override void ViewPart_Showing()
        {
            // Reading `List` triggers the first load and the `DataBindingChanged` event that binds
            // the grid.
            _list = _pmodel.List;
        }

        #endregion

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape closes the view the same way the Close button does.
            if (e.KeyCode == Keys.Escape)
                btnClose_Click(btnClose, EventArgs.Empty);

        }
    }
}
