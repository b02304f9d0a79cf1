/*
 * Lays out a fixed 375 by 145 panel for entering a quantity to cancel and free-text remarks, with
 * OK and Cancel buttons. The editors and buttons are public fields, so the hosting code can read
 * the values and attach handlers.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.TransferOrder.UI
{
    /// <summary>
    /// Cancel quantity and remarks of CancelTransferQtyPresenter.
    /// </summary>
    public class xctlCancelTrasferredQty : XtraUserControlBase
    {
        public SpinEdit txtQty;
        public MemoEdit txtRemarks;
        public SimpleButton btnOk;
        public SimpleButton btnCancel;

        public xctlCancelTrasferredQty()
        {
            // Maximum is set to decimal.MaxValue, so this editor sets no practical upper limit.
            // Three decimal places allow fractional quantities such as 2.125.
            txtQty = new SpinEdit { Location = new Point(100, 10), Width = 120, Maximum = decimal.MaxValue, DecimalPlaces = 3 };
            txtRemarks = new MemoEdit { Location = new Point(100, 40), Size = new Size(260, 60) };
            btnOk = new SimpleButton { Text = "&OK", Location = new Point(200, 110), Width = 75 };
            btnCancel = new SimpleButton { Text = "&Cancel", Location = new Point(285, 110), Width = 75 };
            Controls.Add(new LabelControl { Text = "Cancel Qty", Location = new Point(10, 13), AutoSize = true });
            Controls.Add(new LabelControl { Text = "Remarks", Location = new Point(10, 43), AutoSize = true });
            Controls.AddRange(new Control[] { txtQty, txtRemarks, btnOk, btnCancel });
            Name = "xctlCancelTrasferredQty";
            Size = new Size(375, 145);
        }
    }
}
