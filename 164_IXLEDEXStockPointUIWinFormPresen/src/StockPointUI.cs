using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.StockPoint.UI.WinForm.Presentation;

namespace IXLEDEX.StockPoint.UI.WinForm
{
    /// <summary>
    /// One stock point (StockPointPresentation): name, type and extinct.
    /// </summary>
    public class StockPointUI : ViewPart
    {
        private StockPointPresentation _pmodel;
        private UserAction _action;
        private TableLayoutPanel tlpFields;
        private TextBox txtName;
        private ComboBox cboType;
        private CheckBox chkExtinct;
        private Button btnOK;
        private Button btnCancel;

        public StockPointUI(StockPointPresentation pmodel, UserAction action)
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
            cboType = new ComboBox();
            chkExtinct = new CheckBox();
            btnOK = new Button();
            btnCancel = new Button();

            tlpFields.ColumnCount = 2;
            tlpFields.Dock = DockStyle.Fill;
            AddRow("Name", txtName);
            cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            AddRow("Type", cboType);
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
            InitialFocus = txtName;
            Size = new Size(380, 160);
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
            cboType.DataSource = _pmodel.DisplayType;
            cboType.DisplayMember = "DisplayType";
            cboType.ValueMember = "Type";
            cboType.AddDataBinding(_pmodel, "SelectedValue", "Type", false, DataSourceUpdateMode.Never);
            chkExtinct.AddDataBinding(_pmodel, "Checked", "ExtinctChecked");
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
                // A new stock point leaves the screen open on the next new one; an edit closes it.
                if (_action != null && _action.Action == UserActions.Edit)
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
