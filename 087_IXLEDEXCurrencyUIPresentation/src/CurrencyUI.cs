using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Currency.UI.Presentation;

namespace IXLEDEX.Currency.UI
{
    /// <summary>
    /// One currency (CurrencyPresentation): its exchange rate is edited here, the rest is shown.
    /// </summary>
    public class CurrencyUI : ViewPart
    {
        private CurrencyPresentation _pmodel;
        private UserAction _action;
        private TableLayoutPanel tlpFields;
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

            tlpFields.ColumnCount = 2;
            tlpFields.Dock = DockStyle.Fill;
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

            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            btnCancel.Text = "&Cancel";
            btnCancel.Dock = DockStyle.Right;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnOK.Text = "&OK";
            btnOK.Dock = DockStyle.Right;
            btnOK.Click += new EventHandler(btnOK_Click);
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);

            Controls.Add(tlpFields);
            Controls.Add(buttons);
            CancelButton = btnCancel;
            InitialFocus = txtExchangeRate;
            Size = new Size(400, 280);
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
            txtShortCode.AddDataBinding(_pmodel, "Text", "ShortCode");
            txtSymbol.AddDataBinding(_pmodel, "Text", "Symbol");
            txtDecimalSymbol.AddDataBinding(_pmodel, "Text", "DecimalSymbol");
            txtExchangeRate.AddDataBinding(_pmodel, "Text", "ExchangeRate", true);
            txtExchangeRate.AddDataBinding(_pmodel, "Enabled", "ExchangeRateEnabled");
            chkBase.AddDataBinding(_pmodel, "Checked", "IsBase");
            chkExtinct.AddDataBinding(_pmodel, "Checked", "IsExtinct");
            btnOK.AddDataBinding(_pmodel, "Enabled", "SaveEnabled");
        }

        public override bool IsDirty
        {
            get { return _pmodel != null && _pmodel.IsDirty; }
        }

        protected override void ViewPart_Showing()
        {
            if (_action == null)
                return;

            if (_action.ActionData is FilterCriteria)
                _pmodel.Get((FilterCriteria)_action.ActionData);
            else
                _pmodel.New();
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

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateChildren();
                _pmodel.Save();
                HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }
    }
}
