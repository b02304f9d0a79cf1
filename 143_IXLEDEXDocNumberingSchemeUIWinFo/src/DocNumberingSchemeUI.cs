using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.DocNumberingScheme.UI.WinForm.Presentation;

namespace IXLEDEX.DocNumberingScheme.UI.WinForm
{
    /// <summary>
    /// Shows one document numbering scheme (DocNumberingSchemePresentation).
    /// </summary>
    public class DocNumberingSchemeUI : ViewPart
    {
        private DocNumberingSchemePresentation _pmodel;
        private UserAction _action;
        private TableLayoutPanel tlpFields;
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
        {
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
            DisplayName = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void InitializeComponent()
        {
            tlpFields = new TableLayoutPanel();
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

            tlpFields.ColumnCount = 2;
            tlpFields.Dock = DockStyle.Fill;
            AddRow("Name", txtName);
            AddRow("Menu", txtMenuName);
            AddRow("Prefix", txtPrefix);
            AddRow("Suffix", txtSuffix);
            AddRow("Sequence Starts From", txtSeqStartFrom);
            AddRow("Sequence Length", txtSeqSegmentLength);
            AddRow("Padding Character", txtPaddingCharacter);
            AddRow("Sample Document No", txtSampleDocNo);
            FlowLayoutPanel reset = new FlowLayoutPanel();
            reset.Height = 26;
            rdoDaily.Text = "Daily";
            rdoMonthly.Text = "Monthly";
            rdoYearly.Text = "Yearly";
            reset.Controls.Add(rdoDaily);
            reset.Controls.Add(rdoMonthly);
            reset.Controls.Add(rdoYearly);
            AddRow("Reset", reset);
            AddRow("Reset Month", txtResetMonth);
            AddRow("Reset Day", txtResetDay);
            chkExtinct.Text = "Extinct";
            AddRow("", chkExtinct);
            foreach (Control c in tlpFields.Controls)
            {
                if (c is TextBox)
                    ((TextBox)c).ReadOnly = true;
            }
            rdoDaily.Enabled = rdoMonthly.Enabled = rdoYearly.Enabled = chkExtinct.Enabled = false;

            btnClose.Text = "&Close";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Click += new EventHandler(btnClose_Click);

            Controls.Add(tlpFields);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            Size = new Size(440, 420);
        }

        private void AddRow(string caption, Control control)
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            control.Dock = DockStyle.Fill;
            tlpFields.Controls.Add(label, 0, tlpFields.RowCount);
            tlpFields.Controls.Add(control, 1, tlpFields.RowCount);
            tlpFields.RowCount++;
        }

        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            txtName.AddDataBinding(_pmodel, "Text", "Name");
            txtMenuName.AddDataBinding(_pmodel, "Text", "MenuName");
            txtPrefix.AddDataBinding(_pmodel, "Text", "PrefixFormat");
            txtSuffix.AddDataBinding(_pmodel, "Text", "SuffixFormat");
            txtSeqStartFrom.AddDataBinding(_pmodel, "Text", "SeqStartFrom");
            txtSeqSegmentLength.AddDataBinding(_pmodel, "Text", "SeqSegmentLength");
            txtPaddingCharacter.AddDataBinding(_pmodel, "Text", "SeqPaddingCharacter");
            txtSampleDocNo.AddDataBinding(_pmodel, "Text", "SampleDocNo");
            rdoDaily.AddDataBinding(_pmodel, "Checked", "DailyChecked");
            rdoMonthly.AddDataBinding(_pmodel, "Checked", "MonthlyChecked");
            rdoYearly.AddDataBinding(_pmodel, "Checked", "YearlyChecked");
            txtResetMonth.AddDataBinding(_pmodel, "Text", "ResetMonth");
            txtResetDay.AddDataBinding(_pmodel, "Text", "ResetDay");
            chkExtinct.AddDataBinding(_pmodel, "Checked", "IsExtinct");
        }

        public override bool IsDirty
        {
            get { return false; }
        }

        protected override void ViewPart_Showing()
        {
            if (_action != null && _action.ActionData is FilterCriteria)
                _pmodel.Get((FilterCriteria)_action.ActionData);
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;

            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }
    }
}
