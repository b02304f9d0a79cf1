/*
 * Pairs the embedded GRTDefaultDocument.rpt report with a typed Crystal Reports class and a
 * cacheable factory for it. GRTDefaultDocument supplies the resource names its ReportClass base
 * works with. It maps twelve section properties to positions 0 through 11 of
 * ReportDefinition.Sections. CachedGRTDefaultDocument is the ICachedReport side: its settings are
 * constants, and CreateReport returns a new GRTDefaultDocument each time, sited in the same
 * container as the wrapper. Nothing else passes between the two classes.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;

namespace IXLEDEX.Reporting.Files.Reports
{
    public class GRTDefaultDocument : ReportClass
    {
        public GRTDefaultDocument() { }

        /// <summary>
        /// This is the short resource name. Like the other overrides here, it ignores assignment
        /// because the setter is empty.
        /// </summary>
        public override string ResourceName
        {
            get { return "GRTDefaultDocument.rpt"; }
            set { }
        }

        public override bool NewGenerator
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// This is the fully qualified resource name. The namespace prefix and the .rpt file name
        /// must both agree with where the report is embedded.
        /// </summary>
        public override string FullResourceName
        {
            get { return "IXLEDEX.Reporting.Files.Reports.GRTDefaultDocument.rpt"; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportHeaderSection1
        {
            // Every section getter indexes ReportDefinition.Sections by position, in the order the
            // sections appear in the .rpt. Editing the section layout of the file without updating
            // these indexes makes the properties return different sections than before.
            get { return ReportDefinition.Sections[0]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            // Section1 through Section5 are positional names that don't match their indexes.
            // Section1 is index 1, Section2 is 2, Section3 is 3, Section4 is 7 and Section5 is 10.
            get { return ReportDefinition.Sections[1]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section2
        {
            get { return ReportDefinition.Sections[2]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section3
        {
            get { return ReportDefinition.Sections[3]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection1
        {
            get { return ReportDefinition.Sections[4]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection2
        {
            get { return ReportDefinition.Sections[5]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection3
        {
            get { return ReportDefinition.Sections[6]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get { return ReportDefinition.Sections[7]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection5
        {
            // ReportFooterSection5 is index 8 and comes before ReportFooterSection4 at index 9.
            // Code that picks these by name gets the position listed here, not the numeric order
            // of the names.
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
        public Section Section5
        {
            get { return ReportDefinition.Sections[10]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section PageFooterSection2
        {
            // PageFooterSection2 is the last entry at index 11, so the .rpt must hold at least
            // twelve sections for every getter here to have a section to return.
            get { return ReportDefinition.Sections[11]; }
        }
    }

    [ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedGRTDefaultDocument : Component, ICachedReport
    {
        public CachedGRTDefaultDocument() { }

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
            // False is fixed here, whatever a caller assigns.
            get { return false; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.TimeSpan CacheTimeOut
        {
            // The timeout is read from CachedReportConstants.DEFAULT_TIMEOUT, so it moves together
            // with the other wrappers that read the same constant.
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set { }
        }

        public virtual ReportDocument CreateReport()
        {
            // A new report object is created on every call. Copying Site gives it this component's
            // site, which is null when the component has not been added to a container.
            GRTDefaultDocument rpt = new GRTDefaultDocument();
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // The request parameter is unused, and the method returns null in every case.
            string key = null;
            return key;
        }
    }
}
