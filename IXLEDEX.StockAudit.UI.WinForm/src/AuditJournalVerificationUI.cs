using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXLEDEX.StockAudit.UI.WinForm.Presentation;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using NPOS.Types.Inventory;
using Common.Types;
using VeldeBex.Lists;
using C1.Win.C1FlexGrid;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using NPOS.Types.StockAudit;
using RawDataViewer = Common.PivotLayout.UI.RawDataViewer;

namespace IXLEDEX.StockAudit.UI.WinForm
{
    public partial class AuditJournalVerificationUI : VeldeBex.Windows.Forms.Composite.ViewPart
    {
        #region Construction and Finalization
   
        public AuditJournalVerificationUI(AuditJournalVerificationPresentation pmodel, int auditJournalId)
        {
            InitializeComponent();
            // Store the calling params.
            _auditJournalId = auditJournalId;
            // Store the presentation model.
            _pmodel = pmodel;

            // Allow Right-to-Left Sizing of this User Control
            this.SupportsSizing = true;

            // Bind to the presentation model
            BindToPresentationModel();
        }

        #endregion
    
        #region Binding Methods.

        // Bind this form to the Presentation Model
        private void BindToPresentationModel()
        {
            // A null model leaves the view unbound for good; SetDataBinding never runs, so the
            // fields stay empty.
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        // Release the form from binding to the Presentation Model
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            // Release the events first.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Release the databinding second.
            WindowsHelper.ClearDataBinding(this);

            // Dispose, implicit unsubscribe from the event.
            _pmodel.Dispose();

            // Lastly release the presentation model itself.
            _pmodel = null;
        }
     
        // Control the data binding on this form.
        private void SetDataBinding()
        {
            //clear data binding
            WindowsHelper.ClearDataBinding(this);

            #region Data Bind to Verification list
            // Rebinding the pivot grid replaces the designer's empty binding source with the
            // presentation model's list, so the grid shows no rows until the model raises
            // DataBindingChanged.
            pvcAuditJournalVerification.DataSource = _pmodel.List;
            #endregion
            WindowsHelper.AddDataBinding(this.txtName, _pmodel, "Text", "PlanName");
            // The format is set before each date binding, so the bound value is displayed in the
            // application's short date pattern.
            this.dtpBookStkDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(this.dtpBookStkDate, _pmodel, "Value", "BookStockDate", true);
            this.dtpAuditStrdate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(this.dtpAuditStrdate, _pmodel, "Value", "AuditStartDate", true);
            this.dtpAuditEndDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(this.dtpAuditEndDate, _pmodel, "Value", "AuditEndDate", true);
            // The view's DisplayName follows the model, so the host shows the journal's name and
            // not a fixed caption.
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
      } 
        #endregion
      
        #region Members of ViewPart

        // DirtyFlag indicates the data on View has changed from Model
        public override bool IsDirty
        {
            get
            {
                // Reads the model directly; once closing has set the model to null, this throws.
                return _pmodel.IsDirty;
            }
        }

        // Routine run when the view is shown.
        protected override void ViewPart_Showing()
        {
            // This only caches the model's list; the grid itself is bound in SetDataBinding.
            _AuditJournalVerificationList = _pmodel.List;
        }

        //Backup routine before closing, override the base class to do something.
        protected override void ViewPart_Closing()
        {
            // Make sure we kill the xdg subscriptions so as to not get "double" event handling.
            UnbindFromPresentationModel();
        }

        //This overriden method registers regions that we are interested in subscribing to.
        protected override void Register_Regions()
        {
        }

        //This overriden method un-registers regions that subscribed.
        protected override void Unregister_Regions()
        {
        }

        // This overriden method registers actions that must only
        // be enabled or visible when this view is active is status
        protected override void Register_Actions() { }

        // Adhere to IMessageMapSubscriber interface.
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
        }

        #endregion
    
        #region Event Handlers   
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Removing the view with true leads through closing, which unbinds and disposes the
            // presentation model.
            HostRegion.RemoveView(RegisteredName, true);
        }
        private void AdvancedBindableFlex_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e){ }
        #endregion

        #region ControlEvents
        #region Mouse Down Event
        /// <summary>
        /// To show Raw Data
        /// </summary>
        private void veldeBexPanel2_MouseDown(object sender, MouseEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                if (e.Button == MouseButtons.Right)
                {
                    RawDataViewer p = new RawDataViewer(pvcAuditJournalVerification.DataSource);
                    p.ShowDialog();
                    // The dialog is disposed at once after it closes, since ShowDialog does not
                    // dispose a modal form.
                    p.Dispose();
                    p = null;
                }
            }
        }
        #endregion
    
        #region Preview Click
        /// <summary>
        /// Preview Gird
        /// </summary>
        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Preview(this.pvcAuditJournalVerification);
            }
            catch (Exception ex)
            {

                // The policy decides whether to rethrow. Only a true result propagates the
                // original exception with its stack trace; otherwise the error is absorbed and the
                // view stays open.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                {
                    throw;
                }
            }
        }
      
        #endregion
      
        #endregion

        #region Fields
        #region Declarations
        private AuditJournalVerificationPresentation _pmodel;
        private UserAction _action;
        private BindingSource _AuditJournalVerificationList;
        private int _auditJournalId;
        #endregion
        #endregion
   
    }
}
