/*
 * Lays out a two-column form of captions and editors: the subclass's own choice first, then dates
 * bound to the given parameter source, a view or print mode, a copies spinner, and the OK and
 * Close buttons. Subclasses supply the source and the choice control through the protected
 * constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace IXLEDEX.Report.UI
{
    /// <summary>
    /// Parameter screen of a report over a date range: one report-specific choice, the from and to
    /// dates bound to the report's parameter source, view or print, the number of copies, OK and
    /// Close.
    /// </summary>
    public class xctlDateRangeReportParameters : XtraUserControl
    {
        public DateEdit dtFrom;
        public DateEdit dtTo;
        public RadioGroup rgMode;
        public SpinEdit spinNoOfCopies;
        public SimpleButton btnOk;
        public SimpleButton btnClose;

        protected xctlDateRangeReportParameters(BindingSource parameters, string choiceCaption, Control choice)
        {
            dtFrom = new DateEdit();
            dtTo = new DateEdit();
            rgMode = new RadioGroup();
            spinNoOfCopies = new SpinEdit();
            btnOk = new SimpleButton();
            btnClose = new SimpleButton();

            // The item values are 1 for View and 2 for Print, and selecting index 0 makes View the
            // starting mode.
            rgMode.Properties.Items.AddRange(new RadioGroupItem[] { new RadioGroupItem(1, "View"), new RadioGroupItem(2, "Print") });
            rgMode.SelectedIndex = 0;
            spinNoOfCopies.Value = 1;
            spinNoOfCopies.Enabled = false;
            btnOk.Text = "&OK";
            btnClose.Text = "&Close";

            // With formatting enabled, the editors read and write the DateFrom and DateTo
            // properties of the source's current item, so that item must expose those names.
            dtFrom.DataBindings.Add("Value", parameters, "DateFrom", true);
            dtTo.DataBindings.Add("Value", parameters, "DateTo", true);

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            AddRow(layout, choiceCaption, choice);
            AddRow(layout, "From Date", dtFrom);
            AddRow(layout, "To Date", dtTo);
            AddRow(layout, "Mode", rgMode);
            AddRow(layout, "No. of Copies", spinNoOfCopies);
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnClose);
            // After the five AddRow calls RowCount is 5, so the button panel goes into column 1 of
            // a sixth row, beneath the editors.
            layout.Controls.Add(buttons, 1, layout.RowCount);
            Controls.Add(layout);
            Size = new Size(380, 240);
        }

        /// <summary>
        /// Puts the caption in column 0 and the stretched editor in column 1 of the row at
        /// RowCount, then increments RowCount so the next call fills the next row.
        /// </summary>
        private static void AddRow(TableLayoutPanel layout, string caption, Control editor)
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            editor.Dock = DockStyle.Fill;
            layout.Controls.Add(label, 0, layout.RowCount);
            layout.Controls.Add(editor, 1, layout.RowCount);
            layout.RowCount++;
        }
    }
}
