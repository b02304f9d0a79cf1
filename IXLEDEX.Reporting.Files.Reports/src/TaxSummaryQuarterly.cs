/*
 * Strongly typed Crystal Reports class for the quarterly tax summary layout. It names its embedded
 * .rpt resource and exposes thirteen sections through fixed-index getters. The resource-name and
 * generator properties return constants and silently drop assignments. Sections are read from
 * ReportDefinition.Sections in layout order 0 to 12: report header, page header, four group
 * headers from outermost in, detail, the matching four footers from innermost out, report footer,
 * page footer. Because each index is hard-coded, the .rpt section order and these getters must
 * change together.
 */
namespace IXLEDEX.Reporting.Files.Reports {
    using System.ComponentModel;
    using System.ComponentModel.Design;

    using CrystalDecisions.CrystalReports;
    using CrystalDecisions.Shared;
    
    public class TaxSummaryQuarterly : CrystalDecisions.CrystalReports.Engine.ReportClass
    {
        public TaxSummaryQuarterly()
        {
        }
    
        public override string ResourceName
        {
            get
            {
                return "TaxSummaryQuarterly.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Fixed at true, and the empty setter means callers cannot switch generators on an
        /// instance.
        /// </summary>
        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Has to equal the embedded resource name exactly, or the engine cannot locate the layout.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "NPOS.Reporting.Files.Reports.TaxSummaryQuarterly.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Excluded from the property grid and from designer serialization, as are the other
        /// section properties.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1
        {
            get
            {
                return ReportDefinition.Sections[0];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection1
        {
            get
            {
                return ReportDefinition.Sections[1];
            }
        }

        /// <summary>
        /// Group order from outermost: group 4 at index 2, group 3 at 3, group 1 at 4, group 2 at
        /// 5.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection4
        {
            get
            {
                return ReportDefinition.Sections[2];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3
        {
            get
            {
                return ReportDefinition.Sections[3];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1
        {
            get
            {
                return ReportDefinition.Sections[4];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2
        {
            get
            {
                return ReportDefinition.Sections[5];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection1
        {
            // Four group headers occupy indices 2 to 5, so detail is at 6.
            get
            {
                return ReportDefinition.Sections[6];
            }
        }

        /// <summary>
        /// Footers mirror the headers: group 2 at 7 closes header 5, group 1 at 8 closes 4, group 3
        /// at 9 closes 3, group 4 at 10 closes 2.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2
        {
            get
            {
                return ReportDefinition.Sections[7];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
        {
            get
            {
                return ReportDefinition.Sections[8];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3
        {
            get
            {
                return ReportDefinition.Sections[9];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection4
        {
            get
            {
                return ReportDefinition.Sections[10];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection1
        {
            get
            {
                // Report footer at 11 comes after all group footers.
                return ReportDefinition.Sections[11];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1
        {
            get
            {
                // The final index, 12; the layout must contain thirteen sections for this lookup
                // to exist.
                return ReportDefinition.Sections[12];
            }
        }
    }
}
