/*
 * Builds the POS order screen entirely in code. A header of order fields is bound to two binding
 * sources, and a tab control holds the order-item, cancelled-item and deposit pages. A save/cancel
 * footer sits at the bottom. Three static helpers place captions and editors and add grid columns.
 * Every control is kept in an internal field so code elsewhere in the assembly can bind it and
 * attach handlers.
 */
namespace IXLEDEX.POSOrder.UI
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using VeldeBex.Windows.Forms.CompositeUI;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTab;

    /// <summary>
    /// The POS order screen that POSOrderPresenter drives (order items, cancelled items and the
    /// deposit details of an order). No part of the first commit holds it; written from what its
    /// presenter reads, binds and handles.
    /// </summary>
    public class xctlPOSOrder : XtraUserControlBase
    {
        /// <summary>
        /// Order number and order date bind with DataSourceUpdateMode.Never and are display-only.
        /// Due date and remarks use OnPropertyChanged, so edits write back to the source as the
        /// user types.
        /// </summary>
        internal BindingSource bsPOSOrderModel;
        /// <summary>
        /// Feeds only the customer name shown in xctlCustomer, and that binding never writes back.
        /// </summary>
        internal BindingSource bsCustomerInfoBindingSource;

        internal XtraTabControl xtraTabPOSOrder;
        internal XtraTabPage xtraTabOrderItems;
        internal XtraTabPage xtraTabCancelItems;
        internal XtraTabPage xtraTabDepositDetails;

        internal TextEdit txtOrderNo;
        internal DateEdit xctlOrderDate;
        internal DateEdit xctlDueDate;
        internal ButtonEdit xctlCustomer;
        internal TextEdit txtRemarks;
        internal LabelControl lblStatus;

        internal GridControl xctlGrdOrderItems;
        internal GridView gridView1;
        internal GridColumn colBarcode;
        internal GridColumn colItemName;
        internal GridColumn colQty;
        internal GridColumn colRate;
        internal GridColumn colAmount;
        internal GridColumn colDueDate;
        internal GridColumn colSalesperson;
        internal GridColumn colRemarks;
        internal RepositoryItemButtonEdit repositoryItemButtonEditRate;
        internal RepositoryItemButtonEdit repositoryItemButtonEditSalesperson;

        internal SimpleButton btnItemScan;
        internal SimpleButton btnItemSelect;
        internal SimpleButton btnItemRemove;
        internal SimpleButton btnAssignSalespersonToAll;
        internal SimpleButton btnOtherInfo;
        internal LabelControl lblTotalItems;
        internal LabelControl lblTotalQty;
        internal LabelControl lblTotalAmt;
        internal LabelControl lblBalance;

        internal GridControl xctlGrdCancelledItems;
        internal GridView gridView2;
        internal GridColumn colCancelBarcode;
        internal GridColumn colCancelItemName;
        internal GridColumn colCancelQty;
        internal GridColumn colCancelReason;
        internal RepositoryItemButtonEdit repositoryItemButtonEditReason;
        internal SimpleButton btnScanCancelItem;
        internal SimpleButton btnRemoveCancelItem;
        internal SimpleButton btnCancelItem;
        internal TextEdit xctlCancelItemReason;
        internal TextEdit xctlCancelItemRemarks;

        internal GridControl xctlIssuedCreditNotes;
        internal GridView gridView3;
        internal TextEdit txtOrderValue;
        internal TextEdit txtDeliveredValue;
        internal TextEdit txtCancelledValue;
        /// <summary>
        /// All TextEdits on the deposit values panel, including this one and txtPendingOrderVal,
        /// are set read-only by the loop at the end of InitializeComponent.
        /// </summary>
        internal TextEdit txtPendingOrderValue;
        internal TextEdit txtPendingOrderVal;
        internal TextEdit txtDepositHeld;
        internal TextEdit txtPendingPayment;

        internal SimpleButton btnDeposit;
        internal SimpleButton btnSave;
        internal SimpleButton btnCancel;

        public xctlPOSOrder()
        {
            // Every internal field stays null until InitializeComponent has run.
            InitializeComponent();
        }

        /// <summary>
        /// Shifting the label down by 3 lines its text up with an editor placed at the same y. For
        /// example, y 8 puts the label at 11.
        /// </summary>
        private static LabelControl Caption(Control parent, string text, int x, int y)
        {
            LabelControl label = new LabelControl();
            label.Text = text;
            label.Location = new Point(x, y + 3);
            label.AutoSize = true;
            parent.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Returns the control with its own type, so a caller can create, place and store it in a
        /// field in one statement. The height is left at the control's default.
        /// </summary>
        private static T Place<T>(Control parent, T control, string name, int x, int y, int width) where T : Control
        {
            control.Name = name;
            control.Location = new Point(x, y);
            control.Width = width;
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Columns come out visible and bound by field name, so each field must exist in whatever
        /// source the grid is later given.
        /// </summary>
        private static GridColumn Column(GridView view, string name, string caption, string field, int width)
        {
            GridColumn column = new GridColumn();
            column.Name = name;
            column.Caption = caption;
            column.FieldName = field;
            column.Width = width;
            column.Visible = true;
            view.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Docking handles the most recently added control first. Adding the Fill tab control
        /// before the header and footer lets those two claim their edges, and the tabs take what
        /// remains.
        /// </summary>
        private void InitializeComponent()
        {
            bsPOSOrderModel = new BindingSource();
            bsCustomerInfoBindingSource = new BindingSource();

            Panel header = new Panel { Dock = DockStyle.Top, Height = 64 };
            Caption(header, "Order No", 8, 8);
            txtOrderNo = Place(header, new TextEdit(), "txtOrderNo", 90, 8, 140);
            txtOrderNo.ReadOnly = true;
            txtOrderNo.DataBindings.Add("Text", bsPOSOrderModel, "OrderNo", true, DataSourceUpdateMode.Never);
            Caption(header, "Order Date", 250, 8);
            xctlOrderDate = Place(header, new DateEdit(), "xctlOrderDate", 330, 8, 140);
            xctlOrderDate.Enabled = false;
            xctlOrderDate.DataBindings.Add("EditValue", bsPOSOrderModel, "Orderdate", true, DataSourceUpdateMode.Never);
            Caption(header, "Due Date", 490, 8);
            xctlDueDate = Place(header, new DateEdit(), "xctlDueDate", 560, 8, 140);
            xctlDueDate.DataBindings.Add("EditValue", bsPOSOrderModel, "OrderDueDate", true, DataSourceUpdateMode.OnPropertyChanged);
            Caption(header, "Customer", 8, 36);
            xctlCustomer = Place(header, new ButtonEdit(), "xctlCustomer", 90, 36, 240);
            xctlCustomer.Properties.Buttons.Add(new EditorButton());
            xctlCustomer.DataBindings.Add("Text", bsCustomerInfoBindingSource, "CustomerName", true, DataSourceUpdateMode.Never);
            Caption(header, "Remarks", 350, 36);
            txtRemarks = Place(header, new TextEdit(), "txtRemarks", 420, 36, 280);
            txtRemarks.DataBindings.Add("Text", bsPOSOrderModel, "Remarks", true, DataSourceUpdateMode.OnPropertyChanged);
            lblStatus = Place(header, new LabelControl(), "lblStatus", 720, 12, 200);

            xtraTabPOSOrder = new XtraTabControl { Name = "xtraTabPOSOrder", Dock = DockStyle.Fill };
            xtraTabOrderItems = new XtraTabPage { Name = "xtraTabOrderItems", Text = "Order Items" };
            xtraTabCancelItems = new XtraTabPage { Name = "xtraTabCancelItems", Text = "Cancel Items" };
            xtraTabDepositDetails = new XtraTabPage { Name = "xtraTabDepositDetails", Text = "Deposit Details" };
            xtraTabPOSOrder.TabPages.Add(xtraTabOrderItems);
            xtraTabPOSOrder.TabPages.Add(xtraTabCancelItems);
            xtraTabPOSOrder.TabPages.Add(xtraTabDepositDetails);

            // Order items
            repositoryItemButtonEditRate = new RepositoryItemButtonEdit();
            repositoryItemButtonEditSalesperson = new RepositoryItemButtonEdit();
            xctlGrdOrderItems = new GridControl { Name = "xctlGrdOrderItems", Dock = DockStyle.Fill };
            gridView1 = new GridView();
            xctlGrdOrderItems.MainView = gridView1;
            xctlGrdOrderItems.RepositoryItems.Add(repositoryItemButtonEditRate);
            xctlGrdOrderItems.RepositoryItems.Add(repositoryItemButtonEditSalesperson);
            colBarcode = Column(gridView1, "colBarcode", "Barcode", "Barcode", 100);
            colBarcode.OptionsColumn.AllowEdit = false;
            colItemName = Column(gridView1, "colItemName", "Item", "ItemName", 180);
            colItemName.OptionsColumn.AllowEdit = false;
            colQty = Column(gridView1, "colQty", "Qty", "Qty", 60);
            colRate = Column(gridView1, "colRate", "Rate", "Rate", 80);
            colRate.ColumnEdit = repositoryItemButtonEditRate;
            colAmount = Column(gridView1, "colAmount", "Amount", "Amount", 90);
            colAmount.OptionsColumn.AllowEdit = false;
            colDueDate = Column(gridView1, "colDueDate", "Due Date", "DueDate", 90);
            colSalesperson = Column(gridView1, "colSalesperson", "Salesperson", "SalespersonName", 120);
            colSalesperson.ColumnEdit = repositoryItemButtonEditSalesperson;
            colRemarks = Column(gridView1, "colRemarks", "Remarks", "Remarks", 140);

            FlowLayoutPanel itemButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            btnItemScan = new SimpleButton { Name = "btnItemScan", Text = "Scan", Width = 90 };
            btnItemSelect = new SimpleButton { Name = "btnItemSelect", Text = "Select", Width = 90 };
            btnItemRemove = new SimpleButton { Name = "btnItemRemove", Text = "Remove", Width = 90 };
            btnAssignSalespersonToAll = new SimpleButton { Name = "btnAssignSalespersonToAll", Text = "Salesperson To All", Width = 130 };
            btnOtherInfo = new SimpleButton { Name = "btnOtherInfo", Text = "Other Info", Width = 90 };
            lblTotalItems = new LabelControl { Name = "lblTotalItems", AutoSize = true, Padding = new Padding(8, 8, 0, 0) };
            lblTotalQty = new LabelControl { Name = "lblTotalQty", AutoSize = true, Padding = new Padding(8, 8, 0, 0) };
            lblTotalAmt = new LabelControl { Name = "lblTotalAmt", AutoSize = true, Padding = new Padding(8, 8, 0, 0) };
            lblBalance = new LabelControl { Name = "lblBalance", AutoSize = true, Padding = new Padding(8, 8, 0, 0) };
            itemButtons.Controls.AddRange(new Control[] { btnItemScan, btnItemSelect, btnItemRemove, btnAssignSalespersonToAll, btnOtherInfo, lblTotalItems, lblTotalQty, lblTotalAmt, lblBalance });
            xtraTabOrderItems.Controls.Add(xctlGrdOrderItems);
            xtraTabOrderItems.Controls.Add(itemButtons);

            // Cancelled items
            repositoryItemButtonEditReason = new RepositoryItemButtonEdit();
            xctlGrdCancelledItems = new GridControl { Name = "xctlGrdCancelledItems", Dock = DockStyle.Fill };
            gridView2 = new GridView();
            xctlGrdCancelledItems.MainView = gridView2;
            xctlGrdCancelledItems.RepositoryItems.Add(repositoryItemButtonEditReason);
            colCancelBarcode = Column(gridView2, "colCancelBarcode", "Barcode", "Barcode", 100);
            colCancelItemName = Column(gridView2, "colCancelItemName", "Item", "ItemName", 180);
            colCancelQty = Column(gridView2, "colCancelQty", "Cancel Qty", "CancelQty", 80);
            colCancelReason = Column(gridView2, "colCancelReason", "Reason", "Reason", 140);
            colCancelReason.ColumnEdit = repositoryItemButtonEditReason;
            FlowLayoutPanel cancelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            btnScanCancelItem = new SimpleButton { Name = "btnScanCancelItem", Text = "Scan", Width = 90 };
            btnRemoveCancelItem = new SimpleButton { Name = "btnRemoveCancelItem", Text = "Remove", Width = 90 };
            btnCancelItem = new SimpleButton { Name = "btnCancelItem", Text = "Cancel All", Width = 90 };
            xctlCancelItemReason = new TextEdit { Name = "xctlCancelItemReason", Width = 140 };
            xctlCancelItemRemarks = new TextEdit { Name = "xctlCancelItemRemarks", Width = 200 };
            cancelButtons.Controls.AddRange(new Control[] { btnScanCancelItem, btnRemoveCancelItem, btnCancelItem, xctlCancelItemReason, xctlCancelItemRemarks });
            xtraTabCancelItems.Controls.Add(xctlGrdCancelledItems);
            xtraTabCancelItems.Controls.Add(cancelButtons);

            // Deposit details
            xctlIssuedCreditNotes = new GridControl { Name = "xctlIssuedCreditNotes", Dock = DockStyle.Fill };
            gridView3 = new GridView();
            xctlIssuedCreditNotes.MainView = gridView3;
            Panel values = new Panel { Dock = DockStyle.Top, Height = 92 };
            Caption(values, "Order Value", 8, 8);
            txtOrderValue = Place(values, new TextEdit(), "txtOrderValue", 120, 8, 100);
            Caption(values, "Delivered Value", 240, 8);
            txtDeliveredValue = Place(values, new TextEdit(), "txtDeliveredValue", 360, 8, 100);
            Caption(values, "Cancelled Value", 480, 8);
            txtCancelledValue = Place(values, new TextEdit(), "txtCancelledValue", 600, 8, 100);
            Caption(values, "Pending Order Value", 8, 36);
            txtPendingOrderValue = Place(values, new TextEdit(), "txtPendingOrderValue", 120, 36, 100);
            Caption(values, "Deposit Held", 240, 36);
            txtDepositHeld = Place(values, new TextEdit(), "txtDepositHeld", 360, 36, 100);
            Caption(values, "Pending Payment", 480, 36);
            txtPendingPayment = Place(values, new TextEdit(), "txtPendingPayment", 600, 36, 100);
            Caption(values, "Pending Order Val.", 8, 64);
            txtPendingOrderVal = Place(values, new TextEdit(), "txtPendingOrderVal", 120, 64, 100);
            // Deposit takes the pending payment that this tab computes, so it sits on the tab.
            btnDeposit = new SimpleButton { Name = "btnDeposit", Text = "&Deposit", Width = 90, Location = new Point(610, 62) };
            values.Controls.Add(btnDeposit);
            foreach (Control c in values.Controls)
                if (c is TextEdit) ((TextEdit)c).ReadOnly = true;
            xtraTabDepositDetails.Controls.Add(xctlIssuedCreditNotes);
            xtraTabDepositDetails.Controls.Add(values);

            FlowLayoutPanel footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            btnCancel = new SimpleButton { Name = "btnCancel", Text = "&Cancel", Width = 90 };
            btnSave = new SimpleButton { Name = "btnSave", Text = "&Save", Width = 90 };
            footer.Controls.AddRange(new Control[] { btnCancel, btnSave });

            Controls.Add(xtraTabPOSOrder);
            Controls.Add(header);
            Controls.Add(footer);
            Name = "xctlPOSOrder";
            Size = new Size(960, 560);
        }
    }
}
