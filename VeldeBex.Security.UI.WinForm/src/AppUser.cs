/*
 * Shows one application user's details, binds each control to a property of an AppUserPresentation
 * model, and lets the user load, edit and save that user. The constructor builds the controls and
 * then registers the role and city lookups. BindControls connects text, checked and enabled states
 * to the model. ViewPart_Showing fills the model with either a new user or a fetched one. The
 * picture is not data-bound: its bytes live in Model.Picture, and ShowPicture redraws the box
 * after each change.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;

using VeldeBex.Core;
using VeldeBex.Security.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

namespace VeldeBex.Security.UI.WinForm
{
    /// <summary>
    /// The detail screen of one application user, over AppUserPresentation: a new user
    /// (UserActions.Create) or the user that the action's FilterCriteria names.
    /// </summary>
    public class AppUser : RecordView<AppUserPresentation>
    {
        /// <summary>
        /// Owns errorProvider1, and Dispose releases it through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ErrorProvider errorProvider1;
        /// <summary>
        /// Checks the rules of AppUserPresentation and reports failures through errorProvider1.
        /// Only text boxes given a property name in AddField are checked.
        /// </summary>
        private ValidationProvider validationProvider1;
        private Panel panelFields;
        private TextBox txtId;
        private TextBox txtName;
        private TextBox txtPassword;
        private TextBox txtFullName;
        private TextBox txtEmpNo;
        private TextBox txtRole;
        private TextBox txtAddress1;
        private TextBox txtAddress2;
        private TextBox txtAddress3;
        private TextBox txtCity;
        private TextBox txtPIN;
        private TextBox txtPhone1;
        private TextBox txtPhone2;
        private TextBox txtMobile;
        private TextBox txtEmail;
        private TextBox txtRemarks;
        private Button btnRoleLookup;
        private Button btnCityLookup;
        private RadioButton rdoLoginActive;
        private RadioButton rdoLoginDisabled;
        private CheckBox chkExtinct;
        private PictureBox picUser;
        private Button btnPicture;
        private Button btnRemovePicture;
        private VeldeBexC1Button btnOK;
        private VeldeBexC1Button btnCancel;

        public AppUser(AppUserPresentation pmodel, UserAction action)
            : base(pmodel, action)
        {
            // Must run first, because the fields used below are only created inside
            // InitializeComponent.
            InitializeComponent();

            RegisterLookupButton(txtRole, btnRoleLookup, false, new LookupValueAssignDelegate(LookupRole));
            // Unlike the role lookup, the city lookup also gets a remove delegate, so a chosen
            // city can be cleared.
            RegisterLookupButton(txtCity, btnCityLookup, false, new LookupValueAssignDelegate(LookupCity), new LookupValueRemoveDelegate(RemoveCity));
            InitialFocus = txtName;
            CancelButton = btnCancel;
        }

        protected override void BindControls()
        {
            txtId.DataBindings.Add("Text", Model, "Id");
            txtName.DataBindings.Add("Text", Model, "Name");
            txtPassword.DataBindings.Add("Text", Model, "Password");
            txtFullName.DataBindings.Add("Text", Model, "FullName");
            txtEmpNo.DataBindings.Add("Text", Model, "EmpNo");
            txtEmpNo.DataBindings.Add("Enabled", Model, "EmployeeNumberEnabled");
            // Role and city show a nested property of the model's Role or City object, so they go
            // through WindowsHelper instead of DataBindings.Add.
            WindowsHelper.AddDataBinding(txtRole, Model, "Text", "Role.RoleName");
            txtAddress1.DataBindings.Add("Text", Model, "Address1");
            txtAddress2.DataBindings.Add("Text", Model, "Address2");
            txtAddress3.DataBindings.Add("Text", Model, "Address3");
            WindowsHelper.AddDataBinding(txtCity, Model, "Text", "City.CityName");
            txtPIN.DataBindings.Add("Text", Model, "PIN");
            txtPhone1.DataBindings.Add("Text", Model, "Phone1");
            txtPhone2.DataBindings.Add("Text", Model, "Phone2");
            txtMobile.DataBindings.Add("Text", Model, "Mobile");
            txtEmail.DataBindings.Add("Text", Model, "Email");
            txtRemarks.DataBindings.Add("Text", Model, "Remarks");
            // OnPropertyChanged pushes each click to the model at once, rather than waiting for
            // the control to validate as the plain text bindings do.
            rdoLoginActive.DataBindings.Add("Checked", Model, "LoginActiveChecked", false, DataSourceUpdateMode.OnPropertyChanged);
            rdoLoginDisabled.DataBindings.Add("Checked", Model, "LoginDisabledChecked", false, DataSourceUpdateMode.OnPropertyChanged);
            rdoLoginDisabled.DataBindings.Add("Enabled", Model, "LoginDisabledEnabled");
            chkExtinct.DataBindings.Add("Checked", Model, "ExtinctChecked", false, DataSourceUpdateMode.OnPropertyChanged);
            chkExtinct.DataBindings.Add("Enabled", Model, "ExtinctEnabled");
            // Disabling the panel disables every field, radio button and picture button inside it
            // together; OK and Cancel sit outside the panel.
            panelFields.DataBindings.Add("Enabled", Model, "IsPropertyEnabled");
            btnOK.DataBindings.Add("Enabled", Model, "SaveEnabled");
            this.DataBindings.Add("DisplayName", Model, "DisplayName");
            // Called here because the picture has no binding that would fill it.
            ShowPicture();
        }

        private void ShowPicture()
        {
            // The old image is detached before it is disposed, so the box never paints a disposed
            // image.
            Image old = picUser.Image;
            picUser.Image = null;
            if (old != null) old.Dispose();

            byte[] picture = Model.Picture;
            // A null or empty array leaves the box blank, which is how a removed picture shows.
            if (picture == null || picture.Length == 0) return;
            using (MemoryStream stream = new MemoryStream(picture))
            {
                // Image.FromStream needs its stream to stay open, so copying into a new Bitmap
                // lets the using block close the stream.
                picUser.Image = new Bitmap(Image.FromStream(stream));
            }
        }

        #region Overridden members
        protected override void ViewPart_Showing()
        {
            if (UserAction == null) return;
            // Create starts a blank user; any other action casts ActionData to FilterCriteria, so
            // another type there throws InvalidCastException.
            if (UserAction.Action == UserActions.Create)
                Model.New();
            else
                Model.Get((FilterCriteria)UserAction.ActionData);
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Cancel button, so it takes the same CloseView path; other
            // keys are ignored.
            if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();
        }
        #endregion

        #region Event handlers
        private void LookupRole()
        {
            RunWithPolicy(Model.LookupRole);
        }

        private void LookupCity()
        {
            RunWithPolicy(Model.LookupCity);
        }

        private void RemoveCity()
        {
            Model.RemoveCity();
        }

        private void btnPicture_Click(object sender, EventArgs e)
        {
            RunWithPolicy(delegate
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = "Images (*.bmp;*.jpg;*.jpeg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png|All files (*.*)|*.*";
                    // If the dialog is cancelled, return leaves the delegate, so the picture and
                    // the box stay unchanged.
                    if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
                    // Stores the raw file bytes. A file that is not an image, allowed by "All
                    // files", fails later in ShowPicture inside this same RunWithPolicy call.
                    Model.Picture = File.ReadAllBytes(dialog.FileName);
                }
                ShowPicture();
            });
        }

        private void btnRemovePicture_Click(object sender, EventArgs e)
        {
            Model.Picture = null;
            ShowPicture();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RunWithPolicy(delegate
            {
                // Runs validation on all child controls; on any failure Save is skipped and
                // errorProvider1 shows the errors.
                if (!ValidateChildren()) return;
                Model.Save();

                // An edited user closes; after a new one the form is ready for the next.
                if (UserAction != null && UserAction.Action != UserActions.Create)
                    HostRegion.RemoveView(RegisteredName, true);
                else
                    txtName.Focus();
            });
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel has CausesValidation set to false, so an invalid field cannot block
            // closing.
            CloseView();
        }
        #endregion

        #region Layout
        /// <summary>
        /// Tab order follows the order of creation: the left column from 100, then the right
        /// column, then OK and Cancel at 200 and 201.
        /// </summary>
        private int _fieldTabIndex = 100;

        /// <summary>Adds a caption and its text box at the grid position (column, row).</summary>
        private TextBox AddField(string name, string caption, int column, int row, string validatedProperty)
        {
            // Example: City is at column 1, row 3, giving x = 342 and y = 96, so its label is at
            // (342, 99) and its box at (442, 96).
            int x = 12 + column * 330;
            int y = 12 + row * 28;
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y + 3);
            label.Text = caption;

            TextBox box = new TextBox();
            box.Location = new Point(x + 100, y);
            box.Name = name;
            box.Size = new Size(200, 20);
            box.TabIndex = _fieldTabIndex++;

            panelFields.Controls.Add(label);
            panelFields.Controls.Add(box);
            // ID, employee number, role and city pass null here, so they are not validated.
            if (validatedProperty != null)
            {
                validationProvider1.SetSourcePropertyName(box, validatedProperty);
                validationProvider1.SetPerformValidation(box, true);
            }
            return box;
        }

        private static Button AddLookupButton(TextBox box, string name)
        {
            Button button = new Button();
            // The box shrinks from 200 to 172, and the button is placed 4 pixels after it with a
            // width of 24. Both end at x + 300, the same right edge as the other boxes.
            box.Width -= 28;
            button.Location = new Point(box.Right + 4, box.Top - 1);
            button.Name = name;
            button.Size = new Size(24, 22);
            button.Text = "...";
            // Relies on AddField having already put the box in the panel; otherwise Parent is
            // null.
            box.Parent.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Fields are placed by AddField on a two-column grid. The radio buttons, check box and
        /// picture controls are positioned by hand in the panel, and OK and Cancel are added
        /// directly to the view.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            errorProvider1 = new ErrorProvider(components);
            validationProvider1 = new ValidationProvider();
            panelFields = new Panel();
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).BeginInit();
            SuspendLayout();

            errorProvider1.ContainerControl = this;
            validationProvider1.ErrorProvider = errorProvider1;
            validationProvider1.RulesetName = "";
            validationProvider1.SourceTypeName = "VeldeBex.Security.UI.WinForm.Presentation.AppUserPresentation, VeldeBex.Security.UI.WinForm";

            panelFields.Location = new Point(0, 0);
            panelFields.Name = "panelFields";
            panelFields.Size = new Size(800, 330);

            txtId = AddField("txtId", "ID:", 0, 0, null);
            txtId.Enabled = false;
            txtName = AddField("txtName", "User name:", 0, 1, "Name");
            txtPassword = AddField("txtPassword", "Password:", 0, 2, "Password");
            txtPassword.UseSystemPasswordChar = true;
            txtFullName = AddField("txtFullName", "Full name:", 0, 3, "FullName");
            txtEmpNo = AddField("txtEmpNo", "Employee no.:", 0, 4, null);
            txtRole = AddField("txtRole", "Role:", 0, 5, null);
            btnRoleLookup = AddLookupButton(txtRole, "btnRoleLookup");
            txtEmail = AddField("txtEmail", "E-mail:", 0, 6, "Email");
            txtRemarks = AddField("txtRemarks", "Remarks:", 0, 7, "Remarks");
            txtRemarks.Multiline = true;
            txtRemarks.Height = 48;

            txtAddress1 = AddField("txtAddress1", "Address:", 1, 0, "Address1");
            txtAddress2 = AddField("txtAddress2", "", 1, 1, "Address2");
            txtAddress3 = AddField("txtAddress3", "", 1, 2, "Address3");
            txtCity = AddField("txtCity", "City:", 1, 3, null);
            btnCityLookup = AddLookupButton(txtCity, "btnCityLookup");
            txtPIN = AddField("txtPIN", "PIN:", 1, 4, "PIN");
            txtPhone1 = AddField("txtPhone1", "Phone 1:", 1, 5, "Phone1");
            txtPhone2 = AddField("txtPhone2", "Phone 2:", 1, 6, "Phone2");
            txtMobile = AddField("txtMobile", "Mobile:", 1, 7, "Mobile");

            rdoLoginActive = new RadioButton();
            rdoLoginActive.AutoSize = true;
            rdoLoginActive.Location = new Point(112, 290);
            rdoLoginActive.Name = "rdoLoginActive";
            rdoLoginActive.Text = "Login active";
            rdoLoginDisabled = new RadioButton();
            rdoLoginDisabled.AutoSize = true;
            rdoLoginDisabled.Location = new Point(212, 290);
            rdoLoginDisabled.Name = "rdoLoginDisabled";
            rdoLoginDisabled.Text = "Login disabled";
            chkExtinct = new CheckBox();
            chkExtinct.AutoSize = true;
            chkExtinct.Location = new Point(442, 290);
            chkExtinct.Name = "chkExtinct";
            chkExtinct.Text = "Extinct";
            panelFields.Controls.AddRange(new Control[] { rdoLoginActive, rdoLoginDisabled, chkExtinct });

            picUser = new PictureBox();
            picUser.BorderStyle = BorderStyle.FixedSingle;
            picUser.Location = new Point(672, 12);
            picUser.Name = "picUser";
            picUser.Size = new Size(120, 140);
            picUser.SizeMode = PictureBoxSizeMode.Zoom;
            btnPicture = new Button();
            btnPicture.Location = new Point(672, 158);
            btnPicture.Name = "btnPicture";
            btnPicture.Size = new Size(58, 24);
            btnPicture.Text = "&Picture";
            btnPicture.Click += new EventHandler(btnPicture_Click);
            btnRemovePicture = new Button();
            btnRemovePicture.Location = new Point(734, 158);
            btnRemovePicture.Name = "btnRemovePicture";
            btnRemovePicture.Size = new Size(58, 24);
            btnRemovePicture.Text = "Clea&r";
            btnRemovePicture.Click += new EventHandler(btnRemovePicture_Click);
            panelFields.Controls.AddRange(new Control[] { picUser, btnPicture, btnRemovePicture });

            btnOK = new VeldeBexC1Button();
            btnOK.Location = new Point(586, 340);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(100, 30);
            btnOK.TabIndex = 200;
            btnOK.Text = "&OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new VeldeBexC1Button();
            btnCancel.Location = new Point(692, 340);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 30);
            btnCancel.TabIndex = 201;
            btnCancel.Text = "&Cancel";
            btnCancel.CausesValidation = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelFields);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Name = "AppUser";
            Size = new Size(804, 380);
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the container releases errorProvider1 before the base class disposes the
            // controls.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
