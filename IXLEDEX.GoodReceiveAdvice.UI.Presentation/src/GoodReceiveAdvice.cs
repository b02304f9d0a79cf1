/*
 * Shows one goods receive advice read-only: a header of label and box pairs, three tabbed grids
 * for packets, values and items, and a button row. The constructor builds the layout and hooks the
 * buttons. BindControls then ties each box, the receive button's enabled state and the grid
 * sources to the presentation model. ViewPart_Showing loads the model from the criteria or starts
 * a new one. Receive in full is handed to the model through RunWithPolicy, and Close or Escape
 * ends the view through CloseView.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.GoodReceiveAdvice.UI.Presentation;

namespace IXLEDEX.GoodReceiveAdvice.UI
{
    /// <summary>
    /// One goods receive advice as the head office sent it: header, packets, values and items,
    /// with "receive in full" to turn the pending packets into a goods receive.
    /// </summary>
    public class GoodReceiveAdvice : RecordView<GoodReceiveAdviceRootPresentation>
    {
        /// <summary>
        /// Boxes and grids are created in field initialisers, before the constructor body runs, so
        /// BuildLayout can place them.
        /// </summary>
        private readonly TextBox txtDocNumber = NewBox();
        private readonly TextBox txtDocDate = NewBox();
        private readonly TextBox txtSender = NewBox();
        private readonly TextBox txtStatus = NewBox();
        private readonly TextBox txtTransitDays = NewBox();
        private readonly TextBox txtDueDate = NewBox();
        private readonly TextBox txtNetAmount = NewBox();
        private readonly TextBox txtNoOfPackets = NewBox();
        private readonly TextBox txtRemarks = NewBox();
        private readonly DataGridView grdPackets = NewGrid();
        private readonly DataGridView grdValues = NewGrid();
        private readonly DataGridView grdItems = NewGrid();
        private readonly Button btnReceiveInFull = new Button { Text = "&Receive In Full", Width = 120 };
        private readonly Button btnClose = new Button { Text = "Cl&ose", Width = 90 };

        public GoodReceiveAdvice(GoodReceiveAdviceRootPresentation pmodel, UserAction action)
            : base(pmodel, action)
        {
            SupportsSizing = true;
            Size = new Size(780, 560);
            BuildLayout();

            btnReceiveInFull.Click += new EventHandler(btnReceiveInFull_Click);
            btnClose.Click += (s, e) => CloseView();
            // CancelButton is pointed at Close, and focus starts on the packets grid.
            CancelButton = btnClose;
            InitialFocus = grdPackets;
        }

        /// <summary>
        /// Every header box is read-only and 150 wide; all their text comes from the model
        /// bindings.
        /// </summary>
        private static TextBox NewBox()
        {
            return new TextBox { ReadOnly = true, Width = 150 };
        }

        /// <summary>
        /// Each grid fills its tab page and allows only a single full-row selection, with no
        /// adding, deleting or editing.
        /// </summary>
        private static DataGridView NewGrid()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
        }

        /// <summary>
        /// Six columns hold three label-and-box pairs per row; AddField puts the label at the given
        /// column and the box one column to its right.
        /// </summary>
        private void BuildLayout()
        {
            TableLayoutPanel header = new TableLayoutPanel { Dock = DockStyle.Top, Height = 130, ColumnCount = 6, RowCount = 4 };
            AddField(header, "Doc No", txtDocNumber, 0, 0);
            AddField(header, "Doc Date", txtDocDate, 2, 0);
            AddField(header, "Status", txtStatus, 4, 0);
            AddField(header, "Sender", txtSender, 0, 1);
            AddField(header, "Transit Days", txtTransitDays, 2, 1);
            AddField(header, "Due Date", txtDueDate, 4, 1);
            AddField(header, "Net Amount", txtNetAmount, 0, 2);
            AddField(header, "Packets", txtNoOfPackets, 2, 2);
            AddField(header, "Remarks", txtRemarks, 0, 3);
            // Remarks spans columns 1 to 5, the rest of its row, and fills that space.
            header.SetColumnSpan(txtRemarks, 5);
            txtRemarks.Dock = DockStyle.Fill;

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            AddTab(tabs, "Packets", grdPackets);
            AddTab(tabs, "Values", grdValues);
            AddTab(tabs, "Items", grdItems);

            // With RightToLeft flow the first button added sits rightmost, so Close is at the
            // right edge with Receive In Full to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnReceiveInFull);

            // The Fill tab control is added first, and docking lays out later-added controls
            // first, so header and buttons claim the top and bottom before the tabs take the rest;
            // reversing the order lets the tabs cover them.
            Controls.Add(tabs);
            Controls.Add(buttons);
            Controls.Add(header);
        }

        private static void AddField(TableLayoutPanel panel, string caption, Control box, int column, int row)
        {
            panel.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, column, row);
            panel.Controls.Add(box, column + 1, row);
        }

        private static void AddTab(TabControl tabs, string caption, Control content)
        {
            TabPage page = new TabPage(caption);
            page.Controls.Add(content);
            tabs.TabPages.Add(page);
        }

        protected override void BindControls()
        {
            // Plain bindings use the default update mode, but the boxes are read-only, so nothing
            // is typed back into the model.
            txtDocNumber.DataBindings.Add("Text", Model, "DocNumber");
            // Formatted bindings never write back; d shows the short date and N2 two decimals,
            // e.g. 1234.5 as 1,234.50 in an en-US culture.
            txtDocDate.DataBindings.Add("Text", Model, "DocDate", true, DataSourceUpdateMode.Never, "", "d");
            txtSender.DataBindings.Add("Text", Model, "SenderName");
            txtStatus.DataBindings.Add("Text", Model, "Status");
            txtTransitDays.DataBindings.Add("Text", Model, "TransitDays");
            txtDueDate.DataBindings.Add("Text", Model, "DueDate", true, DataSourceUpdateMode.Never, "", "d");
            txtNetAmount.DataBindings.Add("Text", Model, "NetAmount", true, DataSourceUpdateMode.Never, "", "N2");
            txtNoOfPackets.DataBindings.Add("Text", Model, "NoOfPackets");
            txtRemarks.DataBindings.Add("Text", Model, "Remarks");
            // Receive In Full is enabled only while the model's ReceiveEnabled is true, following
            // the binding.
            btnReceiveInFull.DataBindings.Add("Enabled", Model, "ReceiveEnabled");

            // The three grids show the model's packet, value and item structures directly.
            grdPackets.DataSource = Model.PacketStructure;
            grdValues.DataSource = Model.ValueStructure;
            grdItems.DataSource = Model.ItemStructure;
            // Values carry prices, which only users allowed to read prices see.
            grdValues.Visible = Model.CanReadPrice();
        }

        /// <summary>
        /// The action runs through RunWithPolicy rather than by calling ReceiveInFull directly.
        /// </summary>
        private void btnReceiveInFull_Click(object sender, EventArgs e)
        {
            RunWithPolicy(Model.ReceiveInFull);
        }

        /// <summary>
        /// Without a user action nothing loads; with criteria the existing advice is fetched,
        /// otherwise the model starts a new one.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            if (UserAction == null)
                return;
            if (Criteria != null)
                Model.Get(Criteria);
            else
                Model.New();
        }

        /// <summary>
        /// Escape from the parent becomes a click on Close, so it runs the same CloseView handler.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
        }
    }
}
