/*
 * Wraps the embedded GVDefaultInvoice.rpt report in a typed Crystal Reports class and gives the
 * report caching layer a factory for it. GVDefaultInvoice names the resource that its ReportClass
 * base works with. It also exposes nine sections by their position in ReportDefinition.Sections,
 * so callers can reach a section object without looking it up by name. CachedGVDefaultInvoice
 * implements ICachedReport: a caller reads its fixed cache settings and calls CreateReport when it
 * needs a new GVDefaultInvoice. The two classes share no state beyond the Site that CreateReport
 * copies onto each new report.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;

namespace IXLEDEX.Reporting.Files.Reports
{
    public class GVDefaultInvoice : ReportClass
    {
        public GVDefaultInvoice() { }

        /// <summary>
        /// This is the bare file name of the report. The empty setter discards any assigned value,
        /// so this name and FullResourceName can only change by editing the getters.
        /// </summary>
        public override string ResourceName
        {
            get { return "GVDefaultInvoice.rpt"; }
            set { }
        }

        public override bool NewGenerator
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// This is the namespace-qualified name of the embedded .rpt. If the file is renamed or
        /// moved to another namespace, this string and ResourceName must change with it.
        /// </summary>
        public override string FullResourceName
        {
            get { return "IXLEDEX.Reporting.Files.Reports.GVDefaultInvoice.rpt"; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportHeaderSection1
        {
            // Each section property returns the entry at a fixed index, 0 through 8 in this class.
            // These indexes follow the section order inside the .rpt. Adding, removing or
            // reordering sections there shifts what every later property returns, whatever its
            // name says.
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
        public Section DetailSection1
        {
            get { return ReportDefinition.Sections[3]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection1
        {
            get { return ReportDefinition.Sections[4]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection1
        {
            get { return ReportDefinition.Sections[5]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection3
        {
            // ReportFooterSection3 is index 6, directly after ReportFooterSection1 at index 5.
            // Only the index decides which section comes back; the number in the name does not.
            get { return ReportDefinition.Sections[6]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section PageFooterSection1
        {
            get { return ReportDefinition.Sections[7]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section PageFooterSection3
        {
            // This is the highest index, 8, so the .rpt must hold at least nine sections for every
            // getter here to have a section to return.
            get { return ReportDefinition.Sections[8]; }
        }
    }

    [ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedGVDefaultInvoice : Component, ICachedReport
    {
        public CachedGVDefaultInvoice() { }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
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
            // The timeout comes from the shared CachedReportConstants.DEFAULT_TIMEOUT. Changing
            // that constant therefore changes the timeout of every wrapper that reads it,
            // including the four other wrappers in these files.
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set { }
        }

        public virtual ReportDocument CreateReport()
        {
            // Each call builds a separate GVDefaultInvoice, so instances are never reused between
            // calls. Site is copied so the report sits in the same container as this component, or
            // has a null Site if this component is not sited.
            GVDefaultInvoice rpt = new GVDefaultInvoice();
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // The request is ignored and null is returned, so no data from the request contributes
            // a customized cache key.
            string key = null;
            return key;
        }
    }
}
