/*
 * Builds a fixed layout for entering a credit note: a panel holding two radio buttons, the number
 * box, five read-only detail boxes stacked by AddDetail, and three buttons along the bottom. It
 * holds no logic; the public fields give other code each control.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// The credit note entry driven by CreditNoteScanPresenter: where the note was issued (this
    /// store or any store), its number, the details of the note found, the list of notes, OK and
    /// Cancel.
    /// </summary>
    public class xctlCreditNoteScan : XtraUserControlBase
    {
        public Panel pnlGlobalIssueReceive;
        /// <summary>
        /// Checked at start. Because it shares pnlGlobalIssueReceive with radGlobal, checking one
        /// clears the other.
        /// </summary>
        public RadioButton radLocal;
        public RadioButton radGlobal;
        public TextEdit txtCreditNoteNo;
        public TextEdit txtCreditNoteDate;
        public TextEdit txtAmount;
        public TextEdit txtRefBillNo;
        public TextEdit txtType;
        public TextEdit txtName;
        public SimpleButton btnCreditNotes;
        public SimpleButton btnOK;
        public SimpleButton btnCancel;

        public xctlCreditNoteScan()
        {
            InitializeComponent();
        }

        /// <summary>Adds a caption and a read-only box for a detail of the note at the row.</summary>
        private TextEdit AddDetail(string name, string caption, int row)
        {
            // Rows start at y 78, below the number box at 44. Row 4 gives 78 + 104 = 182, so the
            // last box ends at 202, above the buttons at 216.
            int y = 78 + row * 26;
            LabelControl label = new LabelControl();
            label.AutoSize = true;
            label.Location = new Point(12, y + 3);
            label.Text = caption;

            TextEdit box = new TextEdit();
            box.Location = new Point(120, y);
            box.Name = name;
            box.Properties.ReadOnly = true;
            box.Size = new Size(250, 20);
            box.TabStop = false;

            Controls.Add(label);
            Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            pnlGlobalIssueReceive = new Panel();
            radLocal = new RadioButton();
            radGlobal = new RadioButton();
            txtCreditNoteNo = new TextEdit();
            btnCreditNotes = new SimpleButton();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            radLocal.AutoSize = true;
            radLocal.Checked = true;
            radLocal.Location = new Point(4, 4);
            radLocal.Name = "radLocal";
            radLocal.Text = "&Local";
            radGlobal.AutoSize = true;
            radGlobal.Location = new Point(104, 4);
            radGlobal.Name = "radGlobal";
            radGlobal.Text = "&Global";
            pnlGlobalIssueReceive.Controls.Add(radLocal);
            pnlGlobalIssueReceive.Controls.Add(radGlobal);
            pnlGlobalIssueReceive.Location = new Point(116, 8);
            pnlGlobalIssueReceive.Name = "pnlGlobalIssueReceive";
            pnlGlobalIssueReceive.Size = new Size(254, 28);

            LabelControl lblNo = new LabelControl();
            lblNo.AutoSize = true;
            lblNo.Location = new Point(12, 47);
            lblNo.Text = "Credit note no.:";
            txtCreditNoteNo.Location = new Point(120, 44);
            txtCreditNoteNo.Name = "txtCreditNoteNo";
            txtCreditNoteNo.Size = new Size(250, 20);
            txtCreditNoteNo.TabIndex = 0;
            Controls.Add(pnlGlobalIssueReceive);
            Controls.Add(lblNo);
            Controls.Add(txtCreditNoteNo);

            txtCreditNoteDate = AddDetail("txtCreditNoteDate", "Date:", 0);
            txtAmount = AddDetail("txtAmount", "Amount:", 1);
            txtRefBillNo = AddDetail("txtRefBillNo", "Ref. bill no.:", 2);
            txtType = AddDetail("txtType", "Type:", 3);
            txtName = AddDetail("txtName", "Customer:", 4);

            btnCreditNotes.Location = new Point(12, 216);
            btnCreditNotes.Name = "btnCreditNotes";
            btnCreditNotes.Size = new Size(140, 28);
            btnCreditNotes.TabIndex = 1;
            btnCreditNotes.Text = "&Local Credit Notes";

            btnOK.Location = new Point(190, 216);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(85, 28);
            btnOK.TabIndex = 2;
            btnOK.Text = "&OK";

            btnCancel.Location = new Point(285, 216);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 28);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "&Cancel";

            Controls.Add(btnCreditNotes);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Name = "xctlCreditNoteScan";
            Size = new Size(384, 256);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
