/*
 * Shows the gift voucher bill list in a grid with Issue, Edit, Print and Close buttons, and passes
 * every action to a GVBillListPresentation. The constructor subscribes to the model's
 * DataBindingChanged event. When ViewPart_Showing first reads the model's List, the model loads
 * its data and raises that event, and SetDataBinding then binds the grid and the button states.
 * Closing unsubscribes, clears the bindings and disposes the model, so the view is not reused
 * after ViewPart_Closing.
 */
namespace IXLEDEX.GiftVoucher.UI.WinForm
{
    using System;
    using System.Windows.Forms;

    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.Composite;
    using VeldeBex.Windows.Forms.Controls;

    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

    using NPOS.Types.GiftVoucher;
    using C1.Win.C1Input;
    using IXLEDEX.GiftVoucher.UI.WinForm.Presentation;

    /// <summary>
    /// Summary description for GVList.
    /// </summary>
    public partial class GVBillList : ViewPart
    {
        #region Class Constructor

        public GVBillList(GVBillListPresentation pmodel)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            _pmodel = pmodel;

            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("GVBillList", true);
            BindToPresentationModel();
        } 

        #endregion

        #region Data Binding

        /// <summary>
        /// With no model there is nothing to bind. Otherwise the view takes its name from the model
        /// and binds no controls until DataBindingChanged is raised.
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            base.Name = _pmodel.DisplayName;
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

        /// <summary>
        /// Runs each time the model raises DataBindingChanged. Existing bindings are cleared first
        /// because WinForms rejects a second binding to the same control property. Reading
        /// _pmodel.List here does not reload, because the model loads only while its data set is
        /// still unloaded.
        /// </summary>
        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);

            flexList.SetDataBinding(_pmodel.List, "");

            //Set button text
            btnIssue.DataBindings.Add("Enabled", _pmodel, "AddEnabled");
            // The Edit button is relabelled "&View" when the user lacks edit rights.
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");
            btnPrint.DataBindings.Add("Enabled", _pmodel, "ReprintEnabled");
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Wired to the Issue button. HandleException returns true when WinFormUIPolicy asks for a
        /// rethrow, and the bare throw keeps the original stack trace.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Add();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Edit();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Removing the view from its host region closes it. Pressing Escape in
            // ProcessParentKeyDownEvent takes the same path.
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        #endregion

        #region Class Methods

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

        /// <summary>
        /// The first read of List here makes the model load and raise DataBindingChanged, which
        /// binds the grid.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            _list = _pmodel.List;
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) btnClose_Click(btnClose, EventArgs.Empty);
        }

        #endregion

        #region Private Members

        private GVBillListPresentation _pmodel;
        private System.Windows.Forms.BindingSource _list;

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }
        #endregion

        private void btnPrint_Click(object sender, EventArgs e)
        {
            _pmodel.ShowGVReport();
        }
    }
}
