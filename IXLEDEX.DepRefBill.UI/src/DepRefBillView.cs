using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.Customer;
using NPOS.Types.DepRefBill;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DepRefBill.UI
{
    /// <summary>
    /// What the deposit and refund screens share: the bill (new, or the one the list's Edit names),
    /// its customer, its modes of payment with their tenders, Save and Cancel. The screens' own
    /// classes are in no part of the first commit; this is written from what the list opens and
    /// the bill model offers. A saved bill is announced as the list listens for it
    /// ("DepositBillAdded" / "RefundBillAdded" with the bill's id).
    /// </summary>
    public class DepRefBillView : ViewPart
    {
        private readonly IDepRefBillBase _bill;
        private readonly string _addedEvent;
        private TextBox txtBillNo;
        private TextBox txtCustomer;
        private Label lblCustomerName;
        private Label lblAmount;
        private DataGridView grdMOPs;
        private Button btnSave;
        private Button btnCancel;

        protected DepRefBillView(IDepRefBillBase bill, UserAction action, string caption, string addedEvent)
        {
            _bill = bill;
            _addedEvent = addedEvent;
            InitializeComponent(caption);
            if (action != null && action.Action == UserActions.Edit && action.ActionData is FilterCriteria)
                _bill.Get((FilterCriteria)action.ActionData);
            else
            {
                _bill.New();
                // A new bill starts with the customer its caller names (the till's tagged customer).
                if (action != null && action.ActionData is string)
                    Run(() => _bill.AssignCustomer(CustomerInfo.Get((string)action.ActionData), true));
            }
            Name = caption;
            ShowBill();
        }

        protected IDepRefBillBase Bill
        {
            get { return _bill; }
        }

        /// <summary>
        /// A deposit against a POS order: the order tagged to the bill (its customer with it) and
        /// its amount still to be paid tendered in cash.
        /// </summary>
        protected void TakeDepositFor(NPOS.Types.POSOrder.POSOrderInfo posOrder)
        {
            if (posOrder == null || !posOrder.HasValue)
                return;
            Run(() =>
            {
                ((IXLEDEX.DepRefBill.Business.DepRefBillBase)_bill).AssignPOSOrder(posOrder);
                _bill.DepRefBillMOPs.Cast<DepRefBillCollection.DepRefBillMOPsRow>().First(m => m.MOPType == "CSH").Tender = posOrder.MaximumDepositAllowed;
            });
            ShowBill();
        }

        private void InitializeComponent(string caption)
        {
            Panel header = new Panel { Dock = DockStyle.Top, Height = 72 };
            header.Controls.Add(new Label { Text = "Bill No", Location = new System.Drawing.Point(8, 11), AutoSize = true });
            txtBillNo = new TextBox { Name = "txtBillNo", Location = new System.Drawing.Point(90, 8), Width = 160, ReadOnly = true };
            header.Controls.Add(txtBillNo);
            header.Controls.Add(new Label { Text = "Customer", Location = new System.Drawing.Point(8, 41), AutoSize = true });
            txtCustomer = new TextBox { Name = "txtCustomer", Location = new System.Drawing.Point(90, 38), Width = 160 };
            txtCustomer.Leave += new EventHandler(txtCustomer_Leave);
            header.Controls.Add(txtCustomer);
            lblCustomerName = new Label { Name = "lblCustomerName", Location = new System.Drawing.Point(260, 41), AutoSize = true };
            header.Controls.Add(lblCustomerName);
            lblAmount = new Label { Name = "lblAmount", Location = new System.Drawing.Point(460, 11), AutoSize = true };
            header.Controls.Add(lblAmount);

            grdMOPs = new DataGridView { Name = "grdMOPs", Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            grdMOPs.Columns.Add(new DataGridViewTextBoxColumn { Name = "MOPDesc", DataPropertyName = "MOPDesc", HeaderText = "Mode of Payment", ReadOnly = true, Width = 220 });
            grdMOPs.Columns.Add(new DataGridViewTextBoxColumn { Name = "Tender", DataPropertyName = "Tender", HeaderText = "Tender", Width = 120 });
            grdMOPs.Columns.Add(new DataGridViewTextBoxColumn { Name = "Detail", DataPropertyName = "Detail", HeaderText = "Detail", Width = 220 });
            // The bill recomputes its amount when a tender's row is committed (after the cell's edit ends).
            _bill.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Bill_PropertyChanged);

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            btnCancel = new Button { Name = "btnCancel", Text = "&Cancel", Width = 90 };
            btnSave = new Button { Name = "btnSave", Text = "&Save", Width = 90 };
            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnSave.Click += new EventHandler(btnSave_Click);
            buttons.Controls.AddRange(new Control[] { btnCancel, btnSave });

            Controls.Add(grdMOPs);
            Controls.Add(header);
            Controls.Add(buttons);
            Size = new System.Drawing.Size(720, 420);
        }

        private void ShowBill()
        {
            txtBillNo.Text = _bill.BillNo;
            txtCustomer.Text = _bill.Customer != null && _bill.Customer.HasValue ? _bill.Customer.CustomerId : "";
            lblCustomerName.Text = _bill.Customer != null && _bill.Customer.HasValue ? _bill.Customer.CustomerName : "";
            lblAmount.Text = "Amount: " + _bill.CollectionAmount.ToString(AppContext.NumberFormatAmount);
            grdMOPs.DataSource = _bill.DepRefBillMOPs;
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void txtCustomer_Leave(object sender, EventArgs e)
        {
            string id = txtCustomer.Text.Trim();
            if (id.Length == 0 || (_bill.Customer != null && _bill.Customer.HasValue && _bill.Customer.CustomerId == id))
                return;
            Run(() =>
            {
                CustomerInfo customer = CustomerInfo.Get(id);
                if (!customer.HasValue)
                    throw new BLLException(string.Format("Customer '{0}' not found.", id));
                _bill.AssignCustomer(customer, true);
            });
            ShowBill();
        }

        private void Bill_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CollectionAmount")
                lblAmount.Text = "Amount: " + _bill.CollectionAmount.ToString(AppContext.NumberFormatAmount);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            grdMOPs.EndEdit();
            Run(() =>
            {
                _bill.Save();
                txtBillNo.Text = _bill.BillNo;
                ApplicationEventBroker.Instance.Publish(_addedEvent, this, new GlobalEventArgs(_bill.GetList(null, new FilterCriteria("BillNo = '" + _bill.BillNo + "'")).Tables[0].Rows[0]["POSDepRefBillId"]));
                WindowsHelper.ShowMessage(string.Format("Bill no. '{0}' has been saved.", _bill.BillNo), MessageBoxIcon.Information);
                HostRegion.RemoveView(RegisteredName);
            });
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        /// <summary>
        /// A closed screen (cancelled, saved or stopped by the licence check) disposes its bill,
        /// which lets go of the locks it took (the POS order's).
        /// </summary>
        protected override void ViewPart_Closing()
        {
            _bill.Dispose();
        }
    }
}
