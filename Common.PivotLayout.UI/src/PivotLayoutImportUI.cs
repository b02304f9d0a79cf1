/*
 * A view that lets the user pick a folder and import one or all of its layouts through a
 * presentation model. The constructor stores the model and subscribes to its DataBindingChanged
 * event. Bindings are built when the view shows and rebuilt each time that event fires. Closing
 * detaches the handler, clears bindings, disposes the model and drops the reference. Handlers for
 * showing, Import, Import All and folder selection route exceptions through the "WinFormUIPolicy"
 * exception policy and rethrow only when it asks.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Common.PivotLayout.UI.Presentation;
using VeldeBex.Windows.Forms.Controls;

namespace Common.PivotLayout.UI
{
    public partial class PivotLayoutImportUI : ViewPart
    {
        /// <summary>
        /// Owned by this view: UnbindFromPresentationModel disposes it and sets it to null.
        /// </summary>
        PivotLayoutImportPresentation _pmodel;


        /// <param name="pmodel"></param>
        public PivotLayoutImportUI(PivotLayoutImportPresentation pmodel)
        {
            InitializeComponent();

            // intialize presentation model
            _pmodel = pmodel;

            base.InitialFocus = txtLayoutFolder;

            // initialize data binindg
            BindToPresentationModel();
        }                

        /// <summary>
        /// Bind to Presentation Model.
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null)
                return;

            // Lets the model trigger a full rebuild of the bindings via
            // _pmodel_DataBindingChanged.
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }          

        /// <summary>
        /// Unbind from Presentation Model.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            // A new delegate instance still unsubscribes, because delegates compare equal by
            // target and method.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            // Bindings are cleared before Dispose so no control keeps reading from a disposed
            // model.
            this.ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        /// <returns>True if the View should ask before closing, 
        /// false if the View should close without asking</returns>
        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        /// <summary>
        /// Called when [showing].
        /// </summary>
        protected override void ViewPart_Showing()
        {
            try
            {
                SetDataBinding();
            }
            catch (Exception exp)
            {
                // HandleException returns true when the policy wants the exception propagated; the
                // bare throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Called when [closing].
        /// </summary>
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        /// <summary>
        /// Processes the parent key down event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape clicks the Close button, so closing by key follows the same path as the
            // button.
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
        }

        private void SetDataBinding()
        {
            // Clearing first keeps a rebuild from binding the same control property twice, which
            // WinForms rejects with an ArgumentException.
            this.ClearDataBinding();

            // Only the folder path uses OnPropertyChanged, so each keystroke or browsed path
            // reaches LayoutFolderPath at once; the other boxes are read-only.
            this.AddDataBinding(txtLayoutFolder, _pmodel, "Text", "LayoutFolderPath", true, DataSourceUpdateMode.OnPropertyChanged);

            this.AddDataBinding(txtReportCategory, _pmodel, "Text", "ReportCategory");
            this.AddDataBinding(txtReportDisplayName, _pmodel, "Text", "ReportTypeDisplay");
            this.AddDataBinding(txtReportLayoutName, _pmodel, "Text", "LayoutName");
            this.AddDataBinding(txtSubCategory, _pmodel, "Text", "ReportSubCategory");
            this.AddDataBinding(txtSourceName, _pmodel, "Text", "ReportSourceName");
            this.AddDataBinding(txtSourceType, _pmodel, "Text", "ReportSourceType");
            this.AddDataBinding(txtPageOrientation, _pmodel, "Text", "PageOrientation");
            this.AddDataBinding(txtPageSize, _pmodel, "Text", "PageSize");

            // Assigned directly rather than bound, so each rebuild shows whatever collection
            // AvailableLayouts holds at that moment.
            lstLayouts.DataSource = _pmodel.AvailableLayouts;

            // Set title
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Import();
            }
            catch (Exception exp)
            {
                bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Removes this view from its host region by its registered name.
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            try
            {
                if (flbdLayOut.ShowDialog() == DialogResult.OK)
                    txtLayoutFolder.Text = flbdLayOut.SelectedPath;
            }
            catch (Exception exp)
            {
                bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnImportAll_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ImportAll();
            }
            catch (Exception exp)
            {
                bool rethrow = ExceptionPolicy.HandleException(exp, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
    }
}
