/*
 * Shows one POS bill held by the presentation model and lets the user change it. The constructor
 * builds the layout and wires the buttons; all but Close hand their work to a model action through
 * RunWithPolicy. BindControls ties the header boxes, the enabled flags and the two grids to model
 * properties and tables. ViewPart_Showing loads the bill for the current Criteria. Each time a
 * grid finishes binding, its column captions and visibility are reapplied from metadata stored on
 * the model's DataTable columns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POSBillModification.UI.Presentation;

namespace IXLEDEX.POSBillModification.UI.Views
{
    /// <summary>
    /// One POS bill as it can still be changed: its header and totals, its items (sales person,
    /// return reason and remarks of a line), its payments, its customer, remarks and user defined
    /// fields; saving the changes, and the EMR API log of the bill.
    /// </summary>
    public class UnsettledPOSBillUI : RecordView<POSBillModificationPresentation>
    {
        private readonly TextBox txtBillNo = NewBox();
        private readonly TextBox txtBillDate = NewBox();
        private readonly TextBox txtTerminal = NewBox();
        private readonly TextBox txtCashier = NewBox();
        private readonly TextBox txtMobile = NewBox();
        private readonly TextBox txtNetPayable = NewBox();
        private readonly TextBox txtPaid = NewBox();
        private readonly TextBox txtChangeRefund = NewBox();
        /// <summary>
        /// The label has no fixed text because BindControls binds it to ChangeRefundBalanceCaption,
        /// so one box can be captioned for either change or refund.
        /// </summary>
        private readonly Label lblChangeRefund = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        /// <summary>
        /// Unlike the header boxes built by NewBox, the two remark boxes are editable. Whether they
        /// can be used comes only from the RemarksEnabled binding.
        /// </summary>
        private readonly TextBox txtRemarks = new TextBox { Width = 150 };
        private readonly TextBox txtItemRemarks = new TextBox { Width = 150 };
        private readonly DataGridView grdItems = NewGrid();
        private readonly DataGridView grdMOPs = NewGrid();
        private readonly Button btnCustomer = NewButton("C&ustomer");
        private readonly Button btnRemoveCustomer = NewButton("Remove Customer");
        private readonly Button btnSalesPerson = NewButton("Sales &Person");
        private readonly Button btnRemoveSalesPerson = NewButton("Remove Sales Person");
        private readonly Button btnReturnReason = NewButton("Return &Reason");
        private readonly Button btnRemoveReturnReason = NewButton("Remove Return Reason");
        private readonly Button btnUDF = NewButton("U&DF");
        private readonly Button btnAPILog = NewButton("API &Log");
        private readonly Button btnSave = NewButton("&Save");
        private readonly Button btnClose = NewButton("Cl&ose");

        public UnsettledPOSBillUI(POSBillModificationPresentation pmodel, UserAction action)
            : base(pmodel, action)
        {
            SupportsSizing = true;
            Size = new Size(820, 580);
            BuildLayout();

            // Layout is built before the handlers are attached, so every button already sits on
            // the form when it is wired.
            btnCustomer.Click += (s, e) => RunWithPolicy(Model.LookUpCustomer);
            btnRemoveCustomer.Click += (s, e) => RunWithPolicy(Model.RemoveCustomer);
            btnSalesPerson.Click += (s, e) => RunWithPolicy(Model.AddSalesPersonToItem);
            btnRemoveSalesPerson.Click += (s, e) => RunWithPolicy(Model.RemoveSalesPersonFromItem);
            // This is the only item action that receives a row index, the grid's current row. When
            // no row is current, the model is not called at all.
            btnReturnReason.Click += (s, e) => RunWithPolicy(() =>
            {
                if (grdItems.CurrentRow != null)
                    Model.AddReturnReasonToReturnItem(grdItems.CurrentRow.Index);
            });
            btnRemoveReturnReason.Click += (s, e) => RunWithPolicy(Model.RemoveReturnReasonFromItem);
            btnUDF.Click += (s, e) => RunWithPolicy(Model.ShowUDFInformation);
            btnAPILog.Click += (s, e) => RunWithPolicy(Model.ShowEMRAPITransactionLog);
            btnSave.Click += (s, e) => RunWithPolicy(Model.Save);
            btnClose.Click += (s, e) => CloseView();
            // Setting CancelButton makes Esc click Close while the form has focus;
            // ProcessParentKeyDownEvent covers Esc that reaches the view through its parent.
            CancelButton = btnClose;
            InitialFocus = grdItems;
            // DataBindingComplete fires again after every rebind, so captions and visibility are
            // restored whenever the model swaps or reloads a table.
            grdItems.DataBindingComplete += (s, e) => ApplyColumnProperties(grdItems);
            grdMOPs.DataBindingComplete += (s, e) => ApplyColumnProperties(grdMOPs);
        }

        /// <summary>The captions and visibility that the presentation gives the columns of its tables.</summary>
        private static void ApplyColumnProperties(DataGridView grid)
        {
            // Only a BindingSource wrapping a DataTable is handled. A grid bound straight to a
            // DataTable, or to any other list, keeps the columns it generated.
            BindingSource source = grid.DataSource as BindingSource;
            DataTable table = source == null ? null : source.DataSource as DataTable;
            if (table == null)
                return;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                // Grid columns are matched to table columns by DataPropertyName. A name the table
                // does not have returns null, and that column is left as it is.
                DataColumn dataColumn = table.Columns[column.DataPropertyName];
                if (dataColumn == null)
                    continue;
                // Each missing property leaves that setting unchanged. Visible can hold anything
                // Convert.ToBoolean accepts, such as true or "False".
                object caption = dataColumn.ExtendedProperties[ExtendedColumnProperties.Caption.ToString()];
                object visible = dataColumn.ExtendedProperties[ExtendedColumnProperties.Visible.ToString()];
                if (caption != null)
                    column.HeaderText = Convert.ToString(caption);
                if (visible != null)
                    column.Visible = Convert.ToBoolean(visible);
            }
        }

        private static TextBox NewBox()
        {
            return new TextBox { ReadOnly = true, Width = 150 };
        }

        private static Button NewButton(string text)
        {
            return new Button { Text = text, AutoSize = true };
        }

        private static DataGridView NewGrid()
        {
            // A read-only grid with single, full-row selection makes CurrentRow the one selected
            // bill line, which the return-reason button relies on.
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

        private void BuildLayout()
        {
            txtBillNo.Name = "txtBillNo";
            txtBillDate.Name = "txtBillDate";
            txtTerminal.Name = "txtTerminal";
            txtCashier.Name = "txtCashier";
            txtMobile.Name = "txtMobile";
            txtNetPayable.Name = "txtNetPayable";
            txtPaid.Name = "txtPaid";
            txtChangeRefund.Name = "txtChangeRefund";
            txtRemarks.Name = "txtRemarks";
            txtItemRemarks.Name = "txtItemRemarks";
            grdItems.Name = "grdItems";
            grdMOPs.Name = "grdMOPs";
            btnCustomer.Name = "btnCustomer";
            btnRemoveCustomer.Name = "btnRemoveCustomer";
            btnSalesPerson.Name = "btnSalesPerson";
            btnRemoveSalesPerson.Name = "btnRemoveSalesPerson";
            btnReturnReason.Name = "btnReturnReason";
            btnRemoveReturnReason.Name = "btnRemoveReturnReason";
            btnUDF.Name = "btnUDF";
            btnAPILog.Name = "btnAPILog";
            btnSave.Name = "btnSave";
            btnClose.Name = "btnClose";
            // Six columns give three caption/box pairs per row. AddField puts the caption at the
            // given column and the box one column to the right, so Terminal at (4,0) has its label
            // in column 4 and its box in column 5.
            TableLayoutPanel header = new TableLayoutPanel { Dock = DockStyle.Top, Height = 110, ColumnCount = 6, RowCount = 4 };
            AddField(header, "Bill No", txtBillNo, 0, 0);
            AddField(header, "Bill Date", txtBillDate, 2, 0);
            AddField(header, "Terminal", txtTerminal, 4, 0);
            AddField(header, "Cashier", txtCashier, 0, 1);
            AddField(header, "Customer Mobile", txtMobile, 2, 1);
            AddField(header, "Net Payable", txtNetPayable, 4, 1);
            AddField(header, "Paid", txtPaid, 0, 2);
            // The change/refund pair is placed by hand because its caption is the bound label, not
            // the fixed text AddField would create.
            header.Controls.Add(lblChangeRefund, 2, 2);
            header.Controls.Add(txtChangeRefund, 3, 2);
            AddField(header, "Remarks", txtRemarks, 4, 2);
            AddField(header, "Item Remarks", txtItemRemarks, 0, 3);

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            AddTab(tabs, "Items", grdItems);
            AddTab(tabs, "Payments", grdMOPs);

            FlowLayoutPanel itemButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 66 };
            itemButtons.Controls.AddRange(new Control[] { btnSalesPerson, btnRemoveSalesPerson, btnReturnReason, btnRemoveReturnReason, btnCustomer, btnRemoveCustomer, btnUDF, btnAPILog });

            // With right-to-left flow, Close is added first and ends up rightmost, with Save to
            // its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnSave);

            // Docking is laid out from the last-added control back to the first. The header takes
            // the top first, then the save row takes the bottom, with the item buttons above it.
            // The fill-docked tabs, added first, get only the space left over.
            Controls.Add(tabs);
            Controls.Add(itemButtons);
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
            txtBillNo.DataBindings.Add("Text", Model, "BillNo");
            // Formatting with "d" shows the culture's short date. Update mode Never means the box
            // never writes back to BillDate; a null value shows as an empty string.
            txtBillDate.DataBindings.Add("Text", Model, "BillDate", true, DataSourceUpdateMode.Never, "", "d");
            txtTerminal.DataBindings.Add("Text", Model, "TerminalName");
            txtCashier.DataBindings.Add("Text", Model, "CashierName");
            txtMobile.DataBindings.Add("Text", Model, "CustomerMobileNo");
            txtNetPayable.DataBindings.Add("Text", Model, "NetPayableAmountFormatted");
            txtPaid.DataBindings.Add("Text", Model, "PaidAmountFormatted");
            // The label and the box beside it are bound separately, so the model must keep
            // ChangeRefundBalanceCaption consistent with ChangeRefundAmountFormatted.
            lblChangeRefund.DataBindings.Add("Text", Model, "ChangeRefundBalanceCaption");
            txtChangeRefund.DataBindings.Add("Text", Model, "ChangeRefundAmountFormatted");
            txtRemarks.DataBindings.Add("Text", Model, "Remarks");
            txtRemarks.DataBindings.Add("Enabled", Model, "RemarksEnabled");
            txtItemRemarks.DataBindings.Add("Text", Model, "ItemRemarks");
            txtItemRemarks.DataBindings.Add("Enabled", Model, "RemarksEnabled");

            // Each grid gets the model's table object as its DataSource. ApplyColumnProperties
            // only changes the columns when that object is a BindingSource over a DataTable.
            grdItems.DataSource = Model.BillItems;
            grdMOPs.DataSource = Model.BillMOPs;

            // Both customer buttons share one flag, so adding and removing a customer are always
            // enabled together.
            btnCustomer.DataBindings.Add("Enabled", Model, "ChangeCustomerEnabled");
            btnRemoveCustomer.DataBindings.Add("Enabled", Model, "ChangeCustomerEnabled");
            // ReadOnly is read from AllowEditing once, when the controls are bound, not bound to
            // it. A later change to AllowEditing does not reach the grid.
            grdItems.ReadOnly = !Model.AllowEditing;
            btnUDF.DataBindings.Add("Enabled", Model, "IsUDFInfoEnabled");
            btnSave.DataBindings.Add("Enabled", Model, "SaveEnabled");
        }

        protected override void ViewPart_Showing()
        {
            // With no Criteria, nothing is loaded, and the bindings show whatever the model
            // already holds.
            if (Criteria != null)
                Model.Get(Criteria);
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Only Escape is handled here; every other key passed down from the parent is ignored.
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
        }
    }
}
