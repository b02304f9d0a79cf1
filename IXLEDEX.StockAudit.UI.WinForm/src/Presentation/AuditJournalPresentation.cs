/*
 * Wraps one audit journal model for its edit form. Header fields pass through to the model, and
 * the items and assortments are exposed as two binding sources that are re-pointed at the model's
 * tables after each action. New or Get set the last action, which makes a save publish
 * AuditJournalAdded for a new journal and AuditJournalUpdated otherwise; Activate saves and then
 * activates, while Post closes the journal and publishes AuditJournalClosed. While bound, the
 * model is also registered in the Unity container under a fixed name, and its property changes are
 * relayed together with the derived status texts and enable flags. Disposing unregisters the three
 * publishers and disposes the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types.StockAudit;
using IXLEDEX.StockAudit.Business;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation of one audit journal: its plan, period, book stock date, stock posting flag,
    /// assortments and items. Saving publishes AuditJournalAdded or AuditJournalUpdated, posting
    /// AuditJournalClosed.
    /// </summary>
    public class AuditJournalPresentation : PresentationModelBase
    {
        /// <summary>The name under which the validators find the journal being edited.</summary>
        private const string CurrentJournalName = "CurrentAuditJournalVerificationModelInstance";

        /// <summary>
        /// UnbindFromDomainModels sets this to null; of the members below, only IsDirty checks for
        /// that.
        /// </summary>
        private IStockAuditJournal _journal;
        private UserAction _lastAction;
        /// <summary>
        /// Created once and kept for the presentation's whole life; only their DataSource changes,
        /// so the view's bindings to these objects stay valid.
        /// </summary>
        private readonly BindingSource _items = new BindingSource();
        private readonly BindingSource _assortments = new BindingSource();

        public event EventHandler<GlobalEventArgs> AuditJournalAdded;
        public event EventHandler<GlobalEventArgs> AuditJournalUpdated;
        public event EventHandler<GlobalEventArgs> AuditJournalClosed;

        public AuditJournalPresentation(IStockAuditJournal stockAuditJournal)
        {
            _journal = stockAuditJournal;
            DisplayName = "Audit Journal";
            ApplicationEventBroker.Instance.RegisterPublisher("AuditJournalAdded", this, "AuditJournalAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("AuditJournalUpdated", this, "AuditJournalUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher("AuditJournalClosed", this, "AuditJournalClosed");
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditJournalAdded", this, "AuditJournalAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditJournalUpdated", this, "AuditJournalUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditJournalClosed", this, "AuditJournalClosed");
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Properties

        public int AuditJournalId
        {
            get { return _journal.Id; }
        }

        public string PlanName
        {
            get { return _journal.AuditPlanName; }
        }

        public string Schedule
        {
            get { return _journal.Schedule; }
        }

        public DateTime? BookStockDate
        {
            get { return _journal.BookStockDate; }
            set { _journal.BookStockDate = value; }
        }

        /// <summary>
        /// The attribute routes validation of this property to the AuditStartDate rules of
        /// StockAuditJournalModel, so the form shows that model's errors against this field.
        /// </summary>
        [VABPropertyValidationRouter(typeof(StockAuditJournalModel), "AuditStartDate")]
        public DateTime AuditStartDate
        {
            get { return _journal.AuditStartDate; }
            set { _journal.AuditStartDate = value; }
        }

        [VABPropertyValidationRouter(typeof(StockAuditJournalModel), "AuditEndDate")]
        public DateTime AuditEndDate
        {
            get { return _journal.AuditEndDate; }
            set { _journal.AuditEndDate = value; }
        }

        [VABPropertyValidationRouter(typeof(StockAuditJournalModel), "Remarks")]
        public string Remarks
        {
            get { return _journal.Remarks; }
            set { _journal.Remarks = value; }
        }

        [VABPropertyValidationRouter(typeof(StockAuditJournalModel), "JournalName")]
        public string JournalName
        {
            get { return _journal.JournalName; }
            set { _journal.JournalName = value; }
        }

        public bool PostStock
        {
            get { return _journal.PostStock; }
            set { _journal.PostStock = value; }
        }

        /// <summary>Completes "Stock posting for this plan is": ON or OFF.</summary>
        public string StockPostingStatusText
        {
            get { return _journal.PostStock ? "ON" : "OFF"; }
        }

        /// <summary>The stock posting statement shows once the journal has a plan.</summary>
        public bool StockPostingStatusStatementVisible
        {
            get { return !string.IsNullOrEmpty(_journal.AuditPlanName); }
        }

        public bool PostStockEnabled
        {
            // Off whenever SaveEnabled is off, whatever the model would otherwise allow.
            get { return SaveEnabled && _journal.CanChangePostStock(); }
        }

        /// <summary>A plan is chosen only for a new journal (the model refuses it in edit mode).</summary>
        public bool AuditPlanEnabled
        {
            get { return _journal.IsNew && SaveEnabled; }
        }

        /// <summary>A closed or read-only journal is not saved again.</summary>
        public bool SaveEnabled
        {
            get { return !_journal.IsClosed && !_journal.IsReadOnly; }
        }

        /// <summary>An open journal (or a new one) is activated with its save.</summary>
        public bool ActivateEnabled
        {
            get { return SaveEnabled && (_journal.IsNew || _journal.Status == "O"); }
        }

        /// <summary>The levels the journal's assortment is chosen by, e.g. "Division: A; Section: B".</summary>
        public string AssortmentCriteria
        {
            get
            {
                List<string> parts = new List<string>();
                DataTable table = _journal.AuditJournalAssortments;
                // A journal without an assortment table yields an empty string rather than an
                // exception.
                if (table == null)
                    return string.Empty;
                // Columns are visited in this fixed order, and any the table lacks are skipped;
                // for each one, distinct non-empty values are joined in row order. For example,
                // rows (Division A, Section B) and (Division A, Section C) give "Division: A;
                // Section: B, C".
                foreach (string column in new[] { "Division", "Section", "Department", "Article", "Cat1", "Cat2", "Cat3", "Cat4", "Cat5", "Cat6", "ItemId", "Barcode" })
                {
                    if (!table.Columns.Contains(column))
                        continue;
                    List<string> values = new List<string>();
                    foreach (DataRow row in table.Rows)
                    {
                        // Deleted rows are skipped because reading the current values of a deleted
                        // DataRow throws.
                        if (row.RowState == DataRowState.Deleted)
                            continue;
                        string value = DBValueToCLRConverter.ToString(row[column], "");
                        if (value.Length > 0 && !values.Contains(value))
                            values.Add(value);
                    }
                    if (values.Count > 0)
                        parts.Add(column + ": " + string.Join(", ", values.ToArray()));
                }
                return string.Join("; ", parts.ToArray());
            }
        }

        /// <summary>The journal's items with their book stock.</summary>
        public BindingSource List
        {
            get { return _items; }
        }

        /// <summary>The assortments the journal audits (copied from its plan).</summary>
        public BindingSource JournalAssortments
        {
            get { return _assortments; }
        }

        public override bool IsDirty
        {
            // The null check keeps this false after dispose, once the model has been released.
            get { return _journal != null && _journal.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        #endregion

        #region Actions

        public void New()
        {
            _lastAction = new UserAction(UserActions.New, null);
            _journal.New();
            RefreshBinding();
        }

        public void Get(FilterCriteria criteria)
        {
            // Get records Edit, so saves of a loaded journal publish AuditJournalUpdated.
            _lastAction = new UserAction(UserActions.Edit, null);
            _journal.Get(criteria);
            if (_journal.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_journal.ReadOnlyReason);
            RefreshBinding();
        }

        public void Save()
        {
            var results = _journal.Validate(true, false);
            if (!WindowsHelper.AcknowledgeWarnings(results))
                return;
            _journal.Save(true);
            WindowsHelper.ShowSaveSuccessful();

            // Only a save following New counts as an add; any other save, including one with no
            // prior New or Get, publishes AuditJournalUpdated.
            if (_lastAction != null && _lastAction.Action == UserActions.New)
                OnAuditJournalEvent(AuditJournalAdded);
            else
                OnAuditJournalEvent(AuditJournalUpdated);
            // The saved journal stays open; a further save updates it.
            _lastAction = new UserAction(UserActions.Edit, null);
            RefreshBinding();
        }

        /// <summary>
        /// "Activate &amp; Save": saves the open journal, then activates it, so that its items can
        /// be counted. The model gives the reason when it cannot be activated; the journal then
        /// stays saved and open.
        /// </summary>
        public void Activate()
        {
            var results = _journal.Validate(true, false);
            if (!WindowsHelper.AcknowledgeWarnings(results))
                return;
            // The save happens before the activation check, so a journal that cannot be activated
            // is still stored, and a new one has already announced AuditJournalAdded.
            _journal.Save(true);
            if (_lastAction != null && _lastAction.Action == UserActions.New)
                OnAuditJournalEvent(AuditJournalAdded);
            _lastAction = new UserAction(UserActions.Edit, null);

            string reason;
            if (!_journal.CanActivateJournal(out reason))
                WindowsHelper.ShowMessage(reason, MessageBoxIcon.Error, MessageBoxButtons.OK);
            else
            {
                _journal.ActivateJournal();
                WindowsHelper.ShowSaveSuccessful();
            }
            // Published whether or not activation succeeded, so lists refresh the saved journal in
            // both cases.
            OnAuditJournalEvent(AuditJournalUpdated);
            RefreshBinding();
        }

        /// <summary>
        /// Closes the journal after the user agrees: posting its stock when PostStock is on,
        /// otherwise only closing it. The model gives the reason when it cannot be posted.
        /// </summary>
        public void Post()
        {
            // The resource key depends on PostStock, so the user is asked either about posting
            // stock or only about closing the document.
            string question = AppContext.ResourceManager.GetString(_journal.PostStock ? "AuditJournal_AskForStockPosting" : "AuditJournal_AskForDocumentClosure");
            // Button2 makes No the default answer; any answer but Yes leaves the journal
            // untouched.
            if (WindowsHelper.ShowMessage(question, MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;

            _journal.Post();
            // Raised only after Post returns; if Post throws, no event is published and the
            // binding is not refreshed.
            OnAuditJournalEvent(AuditJournalClosed);
            RefreshBinding();
        }

        public void LookupAuditPlan()
        {
            LookupManager manager = new LookupManager();
            manager.Show("AuditPlanLookup", LookupSelectionModes.Single);
            // An empty selection or a null first row leaves the journal's plan unchanged.
            if (manager.GetSelection().Length == 0)
                return;
            DataRow row = manager.GetSelection()[0];
            if (row == null)
                return;

            // A database null plan name is passed as an empty string.
            _journal.AssignAuditPlan(DBValueToCLRConverter.ToString(row["AuditPlanName"], ""));
            // Rebinding makes the grids and fields read the model again once the plan has been
            // assigned.
            RefreshBinding();
        }

        public void ReconstructJournalName()
        {
            _journal.ReconstructJournalName();
        }

        /// <summary>Opens the verification of the saved journal: book against counted stock.</summary>
        public void ShowAuditJournalVerify()
        {
            string reason;
            if (!_journal.CanVerify(out reason))
            {
                WindowsHelper.ShowMessage(reason, MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            // The journal's id reaches the verification view through its auditJournalId
            // constructor parameter.
            ViewPart v = Unity.Instance.Resolve<AuditJournalVerificationUI>(new ParameterOverride("auditJournalId", _journal.Id));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(v, "AuditJournalVerificationView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("AuditJournalVerificationView");
        }

        /// <summary>Print preview of the items' pivot grid under a header naming the journal and its period.</summary>
        public void Preview(PivotGridControl pivotGrid)
        {
            PageHeaderArea headerArea = new PageHeaderArea();
            headerArea.Font = new Font("Calibri", 14, FontStyle.Bold);
            // The {1:d} and {2:d} placeholders print the start and end as short dates in the
            // current culture; the page is then laid out in portrait.
            headerArea.Content.Add(string.Format("{0} ({1:d} to {2:d})", JournalName, AuditStartDate, AuditEndDate));
            headerArea.LineAlignment = BrickAlignment.Center;
            PrintableComponentLink link = new PrintableComponentLink(new PrintingSystem());
            link.Component = pivotGrid;
            link.PageHeaderFooter = new PageHeaderFooter(headerArea, null);
            link.Landscape = false;
            link.ShowPreview();
        }

        #endregion

        #region Binding

        protected override void BindToDomainModels()
        {
            if (_journal == null)
                return;
            _journal.PropertyChanged += new PropertyChangedEventHandler(_journal_PropertyChanged);
            _items.DataSource = _journal.AuditJournalItems;
            _assortments.DataSource = _journal.AuditJournalAssortments;
            // The named registration with an externally controlled lifetime lets validators
            // resolve this journal by CurrentJournalName, without the container owning or
            // disposing it.
            Unity.Instance.RegisterInstance<IStockAuditJournal>(CurrentJournalName, _journal, new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_journal == null)
                return;
            _journal.PropertyChanged -= new PropertyChangedEventHandler(_journal_PropertyChanged);
            _journal.Dispose();
            _journal = null;
        }

        /// <summary>
        /// Re-points both binding sources at whatever tables the model holds now, then raises
        /// DataBindingChanged so the view rebinds its fields.
        /// </summary>
        private void RefreshBinding()
        {
            _items.DataSource = _journal.AuditJournalItems;
            _assortments.DataSource = _journal.AuditJournalAssortments;
            OnDataBindingChanged();
        }

        private void OnAuditJournalEvent(EventHandler<GlobalEventArgs> handler)
        {
            // The journal's id is the event data, so subscribers receive only the id and not the
            // journal itself.
            if (handler != null)
                handler(this, new GlobalEventArgs(_journal.Id));
        }

        private void _journal_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
            // The derived texts and flags depend on PostStock, the plan name, the closed and
            // read-only state and the status, so all of them are raised on every model change.
            OnPropertyChanged("StockPostingStatusText");
            OnPropertyChanged("StockPostingStatusStatementVisible");
            OnPropertyChanged("SaveEnabled");
            OnPropertyChanged("ActivateEnabled");
        }

        #endregion
    }
}
