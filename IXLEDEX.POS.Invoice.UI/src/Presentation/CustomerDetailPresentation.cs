/*
 * Presents the details of the customer on the current invoice, with that customer's past bills,
 * for a read-only form. The constructor resolves the invoice, task, terminal and customer services
 * and binds at once, which builds the sales history list from the invoice. The customer fields
 * stay as resolved until Get loads the record whose id matches the invoice's customer. Most
 * properties pass straight through to the customer object, while a few derive display text from it
 * and hide loyalty data when the terminal is CRM integrated.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;

using IXLEDEX.POS.Invoice.UI.Presentation;
using Unity = VeldeBex.Unity;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class CustomerDetailPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Private field

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private IXLEDEX.POS.Invoice.Business.IPOSCustomer _customer;
        /// <summary>
        /// Wraps the sales history table built in BindToDomainModels; it is created once per
        /// instance and Get does not rebuild it.
        /// </summary>
        private System.Windows.Forms.BindingSource _salesHistoryBindingSource;
        /// <summary>
        /// LastAction performed on the presentation layer.
        /// </summary>
        private UserAction _lastAction = null;
        #endregion Private field

        #region Constructor

        /// <summary>
        /// Initializes controller
        /// </summary>
        public CustomerDetailPresentation()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            // Filled later by Get, so until then its properties reflect whatever state the
            // resolved instance already holds.
            _customer = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Invoice.Business.IPOSCustomer>(); ;

            DisplayName = "Customer Details";

            BindToDomainModels();
        }

        #endregion Constructor

        #region DisposeManaged

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion DisposeManaged

        #region Properties

        /// <summary>
        /// Gets Id.
        /// </summary>
        public string Id
        {
            get { return _customer.CustomerId; }
        }

        /// <summary>
        /// Gets/Sets CustomerFName.
        /// </summary>
        public string CustomerFName
        {
            get { return _customer.CustomerFName; }
            // Name parts are trimmed before storing, so "  abc  " is kept as "abc"; the address,
            // phone and other setters below store values as given.
            set { _customer.CustomerFName = value.Trim(); }
        }

        /// <summary>
        /// Gets/Sets CustomerMName.
        /// </summary>
        public string CustomerMName
        {
            get { return _customer.CustomerMName; }
            set { _customer.CustomerMName = value.Trim(); }
        }

        /// <summary>
        /// Gets/Sets CustomerLName.
        /// </summary>
        public string CustomerLName
        {
            get { return _customer.CustomerLName; }
            set { _customer.CustomerLName = value.Trim(); }
        }

        /// <summary>
        /// Gets/Sets Address1.
        /// </summary>
        public string Address1
        {
            get { return _customer.Address1; }
            set { _customer.Address1 = value; }
        }

        /// <summary>
        /// Gets/Sets Address2.
        /// </summary>
        public string Address2
        {
            get { return _customer.Address2; }
            set { _customer.Address2 = value; }
        }

        /// <summary>
        /// Gets/Sets Address3.
        /// </summary>
        public string Address3
        {
            get { return _customer.Address3; }
            set { _customer.Address3 = value; }
        }

        public string PIN
        {
            get { return _customer.PIN; }
            set { _customer.PIN = value; }
        }

        /// <summary>
        /// Read-only here; the city comes from the customer record as loaded.
        /// </summary>
        public CityInfo City
        {
            get { return _customer.City; }
        }

        /// <summary>
        /// Gets/Sets Phone1.
        /// </summary>
        public string Phone1
        {
            get { return _customer.Phone1; }
            set { _customer.Phone1 = value; }
        }

        /// <summary>
        /// Gets/Sets Phone2.
        /// </summary>
        public string Phone2
        {
            get { return _customer.Phone2; }
            set { _customer.Phone2 = value; }
        }

        /// <summary>
        /// Gets/Sets Mobile.
        /// </summary>
        public string Mobile
        {
            get { return _customer.Mobile; }
            set { _customer.Mobile = value; }
        }

        /// <summary>
        /// Gets/Sets Email.
        /// </summary>
        public string Email
        {
            get { return _customer.Email; }
            set { _customer.Email = value; }
        }

        /// <summary>
        /// Gets/Sets DOB.
        /// </summary>
        public DateTime? DOB
        {
            get { return _customer.DOB; }
            set { _customer.DOB = value; }
        }

        /// <summary>
        /// Gets/Sets DOA.
        /// </summary>
        public DateTime? DOA
        {
            get { return _customer.DOA; }
            set { _customer.DOA = value; }
        }

        /// <summary>
        /// Gets/Sets SpouseName.
        /// </summary>
        public string SpouseName
        {
            get { return _customer.SpouseName; }
            set { _customer.SpouseName = value; }
        }

        /// <summary>
        /// Gets/Sets Gender.
        /// </summary>
        public string Gender
        {
            get { return _customer.Gender; }
            set { _customer.Gender = value; }
        }

        /// <summary>
        /// Gets/Sets GSTIN.
        /// </summary>
        public string GSTIN
        {
            get { return _customer.GSTIN; }
            set { _customer.GSTIN = value; }
        }

        /// <summary>
        /// Gets/Sets GSTStateName.
        /// </summary>
        public string GSTStateName
        {
            get { return _customer.GSTStateName; }
            set { _customer.GSTStateName = value; }
        }

        /// <summary>
        /// Gets/Sets GSTDate.
        /// </summary>
        public DateTime? GSTDate
        {
            get { return _customer.GSTDate; }
            set { _customer.GSTDate = value; }
        }

        /// <summary>
        /// Returns null whenever the terminal is CRM integrated, so the form shows no local
        /// membership date in that mode.
        /// </summary>
        public DateTime? MemberSince
        {
            get
            {
                if (!_terminal.IsCRMIntegrated)
                    return _customer.MemberSince;
                else
                    return null;
            }
        }

        /// <summary>
        /// Follows the same CRM rule as MemberSince, otherwise reading the expiry from the
        /// customer's loyalty card.
        /// </summary>
        public DateTime? ValidUpto
        {
            get
            {
                if (!_terminal.IsCRMIntegrated)
                    return _customer.Card.ValidUpto;
                else
                    return null;
            }
        }

        public string ISDCode
        {
            get { return _customer.ISDCode; }
        }

        /// <summary>
        /// Builds a one-line summary of the card's benefits, empty when the terminal is CRM
        /// integrated or the customer holds no card.
        /// </summary>
        public string CurrentBenefit
        {
            get
            {
                string retVal = string.Empty;
                if (!_terminal.IsCRMIntegrated)
                {
                    if (!_customer.Card.HasValue)
                        return retVal;

                    // With a 5% discount and 1 point per 100 spent this yields "5% discount + Earn
                    // 1 point on every Rs. 100 spent".
                    if (_customer.Card.DiscountBenefit.HasValue)
                        retVal += _customer.Card.DiscountBenefit.DiscountFactor + "% discount + ";
                    if (_customer.Card.PointBenefit.HasValue)
                        retVal += "Earn " + _customer.Card.PointBenefit.PointsEarned + " point on every Rs. " + _customer.Card.PointBenefit.AmountSpent + " spent";
                    // When only the discount applies, the text ends with "+ ", and trimming then
                    // removing the plus turns "10% discount + " into "10% discount "; Replace
                    // drops every plus sign in the trimmed text.
                    if (retVal.Trim().EndsWith("+"))
                        retVal = retVal.Trim().Replace("+", "");
                }
                return retVal;
            }
        }

        /// Common Properties
        /// <summary>
        /// Gets/Sets IsDirty.
        /// </summary>
        public override bool IsDirty
        {
            // Dirty state is read from the customer object, so edits through the setters above
            // show up here; the setter only updates the base flag, which this getter does not
            // read.
            get { return _customer.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        #endregion Properties

        #region Sales History
        /// <summary>
        /// Grid source for the customer's past bills, set up in BindToDomainModels.
        /// </summary>
        public BindingSource SalesHistoryList
        {
            get { return _salesHistoryBindingSource; }
        }

        #endregion Sales History

        #region methods

        /// <summary>
        /// Reloads the customer record for the invoice's current customer and then refreshes
        /// bindings; with no customer on the invoice only the refresh happens.
        /// </summary>
        public void Get()
        {
            _lastAction = new UserAction(UserActions.Refresh);
            if (_invoice.Customer.HasValue)
                this._customer.Get(new FilterCriteria("CustomerId ='" + (_invoice.Customer.CustomerId ?? string.Empty).Replace("'", "''") + "'"));
            OnDataBindingChanged();
        }

        #endregion methods

        #region Domain Model Dependent Properties

        /// <summary>
        /// Always false, so the form is read-only whatever the terminal or customer state.
        /// </summary>
        public bool AllowEditing
        {
            get
            {
                return false;
            }
        }

        public bool IsMale
        {
            // Compares the upper-cased gender code, so "m" and "M" both count as male.
            get { return _customer.Gender.ToUpper() == "M" ? true : false; }
            // Clearing IsMale stores "F", and IsFemale mirrors this, so the two flags act as a
            // pair of radio choices over one field.
            set { _customer.Gender = (value == true ? "M" : "F"); }
        }

        public bool IsFemale
        {
            get { return _customer.Gender.ToUpper() == "F" ? true : false; }
            set { _customer.Gender = (value == true ? "F" : "M"); }
        }

        /// <summary>
        /// Turns the signed balance into text: -150 gives "Rs. 150 due to customer.", 150 gives
        /// "Rs. 150 receivable from customer.", and zero gives "0.00".
        /// </summary>
        public string Balance
        {
            get
            {
                string l_finalBalanceInfo;

                if (_customer.Balance < 0)
                {
                    return l_finalBalanceInfo = "Rs. " + Math.Abs(_customer.Balance) + " due to customer.";
                }
                else if (_customer.Balance > 0)
                {
                    return l_finalBalanceInfo = "Rs. " + _customer.Balance + " receivable from customer.";
                }
                else
                {
                    return l_finalBalanceInfo = "0.00";
                }
            }
        }

        #endregion Domain Model Dependent Properties

        #region Methods External Events Handler

        /// <summary>
        /// Loads the sales history from the invoice and attaches grid display metadata to the table
        /// and its columns before announcing the new binding.
        /// </summary>
        protected override void BindToDomainModels()
        {
            POSBillItemCollection.SalesHistoryDataTable salesHistoryTable = new POSBillItemCollection.SalesHistoryDataTable();
            _salesHistoryBindingSource = new BindingSource();

            salesHistoryTable = _invoice.GetSalesHistoryForCustomer();
            _salesHistoryBindingSource.DataSource = salesHistoryTable;

            // The table-level settings turn off the current-row pointer, hide grid lines and show
            // the grid as a list.
            Utilities.AddTableProperty(salesHistoryTable, VeldeBex.ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(salesHistoryTable, VeldeBex.ExtendedTableProperties.GridLines, "N");
            Utilities.AddTableProperty(salesHistoryTable, VeldeBex.ExtendedTableProperties.ListMode, true);
            // The id columns are kept in the table but hidden; the three visible columns share the
            // width as 20, 40 and 40 percent.
            Utilities.AddColumnProperty(salesHistoryTable.POSBillIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(salesHistoryTable.CustomerIdColumn, VeldeBex.ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(salesHistoryTable.BillDateColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(salesHistoryTable.BillNoColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(salesHistoryTable.NetPayableColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 40);
            // Bill dates display as two-digit day and month followed by a four-digit year.
            Utilities.AddColumnProperty(salesHistoryTable.BillDateColumn, VeldeBex.ExtendedColumnProperties.Format, "dd/MM/yyyy");
            Utilities.AddColumnProperty(salesHistoryTable.BillDateColumn, VeldeBex.ExtendedColumnProperties.Caption, "Bill Date");
            Utilities.AddColumnProperty(salesHistoryTable.BillNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "Bill No.");
            Utilities.AddColumnProperty(salesHistoryTable.NetPayableColumn, VeldeBex.ExtendedColumnProperties.Caption, "Bill Amt.");

            OnDataBindingChanged();
        }

        /// <summary>
        /// Nothing is unsubscribed, since binding attaches no event handlers.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
        }

        #endregion Methods External Events Handler

        #region Utility Methods

        #endregion Utility Methods

    }
}
