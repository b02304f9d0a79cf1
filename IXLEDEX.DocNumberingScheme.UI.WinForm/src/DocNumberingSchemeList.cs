/*
 * Hosts the list of document numbering schemes as a view part: a read-only grid fills the view
 * above Edit, Refresh and Close buttons, and a DocNumberingSchemeListPresentation drives all of
 * it. The constructor subscribes to the presentation model's DataBindingChanged event. Whenever
 * that event arrives, SetDataBinding binds the grid, the Edit button's caption and the view's
 * DisplayName. Showing the view reads the model's List, which builds the data on first access, and
 * closing it unsubscribes from and disposes the model. Edit and Refresh clicks forward to the
 * model and route exceptions through the "WinFormUIPolicy" exception policy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXLEDEX.DocNumberingScheme.UI.WinForm.Presentation;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.DocNumberingScheme.UI.WinForm
{
    public partial class DocNumberingSchemeList : VeldeBex.Windows.Forms.Composite.ViewPart
    {
        private DocNumberingSchemeListPresentation _pmodel;
        private BindingSource _list;
        #region 'Constructor'
        public DocNumberingSchemeList(DocNumberingSchemeListPresentation pmodel)
        {
            InitializeComponent();

            _pmodel = pmodel;

            // Double-clicking a grid row is tied to the Edit button, so a row can open its scheme
            // without pressing Edit.
            flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("DocNumberingList", true);

            BindToPresentationModel();
        }
        #endregion  

        #region 'Bind/Unbind From PmModel'
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            // The handler is removed before Dispose so no DataBindingChanged reaches this view
            // while the model is torn down; after this the view holds no model.
            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

            _pmodel.Dispose();
            _pmodel = null;
        }
        #endregion

        #region 'Set DataBinding'
        private void SetDataBinding()
        {
            _list = _pmodel.List;
            // SetDataBinding runs on every DataBindingChanged, and WinForms refuses a second
            // binding to the same property, so existing bindings are cleared before Text and
            // DisplayName are bound again.
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

            flexList.SetDataBinding(_list, "");
            // The caption is "&Edit" or "&View" depending on whether the user may edit schemes.
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");            
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }
        #endregion

        #region 'Events for Region System'
        protected override void ViewPart_Showing()
        {
            // Reading List makes the presentation model fetch and set up its data the first time;
            // the grid itself is bound in SetDataBinding.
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
        #endregion
    
        #region 'Events for Presentation Model'
        private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)        
        {
            SetDataBinding();
        }
        #endregion

        #region 'Events for UI'
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close removes this view from its host region by the name it was registered under.
            HostRegion.RemoveView(RegisteredName);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Edit();
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy asks for a rethrow, and the bare
                // throw keeps the original stack trace; otherwise the exception stops here.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Refresh();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy")) throw;
            }
        }
        #endregion
        
    }
}
