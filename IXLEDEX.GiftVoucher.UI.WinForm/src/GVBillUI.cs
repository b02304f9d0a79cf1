/*
 * Edits one gift voucher bill held in an IGVBill resolved from the Unity container. The
 * constructor either starts a new bill or loads one by criteria, then builds the controls and
 * binds the grids to the bill's voucher and payment collections. The add buttons go through the
 * GVBillModel cast, and the totals label is refreshed after each add and each payment edit. Save
 * copies the remarks, saves the bill, publishes GiftVoucherAdded or GiftVoucherUpdated with the
 * bill id so that list presentations can merge the row, and closes the view. Closing detaches the
 * grids and disposes the bill.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.GiftVoucher;
using IXLEDEX.GiftVoucher.Business;

namespace IXLEDEX.GiftVoucher.UI.WinForm
{
    /// <summary>
    /// The gift voucher bill: the booklets or voucher numbers sold, the payment lines and the totals.
    /// A new bill is started for UserActions.CreateObject; any other action opens the bill that
    /// the action's criteria select.
    /// </summary>
    public class GVBillUI : ViewPart
    {
        /// <summary>
        /// Owned by this view: it is disposed and set to null on closing, which is why IsDirty
        /// checks for null.
        /// </summary>
        private IGVBill _gvBill;
        private readonly bool _isNew;
        private TextBox txtBooklet;
        private Button btnAddBooklet;
        private Button btnAddVoucher;
        private DataGridView grdVouchers;
        private DataGridView grdPayments;
        private TextBox txtRemarks;
        private Label lblTotals;
        private Button btnSave;
        private Button btnCancel;

        public GVBillUI(UserAction action)
        {
            _gvBill = Unity.Instance.Resolve<IGVBill>();
            // A null action, CreateObject or New starts a new bill; every other action loads the
            // bill named by the action's criteria.
            _isNew = action == null || action.Action == UserActions.CreateObject || action.Action == UserActions.New;
            if (_isNew)
                _gvBill.New();
            else
                _gvBill.Get(action.ActionData as FilterCriteria);

            // The controls must exist before BindToModel sets their data sources and enabled
            // state.
            InitializeComponent();
            BindToModel();
        }

        public override bool IsDirty
        {
            get { return _gvBill != null && _gvBill.IsDirty; }
        }

        private void InitializeComponent()
        {
            Label lblBooklet = new Label { Text = "Booklet / Voucher No", Left = 8, Top = 12, Width = 130 };
            txtBooklet = new TextBox { Left = 140, Top = 8, Width = 160 };
            btnAddBooklet = new Button { Text = "Add Booklet", Left = 306, Top = 7, Width = 100 };
            btnAddVoucher = new Button { Text = "Add Voucher", Left = 410, Top = 7, Width = 100 };
            grdVouchers = new DataGridView { Left = 8, Top = 40, Width = 620, Height = 180, AllowUserToAddRows = false, ReadOnly = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            grdPayments = new DataGridView { Left = 8, Top = 228, Width = 620, Height = 150, AllowUserToAddRows = false };
            Label lblRemarks = new Label { Text = "Remarks", Left = 8, Top = 390, Width = 130 };
            txtRemarks = new TextBox { Left = 140, Top = 386, Width = 488 };
            lblTotals = new Label { Left = 8, Top = 416, Width = 620, Height = 20 };
            btnSave = new Button { Text = "Save", Left = 446, Top = 444, Width = 88 };
            btnCancel = new Button { Text = "Cancel", Left = 540, Top = 444, Width = 88 };

            btnAddBooklet.Click += new EventHandler(btnAddBooklet_Click);
            btnAddVoucher.Click += new EventHandler(btnAddVoucher_Click);
            btnSave.Click += new EventHandler(btnSave_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            grdPayments.CellEndEdit += new DataGridViewCellEventHandler(grdPayments_CellEndEdit);

            Controls.AddRange(new Control[] { lblBooklet, txtBooklet, btnAddBooklet, btnAddVoucher, grdVouchers, grdPayments,
                lblRemarks, txtRemarks, lblTotals, btnSave, btnCancel });
            Width = 640;
            Height = 476;
            CancelButton = btnCancel;
            InitialFocus = txtBooklet;
        }

        private void BindToModel()
        {
            DisplayName = _isNew ? "Gift Voucher Bill" : "Gift Voucher Bill " + _gvBill.GVBillNo;
            grdVouchers.DataSource = _gvBill.GiftVouchers;
            grdPayments.DataSource = _gvBill.GVBillMOPs;
            txtRemarks.Text = _gvBill.Remarks;
            // On a read-only bill, adding, saving and payment editing are disabled, but Cancel
            // still works.
            bool editable = !_gvBill.IsReadOnly;
            txtBooklet.Enabled = btnAddBooklet.Enabled = btnAddVoucher.Enabled = btnSave.Enabled = editable;
            grdPayments.ReadOnly = !editable;
            ShowTotals();
        }

        private void ShowTotals()
        {
            // For example, a NetAmount of 150.5 is shown as 150.50.
            lblTotals.Text = string.Format("Net payable: {0:0.00}   Paid: {1:0.00}   Due: {2:0.00}",
                _gvBill.NetAmount, _gvBill.PaidAmt, _gvBill.DueAmount);
        }

        private GVBillModel Model
        {
            get
            {
                // If the resolved bill is not a GVBillModel, this throws. The click handlers pass
                // the exception to the exception policy.
                GVBillModel model = _gvBill as GVBillModel;
                if (model == null)
                    throw new BLLException("The gift voucher bill cannot take vouchers.");
                return model;
            }
        }

        private void btnAddBooklet_Click(object sender, EventArgs e)
        {
            try
            {
                // Blank input is ignored without a message.
                if (txtBooklet.Text.Trim().Length == 0)
                    return;
                string failureReason;
                Model.AddBooklets(new List<string> { txtBooklet.Text.Trim() }, false, out failureReason);
                // A failure reason is shown as a warning, but the box is still cleared and the
                // totals are still refreshed.
                if (!string.IsNullOrEmpty(failureReason))
                    WindowsHelper.ShowMessage(failureReason, MessageBoxIcon.Warning);
                txtBooklet.Clear();
                ShowTotals();
            }
            catch (Exception ex)
            {
                // The exception is rethrown only when the policy asks for it; otherwise it is
                // swallowed and the view stays open.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnAddVoucher_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtBooklet.Text.Trim().Length == 0)
                    return;
                // The typed voucher number is first turned into a leaves id, which is what
                // AddGiftVouchers takes.
                int gvLeavesId = Model.GetGVLeavesId(txtBooklet.Text.Trim());
                string failureReason;
                Model.AddGiftVouchers(new List<int> { gvLeavesId }, false, out failureReason);
                if (!string.IsNullOrEmpty(failureReason))
                    WindowsHelper.ShowMessage(failureReason, MessageBoxIcon.Warning);
                txtBooklet.Clear();
                ShowTotals();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void grdPayments_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The tender reaches the bill's payment line, and with it the bill's totals.
            System.Data.DataRowView row = grdPayments.Rows[e.RowIndex].DataBoundItem as System.Data.DataRowView;
            // Rows not bound to a DataRowView, or not being edited, are skipped, but the totals
            // are still refreshed.
            if (row != null && row.IsEdit)
                row.EndEdit();
            ShowTotals();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The remarks box is not bound, so its text reaches the bill only here, just
                // before Save.
                _gvBill.Remarks = txtRemarks.Text;
                _gvBill.Save();
                // The event name follows _isNew, so a bill opened for edit publishes
                // GiftVoucherUpdated. The id is read after Save returns.
                ApplicationEventBroker.Instance.Publish(_isNew ? "GiftVoucherAdded" : "GiftVoucherUpdated", this, new GlobalEventArgs(_gvBill.GVBillId));
                // The view closes only when Save and Publish succeed; after an exception it stays
                // open.
                HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        protected override void ViewPart_Closing()
        {
            // The grids are detached before disposal so that they stop reading the bill's
            // collections.
            grdVouchers.DataSource = null;
            grdPayments.DataSource = null;
            if (_gvBill != null)
            {
                _gvBill.Dispose();
                _gvBill = null;
            }
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape runs the same path as Cancel.
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }
    }
}
