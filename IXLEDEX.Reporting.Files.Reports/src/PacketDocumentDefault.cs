/*
 * Connects the embedded PacketDocumentDefault.rpt report to a typed Crystal Reports class and a
 * cacheable factory. PacketDocumentDefault overrides the resource names for its ReportClass base.
 * It exposes seven sections through getters indexed 0 to 6 into ReportDefinition.Sections.
 * CachedPacketDocumentDefault implements ICachedReport with constant settings, and its
 * CreateReport returns a new report each time, carrying over the wrapper's Site.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;

namespace IXLEDEX.Reporting.Files.Reports
{
    public class PacketDocumentDefault : ReportClass
    {
        public PacketDocumentDefault() { }

        public override string ResourceName
        {
            // This is the unqualified resource name. Its setter is empty, so the value cannot be
            // replaced.
            get { return "PacketDocumentDefault.rpt"; }
            set { }
        }

        public override bool NewGenerator
        {
            get { return true; }
            set { }
        }

        public override string FullResourceName
        {
            // This is the qualified embedded name. Its namespace prefix and file name must match
            // the .rpt's actual place in the assembly.
            get { return "IXLEDEX.Reporting.Files.Reports.PacketDocumentDefault.rpt"; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            // Getters read ReportDefinition.Sections by position. Section1 is index 0 and Section2
            // is 1, and the group header and footer sit at 2 and 4 around Section3 at 3.
            get { return ReportDefinition.Sections[0]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section2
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
        public Section Section3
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
        public Section Section4
        {
            // Section4 is index 5 and Section5 is index 6, the last. The .rpt therefore needs at
            // least seven sections, and reordering them changes which section each name returns.
            get { return ReportDefinition.Sections[5]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            get { return ReportDefinition.Sections[6]; }
        }
    }

    [ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedPacketDocumentDefault : Component, ICachedReport
    {
        public CachedPacketDocumentDefault() { }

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
            // The timeout is read from the shared CachedReportConstants.DEFAULT_TIMEOUT rather
            // than stored per wrapper.
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set { }
        }

        public virtual ReportDocument CreateReport()
        {
            // A new PacketDocumentDefault is built for every call and given this component's Site,
            // which is null when the component is not in a container.
            PacketDocumentDefault rpt = new PacketDocumentDefault();
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // The request is ignored and the customized key is null in every case.
            string key = null;
            return key;
        }
    }
}
