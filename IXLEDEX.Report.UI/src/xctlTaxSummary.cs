/*
 * Builds the tax summary parameter screen by passing a new binding source and a lookup editor,
 * captioned Based On, to the shared date-range layout and keeping both in public fields.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace IXLEDEX.Report.UI
{
    /// <summary>
    /// Parameter screen of the tax summary report (driven by TaxSummaryPresenter).
    /// </summary>
    public class xctlTaxSummary : xctlDateRangeReportParameters
    {
        public BindingSource bsTaxSummaryParam;
        public LookUpEdit lkpBasedOn;

        public xctlTaxSummary()
            : this(new BindingSource(), new LookUpEdit())
        {
        }

        private xctlTaxSummary(BindingSource parameters, LookUpEdit basedOn)
            : base(parameters, "Based On", basedOn)
        {
            bsTaxSummaryParam = parameters;
            lkpBasedOn = basedOn;
        }
    }
}
