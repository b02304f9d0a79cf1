/*
 * Lays out, in code, the item reconciliation screen of a goods receive: packet and barcode entry
 * with pick and import buttons, mode and quantity-type choices, a scan quantity box, labels for
 * the current item's details, an item grid and bottom action buttons. Each control that code
 * outside the class needs is a public field, and the control attaches no event handlers of its
 * own. Three private helpers build grid columns, labels and bottom buttons. The labels and buttons
 * are added to Controls as they are made, and the remaining controls are added together at the end
 * of the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Windows.Forms.CompositeUI;

namespace IXLEDEX.GoodReceive.UI.Presenter
{
    /// <summary>
    /// Item reconciliation of a goods receive (ItemReconcilationPresenter): packet and barcode
    /// entry in automatic or manual mode, receive or damage quantity, the packet's items with the
    /// current item's details and line remarks.
    /// </summary>
    public class xctlItemReconcilation : XtraUserControlBase
    {
        /// <summary>
        /// Public fields assigned only in the constructor and read from outside to fill values and
        /// reach the controls.
        /// </summary>
        public TextEdit txtPacketNo;
        public SimpleButton btnSelectUnreconciledPacket;
        public TextEdit txtItemBarcode;
        public SimpleButton btnSelectUnreconciledItem;
        public SimpleButton btnBarcodeImport;
        public RadioButton rbtnAutomatic;
        public RadioButton rbtnManual;
        public RadioButton radReceiveQty;
        public RadioButton radDamageQty;
        public TextEdit txtScanQty;
        public LabelControl lblBarcode;
        public LabelControl lblItem;
        public LabelControl lblDivision;
        public LabelControl lblSection;
        public LabelControl lblDepartment;
        public TextEdit txtLineRemarks;
        public GridControl flexItems;
        public GridView gridView1;
        public SimpleButton btnReconcileAll;
        public SimpleButton btnOK;
        public SimpleButton btnCancel;

        public xctlItemReconcilation()
        {
            // AddLabel adds each caption to Controls at once, so only controls built without a
            // helper need the AddRange at the end.
            AddLabel("Packet No", 10, 13);
            txtPacketNo = new TextEdit { Location = new Point(100, 10), Width = 150 };
            btnSelectUnreconciledPacket = new SimpleButton { Text = "...", Location = new Point(255, 9), Width = 30 };
            AddLabel("Barcode", 10, 43);
            txtItemBarcode = new TextEdit { Location = new Point(100, 40), Width = 150 };
            btnSelectUnreconciledItem = new SimpleButton { Text = "...", Location = new Point(255, 39), Width = 30 };
            btnBarcodeImport = new SimpleButton { Text = "&Import", Location = new Point(290, 39), Width = 60 };

            // Each option pair sits in its own GroupBox because radio buttons are exclusive per
            // container; without the boxes, choosing Receive would clear Automatic.
            GroupBox grpMode = new GroupBox { Text = "Mode", Location = new Point(370, 2), Size = new Size(170, 64) };
            rbtnAutomatic = new RadioButton { Text = "&Automatic", Location = new Point(10, 18), AutoSize = true };
            rbtnManual = new RadioButton { Text = "&Manual", Location = new Point(10, 40), AutoSize = true };
            grpMode.Controls.Add(rbtnAutomatic);
            grpMode.Controls.Add(rbtnManual);

            GroupBox grpQty = new GroupBox { Text = "Quantity", Location = new Point(550, 2), Size = new Size(170, 64) };
            radReceiveQty = new RadioButton { Text = "&Receive", Location = new Point(10, 18), AutoSize = true };
            radDamageQty = new RadioButton { Text = "&Damage", Location = new Point(10, 40), AutoSize = true };
            grpQty.Controls.Add(radReceiveQty);
            grpQty.Controls.Add(radDamageQty);

            AddLabel("Qty", 10, 73);
            txtScanQty = new TextEdit { Location = new Point(100, 70), Width = 100, TextAlign = HorizontalAlignment.Right };

            // Empty labels for the current item's barcode, name, division, section and department;
            // they show text only once it is set from outside.
            lblBarcode = AddLabel("", 10, 100);
            lblItem = AddLabel("", 160, 100);
            lblDivision = AddLabel("", 10, 120);
            lblSection = AddLabel("", 200, 120);
            lblDepartment = AddLabel("", 400, 120);

            // Anchored on all four sides, the grid grows with the control, while the rows above
            // keep their place and the remarks row and buttons below follow the bottom edge.
            flexItems = new GridControl
            {
                Location = new Point(10, 145),
                Size = new Size(710, 250),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            // The view and the grid are linked both ways so the grid renders through this view.
            gridView1 = new GridView();
            flexItems.MainView = gridView1;
            gridView1.GridControl = flexItems;
            // Only ReceiveQty, DamageQty and LRemarks can be edited; send quantity, rate, amounts
            // and short/excess values are display only.
            gridView1.Columns.AddRange(new[]
            {
                Column("BarCode", "Barcode", false),
                Column("ItemName", "Item Name", false),
                Column("SendQty", "Send Qty", false),
                Column("ReceiveQty", "Receive Qty", true),
                Column("DamageQty", "Damage Qty", true),
                Column("ShortExcessQty", "Short/Excess Qty", false),
                Column("Rate", "Rate", false),
                Column("ReceiveAmt", "Receive Amt", false),
                Column("DamageAmt", "Damage Amt", false),
                Column("ShortExcessAmt", "Short/Excess Amt", false),
                Column("LRemarks", "Remarks", true)
            });

            // AddLabel returns the label so its anchor can be set, keeping it beside the remarks
            // box when the height changes.
            AddLabel("Line Remarks", 10, 408).Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            txtLineRemarks = new TextEdit { Location = new Point(100, 405), Width = 620, Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            // Every button is anchored bottom-left, so on widening OK at x 540 and Cancel at x 630
            // keep their x rather than moving with the right edge.
            btnReconcileAll = Button("Reconcile A&ll", 10);
            btnOK = Button("&OK", 540);
            btnCancel = Button("&Cancel", 630);

            // These are the controls not added by a helper; the group boxes bring their radio
            // buttons with them.
            Controls.AddRange(new Control[] { txtPacketNo, btnSelectUnreconciledPacket, txtItemBarcode, btnSelectUnreconciledItem,
                btnBarcodeImport, grpMode, grpQty, txtScanQty, flexItems, txtLineRemarks });
            Name = "xctlItemReconcilation";
            Size = new Size(730, 475);
        }

        /// <summary>
        /// Builds a column bound to fieldName and named with a col prefix, e.g. ReceiveQty gives
        /// colReceiveQty; editable maps straight to OptionsColumn.AllowEdit.
        /// </summary>
        private static GridColumn Column(string fieldName, string caption, bool editable)
        {
            // Visible is set because a newly created grid column stays hidden until made visible.
            GridColumn column = new GridColumn { FieldName = fieldName, Name = "col" + fieldName, Caption = caption, Visible = true };
            column.OptionsColumn.AllowEdit = editable;
            return column;
        }

        /// <summary>
        /// Creates an auto-sized label at the given point, adds it to Controls and returns it for
        /// later use.
        /// </summary>
        private LabelControl AddLabel(string text, int x, int y)
        {
            LabelControl label = new LabelControl { Text = text, Location = new Point(x, y), AutoSize = true };
            Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Bottom buttons share one row at y 440 and a width of 85; only x differs.
        /// </summary>
        private SimpleButton Button(string text, int x)
        {
            SimpleButton button = new SimpleButton { Text = text, Location = new Point(x, 440), Width = 85, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Controls.Add(button);
            return button;
        }
    }
}
