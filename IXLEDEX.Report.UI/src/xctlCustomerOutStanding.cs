/*
 * Builds the customer outstanding parameter screen by handing a new binding source and a button
 * editor, captioned Customer, to the shared date-range layout and keeping both in public fields.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace IXLEDEX.Report.UI
{
    /// <summary>
    /// Parameter screen of the customer outstanding report (driven by CustomerOutStandingPresenter).
    /// </summary>
    public class xctlCustomerOutStanding : xctlDateRangeReportParameters
    {
        public BindingSource bsCustomerOutstandingParam;
        public ButtonEdit btnEditLookup;

        public xctlCustomerOutStanding()
            : this(new BindingSource(), new ButtonEdit())
        {
        }

        /// <summary>
        /// Chaining through this constructor lets one pair of instances reach the base layout and
        /// the fields.
        /// </summary>
        private xctlCustomerOutStanding(BindingSource parameters, ButtonEdit customer)
            : base(parameters, "Customer", customer)
        {
            bsCustomerOutstandingParam = parameters;
            btnEditLookup = customer;
        }
    }
}
