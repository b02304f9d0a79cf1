/*
 * Exposes the embedded POSDefaultInvoice.rpt report through a typed Crystal Reports class and
 * supplies an ICachedReport factory for it. POSDefaultInvoice fixes the resource names for its
 * ReportClass base. It also offers fifteen section properties, each returning the entry at one
 * position, 0 through 14, of ReportDefinition.Sections. CachedPOSDefaultInvoice reports fixed
 * cache settings. Its CreateReport builds a new POSDefaultInvoice on each call and copies the
 * wrapper's Site onto it. The report class keeps no state of its own, and every section lookup
 * reads straight from ReportDefinition.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;

namespace IXLEDEX.Reporting.Files.Reports
{
    public class POSDefaultInvoice : ReportClass
    {
        public POSDefaultInvoice() { }

        /// <summary>
        /// This is the report's file name without a namespace. Assignments are ignored.
        /// </summary>
        public override string ResourceName
        {
            get { return "POSDefaultInvoice.rpt"; }
            set { }
        }

        public override bool NewGenerator
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// This is the namespace-qualified embedded name. It must change if POSDefaultInvoice.rpt
        /// is renamed or moved, or the two names will no longer refer to the same resource.
        /// </summary>
        public override string FullResourceName
        {
            get { return "IXLEDEX.Reporting.Files.Reports.POSDefaultInvoice.rpt"; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportHeaderSection1
        {
            // Section properties are positional. The index in each getter matches the section's
            // place in the .rpt, not its name, so any change to the section list in the file means
            // rechecking every getter from that point on.
            get { return ReportDefinition.Sections[0]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section PageHeaderSection1
        {
            get { return ReportDefinition.Sections[1]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection1
        {
            get { return ReportDefinition.Sections[2]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection2
        {
            // The three detail sections are DetailSection2, DetailSection3 and DetailSection4 at
            // indexes 3, 4 and 5. No property is named DetailSection1, and the first detail
            // position is index 3.
            get { return ReportDefinition.Sections[3]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection3
        {
            get { return ReportDefinition.Sections[4]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection4
        {
            get { return ReportDefinition.Sections[5]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection1
        {
            get { return ReportDefinition.Sections[6]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection1
        {
            // Indexes 7 to 13 are seven report-footer properties whose names run 1, 3, 4, 5, 9, 10
            // and then 6. ReportFooterSection6 is index 13, after ReportFooterSection10 at 12, so
            // name order and position order differ.
            get { return ReportDefinition.Sections[7]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection3
        {
            get { return ReportDefinition.Sections[8]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection4
        {
            get { return ReportDefinition.Sections[9]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection5
        {
            get { return ReportDefinition.Sections[10]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection9
        {
            get { return ReportDefinition.Sections[11]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection10
        {
            get { return ReportDefinition.Sections[12]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection6
        {
            get { return ReportDefinition.Sections[13]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section PageFooterSection1
        {
            // Index 14 is the highest used, so the .rpt must contain at least fifteen sections for
            // every getter here to have a section to return.
            get { return ReportDefinition.Sections[14]; }
        }
    }

    [ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedPOSDefaultInvoice : Component, ICachedReport
    {
        public CachedPOSDefaultInvoice() { }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            // True is returned regardless of any assignment.
            get { return true; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get { return false; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.TimeSpan CacheTimeOut
        {
            // The timeout is taken from the shared CachedReportConstants.DEFAULT_TIMEOUT, so
            // editing it alters this report's timeout along with the other wrappers that read it.
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set { }
        }

        public virtual ReportDocument CreateReport()
        {
            // Each call yields a separate POSDefaultInvoice. The Site copy ties the report to this
            // component's container, or leaves it null if this component is unsited.
            POSDefaultInvoice rpt = new POSDefaultInvoice();
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // Null is returned without reading the request, so the customized key never depends on
            // request data.
            string key = null;
            return key;
        }
    }
}
