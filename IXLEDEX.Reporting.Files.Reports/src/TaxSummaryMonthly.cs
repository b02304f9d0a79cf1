/*
 * Strongly typed Crystal Reports class for the monthly tax summary layout. It names the embedded
 * .rpt resource and exposes thirteen sections by position. Resource name, full resource name and
 * generator flag are constants whose setters ignore assignments. Section getters index
 * ReportDefinition.Sections from 0 to 12: report header, page header, four nested group headers,
 * detail, four group footers in reverse nesting, report footer, page footer. All indices are
 * hard-coded, so any change to the section list in the .rpt must be mirrored here or properties
 * return the wrong section.
 */
namespace IXLEDEX.Reporting.Files.Reports {
    using System.ComponentModel;
    using System.ComponentModel.Design;

    using CrystalDecisions.CrystalReports;
    using CrystalDecisions.Shared;
    
    public class TaxSummaryMonthly : CrystalDecisions.CrystalReports.Engine.ReportClass
    {
        public TaxSummaryMonthly()
        {
        }
    
        public override string ResourceName
        {
            get
            {
                return "TaxSummaryMonthly.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// The setter is a no-op, so NewGenerator reads true on every instance.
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
        /// The engine finds the layout by this exact name, so it must match the embedded resource.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "NPOS.Reporting.Files.Reports.TaxSummaryMonthly.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Kept out of the property grid and out of designer-generated code, like every section
        /// property below.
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
        /// Headers run outermost first: group 4 at index 2, group 3 at 3, group 1 at 4, group 2 at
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
            // With four group headers at indices 2 to 5, detail lands at 2 + 4 = 6.
            get
            {
                return ReportDefinition.Sections[6];
            }
        }

        /// <summary>
        /// Footers unwind in reverse: group 2 at 7 pairs with its header at 5, group 1 at 8 with 4,
        /// group 3 at 9 with 3, group 4 at 10 with 2.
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
                // Follows the last group footer at 10 and precedes the page footer.
                return ReportDefinition.Sections[11];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1
        {
            get
            {
                // Index 12 is the last section, so the layout needs thirteen sections for this
                // index to exist.
                return ReportDefinition.Sections[12];
            }
        }
    }
}
