/*
 * Wraps one audit count model for a header form. Reads and edits pass straight through to the
 * model, and each model property change is re-raised together with SaveEnabled so bound controls
 * refresh. New or Get must run before Save, because they set the last action that decides which
 * broker event a save publishes: AuditCountAdded after New, AuditCountUpdated otherwise. The two
 * lookups open a single-selection dialog and assign the chosen journal or stock point id to the
 * model. Disposing detaches from the model, disposes it and drops both publisher registrations.
 */
using System;
using System.ComponentModel;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types;
using NPOS.Types.StockAudit;
using NPOS.Types.StockPoint;

namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation of one audit count's header: the audit journal and stock point it counts,
    /// its date, status and remarks. Saving publishes AuditCountAdded or AuditCountUpdated.
    /// </summary>
    public class AuditCountPresentation : PresentationModelBase
    {
        private IStockAuditCount _stockAuditCount;
        private UserAction _lastAction;

        public event EventHandler<GlobalEventArgs> AuditCountAdded;
        public event EventHandler<GlobalEventArgs> AuditCountUpdated;

        public AuditCountPresentation(IStockAuditCount stockAuditCount)
        {
            _stockAuditCount = stockAuditCount;
            DisplayName = "Audit Count";
            // Each event is registered under its own name, so the broker forwards it to whatever
            // subscribes to that name, such as the count list, which merges the published id into
            // its table.
            ApplicationEventBroker.Instance.RegisterPublisher("AuditCountAdded", this, "AuditCountAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("AuditCountUpdated", this, "AuditCountUpdated");
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditCountAdded", this, "AuditCountAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditCountUpdated", this, "AuditCountUpdated");
            base.OnDispose();
        }

        public int Id
        {
            get { return _stockAuditCount.Id; }
        }

        public AuditJournalInfo AuditJournal
        {
            get { return _stockAuditCount.AuditJournal; }
        }

        public StockPointInfo StockPoint
        {
            get { return _stockAuditCount.StockPoint; }
        }

        public string Status
        {
            get { return _stockAuditCount.Status; }
        }

        public DateTime CountDate
        {
            get { return _stockAuditCount.CountDate; }
            set { _stockAuditCount.CountDate = value; }
        }

        public string Remarks
        {
            get { return _stockAuditCount.Remarks; }
            set { _stockAuditCount.Remarks = value; }
        }

        /// <summary>A closed or read-only count is not saved again.</summary>
        public bool SaveEnabled
        {
            get { return !_stockAuditCount.IsClosed && !_stockAuditCount.IsReadOnly; }
        }

        public override bool IsDirty
        {
            // The null check keeps this false after dispose, once the model has been released.
            get { return _stockAuditCount != null && _stockAuditCount.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        public void New()
        {
            // Remembered so that the first save of this count publishes AuditCountAdded rather
            // than AuditCountUpdated.
            _lastAction = new UserAction(UserActions.New, null);
            _stockAuditCount.New();
            OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Get, null);
            _stockAuditCount.Get(criteria);
            // A read-only count still loads and binds; the user is only told why, and SaveEnabled
            // then stays false.
            if (_stockAuditCount.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_stockAuditCount.ReadOnlyReason);
            OnDataBindingChanged();
        }

        public void Save()
        {
            var results = _stockAuditCount.Validate(true, false);
            // Returns without saving when the user does not accept the validation warnings.
            if (!WindowsHelper.AcknowledgeWarnings(results))
                return;
            _stockAuditCount.Save(true);
            WindowsHelper.ShowSaveSuccessful();

            // Without a prior New or Get the save still happens, but no event is published.
            if (_lastAction == null)
                return;
            EventHandler<GlobalEventArgs> handler = _lastAction.Action == UserActions.New ? AuditCountAdded : AuditCountUpdated;
            // Id is read after Save, so a new count publishes the id the model holds once saved;
            // the list screen parses it back as an integer.
            if (handler != null)
                handler(this, new GlobalEventArgs(Id));
            // Switching to Get makes any later save of the same count publish AuditCountUpdated
            // instead of announcing it as added again.
            _lastAction = new UserAction(UserActions.Get, null);
        }

        public void LookupAuditJournal()
        {
            DataRow row = Select(ApplicationLookups.AuditJournalLookup);
            // A selected row whose AuditJournalId is a database null assigns 0; no selection
            // leaves the journal unchanged.
            if (row != null)
                _stockAuditCount.AssignAuditJournal(DBValueToCLRConverter.ToInt(row["AuditJournalId"], 0));
        }

        public void LookupStockPoint()
        {
            DataRow row = Select(ApplicationLookups.StockPointLookup);
            if (row != null)
                _stockAuditCount.AssignStockPoint(DBValueToCLRConverter.ToInt(row["StockPointId"], 0));
        }

        private static DataRow Select(string lookupName)
        {
            LookupManager manager = new LookupManager();
            manager.Show(lookupName, LookupSelectionModes.Single);
            // Only the first selected row is used; an empty selection gives null.
            return manager.GetSelection().Length == 0 ? null : manager.GetSelection()[0];
        }

        protected override void BindToDomainModels()
        {
            if (_stockAuditCount == null)
                return;
            _stockAuditCount.PropertyChanged += new PropertyChangedEventHandler(_stockAuditCount_PropertyChanged);
        }

        protected override void UnbindFromDomainModels()
        {
            if (_stockAuditCount == null)
                return;
            // The handler is removed before the model is disposed, and the field is nulled so
            // IsDirty reports false afterwards.
            _stockAuditCount.PropertyChanged -= new PropertyChangedEventHandler(_stockAuditCount_PropertyChanged);
            _stockAuditCount.Dispose();
            _stockAuditCount = null;
        }

        private void _stockAuditCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
            // SaveEnabled is raised on every model change because it depends on IsClosed and
            // IsReadOnly, which are not relayed on their own.
            OnPropertyChanged("SaveEnabled");
        }
    }
}
