/*
 * Presents one POS customer's details and purchase history to a WinForms view. The constructor
 * resolves the invoice, task, terminal and customer objects from the Unity container, then builds
 * the sales-history binding source from the invoice. Most properties read and write the resolved
 * customer object directly, so edits land on that object rather than on local copies. Get reloads
 * the customer that matches the invoice's customer id and then signals the view to rebind. Dirty
 * state is read from the customer object.
 */
using System;
using System.Windows.Forms;

using ALMEREL.Service.Validations;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Core.Clients;
using VeldeBex.ExceptionHandling;
using VeldeBex.Windows.Forms;
using VeldeBex.Types;

using VeldeBex.EventBroker;

using Microsoft.Practices.Unity;

using NPOS.ServiceClient;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.WinForm.Helper;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class CustomerDetailPresentation : PresentationModelBase
    {
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private IPOSCustomer _customer;
        private BindingSource _salesHistoryBindingSource;
        /// <summary>
        /// Null until Get runs; Get replaces it with a Get action that has a null argument.
        /// </summary>
        private UserAction _lastAction = null;

        #region Constructors

        public CustomerDetailPresentation()
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            _customer = Unity.Instance.Resolve<IPOSCustomer>();

            this.DisplayName = "Customer Details";

            // Must run after the resolves above because it reads _invoice; the sales history is
            // fetched once, here, at construction.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // UnbindFromDomainModels has an empty body in this class, so disposal only adds the
            // base class cleanup.
            this.UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Public Members

        public string Id
        {
            get
            {
                return _customer.CustomerId;
            }
        }

        public string CustomerFName
        {
            get
            {
                return _customer.CustomerFName;
            }
            set
            {
                // Trims surrounding whitespace, so "  abc " is stored as "abc"; a null value fails
                // at Trim, so the view must pass a string. The middle and last name setters follow
                // the same rule.
                _customer.CustomerFName = value.Trim();
            }
        }
        public string CustomerMName
        {
            get
            {
                return _customer.CustomerMName;
            }
            set
            {
                _customer.CustomerMName = value.Trim();
            }
        }
        public string CustomerLName
        {
            get
            {
                return _customer.CustomerLName;
            }
            set
            {
                _customer.CustomerLName = value.Trim();
            }
        }

        public string Address1
        {
            get
            {
                return _customer.Address1;
            }
            set
            {
                _customer.Address1 = value;
            }
        }

        public string Address2
        {
            get
            {
                return _customer.Address2;
            }
            set
            {
                _customer.Address2 = value;
            }
        }

        public string Address3
        {
            get
            {
                return _customer.Address3;
            }
            set
            {
                _customer.Address3 = value;
            }
        }

        public string PIN
        {
            get
            {
                return _customer.PIN;
            }
            set
            {
                _customer.PIN = value;
            }
        }

        public CityInfo City
        {
            get
            {
                return _customer.City;
            }
        }

        public string Phone1
        {
            get
            {
                return _customer.Phone1;
            }
            set
            {
                _customer.Phone1 = value;
            }
        }

        public string Phone2
        {
            get
            {
                return _customer.Phone2;
            }
            set
            {
                _customer.Phone2 = value;
            }
        }

        public string Mobile
        {
            get
            {
                return _customer.Mobile;
            }
            set
            {
                _customer.Mobile = value;
            }
        }

        public string Email
        {
            get
            {
                return _customer.Email;
            }
            set
            {
                _customer.Email = value;
            }
        }

        public Nullable<DateTime> DOB
        {
            get
            {
                return _customer.DOB;
            }
            set
            {
                _customer.DOB = value;
            }
        }

        public Nullable<DateTime> DOA
        {
            get
            {
                return _customer.DOA;
            }
            set
            {
                _customer.DOA = value;
            }
        }

        public string SpouseName
        {
            get
            {
                return _customer.SpouseName;
            }
            set
            {
                _customer.SpouseName = value;

            }
        }

        public string Gender
        {
            get
            {
                return _customer.Gender;
            }
            set
            {
                _customer.Gender = value;

            }
        }

        public Nullable<DateTime> MemberSince
        {
            get
            {
                return _customer.MemberSince;
            }
        }

        public Nullable<DateTime> ValidUpto
        {
            get
            {
                // Comes from the customer's card rather than the customer record itself.
                return _customer.Card.ValidUpto;
            }
        }

        public string CurrentBenefit
        {
            get
            {
                string _result = string.Empty;
                // With no card the benefit text is an empty string.
                if (!_customer.Card.HasValue) return _result;

                // The discount part ends with " + " in case a point benefit follows it.
                if (_customer.Card.DiscountBenefit.HasValue) _result += _customer.Card.DiscountBenefit.DiscountFactor + "% discount" + " + ";

                if (_customer.Card.PointBenefit.HasValue) _result += "Earn " + _customer.Card.PointBenefit.PointsEarned + " point on every Rs. " + _customer.Card.PointBenefit.AmountSpent + " spent";

                // Example: a 10 discount with no point benefit gives "10% discount + ", which
                // trims to "10% discount +"; that ends with "+", so Replace removes the plus and
                // leaves "10% discount ". When both benefits exist the text ends in "spent", so
                // the plus stays.
                if (_result.Trim().EndsWith("+")) _result = _result.Trim().Replace("+", "");

                return _result;
            }
        }

        /// <summary>
        /// Dirty state is taken from the customer object; the protected setter passes its value to
        /// the base class.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _customer.IsDirty;
            }
            protected set
            {
                base.IsDirty = value;
            }
        }

        /// <summary>
        /// Created in BindToDomainModels during construction; Get does not replace it.
        /// </summary>
        public BindingSource SalesHistoryList
        {
            get
            {
                return _salesHistoryBindingSource;
            }
        }
		#endregion

		#region Public Methods
        /// <summary>
        /// Loads the customer linked to the current invoice into the shared _customer object, which
        /// every property then reads.
        /// </summary>
        public void Get()
        {
            _lastAction = new UserAction(UserActions.Get, null);

            // Skipped when the invoice has no customer. A null id becomes an empty string, and
            // single quotes are doubled so the id stays inside the quoted filter: ab'c becomes
            // CustomerId ='ab''c'.
            if (_invoice.Customer.HasValue)
                _customer.Get(new VeldeBex.Core.FilterCriteria("CustomerId ='" + (_invoice.Customer.CustomerId ?? string.Empty).Replace("'", "''") + "'"));

            // Raised even when no customer was loaded, so the view rebinds in both cases.
            this.OnDataBindingChanged();
        }

        #endregion

        #region Override Methods
        /// <summary>
        /// A constant false, whatever the state of the customer.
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
            get
            {
                // A null gender counts as empty, so then neither IsMale nor IsFemale is true.
                // Lower-case "m" still counts as male.
                return (_customer.Gender ?? string.Empty).ToUpper() == "M";
            }
            set
            {
                // Setting false stores "F", so the stored gender is only ever "M" or "F" when set
                // through this pair.
                _customer.Gender = value ? "M" : "F";
            }
        }

        public bool IsFemale
        {
            get
            {
                return (_customer.Gender ?? string.Empty).ToUpper() == "F";
            }
            set
            {
                // Mirrors IsMale: false stores "M".
                _customer.Gender = value ? "F" : "M";
            }
        }
        #endregion
        #region Protected Implementations

        protected override void BindToDomainModels()
        {
            POSBillItemCollection.SalesHistoryDataTable _positems = new POSBillItemCollection.SalesHistoryDataTable();
            _salesHistoryBindingSource = new BindingSource();

            // The table created above is replaced by the invoice's sales history for its customer;
            // the binding source is pointed at this returned table.
            _positems = _invoice.GetSalesHistoryForCustomer();

            _salesHistoryBindingSource.DataSource = _positems;

            // These table properties turn off the current-row pointer, set grid lines to "N" and
            // switch the grid to list mode.
            _positems.AddTableProperty(ExtendedTableProperties.CurrentRowPointer, false);
            _positems.AddTableProperty(ExtendedTableProperties.GridLines, "N");
            _positems.AddTableProperty(ExtendedTableProperties.ListMode, true);

            // The bill and customer ids stay in the data but are hidden from the grid.
            _positems.POSBillIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _positems.CustomerIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);

            // The visible column widths add up to 20 + 40 + 40 = 100 percent.
            _positems.BillDateColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _positems.BillNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 40);
            _positems.NetPayableColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 40);

            // Bill dates show day first, for example 05/03/2024.
            _positems.BillDateColumn.AddColumnProperty(ExtendedColumnProperties.Format, "dd/MM/yyyy");

            _positems.BillDateColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Bill Date");
            _positems.BillNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Bill No.");
            _positems.NetPayableColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Bill Amt.");

            // Tells the view that the binding source is now set up.
            this.OnDataBindingChanged();
        }

        /// <summary>
        /// Left empty, so OnDispose has nothing extra to unbind here.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {

        }

        #endregion
    }
}
