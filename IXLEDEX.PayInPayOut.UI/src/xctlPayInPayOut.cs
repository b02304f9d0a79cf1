/*
 * Lays out a fixed-position pay-in/pay-out form of DevExpress editors: labelled text rows, a
 * lookup button beside the reason row, and OK and Cancel buttons. The controls are public so a
 * presenter can bind and handle them.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.PayInPayOut.UI
{
    /// <summary>
    /// The pay-in/pay-out screen driven by PayInPayOutPresenter: document number, date and type
    /// (read only), the reason with its lookup button, amount, remarks, OK and Cancel.
    /// </summary>
    public class xctlPayInPayOut : XtraUserControlBase
    {
        public TextEdit txtDocNo;
        public TextEdit txtDocDate;
        public TextEdit txtType;
        public TextEdit txtReason;
        public SimpleButton btnReasonLookup;
        public TextEdit txtAmount;
        public TextEdit txtRemarks;
        public SimpleButton btnOK;
        public SimpleButton btnCancel;

        public xctlPayInPayOut()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            txtDocNo = new TextEdit();
            txtDocDate = new TextEdit();
            txtType = new TextEdit();
            txtReason = new TextEdit();
            btnReasonLookup = new SimpleButton();
            txtAmount = new TextEdit();
            txtRemarks = new TextEdit();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            AddRow("Doc No:", txtDocNo, "txtDocNo", 8, true);
            AddRow("Doc Date:", txtDocDate, "txtDocDate", 36, true);
            AddRow("Type:", txtType, "txtType", 64, true);
            AddRow("Reason:", txtReason, "txtReason", 92, true);
            btnReasonLookup.Location = new Point(345, 91);
            btnReasonLookup.Name = "btnReasonLookup";
            btnReasonLookup.Size = new Size(28, 22);
            btnReasonLookup.TabIndex = 0;
            btnReasonLookup.Text = "...";
            Controls.Add(btnReasonLookup);
            AddRow("Amount:", txtAmount, "txtAmount", 120, false);
            txtAmount.TabIndex = 1;
            AddRow("Remarks:", txtRemarks, "txtRemarks", 148, false);
            txtRemarks.TabIndex = 2;

            btnOK.Location = new Point(190, 184);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(85, 28);
            btnOK.TabIndex = 3;
            btnOK.Text = "&OK";
            btnCancel.Location = new Point(288, 184);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 28);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "&Cancel";
            Controls.Add(btnOK);
            Controls.Add(btnCancel);

            Name = "xctlPayInPayOut";
            Size = new Size(390, 225);
            ResumeLayout(false);
        }

        /// <summary>
        /// Places the label 3 pixels below the row top at x 8, and the editor 250 wide at x 90. For
        /// example, the Amount row at 120 puts its label at (8, 123). Read-only rows are also left
        /// out of the tab order.
        /// </summary>
        private void AddRow(string caption, TextEdit edit, string name, int top, bool readOnly)
        {
            LabelControl label = new LabelControl();
            label.Location = new Point(8, top + 3);
            label.Text = caption;
            edit.Location = new Point(90, top);
            edit.Name = name;
            edit.Size = new Size(250, 20);
            edit.ReadOnly = readOnly;
            edit.TabStop = !readOnly;
            Controls.Add(label);
            Controls.Add(edit);
        }
    }
}
