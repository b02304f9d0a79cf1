/*
 * Builds a read-only form for one charge. InitializeComponent lays out labelled rows and then
 * locks every input. BindControls ties each control to a property of the ChargePresentation model.
 * ViewPart_Showing loads the model from Criteria before the form appears. IsDirty reports false
 * whatever the controls hold.
 */
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Charge.UI.WinForm.Presentation;

namespace IXLEDEX.Charge.UI.WinForm
{
    /// <summary>
    /// Shows one charge (ChargePresentation); charges are read only here.
    /// </summary>
    public class ChargeUI : RecordView<ChargePresentation>
    {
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
            : base(pmodel, action)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Text boxes are made ReadOnly, so their text can still be selected and copied, while
        /// radio buttons and check boxes are disabled, since they have no read-only mode.
        /// </summary>
        private void InitializeComponent()
        {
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

            Fields.AutoSize = true;
            rdoAmount.Text = "Amount";
            rdoPercentage.Text = "Percentage";
            rdoDocumentLevel.Text = "Document";
            rdoLineLevel.Text = "Line";
            chkRoundOff.Text = "Round Off";
            chkTax.Text = "Tax";
            chkExtinct.Text = "Extinct";
            AddRow("Charge Id", txtChargeId);
            AddRow("Name", txtName);
            AddRow("Basis", Group(rdoAmount, rdoPercentage));
            AddRow("Amount", txtAmount);
            AddRow("Percentage", txtPercentage);
            AddRow("Sign", txtSign);
            AddRow("Operation Level", Group(rdoDocumentLevel, rdoLineLevel));
            AddRow("", chkRoundOff);
            AddRow("", chkTax);
            AddRow("", chkExtinct);
            foreach (Control c in new Control[] { txtChargeId, txtName, txtAmount, txtPercentage, txtSign })
                ((TextBox)c).ReadOnly = true;
            foreach (Control c in new Control[] { rdoAmount, rdoPercentage, rdoDocumentLevel, rdoLineLevel, chkRoundOff, chkTax, chkExtinct })
                c.Enabled = false;

            AddCloseButton(btnClose);
            Size = new Size(420, 360);
        }

        protected override void BindControls()
        {
            txtChargeId.AddDataBinding(Model, "Text", "ChargeId");
            txtName.AddDataBinding(Model, "Text", "Name");
            txtAmount.AddDataBinding(Model, "Text", "ChargeAmount");
            txtPercentage.AddDataBinding(Model, "Text", "ChargePercentage");
            txtSign.AddDataBinding(Model, "Text", "Sign");
            // Each radio button binds to its own boolean property, so the model alone decides
            // which button of a pair is checked.
            rdoAmount.AddDataBinding(Model, "Checked", "BasisAmountChecked");
            rdoPercentage.AddDataBinding(Model, "Checked", "BasisPercentageChecked");
            rdoDocumentLevel.AddDataBinding(Model, "Checked", "DocumentLevelChecked");
            rdoLineLevel.AddDataBinding(Model, "Checked", "LineLevelChecked");
            chkRoundOff.AddDataBinding(Model, "Checked", "IsRoundOff");
            chkTax.AddDataBinding(Model, "Checked", "IsTax");
            chkExtinct.AddDataBinding(Model, "Checked", "IsExtinct");
        }

        /// <summary>
        /// The value is fixed at false because no control can be edited here.
        /// </summary>
        public override bool IsDirty
        {
            get { return false; }
        }

        /// <summary>
        /// The load runs only when Criteria is set; with null criteria the form shows whatever the
        /// model already holds.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            if (Criteria != null)
                Model.Get(Criteria);
        }
    }
}
