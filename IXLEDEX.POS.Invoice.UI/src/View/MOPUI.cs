/*
 * Binds the payment screen to MOPPresentation. The totals labels follow its formatted amounts
 * through data binding. Button captions and enabled states are copied by RefreshControlStates,
 * first in the constructor and again on every PropertyChanged the presentation raises. The grid is
 * bound to its List only when the view is shown. Save commits pending grid edits, then runs four
 * checks in order and warns on the first that holds, calling the presentation's Save only when
 * none does. Closing unhooks the handler and disposes the presentation.
 */
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view part of InvoicePresentation's payment (modes of payment), written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it. Laid out plainly from what its presentation offers: the bill's
    /// payment lines (one a mode, the amount tendered typed in its Amount cell) in a grid, the
    /// totals above, the line buttons (detail, the amount due into the line, add, remove, clear)
    /// and Save / Cancel below.
    /// </summary>
    public class MOPUI : ViewPart
    {
        private MOPPresentation _pmodel;
        private VeldeBexFlexGrid flexMOP;
        /// <summary>
        /// Two columns: rows 0 to 3 pair a caption with its value, and row 4 holds the forex rate
        /// across both columns.
        /// </summary>
        private TableLayoutPanel pnlTotals;
        private Label lblNetPayable;
        private Label lblPaid;
        private Label lblDue;
        /// <summary>
        /// Unlike the fixed captions beside it, this caption is set from ChangeRefundLabelCaption
        /// each time the states refresh.
        /// </summary>
        private Label lblChangeRefundCaption;
        private Label lblChangeRefund;
        private Label lblForexRate;
        private TableLayoutPanel pnlButtons;
        private Button btnDetail;
        private Button btnPendingAmount;
        private Button btnAddMOP;
        private Button btnRemoveMOP;
        private Button btnClearMOP;
        private Button btnSave;
        private Button btnCancel;

        public MOPUI(MOPPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            Name = "MOPUI";
            DisplayName = _pmodel.DisplayName;
            lblNetPayable.AddDataBinding(_pmodel, "Text", "NetPayableAmountFormatted");
            lblPaid.AddDataBinding(_pmodel, "Text", "PaidAmountFormatted");
            lblDue.AddDataBinding(_pmodel, "Text", "DueAmountFormatted");
            lblChangeRefund.AddDataBinding(_pmodel, "Text", "ChangeRefundAmountFormatted");
            lblForexRate.AddDataBinding(_pmodel, "Text", "ForexRateDisplay");
            _pmodel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_pmodel_PropertyChanged);
            // Called here so the buttons start with the presentation's states before any property
            // changes.
            RefreshControlStates();
        }

        private void InitializeComponent()
        {
            flexMOP = new VeldeBexFlexGrid();
            pnlTotals = new TableLayoutPanel();
            lblNetPayable = new Label();
            lblPaid = new Label();
            lblDue = new Label();
            lblChangeRefundCaption = new Label();
            lblChangeRefund = new Label();
            lblForexRate = new Label();
            pnlButtons = new TableLayoutPanel();
            btnDetail = new Button();
            btnPendingAmount = new Button();
            btnAddMOP = new Button();
            btnRemoveMOP = new Button();
            btnClearMOP = new Button();
            btnSave = new Button();
            btnCancel = new Button();
            SuspendLayout();

            pnlTotals.Name = "pnlTotals";
            pnlTotals.Dock = DockStyle.Top;
            pnlTotals.Height = 110;
            pnlTotals.ColumnCount = 2;
            pnlTotals.Controls.Add(new Label { Text = "Net Payable:", AutoSize = true }, 0, 0);
            pnlTotals.Controls.Add(lblNetPayable, 1, 0);
            pnlTotals.Controls.Add(new Label { Text = "Paid:", AutoSize = true }, 0, 1);
            pnlTotals.Controls.Add(lblPaid, 1, 1);
            pnlTotals.Controls.Add(new Label { Text = "Due:", AutoSize = true }, 0, 2);
            pnlTotals.Controls.Add(lblDue, 1, 2);
            pnlTotals.Controls.Add(lblChangeRefundCaption, 0, 3);
            pnlTotals.Controls.Add(lblChangeRefund, 1, 3);
            pnlTotals.Controls.Add(lblForexRate, 0, 4);
            pnlTotals.SetColumnSpan(lblForexRate, 2);
            foreach (Label label in new Label[] { lblNetPayable, lblPaid, lblDue, lblChangeRefundCaption, lblChangeRefund, lblForexRate })
                label.AutoSize = true;
            lblNetPayable.Name = "lblNetPayable";
            lblPaid.Name = "lblPaid";
            lblDue.Name = "lblDue";
            lblChangeRefundCaption.Name = "lblChangeRefundCaption";
            lblChangeRefund.Name = "lblChangeRefund";
            lblForexRate.Name = "lblForexRate";

            flexMOP.Name = "flexMOP";
            flexMOP.Dock = DockStyle.Fill;

            pnlButtons.Name = "pnlButtons";
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 150;
            pnlButtons.ColumnCount = 2;
            pnlButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            pnlButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            foreach (Button button in new Button[] { btnDetail, btnPendingAmount, btnAddMOP, btnRemoveMOP, btnClearMOP, btnSave, btnCancel })
            {
                button.Size = new System.Drawing.Size(170, 30);
                button.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                pnlButtons.Controls.Add(button);
            }
            btnDetail.Name = "btnDetail";
            btnDetail.Click += new System.EventHandler(btnDetail_Click);
            btnPendingAmount.Name = "btnPendingAmount";
            btnPendingAmount.Text = "Amount &Due";
            btnPendingAmount.Click += new System.EventHandler(btnPendingAmount_Click);
            btnAddMOP.Name = "btnAddMOP";
            btnAddMOP.Click += new System.EventHandler(btnAddMOP_Click);
            btnRemoveMOP.Name = "btnRemoveMOP";
            btnRemoveMOP.Click += new System.EventHandler(btnRemoveMOP_Click);
            btnClearMOP.Name = "btnClearMOP";
            btnClearMOP.Text = "C&lear MOP";
            btnClearMOP.Click += new System.EventHandler(btnClearMOP_Click);
            btnSave.Name = "btnSave";
            btnSave.Click += new System.EventHandler(btnSave_Click);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "&Cancel";
            btnCancel.Click += new System.EventHandler(btnCancel_Click);

            Controls.AddRange(new Control[] { flexMOP, pnlTotals, pnlButtons });
            Size = new System.Drawing.Size(420, 420);
            ResumeLayout(false);
        }

        protected override void ViewPart_Showing()
        {
            // The grid gets its rows only when the view is shown, not at construction.
            flexMOP.SetDataBinding(_pmodel.List, "");
        }

        private void _pmodel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every property name triggers a full refresh; the event's PropertyName is not
            // checked.
            RefreshControlStates();
        }

        /// <summary>The captions and states that follow the bill's balance and the selected mode.</summary>
        private void RefreshControlStates()
        {
            lblChangeRefundCaption.Text = _pmodel.ChangeRefundLabelCaption;
            lblForexRate.Visible = _pmodel.ForeignCurrencyLabelVisible;
            btnDetail.Text = _pmodel.DetailButtonCaption;
            btnDetail.Enabled = _pmodel.DetailButtonEnabled;
            btnAddMOP.Text = _pmodel.AddMOPButtonCaption;
            btnAddMOP.Enabled = _pmodel.AddMOPButtonEnabled;
            btnRemoveMOP.Text = _pmodel.RemoveMOPButtonCaption;
            btnRemoveMOP.Enabled = _pmodel.RemoveMOPButtonEnabled;
            btnClearMOP.Enabled = _pmodel.ClearMOPButtonEnabled;
            // Save's caption comes from ChangeRefundButtonCaption, so it follows the balance like
            // the change/refund label.
            btnSave.Text = _pmodel.ChangeRefundButtonCaption;
        }

        private void btnDetail_Click(object sender, System.EventArgs e)
        {
            _pmodel.ShowMOPdetail();
        }

        private void btnPendingAmount_Click(object sender, System.EventArgs e)
        {
            _pmodel.InsertPendingAmountInSelectedMOP();
        }

        private void btnAddMOP_Click(object sender, System.EventArgs e)
        {
            // The add button's action is the presentation's CopyMOP.
            _pmodel.CopyMOP();
        }

        private void btnRemoveMOP_Click(object sender, System.EventArgs e)
        {
            _pmodel.RemoveMOP();
        }

        private void btnClearMOP_Click(object sender, System.EventArgs e)
        {
            _pmodel.ClearAllMOPs();
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Both EndEdit calls commit an amount still being typed in a grid cell, first in the
            // grid and then in the bound list, so the checks below read it.
            flexMOP.InnerGrid.EndEdit();
            _pmodel.List.EndEdit();
            // The checks run in this order, and only the first that holds shows its warning;
            // Save(false) runs only when all four pass, and in every case the view stays open.
            if (_pmodel.IsTenderInsufficient())
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("Invoice_InsufficientAmountTendered"), MessageBoxIcon.Warning);
            else if (_pmodel.IsOverTenderingNotAllowed())
                WindowsHelper.ShowMessage("The card amount cannot be more than the net payable.", MessageBoxIcon.Warning);
            else if (_pmodel.IsChangeMoreThanTenderedinCash())
                WindowsHelper.ShowMessage("The change cannot be more than the cash tendered.", MessageBoxIcon.Warning);
            else if (_pmodel.IsCashRefundNotAllowed())
                WindowsHelper.ShowMessage("Cash refund is not allowed as per the policy setting.", MessageBoxIcon.Warning);
            else
                _pmodel.Save(false);
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // When canCancel returns false, the view stays in its region.
            if (_pmodel.canCancel())
                HostRegion.RemoveView(RegisteredName, true);
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            // A new delegate with the same target and method equals the subscribed one, so this
            // removes the handler and the presentation no longer calls into a closed view.
            _pmodel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_pmodel_PropertyChanged);
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
