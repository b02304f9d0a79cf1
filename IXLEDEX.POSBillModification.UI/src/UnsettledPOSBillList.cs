using System;
using System.Windows.Forms;
using IXLEDEX.POSBillModification.UI.Presentation;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Types.Lists;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.POSBillModification.UI
{
    /// <summary>
    /// The UI component for displaying a selectable list of POS bill.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is the list presenter specific UI part for displaying a selectable list of POS bill. 
    /// For a list presenter presenting list of POS bill, its UI counterpart can inherit from this user
    /// control and act as its UI. 
    /// </para>
    /// </remarks>
    public partial class UnsettledPOSBillList : ViewPart
    {
        #region Private/Protected variables

        /// <summary>
        /// The presentation model to be assigned from any derived UserControl against
        /// which this view will be bound.
        /// </summary>
        private POSBillMoficationListPresentation _pmodel;

        /// <summary>
        /// Holds the presenter's binding source once the view is shown. Nothing in this class reads
        /// it back.
        /// </summary>
        private BindingSource _list;
        #endregion

        #region Constructor methods

        /// <summary>
        /// Parameterised contructor which takes the POS bill presentation model as the input.
        /// </summary>
        /// <param name="pmodel"></param>
        public UnsettledPOSBillList(POSBillMoficationListPresentation pmodel)
        {
            InitializeComponent();

            _pmodel = pmodel;

            // Double-clicking a grid row acts like pressing the Modify button, so both paths end
            // in the same Edit call.
            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("POSBillList", true);
            // Must come after _pmodel is assigned, because binding reads DisplayName and
            // subscribes to its DataBindingChanged event.
            BindToPresentationModel();

            // The filter builder control is docked into pnlFilter. Without this call the filter
            // panel stays empty.
            _pmodel.NewFilterCriteria(pnlFilter);
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Subscribe to the presentation model events
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            Name = _pmodel.DisplayName;

            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        /// <summary>
        /// Unsubscribe from bound events
        /// </summary>
        /// <remarks>
        /// <para>
        /// There is no need to remove these events on object dispose, as the publisher here is
        /// the bound UI object which will be disposed simultaneously.
        /// </para>
        /// </remarks>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;

            // Bindings are cleared before the presentation model is disposed, so no binding is
            // left pointing at a disposed object.
            WindowsHelper.ClearDataBinding(this);

            _pmodel.Dispose();
            // After this the null checks above turn a second unbind into a no-op.
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clears the earlier bindings first. Adding "Text" or "DisplayName" twice to the same
            // DataBindings collection throws, and this runs each time the model raises
            // DataBindingChanged.
            WindowsHelper.ClearDataBinding(this);
            // Reading _pmodel.List loads the bills on first access and raises DataBindingChanged.
            // That event comes back into this method, so the first load binds twice.
            flexList.SetDataBinding(_pmodel.List, string.Empty);
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }
        #endregion

        #region Event Handlers

        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(RegisteredName);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Edit();
            }
            catch (Exception exception)
            {
                // The "WinFormUIPolicy" policy decides whether the exception is swallowed after
                // handling or thrown on to the caller.
                bool rethrow = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnExportReportData_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ExportReportDesignData();
            }
            catch (Exception exception)
            {
                bool rethrow = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        #endregion

        #region CompositeUI Event Handlers

        /// <summary>
        /// Unbind the presentation from domain object
        /// </summary>
        protected override void ViewPart_Closing()
        {
            // Unbinding disposes the presentation model. No _pmodel member may be used after the
            // view starts closing.
            UnbindFromPresentationModel();
        }

        /// <summary>
        /// Handler for registering UI specific regions
        /// </summary>
        protected override void Register_Regions()
        { }

        /// <summary>
        /// Handler for unregistering views and regions
        /// that this part registered with RegisterRegions()
        /// </summary>
        protected override void Unregister_Regions()
        { }

        /// <summary>
        /// Overrideable handler for registering actions
        /// that this part should receive notifications for
        /// </summary>
        protected override void Register_Actions()
        { }

        /// <summary>
        /// Handler for data binding UI to presentation
        /// when it is bound to the UIExtensionSite
        /// </summary>
        protected override void ViewPart_Showing()
        {
            // Reading List here also triggers the first data load if it has not happened yet.
            _list = _pmodel.List;
        }
        #endregion

        #region Keyboard Event Handlers

        /// <summary>
        /// Handler for receiving KeyDown events from hosted user controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void ProcessParentKeyDownEvent(object sender,
            KeyEventArgs e)
        {
            // Escape takes the same path as the Close button and removes the view from its host
            // region.
            if (e.KeyCode == Keys.Escape)
                this.btnClose_Click(btnClose, EventArgs.Empty);
        }
        #endregion
    }
}
