using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Charge.UI.WinForm.Presentation;

namespace IXLEDEX.Charge.UI.WinForm
{
    /// <summary>
    /// Shows one charge (ChargePresentation); charges are read only here.
    /// </summary>
    public class ChargeUI : ViewPart
    {
        private ChargePresentation _pmodel;
        private UserAction _action;
        private TableLayoutPanel tlpFields;
        private TextBox txtChargeId;
        private TextBox txtName;
        private RadioButton rdoAmount;
        private RadioButton rdoPercentage;
        private TextBox txtAmount;
        private TextBox txtPercentage;
        private TextBox txtSign;
        private RadioButton rdoDocumentLevel;
        private RadioButton rdoLineLevel;
        private CheckBox chkRoundOff;
        private CheckBox chkTax;
        private CheckBox chkExtinct;
        private Button btnClose;

        public ChargeUI(ChargePresentation pmodel, UserAction action)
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
            txtChargeId = new TextBox();
            txtName = new TextBox();
            rdoAmount = new RadioButton();
            rdoPercentage = new RadioButton();
            txtAmount = new TextBox();
            txtPercentage = new TextBox();
            txtSign = new TextBox();
            rdoDocumentLevel = new RadioButton();
            rdoLineLevel = new RadioButton();
            chkRoundOff = new CheckBox();
            chkTax = new CheckBox();
            chkExtinct = new CheckBox();
            btnClose = new Button();

            tlpFields.ColumnCount = 2;
            tlpFields.Dock = DockStyle.Fill;
            tlpFields.AutoSize = true;
            AddRow("Charge Id", txtChargeId);
            AddRow("Name", txtName);
            AddRow("Basis", Pair(rdoAmount, "Amount", rdoPercentage, "Percentage"));
            AddRow("Amount", txtAmount);
            AddRow("Percentage", txtPercentage);
            AddRow("Sign", txtSign);
            AddRow("Operation Level", Pair(rdoDocumentLevel, "Document", rdoLineLevel, "Line"));
            AddRow("", Check(chkRoundOff, "Round Off"));
            AddRow("", Check(chkTax, "Tax"));
            AddRow("", Check(chkExtinct, "Extinct"));
            foreach (Control c in new Control[] { txtChargeId, txtName, txtAmount, txtPercentage, txtSign })
                ((TextBox)c).ReadOnly = true;
            foreach (Control c in new Control[] { rdoAmount, rdoPercentage, rdoDocumentLevel, rdoLineLevel, chkRoundOff, chkTax, chkExtinct })
                c.Enabled = false;

            btnClose.Text = "&Close";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Click += new EventHandler(btnClose_Click);

            Controls.Add(tlpFields);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            Size = new Size(420, 360);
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

        private static Control Pair(RadioButton first, string firstText, RadioButton second, string secondText)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Height = 26;
            first.Text = firstText;
            second.Text = secondText;
            panel.Controls.Add(first);
            panel.Controls.Add(second);
            return panel;
        }

        private static Control Check(CheckBox box, string text)
        {
            box.Text = text;
            return box;
        }

        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            txtChargeId.AddDataBinding(_pmodel, "Text", "ChargeId");
            txtName.AddDataBinding(_pmodel, "Text", "Name");
            txtAmount.AddDataBinding(_pmodel, "Text", "ChargeAmount");
            txtPercentage.AddDataBinding(_pmodel, "Text", "ChargePercentage");
            txtSign.AddDataBinding(_pmodel, "Text", "Sign");
            rdoAmount.AddDataBinding(_pmodel, "Checked", "BasisAmountChecked");
            rdoPercentage.AddDataBinding(_pmodel, "Checked", "BasisPercentageChecked");
            rdoDocumentLevel.AddDataBinding(_pmodel, "Checked", "DocumentLevelChecked");
            rdoLineLevel.AddDataBinding(_pmodel, "Checked", "LineLevelChecked");
            chkRoundOff.AddDataBinding(_pmodel, "Checked", "IsRoundOff");
            chkTax.AddDataBinding(_pmodel, "Checked", "IsTax");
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
