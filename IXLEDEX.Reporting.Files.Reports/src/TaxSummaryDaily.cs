/*
 * Strongly typed Crystal Reports class for the daily tax summary layout. It names its embedded
 * .rpt resource and exposes its eleven sections by position. The resource-name and generator
 * properties are constants whose setters discard values. Section properties index
 * ReportDefinition.Sections from 0 to 10 in layout order: report header, page header, three group
 * headers, detail, three group footers, report footer, page footer. Every getter uses a hard-coded
 * index, so adding, removing or reordering sections in the .rpt shifts what each property returns.
 */
namespace IXLEDEX.Reporting.Files.Reports {
    using System.ComponentModel;
    using System.ComponentModel.Design;

    using CrystalDecisions.CrystalReports;
    using CrystalDecisions.Shared;
    
    public class TaxSummaryDaily : CrystalDecisions.CrystalReports.Engine.ReportClass
    {
        public TaxSummaryDaily()
        {
        }
    
        public override string ResourceName
        {
            get
            {
                return "TaxSummaryDaily.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Always true, and the setter ignores assignments, so the generator choice cannot change
        /// on an instance.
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
        /// Must match the embedded resource name exactly for the engine to find the layout.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "NPOS.Reporting.Files.Reports.TaxSummaryDaily.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, as are all section
        /// properties below.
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
        /// Group headers run outermost first: group 5 at index 2, then group 1 at 3 and group 2 at
        /// 4.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection5
        {
            get
            {
                return ReportDefinition.Sections[2];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1
        {
            get
            {
                return ReportDefinition.Sections[3];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2
        {
            get
            {
                return ReportDefinition.Sections[4];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection1
        {
            // Detail sits at index 5, between the three group headers and the three group footers.
            get
            {
                return ReportDefinition.Sections[5];
            }
        }

        /// <summary>
        /// Footers close groups in reverse: group 2 at index 6 pairs with its header at 4, group 1
        /// at 7 with 3, and group 5 at 8 with 2.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2
        {
            get
            {
                return ReportDefinition.Sections[6];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
        {
            get
            {
                return ReportDefinition.Sections[7];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection5
        {
            get
            {
                return ReportDefinition.Sections[8];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection1
        {
            get
            {
                return ReportDefinition.Sections[9];
            }
        }

        /// <summary>
        /// Index 10 is the last section, so the layout must hold eleven sections for this index to
        /// exist.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1
        {
            get
            {
                return ReportDefinition.Sections[10];
            }
        }
    }
}
