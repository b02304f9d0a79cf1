/*
 * Makes the embedded PettyCashBillDefault.rpt report available as a typed Crystal Reports class
 * with an ICachedReport factory. PettyCashBillDefault supplies the resource names for its
 * ReportClass base and five section getters for indexes 0 to 4 of ReportDefinition.Sections.
 * CachedPettyCashBillDefault returns fixed cache settings and builds a new report on each
 * CreateReport call.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;

namespace IXLEDEX.Reporting.Files.Reports
{
    public class PettyCashBillDefault : ReportClass
    {
        public PettyCashBillDefault() { }

        public override string ResourceName
        {
            // This is the short resource name. Assignments are dropped by the empty setter.
            get { return "PettyCashBillDefault.rpt"; }
            set { }
        }

        public override bool NewGenerator
        {
            get { return true; }
            set { }
        }

        public override string FullResourceName
        {
            // This is the fully qualified embedded name. It must stay in step with the .rpt's file
            // name and namespace.
            get { return "IXLEDEX.Reporting.Files.Reports.PettyCashBillDefault.rpt"; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportHeaderSection1
        {
            // The five getters map, in order, to the sections at indexes 0 through 4. This covers
            // the report header, page header, detail, report footer and page footer as the .rpt
            // lists them.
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
        public Section DetailSection1
        {
            get { return ReportDefinition.Sections[2]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection1
        {
            get { return ReportDefinition.Sections[3]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section PageFooterSection1
        {
            // Index 4 is the highest, so the .rpt must hold at least five sections. Moving any
            // section in the file changes what the getters after it return.
            get { return ReportDefinition.Sections[4]; }
        }
    }

    [ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedPettyCashBillDefault : Component, ICachedReport
    {
        public CachedPettyCashBillDefault() { }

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
            // The timeout is the value of the shared CachedReportConstants.DEFAULT_TIMEOUT.
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set { }
        }

        public virtual ReportDocument CreateReport()
        {
            // Each call returns a separate report, sited in the same container as this component
            // or unsited if this component has no Site.
            PettyCashBillDefault rpt = new PettyCashBillDefault();
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // No key is derived from the request; the method returns null.
            string key = null;
            return key;
        }
    }
}
