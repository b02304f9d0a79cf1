/*
 * Edits a single stock audit count by wrapping an IStockAuditCount model and exposing its fields,
 * lookups and enable flags for binding. New or Get loads the model and records the action. Save
 * later uses that action to broadcast either AuditCountAdded or AuditCountUpdated through the
 * application event broker, and for adds it offers to start counting straight away. Model property
 * changes are re-raised as this object's own notifications. After an added count is saved, the
 * model is disposed and replaced by a fresh blank one from the Unity container, ready for the next
 * entry.
 */
using System;
using System.Data;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Types.Security;
using VeldeBex.Windows.Forms.Lookup;
using IXLEDEX.StockAudit.Business;
using NPOS.Types;
using NPOS.Types.StockAudit;
using Microsoft.Practices.Unity;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms;

namespace IXLEDEX.StockAudit.UI.Presentation
{
    public class AuditCountPresentation : PresentationModelBase
    {
        /// <summary>
        /// Event is generated when a new Audit Count is saved
        /// </summary>
        public event EventHandler<GlobalEventArgs> AuditCountAdded;
        /// <summary>
        /// Event is generated when an existing Audit Count is updated
        /// </summary>
        public event EventHandler<GlobalEventArgs> AuditCountUpdated;
        /// <summary>
        /// Event is generated when an existing Audit Count is deleted
        /// </summary>
        public event EventHandler<GlobalEventArgs> AuditCountDeleted;

        /// <summary>
        /// Save raises this when the user agrees to start counting a count that was just added,
        /// with the new id as its data.
        /// </summary>
        public event EventHandler<GlobalEventArgs> AuditStartCycleCounting;

        /// <summary>
        /// This stays null until New or Get runs, and Save reads it to tell an add from an update.
        /// </summary>
        private UserAction _lastAction = null;

        // Constructors

        public AuditCountPresentation(IStockAuditCount stockAuditCount)
        {
            _stockAuditCount = stockAuditCount;
            DisplayName = "Audit Count";
            // Register publishers
            ApplicationEventBroker.Instance.RegisterPublisher("AuditCountAdded", this, "AuditCountAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("AuditCountUpdated", this, "AuditCountUpdated");
            ApplicationEventBroker.Instance.RegisterPublisher("AuditCountDeleted", this, "AuditCountDeleted");
            ApplicationEventBroker.Instance.RegisterPublisher("AuditStartCycleCounting", this, "AuditStartCycleCounting");

            // Hooks the model's PropertyChanged and registers the model in the container under a
            // name before any view reads it.
            BindToDomainModels();
        }

        // Disposer
        protected override void OnDispose()
        {
            // Remove publishers
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditCountAdded", this, "AuditCountAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditCountUpdated", this, "AuditCountUpdated");
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditCountDeleted", this, "AuditCountDeleted");
            ApplicationEventBroker.Instance.UnregisterPublisher("AuditStartCycleCounting", this, "AuditStartCycleCounting");

            // Detaches from the current model, disposes it and drops the reference.
            UnbindFromDomainModels();

            base.OnDispose();
        }

        // Public Properties

        public int Id
        {
            // After Save this holds the model's saved id, which Save passes in its events and its
            // message.
            get { return _stockAuditCount.Id; }
        }

        public DateTime CountDate
        {
            get { return _stockAuditCount.CountDate; }
            set
            {
                _stockAuditCount.CountDate = value;
            }
        }

        public bool IsClosed
        {
            get { return _stockAuditCount.IsClosed; }
        }

        public DateTime? ClosedOn
        {
            get { return _stockAuditCount.ClosedOn; }
        }

        public AppUserInfo ClosedBy
        {
            get { return _stockAuditCount.ClosedBy; }
        }

        public string Status
        {
            get { return _stockAuditCount.Status; }
        }

        public AuditJournalInfo AuditJournal
        {
            get { return _stockAuditCount.AuditJournal; }
        }

        public StockPoint.StockPointInfo StockPoint
        {
            get { return _stockAuditCount.StockPoint; }
        }

        public string Remarks
        {
            get { return _stockAuditCount.Remarks; }
            set
            {
                _stockAuditCount.Remarks = value;
            }
        }

        /// <summary>
        /// Dirtiness always comes from the model; the setter writes only the base value, which this
        /// getter does not read.
        /// </summary>
        public override bool IsDirty
        {
            get { return _stockAuditCount.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        /// <summary>
        /// Save resets this to false on every add and sets it to true only when the user answers
        /// Yes to start counting.
        /// </summary>
        public bool InvokeCycleCountRequested
        {
            get;
            set;
        }

        // Public Methods

        public void LookupAuditJournal()
        {
            LookupManager lkp = new LookupManager();
            lkp.Show(ApplicationLookups.AuditJournalLookup);
            // With no selection the journal stays unchanged; otherwise only the first selected row
            // is used.
            if (lkp.GetSelection().Length == 0)
                return;
            DataRow row = lkp.GetSelection()[0];
            // The journal id comes from the AuditJournalId column, with 0 as the fallback value.
            _stockAuditCount.AssignAuditJournal(DBValueToCLRConverter.ToInt(row["AuditJournalId"], 0));
            OnPropertyChanged("AuditJournal");
            // StockPointEnabled depends on the assigned journal, so bound controls must re-read it
            // after the journal changes.
            OnPropertyChanged("StockPointEnabled");
        }

        public void LookupStockPoint()
        {
            LookupManager lkp = new LookupManager();
            lkp.Show(ApplicationLookups.StockPointLookup);
            if (lkp.GetSelection().Length == 0)
                return;
            DataRow row = lkp.GetSelection()[0];
            _stockAuditCount.AssignStockPoint(DBValueToCLRConverter.ToInt(row["StockPointId"], 0));
            OnPropertyChanged("StockPoint");
        }

        public void New()
        {
            // Marks the next Save as an add.
            _lastAction = new UserAction(UserActions.Add, null);
            _stockAuditCount.New();
            OnDataBindingChanged();
        }

        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.View, null);
            _stockAuditCount.Get(criteria);
            // A read-only instance is still loaded and bound; the user is only shown the model's
            // reason.
            if (_stockAuditCount.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_stockAuditCount.ReadOnlyReason);
            OnDataBindingChanged();
        }

        public void Save()
        {
            // The model is saved first, so Id holds its saved value by the time the events and
            // messages below use it.
            _stockAuditCount.Save();

            // Fire the events
            if (_lastAction != null)
            {
                // Subscribers such as the count list presentation use this id to fetch the single
                // row and merge it into their table.
                if (_lastAction.Action == UserActions.Add)
                    OnAuditCountAdded(this, new GlobalEventArgs(Id));
                else
                    OnAuditCountUpdated(this, new GlobalEventArgs(Id));
            }

            if (_lastAction.Action == UserActions.Add)
            {
                // The new id is shown so the user can note it, for example "Cycle Count Id: 42".
                String msg = "Cycle count saved successfully. Please note the Cycle Count Id for further reference.\n\nCycle Count Id: " + Id;
                WindowsHelper.ShowMessage(msg, MessageBoxIcon.Information);

                if (_lastAction.Action == UserActions.Add)
                {
                    this.InvokeCycleCountRequested = false;
                    // The default button is No, so pressing Enter does not start counting.
                    DialogResult res = WindowsHelper.ShowMessage("Do you want to start counting now?", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                    if (res == DialogResult.Yes)
                    {
                        // This is raised after AuditCountAdded, so a subscriber already holds the
                        // new id when it learns that counting was requested.
                        OnAuditStartCycleCount(this, new GlobalEventArgs(Id));
                        this.InvokeCycleCountRequested = true;
                    }
                }
            }
            else
            {
                WindowsHelper.ShowSaveSuccessful();
            }
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Add)
                {
                    // The saved model is disposed and a new blank one is resolved and bound in its
                    // place. _lastAction stays Add, so the next Save is again reported as an add.
                    UnbindFromDomainModels();

                    _stockAuditCount = Unity.Instance.Resolve<IStockAuditCount>();
                    _stockAuditCount.New();
                    BindToDomainModels();
                    OnDataBindingChanged();
                }

            }

        }

        public bool SaveEnabled
        {
            get
            {
                // The result amounts to having edit or create rights and a model that is not
                // read-only; for example, a user with only create rights on a read-only count gets
                // false.
                if (AuthorizationRules.CanEditObject(typeof(StockAuditCountModel)))
                    if (_stockAuditCount.IsReadOnly == false)
                        return true;
                    else
                        return false;
                else if (AuthorizationRules.CanCreateObject(typeof(StockAuditCountModel)))
                    if (_stockAuditCount.IsReadOnly == false)
                        return true;
                    else
                        return false;
                else
                    return false;
            }
        }

        public bool PostEnabled
        {
            get
            {
                // Posting needs a count that is still open, edit rights, and a count that has
                // already been saved, so it is not new.
                if (_stockAuditCount.IsClosed)
                    return false;
                else if (!AuthorizationRules.CanEditObject(typeof(StockAuditCountModel)))
                    return false;
                else if (_stockAuditCount.IsNew)
                    return false;
                else
                    return true;
            }
        }

        public bool StockPointEnabled
        {
            get
            {
                if (_stockAuditCount.IsReadOnly)
                    return false;
                else
                {
                    // If the journal carries its own stock point, the stock point choice is
                    // disabled; with no journal, or a journal without a stock point, it stays
                    // enabled.
                    if (_stockAuditCount.AuditJournal.HasValue)
                        if (_stockAuditCount.AuditJournal.StockPoint.HasValue)
                            return false;
                    return true;
                }
            }
        }
        
        // Protected Methods 

        protected override void BindToDomainModels()
        {
            if (_stockAuditCount == null)
                return;

            _stockAuditCount.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_stockAuditCount_PropertyChanged);

            // ExternallyControlledLifetimeManager leaves disposal to this class, which disposes
            // the model in UnbindFromDomainModels; binding again re-registers the name to the
            // current model.
            Unity.Instance.RegisterInstance<IStockAuditCount>("CurrentStockAuditCountModelInstance", _stockAuditCount, new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_stockAuditCount == null)
                return;

            _stockAuditCount.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_stockAuditCount_PropertyChanged);

            _stockAuditCount.Dispose();
            _stockAuditCount = null;
        }

        // Private Methods

        private void _stockAuditCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Model notifications are re-raised under the same names, because most properties here
            // pass straight through to the model.
            OnPropertyChanged(e.PropertyName);
            // The name is compared case-insensitively, and a change to IsClosed also refreshes
            // SaveEnabled and PostEnabled so bound buttons re-read them.
            if (e.PropertyName.ToUpper() == "ISCLOSED")
            {
                OnPropertyChanged("SaveEnabled");
                OnPropertyChanged("PostEnabled");
            }
        }

        /// <summary>
        /// Raises the AuditCountAdded event
        /// </summary>
        private void OnAuditCountAdded(object sender, GlobalEventArgs e)
        {
            if (AuditCountAdded != null)
                AuditCountAdded(sender, e);
        }

        /// <summary>
        /// Raises the AuditCountUpdated event
        /// </summary>
        private void OnAuditCountUpdated(object sender, GlobalEventArgs e)
        {
            if (AuditCountUpdated != null)
                AuditCountUpdated(sender, e);
        }

        private void OnAuditCountDeleted(object sender, GlobalEventArgs e)
        {
            if (AuditCountDeleted != null)
                AuditCountDeleted(sender, e);
        }

        /// <summary>
        /// Raises the AuditStartCycleCounting event
        /// </summary>
        private void OnAuditStartCycleCount(object sender, GlobalEventArgs e)
        {
            if (AuditStartCycleCounting != null)
                AuditStartCycleCounting(sender, e);
        }

        // Private attributes

        private IStockAuditCount _stockAuditCount;
        private string _auditPlanId;
    }
}
