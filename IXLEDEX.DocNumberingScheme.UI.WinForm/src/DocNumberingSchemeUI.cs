/*
 * Shows one numbering scheme's fields as labelled rows, binds each control to a property of the
 * presentation model, and loads the model from the view's criteria when the view is shown. Every
 * text box placed directly in the field panel is made read-only, and the radio buttons and check
 * box are disabled. IsDirty always returns false, so the view never reports unsaved changes.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.DocNumberingScheme.UI.WinForm.Presentation;

namespace IXLEDEX.DocNumberingScheme.UI.WinForm
{
    /// <summary>
    /// Shows one document numbering scheme (DocNumberingSchemePresentation).
    /// </summary>
    public class DocNumberingSchemeUI : RecordView<DocNumberingSchemePresentation>
    {
        private TextBox txtName;
        private TextBox txtMenuName;
        private TextBox txtPrefix;
        private TextBox txtSuffix;
        private TextBox txtSeqStartFrom;
        private TextBox txtSeqSegmentLength;
        private TextBox txtPaddingCharacter;
        private TextBox txtSampleDocNo;
        private RadioButton rdoDaily;
        private RadioButton rdoMonthly;
        private RadioButton rdoYearly;
        private TextBox txtResetMonth;
        private TextBox txtResetDay;
        private CheckBox chkExtinct;
        private Button btnClose;

        public DocNumberingSchemeUI(DocNumberingSchemePresentation pmodel, UserAction action)
            : base(pmodel, action)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The read-only loop changes only TextBox controls that are direct children of Fields. The
        /// radio buttons sit inside a group and the check box is not a text box, so both are
        /// disabled separately.
        /// </summary>
        private void InitializeComponent()
        {
            txtName = new TextBox();
            txtMenuName = new TextBox();
            txtPrefix = new TextBox();
            txtSuffix = new TextBox();
            txtSeqStartFrom = new TextBox();
            txtSeqSegmentLength = new TextBox();
            txtPaddingCharacter = new TextBox();
            txtSampleDocNo = new TextBox();
            rdoDaily = new RadioButton();
            rdoMonthly = new RadioButton();
            rdoYearly = new RadioButton();
            txtResetMonth = new TextBox();
            txtResetDay = new TextBox();
            chkExtinct = new CheckBox();
            btnClose = new Button();

            AddRow("Name", txtName);
            AddRow("Menu", txtMenuName);
            AddRow("Prefix", txtPrefix);
            AddRow("Suffix", txtSuffix);
            AddRow("Sequence Starts From", txtSeqStartFrom);
            AddRow("Sequence Length", txtSeqSegmentLength);
            AddRow("Padding Character", txtPaddingCharacter);
            AddRow("Sample Document No", txtSampleDocNo);
            rdoDaily.Text = "Daily";
            rdoMonthly.Text = "Monthly";
            rdoYearly.Text = "Yearly";
            rdoDaily.AutoSize = rdoMonthly.AutoSize = rdoYearly.AutoSize = true;
            AddRow("Reset", Group(rdoDaily, rdoMonthly, rdoYearly));
            AddRow("Reset Month", txtResetMonth);
            AddRow("Reset Day", txtResetDay);
            chkExtinct.Text = "Extinct";
            AddRow("", chkExtinct);
            foreach (Control c in Fields.Controls)
            {
                if (c is TextBox)
                    ((TextBox)c).ReadOnly = true;
            }
            rdoDaily.Enabled = rdoMonthly.Enabled = rdoYearly.Enabled = chkExtinct.Enabled = false;

            AddCloseButton(btnClose);
            Size = new Size(440, 420);
        }

        /// <summary>
        /// The third argument of each binding must match a model property name exactly; the padding
        /// box, for example, binds to SeqPaddingCharacter. Each reset radio button has its own
        /// boolean property.
        /// </summary>
        protected override void BindControls()
        {
            txtName.AddDataBinding(Model, "Text", "Name");
            txtMenuName.AddDataBinding(Model, "Text", "MenuName");
            txtPrefix.AddDataBinding(Model, "Text", "PrefixFormat");
            txtSuffix.AddDataBinding(Model, "Text", "SuffixFormat");
            txtSeqStartFrom.AddDataBinding(Model, "Text", "SeqStartFrom");
            txtSeqSegmentLength.AddDataBinding(Model, "Text", "SeqSegmentLength");
            txtPaddingCharacter.AddDataBinding(Model, "Text", "SeqPaddingCharacter");
            txtSampleDocNo.AddDataBinding(Model, "Text", "SampleDocNo");
            rdoDaily.AddDataBinding(Model, "Checked", "DailyChecked");
            rdoMonthly.AddDataBinding(Model, "Checked", "MonthlyChecked");
            rdoYearly.AddDataBinding(Model, "Checked", "YearlyChecked");
            txtResetMonth.AddDataBinding(Model, "Text", "ResetMonth");
            txtResetDay.AddDataBinding(Model, "Text", "ResetDay");
            chkExtinct.AddDataBinding(Model, "Checked", "IsExtinct");
        }

        public override bool IsDirty
        {
            get { return false; }
        }

        protected override void ViewPart_Showing()
        {
            // With no criteria the model is not fetched, and the controls show whatever the model
            // already holds.
            if (Criteria != null)
                Model.Get(Criteria);
        }
    }
}
