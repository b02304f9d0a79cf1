using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view part of InvoicePresentation's customer addition, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it. Laid out plainly from what its presentation offers: the new
    /// customer's name, ISD and mobile, e-mail, a Save button (its presentation's Save, which
    /// checks the customer and asks whether to tag it to the bill, then starts a new one) and a
    /// Close button.
    /// </summary>
    public class CustomerAdditionUI : ViewPart
    {
        private CustomerAdditionPresentation _pmodel;
        private UserAction _action;
        private TextBox txtFName;
        private TextBox txtLName;
        private ComboBox cmbISD;
        private TextBox txtMobile;
        private TextBox txtEmail;
        private Button btnSave;
        private Button btnClose;

        public CustomerAdditionUI(CustomerAdditionPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            Name = "CustomerAdditionUI";
            DisplayName = _pmodel.DisplayName;
            _action = action;
            if (_action.Action == UserActions.AddNew)
                _pmodel.New();
            cmbISD.DisplayMember = "ConISD";
            cmbISD.ValueMember = "ISDId";
            cmbISD.DataSource = _pmodel.ISD;
            SetDataBinding();
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void InitializeComponent()
        {
            txtFName = new TextBox();
            txtLName = new TextBox();
            cmbISD = new ComboBox();
            txtMobile = new TextBox();
            txtEmail = new TextBox();
            btnSave = new Button();
            btnClose = new Button();
            Panel boxes = new Panel();
            SuspendLayout();

            txtFName.Name = "txtFName";
            txtLName.Name = "txtLName";
            cmbISD.Name = "cmbISD";
            cmbISD.DropDownStyle = ComboBoxStyle.DropDownList;
            txtMobile.Name = "txtMobile";
            txtEmail.Name = "txtEmail";
            string[] captions = { "First Name", "Last Name", "ISD", "Mobile", "E-mail" };
            Control[] boxesShown = { txtFName, txtLName, cmbISD, txtMobile, txtEmail };
            for (int i = 0; i < boxesShown.Length; i++)
            {
                boxes.Controls.Add(new Label { Text = captions[i], Left = 10, Top = 13 + i * 30, Width = 75 });
                boxesShown[i].SetBounds(90, 10 + i * 30, 200, 22);
                boxes.Controls.Add(boxesShown[i]);
            }
            boxes.Dock = DockStyle.Fill;

            btnSave.Name = "btnSave";
            btnSave.Dock = DockStyle.Bottom;
            btnSave.Height = 30;
            btnSave.Text = "Save";
            btnSave.Click += new EventHandler(btnSave_Click);
            btnClose.Name = "btnClose";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Height = 30;
            btnClose.Text = "Close";
            btnClose.Click += new EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { boxes, btnSave, btnClose });
            Size = new System.Drawing.Size(320, 240);
            InitialFocus = txtFName;
            ResumeLayout(false);
        }

        /// <summary>The boxes read the presentation's customer again (a saved customer is followed by a new one).</summary>
        private void SetDataBinding()
        {
            AddDataBinding(txtFName, _pmodel, "Text", "CustomerFName", false, DataSourceUpdateMode.OnPropertyChanged);
            AddDataBinding(txtLName, _pmodel, "Text", "CustomerLName", false, DataSourceUpdateMode.OnPropertyChanged);
            AddDataBinding(txtMobile, _pmodel, "Text", "Mobile", false, DataSourceUpdateMode.OnPropertyChanged);
            AddDataBinding(txtEmail, _pmodel, "Text", "Email", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Save(false);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
