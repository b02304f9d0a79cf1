/*
 * Shows one audit count record by binding form controls to an AuditCountPresentation model. The
 * constructor subscribes to the model's DataBindingChanged event, and every raise of that event
 * rebuilds all control bindings. When the view is shown, the UserAction decides whether the model
 * creates a new record or loads one by filter criteria. The buttons hand work to the model:
 * saving, or looking up a journal or stock point. Failures go through the "WinFormUIPolicy"
 * exception policy. Closing the view unbinds the controls and disposes the model.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using Common.Types;
using NPOS.Types;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Lists;
using IXLEDEX.StockAudit;
using VeldeBex.Windows.Forms;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.UI.WinForm
{
    public partial class AuditCountUI :VeldeBex.Windows.Forms.Composite.ViewPart
    {
        /// <summary>
        /// If pmodel is null, no handler is subscribed, so SetDataBinding never runs and the
        /// controls stay unbound.
        /// </summary>
        public AuditCountUI(IXLEDEX.StockAudit.UI.WinForm.Presentation.AuditCountPresentation pmodel, UserAction action)
        {
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;
            // The handler is attached before ViewPart_Showing calls New or Get, so a
            // DataBindingChanged raised by those calls reaches this view.
            BindToPresentationModel();

            this.Load += new System.EventHandler(AuditCountUI_Load);
        }

        private IXLEDEX.StockAudit.UI.WinForm.Presentation.AuditCountPresentation _pmodel;
        private UserAction _action;
        private bool _loaded;

        private void BindToPresentationModel()
        {
            if (_pmodel == null)
                return;
           
            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// The handler is detached first, so an event raised during Dispose cannot rebind to a
        /// model being torn down. Setting _pmodel to null makes a second call return early.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;
         
            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            this.ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first keeps repeated DataBindingChanged raises from stacking duplicate
            // bindings on the same control property.
            this.ClearDataBinding();
            
            this.txtID.AddDataBinding(_pmodel, "Text", "Id");
            this.txtAuditJournalId.AddDataBinding(_pmodel, "Text", "AuditJournal.JournalName");
            this.txtStockPoint.AddDataBinding(_pmodel, "Text", "StockPoint.StockPointName");
            this.txtPlanName.AddDataBinding(_pmodel, "Text", "AuditJournal.AuditPlanName");
            this.txtStatus.AddDataBinding(_pmodel, "Text", "Status");
            // Each date control gets the application's short date format before it is bound, so
            // bound values show in that format.
            this.dtpCountDate.CustomFormat = AppContext.ShortDateFormat;
            this.dtpCountDate.AddDataBinding(_pmodel, "Value", "CountDate",true);
            this.dtpAuditStrdate.CustomFormat = AppContext.ShortDateFormat;
            this.dtpAuditStrdate.AddDataBinding(_pmodel, "Value", "AuditJournal.AuditStartDate",true);
            this.dtpAuditEndDate.CustomFormat = AppContext.ShortDateFormat;
            this.dtpAuditEndDate.AddDataBinding(_pmodel, "Value", "AuditJournal.AuditEndDate",true);
            this.txtRemarks.AddDataBinding(_pmodel, "Text", "Remarks");
            // btnOk and dtpCountDate both follow SaveEnabled, so when saving is off the count date
            // is locked too.
            this.btnOk.AddDataBinding(_pmodel, "Enabled", "SaveEnabled");
            this.dtpCountDate.AddDataBinding(_pmodel, "Enabled", "SaveEnabled");

            // Binding DisplayName lets the view's title follow the model's DisplayName.
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

       
         private void AuditCountUI_Load(object sender, EventArgs e)
         {
             _loaded = true;
         }

         public override bool IsDirty
         {
             get { return _pmodel.IsDirty; }
         }

         protected override void ViewPart_Closing()
         {
             UnbindFromPresentationModel();
         }

         protected override void ViewPart_Showing()
         {
             // A null action, or any action other than Add, Edit or Approve, leaves the model
             // unloaded. Edit and Approve both load the record the same way. ActionData must be a
             // FilterCriteria, or the cast throws InvalidCastException.
             if (_action != null)
             {
                 switch (_action.Action)
                 {
                     case UserActions.Add:
                         _pmodel.New();
                         break;
                     case UserActions.Edit:
                         _pmodel.Get((FilterCriteria)_action.ActionData);
                         break;
                     case UserActions.Approve:
                         _pmodel.Get((FilterCriteria)_action.ActionData);
                         break;
                 }
             }
             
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


         public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
         {
           
         }

         private void _pmodel_DataBindingChanged(object sender, EventArgs e)
         {
             this.SetDataBinding();
         }


         private void btnOK_Click(object sender, EventArgs e)
         {
             try
             {
                 _pmodel.Save();
                 // Only in Edit mode does the view close after a successful save. In Add mode it
                 // stays open on the saved record. If Save throws, the view stays open.
                 if (_action.Action == UserActions.Edit)
                 {
                     this.HostRegion.RemoveView(this.RegisteredName);
                 }
             }
             catch (Exception ex)
             {
                 bool rehrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                 // The policy's return value decides whether to rethrow. "throw;" keeps the
                 // original stack trace.
                 if (rehrow)
                     throw;
             }
         }

        private void btnCancel_Click(object sender, EventArgs e)
         {
             // Cancel removes the view without calling Save, so unsaved model changes are not
             // written.
             this.HostRegion.RemoveView(this.RegisteredName, true);
         }

        private void btnSelectAuditJournal_Click(object sender, EventArgs e)
         {
             try
             {
                 // The model does the lookup. Any change it makes reaches the controls through the
                 // existing bindings.
                 _pmodel.LookupAuditJournal();
             }
             catch (Exception ex)
             {
                 bool rehrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                 if (rehrow)
                     throw;
             }
         }

        private void btnStockPoint_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupStockPoint();
            }
            catch (Exception ex)
            {
                bool rehrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rehrow)
                    throw;
            }
        }
    
    }
}
