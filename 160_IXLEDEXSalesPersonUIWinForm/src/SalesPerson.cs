using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.SalesPerson.UI.WinForm.Presentation;

namespace IXLEDEX.SalesPerson.UI.WinForm
{
    /// <summary>
    /// One sales person (SalesPersonPresentation): number, name, address and city, contact, birth
    /// date, gender and extinct.
    /// </summary>
    public class SalesPerson : ViewPart
    {
        private SalesPersonPresentation _pmodel;
        private UserAction _action;
        private TableLayoutPanel tlpFields;
        private TextBox txtNumber;
        private TextBox txtFName;
        private TextBox txtMName;
        private TextBox txtLName;
        private TextBox txtAddress1;
        private TextBox txtAddress2;
        private TextBox txtAddress3;
        private TextBox txtCity;
        private Button btnCity;
        private Button btnRemoveCity;
        private TextBox txtPIN;
        private TextBox txtPhone1;
        private TextBox txtPhone2;
        private TextBox txtMobile;
        private TextBox txtEmail;
        private TextBox txtDOB;
        private RadioButton rdoMale;
        private RadioButton rdoFemale;
        private CheckBox chkExtinct;
        private Button btnOK;
        private Button btnCancel;

        public SalesPerson(SalesPersonPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
            DisplayName = _pmodel.DisplayName;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void InitializeComponent()
        {
            tlpFields = new TableLayoutPanel() { Name = "tlpFields" };
            txtNumber = new TextBox() { Name = "txtNumber" };
            txtFName = new TextBox() { Name = "txtFName" };
            txtMName = new TextBox() { Name = "txtMName" };
            txtLName = new TextBox() { Name = "txtLName" };
            txtAddress1 = new TextBox() { Name = "txtAddress1" };
            txtAddress2 = new TextBox() { Name = "txtAddress2" };
            txtAddress3 = new TextBox() { Name = "txtAddress3" };
            txtCity = new TextBox() { Name = "txtCity" };
            btnCity = new Button() { Name = "btnCity" };
            btnRemoveCity = new Button() { Name = "btnRemoveCity" };
            txtPIN = new TextBox() { Name = "txtPIN" };
            txtPhone1 = new TextBox() { Name = "txtPhone1" };
            txtPhone2 = new TextBox() { Name = "txtPhone2" };
            txtMobile = new TextBox() { Name = "txtMobile" };
            txtEmail = new TextBox() { Name = "txtEmail" };
            txtDOB = new TextBox() { Name = "txtDOB" };
            rdoMale = new RadioButton() { Name = "rdoMale" };
            rdoFemale = new RadioButton() { Name = "rdoFemale" };
            chkExtinct = new CheckBox() { Name = "chkExtinct" };
            btnOK = new Button() { Name = "btnOK" };
            btnCancel = new Button() { Name = "btnCancel" };

            tlpFields.ColumnCount = 2;
            tlpFields.Dock = DockStyle.Fill;
            AddRow("Number", txtNumber);
            AddRow("First Name", txtFName);
            AddRow("Middle Name", txtMName);
            AddRow("Last Name", txtLName);
            AddRow("Address", txtAddress1);
            AddRow("", txtAddress2);
            AddRow("", txtAddress3);
            txtCity.ReadOnly = true;
            txtCity.Width = 160;
            btnCity.Text = "...";
            btnCity.Width = 30;
            btnCity.Click += new EventHandler(btnCity_Click);
            btnRemoveCity.Text = "X";
            btnRemoveCity.Width = 30;
            btnRemoveCity.Click += new EventHandler(btnRemoveCity_Click);
            FlowLayoutPanel city = new FlowLayoutPanel();
            city.Height = 28;
            city.Controls.Add(txtCity);
            city.Controls.Add(btnCity);
            city.Controls.Add(btnRemoveCity);
            AddRow("City", city);
            AddRow("PIN", txtPIN);
            AddRow("Phone 1", txtPhone1);
            AddRow("Phone 2", txtPhone2);
            AddRow("Mobile", txtMobile);
            AddRow("E-mail", txtEmail);
            AddRow("Date of Birth", txtDOB);
            FlowLayoutPanel gender = new FlowLayoutPanel();
            gender.Height = 26;
            rdoMale.Text = "Male";
            rdoFemale.Text = "Female";
            gender.Controls.Add(rdoMale);
            gender.Controls.Add(rdoFemale);
            AddRow("Gender", gender);
            chkExtinct.Text = "Extinct";
            AddRow("", chkExtinct);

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
            InitialFocus = txtNumber;
            Size = new Size(460, 560);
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
            txtNumber.AddDataBinding(_pmodel, "Text", "SalesPersonNumber");
            txtFName.AddDataBinding(_pmodel, "Text", "SalesPersonFName");
            txtMName.AddDataBinding(_pmodel, "Text", "SalesPersonMName");
            txtLName.AddDataBinding(_pmodel, "Text", "SalesPersonLName");
            txtAddress1.AddDataBinding(_pmodel, "Text", "Address1");
            txtAddress2.AddDataBinding(_pmodel, "Text", "Address2");
            txtAddress3.AddDataBinding(_pmodel, "Text", "Address3");
            txtCity.AddDataBinding(_pmodel, "Text", "City.CityName", false, DataSourceUpdateMode.Never);
            txtPIN.AddDataBinding(_pmodel, "Text", "PIN");
            txtPhone1.AddDataBinding(_pmodel, "Text", "Phone1");
            txtPhone2.AddDataBinding(_pmodel, "Text", "Phone2");
            txtMobile.AddDataBinding(_pmodel, "Text", "Mobile");
            txtEmail.AddDataBinding(_pmodel, "Text", "Email");
            Binding dob = txtDOB.AddDataBinding(_pmodel, "Text", "DOB", true);
            dob.FormatString = "d";
            dob.NullValue = "";
            rdoMale.AddDataBinding(_pmodel, "Checked", "IsMale", false, DataSourceUpdateMode.OnPropertyChanged);
            rdoFemale.AddDataBinding(_pmodel, "Checked", "IsFemale", false, DataSourceUpdateMode.OnPropertyChanged);
            chkExtinct.AddDataBinding(_pmodel, "Checked", "IsExtinct");
            chkExtinct.AddDataBinding(_pmodel, "Enabled", "ExtinctEnabled");
            btnOK.AddDataBinding(_pmodel, "Enabled", "SaveEnabled");
        }

        public override bool IsDirty
        {
            get { return _pmodel != null && _pmodel.IsDirty; }
        }

        protected override void ViewPart_Showing()
        {
            if (_action != null && _action.ActionData is FilterCriteria)
                _pmodel.Get((FilterCriteria)_action.ActionData);
            else
                _pmodel.New();
            SetDataBinding();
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

        private void btnCity_Click(object sender, EventArgs e)
        {
            _pmodel.LookupCity();
        }

        private void btnRemoveCity_Click(object sender, EventArgs e)
        {
            _pmodel.RemoveCity();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateChildren();
                if (!_pmodel.Save())
                    return;
                // A new sales person leaves the screen open on the next one; an edit closes it.
                if (_action != null && _action.ActionData is FilterCriteria)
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
