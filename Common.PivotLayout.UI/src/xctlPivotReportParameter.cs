/*
 * Builds a fixed-position parameter screen for a pivot report. It holds two date editors, a
 * two-choice report option, two group boxes and OK and Cancel at the bottom. Each group box holds
 * a none/criteria choice, a saved/ad hoc choice, a criteria list, and edit and manage buttons.
 * Every radio group comes from NewRadioGroup, so each one reports its choice through EditValue as
 * one of its two value objects. The fields are internal, so code elsewhere in the assembly can
 * read the values and wire up the buttons.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Common.PivotLayout.UI
{
    /// <summary>
    /// Parameters of a pivot report: the date range, the report kind, and the item and site
    /// criteria to filter on.
    /// </summary>
    public class xctlPivotReportParameter : XtraUserControl
    {
        /// <summary>
        /// Nothing here gives the date editors a starting date.
        /// </summary>
        internal DateEdit deFromDate;
        internal DateEdit deToDate;
        internal RadioGroup rbdReportParameter;
        internal GroupControl grpItemCriteria;
        internal RadioGroup rbtItemCriteria;
        internal RadioGroup rdSearchItemCriteria;
        internal ComboBoxEdit cmbItemCriteria;
        internal ButtonEdit btnEditItemCriteria;
        internal SimpleButton btnManageAssortments;
        internal GroupControl grpSiteCriteria;
        internal RadioGroup rbtSiteCriteria;
        internal RadioGroup rdSiteSelection;
        internal ComboBoxEdit cmbSiteCriteria;
        internal SimpleButton btnEditSiteCriteria;
        internal SimpleButton btnSiteManageAssortments;
        internal SimpleButton btnOk;
        internal SimpleButton btnCancel;

        public xctlPivotReportParameter()
        {
            Size = new Size(470, 420);
            Controls.Add(new LabelControl { Text = "From:", Location = new Point(8, 11), AutoSize = true });
            deFromDate = new DateEdit { Location = new Point(60, 8), Width = 130 };
            Controls.Add(new LabelControl { Text = "To:", Location = new Point(210, 11), AutoSize = true });
            deToDate = new DateEdit { Location = new Point(240, 8), Width = 130 };
            rbdReportParameter = NewRadioGroup(new Point(8, 36), "A", "All", "V", "Value");
            Controls.AddRange(new Control[] { deFromDate, deToDate, rbdReportParameter });

            // Child locations are relative to their group. The item group spans y 72 to 212 and
            // the site group spans 220 to 360, which leaves a 20-pixel gap above the buttons at
            // 380.
            grpItemCriteria = new GroupControl { Text = "Item criteria", Location = new Point(8, 72), Size = new Size(454, 140) };
            // Both criteria groups use the same offsets inside their group, so a control moved in
            // one has a matching control in the other.
            rbtItemCriteria = NewRadioGroup(new Point(8, 20), "N", "None", "Y", "Criteria");
            rdSearchItemCriteria = NewRadioGroup(new Point(8, 52), "I", "Saved criteria", "A", "Ad hoc");
            // A report runs over every item and site until criteria are chosen.
            rdSearchItemCriteria.EditValue = "A";
            cmbItemCriteria = new ComboBoxEdit { Location = new Point(8, 86), Width = 250 };
            // The item side uses a ButtonEdit here, while the site side uses a plain SimpleButton
            // at the same spot, so the two need different event wiring.
            btnEditItemCriteria = new ButtonEdit { Location = new Point(264, 86), Width = 90 };
            btnManageAssortments = new SimpleButton { Text = "Manage", Location = new Point(360, 84) };
            grpItemCriteria.Controls.AddRange(new Control[] { rbtItemCriteria, rdSearchItemCriteria, cmbItemCriteria, btnEditItemCriteria, btnManageAssortments });

            grpSiteCriteria = new GroupControl { Text = "Site criteria", Location = new Point(8, 220), Size = new Size(454, 140) };
            rbtSiteCriteria = NewRadioGroup(new Point(8, 20), "N", "None", "Y", "Criteria");
            rdSiteSelection = NewRadioGroup(new Point(8, 52), "I", "Saved criteria", "A", "Ad hoc");
            // This overrides the first-item default from NewRadioGroup, so the site group also
            // starts on "A" while its none/criteria choice stays on "N".
            rdSiteSelection.EditValue = "A";
            cmbSiteCriteria = new ComboBoxEdit { Location = new Point(8, 86), Width = 250 };
            btnEditSiteCriteria = new SimpleButton { Text = "Edit", Location = new Point(264, 84) };
            btnSiteManageAssortments = new SimpleButton { Text = "Manage", Location = new Point(360, 84) };
            grpSiteCriteria.Controls.AddRange(new Control[] { rbtSiteCriteria, rdSiteSelection, cmbSiteCriteria, btnEditSiteCriteria, btnSiteManageAssortments });

            // The presenter shortens the screen by the criteria groups it hides: the buttons keep to its bottom.
            btnOk = new SimpleButton { Text = "&OK", Location = new Point(306, 380), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnCancel = new SimpleButton { Text = "&Cancel", Location = new Point(387, 380), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { grpItemCriteria, grpSiteCriteria, btnOk, btnCancel });
        }

        /// <summary>
        /// Builds a 300 by 28 group with two items. EditValue holds the value object, not the
        /// caption, so picking "Criteria" sets EditValue to "Y".
        /// </summary>
        private static RadioGroup NewRadioGroup(Point location, object value1, string text1, object value2, string text2)
        {
            RadioGroup group = new RadioGroup { Location = location, Size = new Size(300, 28) };
            group.Properties.Items.Add(new RadioGroupItem(value1, text1));
            group.Properties.Items.Add(new RadioGroupItem(value2, text2));
            // The presenter reads the choice as soon as it is built: the first one starts checked.
            group.EditValue = value1;
            return group;
        }
    }
}
