using System;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms;
using C1.Win.C1FlexGrid;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Common.PivotLayoutManager.UI.WinForm.Presentation;

namespace Common.PivotLayoutManager.UI.WinForm
{
    /// <summary>
    /// Application layer representative view class corresponding to the presentation class.
    /// that displays the available source fields for the selected data source
    /// </summary>
    public partial class PivotLayoutSourceFieldSelection : ViewPart
    {
        SelectSourceFieldPresentation _pmodel;
        private UserAction _action;

        #region Initialization
        /// <summary>
        /// View class constructor
        /// </summary>
        public PivotLayoutSourceFieldSelection(SelectSourceFieldPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
            // A double-click on a row clicks OK, so it chooses the field the same way the button
            // does.
            this.flexAvailableFields.DoubleClickActionButton = this.btnOk;
            this.BindToPresentationModel();
        }

        /// <summary>
        /// Bind the class instance with the delegates in the presentation class instance.
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// Unbind the current view class instance from the presentation class instance.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            this.ClearDataBinding();
            // The view owns its presentation model and disposes it on close; after that _pmodel is
            // null, and IsDirty would throw if it were read.
            _pmodel.Dispose();
            _pmodel = null;
        }
        #endregion

        #region Properties
        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }
        #endregion

        #region View Life Circle
        /// <summary>
        /// Set data binding that involves the current view class instance with the delegates in the 
        /// presentation class instance.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            this.SetDataBinding();
        }

        /// <summary>
        /// Dispose the view instance when the view is closing.
        /// </summary>
        protected override void ViewPart_Closing()
        {
            this.UnbindFromPresentationModel();
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Close button, so the view leaves its region the same way a
            // click does.
            if (e.KeyCode == Keys.Escape) btnClose.PerformClick();
        }
        #endregion

        #region Internal Functions
        /// <summary>
        /// Set data binding that involves the current view class instance with the delegates in the 
        /// presentation class instance.
        /// </summary>
        private void SetDataBinding()
        {
            // Old bindings are cleared first, because this runs on every show and on every
            // data-binding change, and adding the DisplayName binding twice would throw.
            ClearDataBinding();
            this.flexAvailableFields.SetDataBinding(
                _pmodel.AvailableSourceFields, "");
            foreach (Column c in flexAvailableFields.Cols)
            {
                // Fixed columns keep their own settings; of the data columns, only field name and
                // data type are shown, matched without regard to case, and both are read-only.
                if (c.Index < this.flexAvailableFields.Cols.Fixed)
                    continue;
                else
                    if (c.Name.ToUpper() == "FIELDNAME" || c.Name.ToUpper() == "DATATYPE")
                    {
                        c.Visible = true;
                        c.AllowEditing = false;
                    }
                    else
                        c.Visible = false;
            }
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.HostRegion.RemoveView(this.RegisteredName, true);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            this.SetDataBinding();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog closes only when the save succeeds, so after an error the dialog
                // stays open for another try.
                _pmodel.Save();
                btnClose.PerformClick();
            }
            catch (Exception ex)
            {
                // The policy decides whether the error goes further; when it says so, the original
                // exception is rethrown with its stack trace kept.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        #endregion
    }
}
