/*
 * Lays out a two-column customer form on a grid. Add places each editor and its caption by
 * (column, row), at 350 pixels per column and 28 per row, and hands out tab indexes in call order.
 * Helpers build combo boxes and radio groups from lists of text. The form holds no logic; the
 * public fields give other code the controls to fill and read.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI.View
{
    /// <summary>
    /// The customer entry driven by CustomerPresenter: name, contact, dates, GST details, the
    /// loyalty card and city (picked by the buttons of xctlCardNo and xctlCity) and the
    /// customer's choices, with OK and Cancel.
    /// </summary>
    public class xctlCustomer : XtraUserControlBase
    {
        public ComboBoxEdit cmbSalutation;
        public TextEdit txtFirstName;
        public TextEdit txtMiddleName;
        public TextEdit txtLastName;
        public ComboBoxEdit cmbGender;
        public DateEdit dtpDOB;
        public DateEdit dtpDOA;
        public TextEdit txtSpouse;
        public ComboBoxEdit cmbProfession;
        /// <summary>
        /// A plain WinForms ComboBox, unlike the DevExpress combos, and no items are added to it
        /// here.
        /// </summary>
        public ComboBox cmbISD;
        public TextEdit txtMobile;
        public TextEdit txtEmail;
        public TextEdit txtAddress1;
        public TextEdit txtAddress2;
        public ButtonEdit xctlCity;
        public TextEdit txtState;
        public TextEdit txtPIN;
        public ButtonEdit xctlCardNo;
        public TextEdit txtPAN;
        public TextEdit txtGSTIN;
        public DateEdit dtpGSTDate;
        public TextEdit txtGSTState;
        public SimpleButton btnGSTStateLookUp;
        public SimpleButton btnStateRemove;
        public TextEdit txtRemarks;
        public RadioGroup radgrpIsEmployee;
        public RadioGroup radgrpSendMessage;
        public RadioGroup radgrpAllowCreditSale;
        public RadioGroup radgrpCommunicationMode;
        public SimpleButton btnOK;
        public SimpleButton btnCancel;

        /// <summary>
        /// Next tab index, taken in turn by Add and then by the two buttons. Tab order therefore
        /// follows the order of creation, not screen position: the left column rows 0–11, then the
        /// right column, then the radio groups, then OK and Cancel.
        /// </summary>
        private int _tabIndex;

        public xctlCustomer()
        {
            InitializeComponent();
        }

        private void AddCaption(string caption, int column, int row)
        {
            LabelControl label = new LabelControl();
            label.AutoSize = true;
            // Captions sit 3 pixels below their editors (15 against 12) to line up with the text.
            // For example, column 1, row 2 lands at (362, 71).
            label.Location = new Point(12 + column * 350, 15 + row * 28);
            label.Text = caption;
            Controls.Add(label);
        }

        /// <summary>Places the editor with its caption at the grid position (column, row).</summary>
        private T Add<T>(T editor, string name, string caption, int column, int row, int width) where T : Control
        {
            AddCaption(caption, column, row);
            editor.Location = new Point(122 + column * 350, 12 + row * 28);
            editor.Name = name;
            editor.Size = new Size(width, 20);
            editor.TabIndex = _tabIndex++;
            Controls.Add(editor);
            return editor;
        }

        private static ComboBoxEdit NewCombo(params string[] items)
        {
            ComboBoxEdit combo = new ComboBoxEdit();
            combo.Properties.Items.AddRange(items);
            return combo;
        }

        private static RadioGroup NewRadioGroup(params string[] items)
        {
            RadioGroup group = new RadioGroup();
            // Each item's value is its index. So 0 means Yes in the "Yes", "No" groups but No in
            // radgrpAllowCreditSale, whose items run "No", "Yes".
            for (int i = 0; i < items.Length; i++)
                group.Properties.Items.Add(new RadioGroupItem(i, items[i]));
            // Each group therefore starts on its first choice.
            group.SelectedIndex = 0;
            return group;
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            cmbSalutation = Add(NewCombo("Mr.", "Mrs.", "Ms.", "Dr."), "cmbSalutation", "Salutation:", 0, 0, 80);
            txtFirstName = Add(new TextEdit(), "txtFirstName", "First name:", 0, 1, 210);
            txtMiddleName = Add(new TextEdit(), "txtMiddleName", "Middle name:", 0, 2, 210);
            txtLastName = Add(new TextEdit(), "txtLastName", "Last name:", 0, 3, 210);
            cmbGender = Add(NewCombo("Male", "Female"), "cmbGender", "Gender:", 0, 4, 110);
            dtpDOB = Add(new DateEdit(), "dtpDOB", "Date of birth:", 0, 5, 130);
            dtpDOA = Add(new DateEdit(), "dtpDOA", "Anniversary:", 0, 6, 130);
            txtSpouse = Add(new TextEdit(), "txtSpouse", "Spouse:", 0, 7, 210);
            cmbProfession = Add(NewCombo("Service", "Business", "Professional", "Student", "Home Maker", "Other"),
                "cmbProfession", "Profession:", 0, 8, 160);
            cmbISD = Add(new ComboBox(), "cmbISD", "ISD code:", 0, 9, 110);
            txtMobile = Add(new TextEdit(), "txtMobile", "Mobile:", 0, 10, 210);
            txtEmail = Add(new TextEdit(), "txtEmail", "E-mail:", 0, 11, 210);

            txtAddress1 = Add(new TextEdit(), "txtAddress1", "Address:", 1, 0, 210);
            txtAddress2 = Add(new TextEdit(), "txtAddress2", "", 1, 1, 210);
            xctlCity = Add(new ButtonEdit(), "xctlCity", "City:", 1, 2, 210);
            xctlCity.Properties.ReadOnly = true;
            txtState = Add(new TextEdit(), "txtState", "State:", 1, 3, 210);
            txtState.Properties.ReadOnly = true;
            txtPIN = Add(new TextEdit(), "txtPIN", "PIN:", 1, 4, 110);
            xctlCardNo = Add(new ButtonEdit(), "xctlCardNo", "Card no.:", 1, 5, 210);
            txtPAN = Add(new TextEdit(), "txtPAN", "PAN:", 1, 6, 150);
            txtGSTIN = Add(new TextEdit(), "txtGSTIN", "GSTIN:", 1, 7, 150);
            dtpGSTDate = Add(new DateEdit(), "dtpGSTDate", "GST date:", 1, 8, 130);
            txtGSTState = Add(new TextEdit(), "txtGSTState", "GST state:", 1, 9, 150);
            txtGSTState.Properties.ReadOnly = true;
            btnGSTStateLookUp = new SimpleButton();
            btnGSTStateLookUp.Location = new Point(122 + 350 + 154, 12 + 9 * 28 - 1);
            btnGSTStateLookUp.Name = "btnGSTStateLookUp";
            btnGSTStateLookUp.Size = new Size(26, 22);
            btnGSTStateLookUp.TabStop = false;
            btnGSTStateLookUp.Text = "...";
            btnStateRemove = new SimpleButton();
            btnStateRemove.Location = new Point(122 + 350 + 182, 12 + 9 * 28 - 1);
            btnStateRemove.Name = "btnStateRemove";
            btnStateRemove.Size = new Size(26, 22);
            btnStateRemove.TabStop = false;
            btnStateRemove.Text = "X";
            Controls.Add(btnGSTStateLookUp);
            Controls.Add(btnStateRemove);
            txtRemarks = Add(new TextEdit(), "txtRemarks", "Remarks:", 1, 10, 210);

            radgrpIsEmployee = Add(NewRadioGroup("Yes", "No"), "radgrpIsEmployee", "Employee:", 0, 12, 210);
            radgrpSendMessage = Add(NewRadioGroup("Yes", "No"), "radgrpSendMessage", "Send offers:", 0, 13, 210);
            radgrpAllowCreditSale = Add(NewRadioGroup("No", "Yes"), "radgrpAllowCreditSale", "Credit sale:", 1, 12, 210);
            radgrpCommunicationMode = Add(NewRadioGroup("SMS", "E-mail", "All"), "radgrpCommunicationMode", "Communication:", 1, 13, 210);
            foreach (RadioGroup group in new RadioGroup[] { radgrpIsEmployee, radgrpSendMessage, radgrpAllowCreditSale, radgrpCommunicationMode })
            {
                group.Properties.Columns = group.Properties.Items.Count;
                group.Height = 24;
            }

            btnOK = new SimpleButton();
            btnOK.Location = new Point(500, 420);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(85, 28);
            btnOK.TabIndex = _tabIndex++;
            btnOK.Text = "&OK";
            btnCancel = new SimpleButton();
            btnCancel.Location = new Point(595, 420);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 28);
            btnCancel.TabIndex = _tabIndex++;
            btnCancel.Text = "&Cancel";
            Controls.Add(btnOK);
            Controls.Add(btnCancel);

            Name = "xctlCustomer";
            Size = new Size(694, 460);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
