/*
 * Shows a grid of pivot layouts with View, Delete, Extract and Close buttons, and sends each
 * button to the presentation model passed to the constructor. The constructor subscribes to the
 * model's DataBindingChanged event, and the grid, display name and button visibility are bound
 * only when that event fires. Errors from model calls go through the WinFormUIPolicy exception
 * policy, which decides whether they are rethrown. On closing, the view unsubscribes, clears its
 * bindings and disposes the model, so the model's lifetime ends with this view.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace Common.PivotLayout.UI
{
    public partial class PivotLayoutList : VeldeBex.Windows.Forms.Composite.ViewPart
    {
        private Common.PivotLayout.UI.Presentation.PivotLayoutListPresentation _pmodel;
        private BindingSource _list;

        public PivotLayoutList(Common.PivotLayout.UI.Presentation.PivotLayoutListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;

            // Makes the View button the grid's double-click action, so a double-click is meant to
            // take the same Preview path as clicking View.
            flexList.DoubleClickActionButton = this.btnPreview;

            flexList.ShowContextMenu("PivotLayoutList", true);

            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            // With a null model no handler is attached, so SetDataBinding never runs and the view
            // stays unbound.
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Name is copied once here; later DisplayName changes reach the view only through the
            // binding added in SetDataBinding.
            this.Name = _pmodel.DisplayName;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            // A new delegate instance removes the earlier one because delegates for the same
            // method and target compare equal.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            this.ClearDataBinding();
            // The field is nulled after disposal so a second call stops at the guard instead of
            // disposing twice.
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first stops repeated DataBindingChanged events from binding the same
            // property twice, which Windows Forms rejects with an exception.
            this.ClearDataBinding();

            flexList.SetDataBinding(_pmodel.List, "");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");

            // Delete and Extract both follow ExtractEnabled, so they always show or hide together.
            btnExtractLayout.AddDataBinding(_pmodel, "Visible", "ExtractEnabled");
            btnDelete.AddDataBinding(_pmodel, "Visible", "ExtractEnabled");
        }

        protected override void ViewPart_Showing()
        {
            _list = _pmodel.List;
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

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #region Event Handler

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Delete();
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy asks for a rethrow; the bare throw
                // keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Preview();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void btnExtractLayout_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ExtractLayout();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion

    }
}
