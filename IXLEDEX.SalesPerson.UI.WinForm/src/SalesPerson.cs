/*
 * Shows and edits one sales person record in WinForms. InitializeComponent lays out labelled rows:
 * text fields, a read-only city box with pick and clear buttons, gender radios, an extinct
 * checkbox, and OK and Cancel. BindControls then ties each control to a property of the
 * presentation model. When the view is showing, it loads the record that matches Criteria, or
 * starts a new one, and only then binds. OK validates the controls before asking the model to
 * save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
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
    public class SalesPerson : RecordView<SalesPersonPresentation>
    {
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
            : base(pmodel, action)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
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
            FlowLayoutPanel city = Group(txtCity, btnCity, btnRemoveCity);
            city.Height = 28;
            AddRow("City", city);
            AddRow("PIN", txtPIN);
            AddRow("Phone 1", txtPhone1);
            AddRow("Phone 2", txtPhone2);
            AddRow("Mobile", txtMobile);
            AddRow("E-mail", txtEmail);
            AddRow("Date of Birth", txtDOB);
            rdoMale.Text = "Male";
            rdoFemale.Text = "Female";
            AddRow("Gender", Group(rdoMale, rdoFemale));
            chkExtinct.Text = "Extinct";
            AddRow("", chkExtinct);

            AddOKCancel(btnOK, btnCancel, new EventHandler(btnOK_Click));
            InitialFocus = txtNumber;
            Size = new Size(460, 560);
        }

        protected override void BindControls()
        {
            txtNumber.AddDataBinding(Model, "Text", "SalesPersonNumber");
            txtFName.AddDataBinding(Model, "Text", "SalesPersonFName");
            txtMName.AddDataBinding(Model, "Text", "SalesPersonMName");
            txtLName.AddDataBinding(Model, "Text", "SalesPersonLName");
            txtAddress1.AddDataBinding(Model, "Text", "Address1");
            txtAddress2.AddDataBinding(Model, "Text", "Address2");
            txtAddress3.AddDataBinding(Model, "Text", "Address3");
            // The city name is shown but never written back, so the city changes only through
            // LookupCity or RemoveCity.
            txtCity.AddDataBinding(Model, "Text", "City.CityName", false, DataSourceUpdateMode.Never);
            txtPIN.AddDataBinding(Model, "Text", "PIN");
            txtPhone1.AddDataBinding(Model, "Text", "Phone1");
            txtPhone2.AddDataBinding(Model, "Text", "Phone2");
            txtMobile.AddDataBinding(Model, "Text", "Mobile");
            txtEmail.AddDataBinding(Model, "Text", "Email");
            // Formatting is switched on so that "d" shows the short date pattern and a null DOB
            // shows as an empty box.
            Binding dob = txtDOB.AddDataBinding(Model, "Text", "DOB", true);
            dob.FormatString = "d";
            dob.NullValue = "";
            // The gender radios write to the model as soon as Checked changes, not when the
            // control is validated.
            rdoMale.AddDataBinding(Model, "Checked", "IsMale", false, DataSourceUpdateMode.OnPropertyChanged);
            rdoFemale.AddDataBinding(Model, "Checked", "IsFemale", false, DataSourceUpdateMode.OnPropertyChanged);
            chkExtinct.AddDataBinding(Model, "Checked", "IsExtinct");
            // Whether the extinct box and OK can be used follows the model's ExtinctEnabled and
            // SaveEnabled.
            chkExtinct.AddDataBinding(Model, "Enabled", "ExtinctEnabled");
            btnOK.AddDataBinding(Model, "Enabled", "SaveEnabled");
        }

        protected override void ViewPart_Showing()
        {
            // Without Criteria a blank record is started. SetDataBinding comes after the load so
            // the controls show the loaded values.
            if (Criteria != null)
                Model.Get(Criteria);
            else
                Model.New();
            SetDataBinding();
        }

        private void btnCity_Click(object sender, EventArgs e)
        {
            Model.LookupCity();
        }

        private void btnRemoveCity_Click(object sender, EventArgs e)
        {
            Model.RemoveCity();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RunWithPolicy(delegate
            {
                // Validating the child controls first lets their bindings push pending text into
                // the model before Save reads it.
                ValidateChildren();
                // A new sales person leaves the screen open on the next one; an edit closes it.
                if (Model.Save() && Criteria != null)
                    CloseView();
            });
        }
    }
}
