/*
 * Builds the sale tree parameter screen in code and binds each editor to the presentation model,
 * which holds the dates, the group level, the view or print choice and the copy count. OK asks the
 * model to produce the report, Cancel or Escape removes the view from its host region, and closing
 * unbinds the controls before disposing of the model. The copies box is enabled from the model's
 * NoOfCopiesEnabled after binding and again each time a mode button is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Report.UI.Presentation;

namespace IXLEDEX.Report.UI
{
    /// <summary>
    /// Parameter screen of the sale tree report: the date range, the group level (division,
    /// section or department), view or print with the number of copies, OK and Cancel.
    /// </summary>
    public class SaleTreeOptions : ViewPart
    {
        private SaleTreeOptionsPresentation _pmodel;
        private readonly VeldeBexDateTimeEdit dtpFromDate = new VeldeBexDateTimeEdit();
        private readonly VeldeBexDateTimeEdit dtpToDate = new VeldeBexDateTimeEdit();
        /// <summary>
        /// DropDownList stops free typing, so only entries from the model's group level list can be
        /// chosen.
        /// </summary>
        private readonly ComboBox cboGroupLevel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly RadioButton rbtnView = new RadioButton { Text = "View", AutoSize = true };
        private readonly RadioButton rbtnPrint = new RadioButton { Text = "Print", AutoSize = true };
        private readonly VeldeBexNumericEdit txtNoOfCopies = new VeldeBexNumericEdit();
        private readonly VeldeBexC1Button btnOK = new VeldeBexC1Button { Text = "&OK" };
        private readonly VeldeBexC1Button btnCancel = new VeldeBexC1Button { Text = "&Cancel" };

        public SaleTreeOptions(SaleTreeOptionsPresentation pmodel)
        {
            _pmodel = pmodel;
            Size = new Size(320, 240);

            // The two columns hold captions on the left and editors on the right, filled row by
            // row by AddRow.
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            AddRow(layout, "From Date", dtpFromDate);
            AddRow(layout, "To Date", dtpToDate);
            AddRow(layout, "Group Level", cboGroupLevel);
            FlowLayoutPanel mode = new FlowLayoutPanel { AutoSize = true };
            mode.Controls.Add(rbtnView);
            mode.Controls.Add(rbtnPrint);
            AddRow(layout, "Mode", mode);
            AddRow(layout, "No. of Copies", txtNoOfCopies);
            // Right-to-left flow puts the first control added, Cancel, at the right edge, with OK
            // to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            // Docking is laid out starting from the last control added. The button strip therefore
            // takes the bottom first, and the filled layout gets only the space that remains.
            Controls.Add(layout);
            Controls.Add(buttons);

            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            rbtnView.CheckedChanged += new EventHandler(radio_CheckedChanged);
            rbtnPrint.CheckedChanged += new EventHandler(radio_CheckedChanged);

            // Handlers are attached before binding, so CheckedChanged can fire while bindings are
            // added. The radio handler allows for this.
            SetDataBinding();
        }

        private static void AddRow(TableLayoutPanel layout, string caption, Control editor)
        {
            Label label = new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left };
            editor.Dock = DockStyle.Fill;
            // The row index is the current RowCount. For example, the first call places both
            // controls in row 0 and leaves RowCount at 1, so the next pair goes to row 1.
            layout.Controls.Add(label, 0, layout.RowCount);
            layout.Controls.Add(editor, 1, layout.RowCount);
            layout.RowCount++;
        }

        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);

            dtpFromDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            dtpFromDate.DataBindings.Add("Value", _pmodel, "FromDate", true);
            dtpToDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            dtpToDate.DataBindings.Add("Value", _pmodel, "ToDate", true);
            // The list moves the binding source's current row, which sets the model's group level.
            cboGroupLevel.DisplayMember = "GroupLevel";
            // DisplayMember is set before DataSource, so the items show the GroupLevel text as
            // soon as they are loaded.
            cboGroupLevel.DataSource = _pmodel.GroupLevelList;

            txtNoOfCopies.DataBindings.Add("Value", _pmodel, "NoOfCopies", true);
            // These bindings normally write back only on validation, which is why the radio
            // handler pushes the value itself.
            rbtnView.DataBindings.Add("Checked", _pmodel, "ViewChecked");
            rbtnPrint.DataBindings.Add("Checked", _pmodel, "PrintChecked");
            // This reads the model once at load time. Later changes arrive through
            // radio_CheckedChanged.
            txtNoOfCopies.Enabled = _pmodel.NoOfCopiesEnabled;

            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            // Checking one button unchecks the other, and both fire CheckedChanged. Only the newly
            // checked one goes on.
            if (_pmodel == null || !radio.Checked)
                return;
            // The checked option is written to the model at once, so the copies box follows it;
            // while the binding itself is being added there is nothing to write yet.
            Binding binding = radio.DataBindings["Checked"];
            if (binding != null)
                binding.WriteValue();
            txtNoOfCopies.Enabled = _pmodel.NoOfCopiesEnabled;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // FireReport is where the model builds the report. Any failure goes to the
                // exception policy instead of escaping the click.
                _pmodel.FireReport();
            }
            catch (Exception exc)
            {
                // The exception is rethrown only when the WinFormUIPolicy asks for it. Otherwise
                // the policy alone deals with it.
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        public override bool IsDirty
        {
            // After closing, the model is null, so the view no longer reports unsaved changes.
            get { return _pmodel != null && _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing()
        {
            // A second close finds no model and does nothing.
            if (_pmodel == null)
                return;
            // Bindings and the combo's data source are released before Dispose, so no control is
            // left reading a disposed model.
            WindowsHelper.ClearDataBinding(this);
            cboGroupLevel.DataSource = null;
            _pmodel.Dispose();
            _pmodel = null;
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Cancel button, so both take the same path that removes the
            // view.
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }
    }
}
