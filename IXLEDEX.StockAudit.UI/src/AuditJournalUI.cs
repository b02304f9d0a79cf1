/*
 * Edits one audit journal through an AuditJournalPresentation model held in _pmodel. The
 * constructor only subscribes to the model's DataBindingChanged event; the actual control bindings
 * are rebuilt in SetDataBinding each time the model raises it. ViewPart_Showing starts the load
 * according to the UserAction, and button handlers forward to model methods inside one
 * exception-policy wrapper. SetCaption recolours the state labels and retitles btnPrev/btnNext
 * from the model's Status string. ViewPart_Closing unsubscribes, clears bindings and disposes the
 * model, after which _pmodel is null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.StockAudit.UI.Presentation;

namespace IXLEDEX.StockAudit.UI
{
    public partial class AuditJournalUI : ViewPart
    {
        /// <summary>
        /// Owned by this view: UnbindFromPresentationModel disposes it and sets it to null, so
        /// nothing may read it after ViewPart_Closing.
        /// </summary>
        private AuditJournalPresentation _pmodel;
        /// <summary>
        /// Chooses the load path in ViewPart_Showing; btnOK_Click also reads it to decide whether
        /// to close after saving.
        /// </summary>
        private UserAction _action;

        public AuditJournalUI(AuditJournalPresentation pmodel, UserAction action)
        {
            // Must run first so that every control field exists before any binding code touches
            // it.
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
            SupportsSizing = true;
            // Only hooks the event here; the controls stay unbound until the model raises
            // DataBindingChanged.
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            // With no model there is nothing to listen to, and the view stays unbound.
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            // Unsubscribing first means a DataBindingChanged raised during disposal cannot call
            // SetDataBinding on a model being torn down.
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            // Bindings are cleared before Dispose so controls stop reading from the model before
            // it goes away.
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            // Nulling the field makes a second call return early at the guard above instead of
            // disposing twice.
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Runs on every DataBindingChanged, so it starts by calling ClearDataBinding on the
            // view and then adds all bindings again from scratch.
            WindowsHelper.ClearDataBinding(this);
            WindowsHelper.AddDataBinding(txtID, _pmodel, "Text", "AuditJournalId");
            WindowsHelper.AddDataBinding(txtName, _pmodel, "Text", "AuditPlanName");
            WindowsHelper.AddDataBinding(txtSchedule, _pmodel, "Text", "Schedule");
            WindowsHelper.AddDataBinding(txtStockPoint, _pmodel, "Text", "StockPoint.StockPointName");
            // Each date editor gets its CustomFormat set just before its Value binding, so the
            // bound date shows in the application's short date format.
            dtpBookStkDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(dtpBookStkDate, _pmodel, "Value", "BookStockDate", true);
            dtpAuditStrdate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            // The two audit dates and chkPostStock pass DataSourceUpdateMode.OnPropertyChanged so
            // the model receives every change at once; the other bindings use the helper's default
            // mode.
            WindowsHelper.AddDataBinding(dtpAuditStrdate, _pmodel, "Value", "AuditStartDate", true, DataSourceUpdateMode.OnPropertyChanged);
            dtpAuditEndDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(dtpAuditEndDate, _pmodel, "Value", "AuditEndDate", true, DataSourceUpdateMode.OnPropertyChanged);
            WindowsHelper.AddDataBinding(txtRemarks, _pmodel, "Text", "Remarks");
            WindowsHelper.AddDataBinding(lblstockPostingStatus, _pmodel, "Text", "StockPostingStatusText");
            WindowsHelper.AddDataBinding(txtJournalName, _pmodel, "Text", "JournalName");
            WindowsHelper.AddDataBinding(chkPostStock, _pmodel, "Checked", "PostStock", false, DataSourceUpdateMode.OnPropertyChanged);
            WindowsHelper.AddDataBinding(txtAssortmentCriteria, _pmodel, "Text", "AssortmentCriteria");
            // Replaces the BindingSource the designer assigned, so the pivot grid shows the
            // model's List rather than an empty typed table.
            pvcAuditJournalItem.DataSource = _pmodel.List;
            flexAssortments.SetDataBinding(_pmodel.JournalAssortments, "");

            // From here on, Enabled and Visible follow model flags; SaveEnabled drives both btnOk
            // and txtRemarks, and JournalNameEnabled drives both the name box and the regenerate
            // link.
            WindowsHelper.AddDataBinding(btnOk, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(txtJournalName, _pmodel, "Enabled", "JournalNameEnabled");
            WindowsHelper.AddDataBinding(dtpAuditStrdate, _pmodel, "Enabled", "AuditDateEnabled");
            WindowsHelper.AddDataBinding(dtpAuditEndDate, _pmodel, "Enabled", "AuditDateEnabled");
            WindowsHelper.AddDataBinding(dtpBookStkDate, _pmodel, "Enabled", "BookStockDateEnabled");
            WindowsHelper.AddDataBinding(lnkConstructJournalName, _pmodel, "Enabled", "JournalNameEnabled");
            WindowsHelper.AddDataBinding(lblstockPostingStatus, _pmodel, "Visible", "StockPostingStatusStatementVisible");
            WindowsHelper.AddDataBinding(lblStockPostingStatusStatement, _pmodel, "Visible", "StockPostingStatusStatementVisible");
            WindowsHelper.AddDataBinding(chkPostStock, _pmodel, "Enabled", "PostStockEnabled");
            WindowsHelper.AddDataBinding(btnSelectAuditPlan, _pmodel, "Enabled", "AuditPlanEnabled");
            WindowsHelper.AddDataBinding(btnStockPoint, _pmodel, "Enabled", "StockPointEnabled");
            WindowsHelper.AddDataBinding(btnRemoveStockPoint, _pmodel, "Enabled", "StockPointEnabled");
            WindowsHelper.AddDataBinding(txtRemarks, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnPrintPreview, _pmodel, "Text", "VerifyJournalPrintPreviewText");
            WindowsHelper.AddDataBinding(btnPrintPreview, _pmodel, "Visible", "VerifyJournalPrintPreviewOptionVisible");
            WindowsHelper.AddDataBinding(btnRefresh, _pmodel, "Visible", "RefreshJournalOptionVisible");
            WindowsHelper.AddDataBinding(lblBookStockDate, _pmodel, "Visible", "BookStockDateMessageVisible");

            // Binds the view's own DisplayName, not a child control's.
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
            // Called last so the state buttons and labels match the status of the model that was
            // just bound.
            SetCaption();
        }

        public override bool IsDirty
        {
            // Reads through to the model, so it requires _pmodel to be non-null.
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            // With no action the view stays empty; any action other than New, Edit or View also
            // loads nothing.
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case UserActions.New:
                        _pmodel.New();
                        break;
                    case UserActions.Edit:
                        // ActionData must be a FilterCriteria; any other type throws
                        // InvalidCastException on this cast.
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    // View loads the same way as Edit; the two differ only in btnOK_Click, where
                    // only Edit closes the view after saving.
                    case UserActions.View:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                }
            }
        }

        /// <summary>
        /// This view registers no regions and no actions, so these three overrides are left empty.
        /// </summary>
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
            // Escape goes through btnClose, so it follows the same path as pressing Cancel.
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
        }

        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // When Save throws, the view stays open and the exception goes to the policy
                // below.
                _pmodel.Save();
                // Only the Edit action closes the view after a successful save; after New the view
                // stays open.
                if (_action.Action == UserActions.Edit)
                    HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                // HandleException reports whether the WinFormUIPolicy wants the exception
                // rethrown; the bare throw keeps the original stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnSelectAuditPlan_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupAuditPlan();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void lnkConstructJournalName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                _pmodel.ReconstructJournalName();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            try
            {
                // The pivot control itself is handed to the model along with the request.
                _pmodel.ChooseActionBasedOnDoucumentState(pvcAuditJournalItem);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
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
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnRemoveStockPoint_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.RemoveStockPoint();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.MoveToNextState();
                // Status is read directly in SetCaption rather than bound, so the caption has to
                // be refreshed by hand after each state move.
                SetCaption();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.MoveToPreviousState();
                SetCaption();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Compares Status to five literal codes, each of which highlights one state label in blue
        /// and turns the other four black. Any other value leaves all labels and buttons as they
        /// were. In button text "&amp;&amp;" displays a single ampersand, because a lone "&amp;"
        /// marks the mnemonic key.
        /// </summary>
        private void SetCaption()
        {
            if (_pmodel.Status == "O")
            {
                // Under "O" only btnNext is shown. The "L" and "V" branches do not set Visible, so
                // btnPrev keeps whatever visibility it had before.
                btnPrev.Visible = false;
                btnNext.Text = "Activate && Save";
                lblOpen.ForeColor = Color.Blue;
                lblActive.ForeColor = Color.Black;
                lblLock.ForeColor = Color.Black;
                lblClose.ForeColor = Color.Black;
                lblComplete.ForeColor = Color.Black;
            }
            else if (_pmodel.Status == "A")
            {
                btnPrev.Visible = true;
                btnPrev.Text = "Revert && Save";
                btnNext.Text = "Lock && Save";
                lblActive.ForeColor = Color.Blue;
                lblOpen.ForeColor = Color.Black;
                lblLock.ForeColor = Color.Black;
                lblClose.ForeColor = Color.Black;
                lblComplete.ForeColor = Color.Black;
            }
            else if (_pmodel.Status == "L")
            {
                btnPrev.Text = "Revert && Save";
                // Under "L" the PostStock flag picks the next step's text, "Update && Save" or
                // "Close && Save".
                if (_pmodel.PostStock)
                    btnNext.Text = "Update && Save";
                else
                    btnNext.Text = "Close && Save";
                lblLock.ForeColor = Color.Blue;
                lblActive.ForeColor = Color.Black;
                lblOpen.ForeColor = Color.Black;
                lblClose.ForeColor = Color.Black;
                lblComplete.ForeColor = Color.Black;
            }
            else if (_pmodel.Status == "V")
            {
                btnPrev.Text = "Revert && Save";
                btnNext.Text = "Complete && Save";
                lblClose.ForeColor = Color.Blue;
                lblOpen.ForeColor = Color.Black;
                lblActive.ForeColor = Color.Black;
                lblLock.ForeColor = Color.Black;
                lblComplete.ForeColor = Color.Black;
            }
            else if (_pmodel.Status == "C")
            {
                // Under "C" both navigation buttons are disabled, and no branch of this method
                // sets Enabled back to true.
                btnNext.Enabled = false;
                btnPrev.Enabled = false;
                btnPrev.Text = "Revert && Save";
                btnNext.Text = "Complete && Save";
                lblComplete.ForeColor = Color.Blue;
                lblActive.ForeColor = Color.Black;
                lblOpen.ForeColor = Color.Black;
                lblLock.ForeColor = Color.Black;
                lblClose.ForeColor = Color.Black;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Like the other model calls, any exception here goes to the same WinFormUIPolicy
                // handler.
                _pmodel.ViewItem();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
    }
}
