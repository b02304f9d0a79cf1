/*
 * Lays out a fixed-size dialog with absolute positions: a reason box, a remarks memo, and OK and
 * Cancel below them. It has no logic of its own; the public fields are how other code reads values
 * and attaches handlers.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.SharedUI
{
    /// <summary>
    /// The void-reason dialog driven by VoidBillReasonPresenter: the reason (picked by the
    /// lookup button of txtReason), remarks, OK and Cancel.
    /// </summary>
    public class xctlBillVoidReason : XtraUserControlBase
    {
        /// <summary>
        /// Set read-only, so the user can't type a reason here.
        /// </summary>
        public ButtonEdit txtReason;
        public MemoEdit txtRemarks;
        public SimpleButton btnOK;
        public SimpleButton btnCancel;
        private LabelControl lblReason;
        private LabelControl lblRemarks;

        public xctlBillVoidReason()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblReason = new LabelControl();
            lblRemarks = new LabelControl();
            txtReason = new ButtonEdit();
            txtRemarks = new MemoEdit();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            lblReason.Location = new Point(12, 15);
            lblReason.Text = "Reason:";
            lblReason.AutoSize = true;

            txtReason.Location = new Point(80, 12);
            txtReason.Name = "txtReason";
            txtReason.Properties.ReadOnly = true;
            txtReason.Size = new Size(300, 20);
            txtReason.TabIndex = 0;

            lblRemarks.Location = new Point(12, 45);
            lblRemarks.Text = "Remarks:";
            lblRemarks.AutoSize = true;

            txtRemarks.Location = new Point(80, 42);
            txtRemarks.Name = "txtRemarks";
            txtRemarks.Size = new Size(300, 80);
            txtRemarks.TabIndex = 1;

            btnOK.Location = new Point(200, 134);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(85, 28);
            btnOK.TabIndex = 2;
            btnOK.Text = "&OK";

            btnCancel.Location = new Point(295, 134);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 28);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "&Cancel";

            Controls.AddRange(new Control[] { lblReason, txtReason, lblRemarks, txtRemarks, btnOK, btnCancel });
            Name = "xctlBillVoidReason";
            Size = new Size(394, 174);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
