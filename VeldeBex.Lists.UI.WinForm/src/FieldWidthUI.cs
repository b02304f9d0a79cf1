/*
 * Hosts a grid bound to the presentation model's field binding source, with OK and Cancel buttons
 * in a panel along the bottom. The constructor loads the model's rows only when the action carries
 * a FilterCriteria. OK commits the edit in progress and writes the widths back through the model,
 * and both buttons then remove the view from its host region. Closing unbinds the grid before it
 * disposes the model.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.Lists.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

namespace VeldeBex.Lists.UI.WinForm
{
    /// <summary>
    /// View for editing the display width of each field of one list (FieldWidthPresentation).
    /// </summary>
    public class FieldWidthUI : ViewPart
    {
        private FieldWidthPresentation _pmodel;
        private VeldeBexFlexGrid flxFields;
        private Button btnOK;
        private Button btnCancel;

        public FieldWidthUI(FieldWidthPresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            DisplayName = _pmodel.DisplayName;
            // For any other action, or for a null action, nothing is fetched, and the grid binds
            // to whatever rows the model already holds.
            if (action != null && action.ActionData is FilterCriteria)
                _pmodel.Get((FilterCriteria)action.ActionData);
            flxFields.SetDataBinding(_pmodel.ListFieldBindingsource, null);
        }

        private void InitializeComponent()
        {
            flxFields = new VeldeBexFlexGrid();
            btnOK = new Button();
            btnCancel = new Button();
            Panel buttons = new Panel();

            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            btnOK.Text = "&OK";
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Location = new System.Drawing.Point(buttons.Width - 170, 6);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = "&Cancel";
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(buttons.Width - 85, 6);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);

            flxFields.Dock = DockStyle.Fill;

            Controls.Add(flxFields);
            Controls.Add(buttons);
            CancelButton = btnCancel;
            Size = new System.Drawing.Size(500, 400);
        }

        public override bool IsDirty
        {
            // This is false once the view has closed and the model has been released.
            get { return _pmodel != null && _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;

            // The grid is detached first so that it stops reading from the model's binding source
            // before that model is disposed.
            flxFields.DataSource = null;
            _pmodel.Dispose();
            // Nulling the model makes a second close return early.
            _pmodel = null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Validate pushes the value in the active cell into the grid, and EndEdit then commits
            // the current row to the binding source, so UpdateFieldWidth sees the last edit.
            Validate();
            _pmodel.ListFieldBindingsource.EndEdit();
            _pmodel.UpdateFieldWidth();
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }
    }
}
