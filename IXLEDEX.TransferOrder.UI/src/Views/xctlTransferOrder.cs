/*
 * Builds a fixed layout for viewing one transfer order. It has six read-only header boxes with
 * labels, a hidden due-date notice, and a read-only items grid fed through
 * bsTransferOrderItemDataTableBindingSource. Below these are a read-only memo, two links and four
 * buttons. All of these are public, so the hosting code binds the data and attaches handlers. The
 * private helpers Box, AddLabel, Link and Button each create one control at a given position, add
 * it to Controls and return it, so the constructor only keeps the reference.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.TransferOrder.UI
{
    /// <summary>
    /// One transfer order (TransferOrderPresenter): header, items grid with the cancelled quantity
    /// and line remarks, the cancellation remarks of the current line, and the actions.
    /// </summary>
    public class xctlTransferOrder : XtraUserControlBase
    {
        public BindingSource bsTransferOrderModelBindingSource;
        public BindingSource bsTransferOrderItemDataTableBindingSource;
        public TextEdit txtDocNo;
        public TextEdit txtDocDate;
        public TextEdit txtDueDate;
        public TextEdit txtReplnSource;
        public TextEdit txtStatus;
        public TextEdit txtRemarks;
        public LabelControl lblExpiryInfo;
        public GridControl gridTransferOrder;
        public GridView gridView1;
        public MemoEdit mEditRemarks;
        public LinkLabel lnkCancelQty;
        public LinkLabel lnkCancelAllQty;
        public SimpleButton btnShowPackets;
        public SimpleButton btnOk;
        public SimpleButton btnClose;
        public SimpleButton btnCancel;

        public xctlTransferOrder()
        {
            // Sized first: the controls anchored to the bottom keep their place from this size.
            Name = "xctlTransferOrder";
            Size = new Size(730, 460);
            bsTransferOrderModelBindingSource = new BindingSource();
            bsTransferOrderItemDataTableBindingSource = new BindingSource();

            txtDocNo = Box(100, 10);
            txtDocDate = Box(340, 10);
            txtDueDate = Box(580, 10);
            txtReplnSource = Box(100, 40);
            txtStatus = Box(340, 40);
            txtRemarks = Box(100, 70);
            // Box makes every box 140 wide. Remarks is widened to 620 so it runs from x 100 to
            // 720, across the width the three header columns share.
            txtRemarks.Width = 620;
            AddLabel("Doc No", 10, 13);
            AddLabel("Doc Date", 250, 13);
            AddLabel("Due Date", 490, 13);
            AddLabel("Repl. Source", 10, 43);
            AddLabel("Status", 250, 43);
            AddLabel("Remarks", 10, 73);
            // Hidden at first, the notice sits at x 490 in the second row, which no box occupies,
            // beside Status.
            lblExpiryInfo = new LabelControl { Text = "Due date is over.", Location = new Point(490, 43), AutoSize = true, Visible = false };
            Controls.Add(lblExpiryInfo);

            // Anchored on all four sides, the grid grows and shrinks with the control. At the
            // starting 730 by 460 size it spans x 10 to 720 and y 100 to 360.
            gridTransferOrder = new GridControl
            {
                Location = new Point(10, 100),
                Size = new Size(710, 260),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                DataSource = bsTransferOrderItemDataTableBindingSource
            };
            gridView1 = new GridView();
            gridTransferOrder.MainView = gridView1;
            gridView1.GridControl = gridTransferOrder;
            // Read-only: a line's cancelled quantity and remarks are entered in the cancellation
            // dialog that Enter or a double click opens.
            gridView1.OptionsBehavior.Editable = false;
            // FieldName ties each column to the member of the same name in the rows of
            // bsTransferOrderItemDataTableBindingSource.
            gridView1.Columns.AddRange(new[]
            {
                Column("Barcode", "Barcode"),
                Column("ItemName", "Item Name"),
                Column("OrderQty", "Order Qty"),
                Column("PacketQty", "Packet Qty"),
                Column("TransferredQty", "Transferred Qty"),
                Column("CancelledQty", "Cancelled Qty"),
                Column("OrderPending", "Order Pending"),
                Column("PacketPending", "Packet Pending"),
                Column("LRemarks", "Remarks")
            });
            Controls.Add(gridTransferOrder);

            // AddLabel returns the label, so its anchor can be set inline. Anchoring it
            // bottom-left keeps it level with the memo when the control is resized.
            AddLabel("Cancellation Remarks", 10, 370).Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            mEditRemarks = new MemoEdit
            {
                Location = new Point(150, 368),
                Size = new Size(570, 40),
                ReadOnly = true,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            Controls.Add(mEditRemarks);

            // Links and buttons share one bottom row. The links sit at y 422, and the 95-wide
            // buttons sit at y 418, 100 apart from x 320 to 620, so the last button ends at 715.
            lnkCancelQty = Link("Cancel &Qty", 10);
            lnkCancelAllQty = Link("Cancel &All Qty", 110);
            btnShowPackets = Button("&Packets", 320);
            btnOk = Button("&Save", 420);
            btnClose = Button("Co&mplete", 520);
            btnCancel = Button("&Cancel", 620);

        }

        private static GridColumn Column(string fieldName, string caption)
        {
            // The column is named col plus its field, e.g. colBarcode. A grid column created in
            // code stays hidden unless Visible is set, so it is set here.
            return new GridColumn { FieldName = fieldName, Name = "col" + fieldName, Caption = caption, Visible = true };
        }

        private TextEdit Box(int x, int y)
        {
            TextEdit box = new TextEdit { Location = new Point(x, y), Width = 140, ReadOnly = true };
            Controls.Add(box);
            return box;
        }

        private LabelControl AddLabel(string text, int x, int y)
        {
            LabelControl label = new LabelControl { Text = text, Location = new Point(x, y), AutoSize = true };
            Controls.Add(label);
            return label;
        }

        private LinkLabel Link(string text, int x)
        {
            // Bottom | Left anchoring keeps links and buttons at a fixed distance from the bottom
            // edge as the control grows, while their x stays put.
            LinkLabel link = new LinkLabel { Text = text, Location = new Point(x, 422), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Controls.Add(link);
            return link;
        }

        private SimpleButton Button(string text, int x)
        {
            SimpleButton button = new SimpleButton { Text = text, Location = new Point(x, 418), Width = 95, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Controls.Add(button);
            return button;
        }
    }
}
