/*
 * Provides an edit form for one stock point on a RecordView base: InitializeComponent lays out the
 * name, type and extinct rows with OK and Cancel, and BindControls ties them to the presentation
 * model. When the view is shown, Criteria decides whether Model loads an existing record or starts
 * a new one. OK saves through RunWithPolicy, and the form closes only for an Edit action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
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
    public class StockPointUI : RecordView<StockPointPresentation>
    {
        private TextBox txtName;
        private ComboBox cboType;
        private CheckBox chkExtinct;
        private Button btnOK;
        private Button btnCancel;

        public StockPointUI(StockPointPresentation pmodel, UserAction action)
            : base(pmodel, action)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            txtName = new TextBox();
            cboType = new ComboBox();
            chkExtinct = new CheckBox();
            btnOK = new Button();
            btnCancel = new Button();

            AddRow("Name", txtName);
            cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            AddRow("Type", cboType);
            chkExtinct.Text = "Extinct";
            AddRow("", chkExtinct);

            AddOKCancel(btnOK, btnCancel, new EventHandler(btnOK_Click));
            InitialFocus = txtName;
            Size = new Size(380, 160);
        }

        protected override void BindControls()
        {
            txtName.AddDataBinding(Model, "Text", "Name");
            cboType.DataSource = Model.DisplayType;
            cboType.DisplayMember = "DisplayType";
            cboType.ValueMember = "Type";
            // The choices come from Model.DisplayType, showing its DisplayType text with Type as
            // the value. This binding uses DataSourceUpdateMode.Never, so picking an entry does
            // not write back to Model.Type through it.
            cboType.AddDataBinding(Model, "SelectedValue", "Type", false, DataSourceUpdateMode.Never);
            chkExtinct.AddDataBinding(Model, "Checked", "ExtinctChecked");
            chkExtinct.AddDataBinding(Model, "Enabled", "ExtinctEnabled");
            btnOK.AddDataBinding(Model, "Enabled", "SaveEnabled");
        }

        protected override void ViewPart_Showing()
        {
            // A non-null Criteria opens an existing record; null starts a blank one.
            if (Criteria != null)
                Model.Get(Criteria);
            else
                Model.New();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RunWithPolicy(delegate
            {
                // Child controls are validated before Save reads the model, so edits still pending
                // in them go through their validation first.
                ValidateChildren();
                Model.Save();
                // A new stock point leaves the screen open on the next new one; an edit closes it.
                if (UserAction != null && UserAction.Action == UserActions.Edit)
                    CloseView();
            });
        }
    }
}
