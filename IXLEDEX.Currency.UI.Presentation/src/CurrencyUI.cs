/*
 * Shows one currency record: the constructor builds and lays out the controls, BindControls ties
 * each control to a model property, showing the view loads the record, and OK validates, saves and
 * closes inside RunWithPolicy. The enabled states of the exchange rate box and the OK button
 * follow model properties, not fixed settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Currency.UI.Presentation;

namespace IXLEDEX.Currency.UI
{
    /// <summary>
    /// One currency (CurrencyPresentation): its exchange rate is edited here, the rest is shown.
    /// </summary>
    public class CurrencyUI : RecordView<CurrencyPresentation>
    {
        private TextBox txtName;
        private TextBox txtShortCode;
        private TextBox txtSymbol;
        private TextBox txtDecimalSymbol;
        private TextBox txtExchangeRate;
        private CheckBox chkBase;
        private CheckBox chkExtinct;
        private Button btnOK;
        private Button btnCancel;

        public CurrencyUI(CurrencyPresentation pmodel, UserAction action)
            : base(pmodel, action)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            txtName = new TextBox();
            txtShortCode = new TextBox();
            txtSymbol = new TextBox();
            txtDecimalSymbol = new TextBox();
            txtExchangeRate = new TextBox();
            chkBase = new CheckBox();
            chkExtinct = new CheckBox();
            btnOK = new Button();
            btnCancel = new Button();
            txtName.Name = "txtName";
            txtShortCode.Name = "txtShortCode";
            txtSymbol.Name = "txtSymbol";
            txtDecimalSymbol.Name = "txtDecimalSymbol";
            txtExchangeRate.Name = "txtExchangeRate";
            chkBase.Name = "chkBase";
            chkExtinct.Name = "chkExtinct";
            btnOK.Name = "btnOK";
            btnCancel.Name = "btnCancel";

            AddRow("Name", txtName);
            AddRow("Short Code", txtShortCode);
            AddRow("Symbol", txtSymbol);
            AddRow("Decimal Symbol", txtDecimalSymbol);
            AddRow("Exchange Rate", txtExchangeRate);
            chkBase.Text = "Base Currency";
            AddRow("", chkBase);
            chkExtinct.Text = "Extinct";
            AddRow("", chkExtinct);
            txtName.ReadOnly = txtShortCode.ReadOnly = txtSymbol.ReadOnly = txtDecimalSymbol.ReadOnly = true;
            chkBase.Enabled = chkExtinct.Enabled = false;

            AddOKCancel(btnOK, btnCancel, new EventHandler(btnOK_Click));
            InitialFocus = txtExchangeRate;
            Size = new Size(400, 280);
        }

        protected override void BindControls()
        {
            txtName.AddDataBinding(Model, "Text", "Name");
            txtShortCode.AddDataBinding(Model, "Text", "ShortCode");
            txtSymbol.AddDataBinding(Model, "Text", "Symbol");
            txtDecimalSymbol.AddDataBinding(Model, "Text", "DecimalSymbol");
            txtExchangeRate.AddDataBinding(Model, "Text", "ExchangeRate", true);
            txtExchangeRate.AddDataBinding(Model, "Enabled", "ExchangeRateEnabled");
            chkBase.AddDataBinding(Model, "Checked", "IsBase");
            chkExtinct.AddDataBinding(Model, "Checked", "IsExtinct");
            btnOK.AddDataBinding(Model, "Enabled", "SaveEnabled");
        }

        protected override void ViewPart_Showing()
        {
            // Without a user action there is nothing to load, so the model is left as it is.
            if (UserAction == null)
                return;

            // Criteria selects an existing record to load; without it, a new record is started.
            if (Criteria != null)
                Model.Get(Criteria);
            else
                Model.New();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RunWithPolicy(delegate
            {
                // Validation runs first so the controls' validating handlers act before the model
                // is saved.
                ValidateChildren();
                Model.Save();
                // Reached only when Save returns; if Save throws, CloseView is skipped.
                CloseView();
            });
        }
    }
}
