/*
 * Strongly typed Crystal Reports class for the refund bill layout. It names the embedded .rpt
 * resource the engine loads and exposes each report section by its position in the layout. The
 * resource-name and generator properties return constants and ignore assignments. Each section
 * property reads ReportDefinition.Sections at a fixed index, so indices 0 to 5 must match the
 * section order of the embedded layout.
 */
namespace IXLEDEX.Reporting.Files.Reports {
    using System.ComponentModel;
    using System.ComponentModel.Design;

    using CrystalDecisions.CrystalReports;
    using CrystalDecisions.Shared;
    
    public class RefundBillDefault : CrystalDecisions.CrystalReports.Engine.ReportClass
    {
        public RefundBillDefault()
        {
        }
    
        public override string ResourceName
        {
            get
            {
                return "RefundBillDefault.rpt";
            }
            set
            {
                // do nothing
            }
        }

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
        /// The engine locates the layout by this exact resource name, so it must match how the .rpt
        /// is embedded in the assembly.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "NPOS.Reporting.Files.Reports.RefundBillDefault.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Hidden from the property grid and from designer-generated code, like every section
        /// property here.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1
        {
            get
            {
                // Index 0 is the first section in the layout. Reordering sections in the .rpt
                // shifts every index below.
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection3
        {
            get
            {
                return ReportDefinition.Sections[2];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection1
        {
            get
            {
                // The detail section sits at index 3, after the report header and two page
                // headers.
                return ReportDefinition.Sections[3];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection3
        {
            get
            {
                // Index 4 places this footer after the detail section and before the page footer
                // at index 5.
                return ReportDefinition.Sections[4];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1
        {
            get
            {
                // The last index, so the layout needs six sections for this lookup to exist.
                return ReportDefinition.Sections[5];
            }
        }
    }
}
