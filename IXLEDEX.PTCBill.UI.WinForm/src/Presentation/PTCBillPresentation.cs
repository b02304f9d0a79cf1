/*
 * Presentation model for editing a single bill. It wraps an IPTCBillModel, exposes the bill's
 * fields and UI enable flags for binding, and relays the domain model's PropertyChanged events as
 * its own. It also owns a two-row head-type table, P = Payment and R = Receipt, behind a
 * BindingSource whose current row writes the chosen code back into the domain model. Get and New
 * load a bill and raise DataBindingChanged so the view rebinds. Save persists the bill, publishes
 * PTCBillAdded for new bills, offers printing, and for new bills swaps in a freshly resolved empty
 * model.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.PettyCash;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration;
using IXLEDEX.PTCBill.Business;
using System.Windows.Forms;
using System.Data;

namespace IXLEDEX.PTCBill.UI.WinForm.Presentation
{
    public class PTCBillPresentation : PresentationModelBase
    {
        #region EVENTS
        /// <summary>
        /// Published through the application event broker under the name "PTCBillAdded"; it is
        /// raised only from Save, for bills created with New.
        /// </summary>
        public event EventHandler<VeldeBex.EventBroker.GlobalEventArgs> PTCBillAdded;
        private void OnPTCBillAdded(Object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            if (PTCBillAdded != null)
                PTCBillAdded(sender, e);
        }
        
        #endregion

        #region CTORS
        public PTCBillPresentation(IPTCBillModel ptcBill)
        {
            _ptcBill = ptcBill;
            DisplayName = "Petty Cash Bill";
            // OnDispose unregisters with the same three arguments.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("PTCBillAdded",this, "PTCBillAdded");
            BindToDomainModels();
        }
        
        #endregion

        #region BASE OVERRIDES
        protected override void OnDispose()
        {
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("PTCBillAdded", this, "PTCBillAdded");
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion
        #region PROPERTIES
        public int Id
        {
            get { return _ptcBill.PTCBillId; }
        }
        /// <summary>
        /// Validation of this read-only wrapper is routed to the BillNo rules of PTCBillModel; the
        /// other attributed properties work the same way.
        /// </summary>
        [VABPropertyValidationRouter(typeof(PTCBillModel), "BillNo")]
        public string BillNo
        {
            get { return _ptcBill.BillNo; }
        }
        [VABPropertyValidationRouter(typeof(PTCBillModel), "BillDate")]
        public DateTime BillDate
        {
            get { return _ptcBill.BillDate; }
        }
        [VABPropertyValidationRouter(typeof(PTCBillModel), "PTCHead")]
        public PTCHeadInfo PTCHead
        {
            get { return _ptcBill.PTCHead; }
        }
        /// <summary>
        /// Holds the code of the type last picked in the head-type list; it is written by the
        /// binding source handler.
        /// </summary>
        public string SelectedPTCHeadType
        {
            get {
                return _selectedHeadType; 
            }
            set
            {
                _selectedHeadType = value;
            }
        }
        [VABPropertyValidationRouter(typeof(PTCBillModel), "Remarks")]
        public string Remarks
        {
            get { return _ptcBill.Remarks; }
            set { _ptcBill.Remarks = value; }
        }
        [VABPropertyValidationRouter(typeof(PTCBillModel), "Amount")]
        public decimal Amount
        {
            get { return _ptcBill.Amount; }
            set { _ptcBill.Amount = value; }
        }
        [VABPropertyValidationRouter(typeof(PTCBillModel), "NoOfPrints")]
        public int NoOfPrints
        {
            get { return _ptcBill.NoOfPrints; }
        }
        public BindingSource PTCHeadTypeList
        {
            get { return _PTCHeadTypeBindingSource; }
        }
        #endregion

        #region IDirtyObject Members
        /// <summary>
        /// The getter reports the domain model's dirty state, while the protected setter stores
        /// into the base property.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _ptcBill.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }
        #endregion

        #region METHODS
        public void Get(FilterCriteria criteria)
        {
            // Recording Edit means Save neither publishes PTCBillAdded nor replaces the model.
            _lastAction = new UserAction(UserActions.Edit, null);
            _ptcBill.Get(criteria);
            // Head type "A" is turned into "P". Code "P" then positions the list on its first row
            // (Payment), and any other code positions it on the last row (Receipt). Moving the
            // list can raise CurrentChanged, which writes that row's code back into the domain
            // model.
            if (_ptcBill.PTCHeadType == "A")
                _ptcBill.PTCHeadType = "P";

            if (this._ptcBill.PTCHeadType == "A" || this._ptcBill.PTCHeadType == "P")
                this._PTCHeadTypeBindingSource.MoveFirst();
            else
                this._PTCHeadTypeBindingSource.MoveLast();
            // TypeEnabled depends on the loaded bill, so listeners are told to read it again.
            OnPropertyChanged("TypeEnabled");
            if (_ptcBill.IsReadOnly == true)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowReadOnlyInstanceMessage(_ptcBill.ReadOnlyReason);
            }
            // Raised last, so the view rebinds only after the bill and its head type are settled.
            OnDataBindingChanged();
        }
        public void LookupPTCHead()
        {
            VeldeBex.Windows.Forms.Lookup.LookupManager lookup = new VeldeBex.Windows.Forms.Lookup.LookupManager();
            lookup.Show(NPOS.Types.ApplicationLookups.PTCHeadLookup, VeldeBex.Windows.Forms.Lookup.LookupSelectionModes.Select);
            // An empty selection leaves the bill unchanged.
            if (lookup.GetSelection().Length == 0)
                return;
            DataRow drow = lookup.GetSelection()[0];
            if (drow == null)
                return;
            // The selected row's PTCHeadId is converted to a string, with "" as the fallback
            // value.
            _ptcBill.AssignPTCHead(VeldeBex.DBValueToCLRConverter.ToString(drow["PTCHeadId"], ""));
            // Same head-type normalisation and list positioning as in Get, because the new head
            // can carry a different type.
            if (_ptcBill.PTCHeadType == "A")
                _ptcBill.PTCHeadType = "P";

            if (this._ptcBill.PTCHeadType == "A" || this._ptcBill.PTCHeadType == "P")
                this._PTCHeadTypeBindingSource.MoveFirst();
            else
                this._PTCHeadTypeBindingSource.MoveLast();
            OnPropertyChanged("TypeEnabled");
        }
        public void New()
        {
            _lastAction = new UserAction(UserActions.New, null);
            _ptcBill.New();
            OnDataBindingChanged();
        }
        public bool Save()
        {
            // If Save(true) throws, no event, success message or print prompt follows.
            _ptcBill.Save(true);

            if (_lastAction != null)
            {
                // Id is read after the save, so subscribers receive the identifier of the stored
                // bill.
                if (_lastAction.Action == UserActions.New)
                    OnPTCBillAdded(this, new VeldeBex.EventBroker.GlobalEventArgs(this.Id));
            }
            VeldeBex.Windows.Forms.WindowsHelper.ShowSaveSuccessful();

            // The id is captured before printing, so the print and the print-count update use the
            // saved bill.
            int id = _ptcBill.PTCBillId;
            try
            {
                // A failure while printing or updating the print count is logged and shown to the
                // user, but it does not undo or fail the save.
                if (VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Do you want to print the bill?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    IXLEDEX.Report.UI.WinForm.TerminalPrintManager.Print(IXLEDEX.Report.UI.WinForm.ReportType.PTCBill,
                        id, true);
                    _ptcBill.IncrementPrintCount(id, 1);
                }
            }
            catch (Exception ex)
            {
                VeldeBex.Logger.LogToFile("Error while printing PTC Bill...");
                VeldeBex.Logger.LogError(ex);
                string msg = "Error occured while printing the bill. Reason is specified below. For detailed error information, refer the log file." +
                            Environment.NewLine + Environment.NewLine + ex.GetType().Name + ": " + ex.Message;
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(msg, MessageBoxIcon.Error, MessageBoxButtons.OK);
            }

            if (_lastAction != null)
            {
                // For a new bill, the saved model is unbound and disposed, and a fresh one is
                // resolved from Unity and started with New, so the form is ready for the next
                // entry. _lastAction stays New, so the next Save also counts as an addition.
                if (_lastAction.Action == UserActions.New)
                {
                    this.UnbindFromDomainModels();
                    _ptcBill = Unity.Instance.Resolve<IPTCBillModel>();
                    _ptcBill.New();
                    this.BindToDomainModels();
                    OnDataBindingChanged();
                }
            }
            // Save returns true whenever it returns; failures from Save(true) surface as
            // exceptions instead.
            return true;
        }

        #endregion

        #region UI PROPERTIES

        /// <summary>
        /// The type can be chosen only on a new bill whose head has Mode "A". An existing bill, or
        /// a new bill whose head has Mode "P", gives false.
        /// </summary>
        public bool TypeEnabled
        {
            get
            {
                if (!_ptcBill.IsNew)
                    return false;

                if (this._ptcBill.PTCHead.Mode == "A")
                    return true;

                return false;
            }
        }
        public bool LookupEnabled
        {
            get
            {
                if (_ptcBill.IsNew)
                    return true;
                return false;
            }
        }
        public bool AmountEnabled
        {
            get
            {
                if (_ptcBill.IsNew)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// True when the user may either edit or create PTCBillModel objects and the bill is not
        /// read-only; otherwise false.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                if (VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(PTCBillModel)))
                {
                    if (_ptcBill.IsReadOnly == false)
                        return true;
                    else
                        return false;
                }
                else if (VeldeBex.Security.AuthorizationRules.CanCreateObject(typeof(PTCBillModel)))
                {
                    if (_ptcBill.IsReadOnly == false)
                        return true;
                    else
                        return false;
                }
                return false;
            }
        }
        #endregion

        #region HELPERS
        /// <summary>
        /// Each bind rebuilds the head-type table and creates a new binding source, so the
        /// positioning done in Get and LookupPTCHead acts on the current model. CurrentChanged is
        /// hooked before DataSource is set, so the initial current row can reach the handler.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_ptcBill == null)
                return;

            _ptcBill.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_ptcBill_PropertyChanged);
            BuildPTCHeadTypeDatatable();
            _PTCHeadTypeBindingSource = new System.Windows.Forms.BindingSource();
            _PTCHeadTypeBindingSource.CurrentChanged += new EventHandler(_PTCHeadTypeBindingSource_CurrentChanged);
            _PTCHeadTypeBindingSource.DataSource = _PTCHeadTable;

            // The current model is registered in the Unity container under
            // "CurrentPTCBillModelInstance" with an externally controlled lifetime, replacing it
            // after each swap in Save.
            Unity.Instance.RegisterInstance<IPTCBillModel>("CurrentPTCBillModelInstance", _ptcBill, new ExternallyControlledLifetimeManager());
        }
        protected override void UnbindFromDomainModels()
        {
            if (_ptcBill == null)
                return;

            _ptcBill.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_ptcBill_PropertyChanged);
            // The old source's handler is detached, so it can no longer write a head type into the
            // disposed model.
            _PTCHeadTypeBindingSource.CurrentChanged -= new EventHandler(_PTCHeadTypeBindingSource_CurrentChanged);
            _ptcBill.Dispose();
            _ptcBill = null;
        }
        void _ptcBill_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Forwards the domain model's change notifications under the same property names, so
            // bindings on this wrapper refresh.
            OnPropertyChanged(e.PropertyName);
        }
        void _PTCHeadTypeBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list has no rows. With the two fixed rows, moving to row 1
            // sets the type to "R".
            if (_PTCHeadTypeBindingSource.Current != null)
            {
                DataRow drow = ((DataRowView)_PTCHeadTypeBindingSource.Current).Row;
                _selectedHeadType = VeldeBex.DBValueToCLRConverter.ToString(drow["PTCHeadType"], "");
                _ptcBill.PTCHeadType = _selectedHeadType;
                OnPropertyChanged("SelectedPTCHeadType");
            }    
        }
        /// <summary>
        /// The row order matters: Get and LookupPTCHead rely on "P" being first and "R" being last.
        /// </summary>
        public DataTable BuildPTCHeadTypeDatatable()
        {
            _PTCHeadTable = new DataTable();
            _PTCHeadTable.Columns.Add("PTCHeadType");
            _PTCHeadTable.Columns.Add("PTCHeadTypeDisplay");
            DataRow drow = _PTCHeadTable.NewRow();
            DataRow drow1 = _PTCHeadTable.NewRow();

            drow["PTCHeadType"] = "P";
            drow["PTCHeadTypeDisplay"] = "Payment";

            drow1["PTCHeadType"] = "R";
            drow1["PTCHeadTypeDisplay"] = "Receipt";

            _PTCHeadTable.Rows.Add(drow);
            _PTCHeadTable.Rows.Add(drow1);
            return _PTCHeadTable;
        }
        #endregion
        #region PRIVATE FIELDS
        private IPTCBillModel _ptcBill = null;

        private BindingSource _PTCHeadTypeBindingSource =null;
        private DataTable _PTCHeadTable = null;
        private string _selectedHeadType;
        private UserAction _lastAction = null;
        #endregion
    }
}
