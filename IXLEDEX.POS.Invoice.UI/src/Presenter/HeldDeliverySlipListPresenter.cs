/*
 * Shows a list of held delivery slips from which one can be recalled into the current bill or
 * cancelled. The constructor builds the view, wires its events and resolves the invoice, task and
 * terminal services from the Unity container. Load must then be called to bind the grid, filter it
 * to this machine and enable the two action buttons by permission. Enter, double-click on a row
 * and the recall button all lead to btnRecallHeldDeliverySlip_Click, which recalls the first
 * selected row and raises LastHeldBillRecalled through the application event broker.
 */
using System;
using System.Drawing;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.EventBroker;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class HeldDeliverySlipListPresenter : PresenterBase
    {
        #region Declarations
        private xctlHeldDeliverySlipList _ui;
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private POSBillItemCollection.DeliverySlipHoldDataTable _heldDeliverySlipList;
        #endregion Declarations

        #region Events
        public event EventHandler<GlobalEventArgs> DeliverySlipPicked;
        public event EventHandler<GlobalEventArgs> DeliverySlipRemoved;
        /// <summary>
        /// Raised after each recall that does not throw; the constructor registers it with the
        /// application event broker.
        /// </summary>
        public event EventHandler<GlobalEventArgs> LastHeldBillRecalled;
        #endregion

        #region Event publishers
        void OnDeliverySlipPicked(object sender, GlobalEventArgs e)
        {
            if (DeliverySlipPicked != null) DeliverySlipPicked(sender, e);
        }
        void OnDeliverySlipRemoved(object sender, GlobalEventArgs e)
        {
            if (DeliverySlipRemoved != null) DeliverySlipRemoved(sender, e);
        }
        void OnLastHeldBillRecalled(object sender, GlobalEventArgs e)
        {
            if (LastHeldBillRecalled != null) LastHeldBillRecalled(sender, e);
        }
        #endregion Event publishers

        #region Constructor
        public HeldDeliverySlipListPresenter()
        {
            this.UI = new xctlHeldDeliverySlipList();
            // _ui keeps a typed reference to the same control, so handlers can reach its grid,
            // buttons and binding source without casting.
            _ui = (xctlHeldDeliverySlipList)this.UI;

            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.gridView1.KeyDown += new KeyEventHandler(gridView1_KeyDown);
            _ui.gridView1.DoubleClick += new EventHandler(gridView1_DoubleClick);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.gridView1.DataSourceChanged+=new EventHandler(gridView1_DataSourceChanged);
            // Starts without a tab stop; gridView1_DataSourceChanged turns it on only when the
            // grid has rows.
            _ui.xtraDeliverySlips.TabStop = false;
            _ui.btnRecallHeldDeliverySlip.Click+=new EventHandler(btnRecallHeldDeliverySlip_Click);
            _ui.radgrpTerminals.SelectedIndexChanged+=new EventHandler(radgrpTerminals_SelectedIndexChanged);
            _ui.btnCancelHeldDeliverySlip.Click += new EventHandler(btnCancelHeldDeliverySlip_Click);
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>(); 
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            // Registers this presenter with the broker as the publisher of the
            // "LastHeldBillRecalled" topic, linked to the event of the same name.
            ApplicationEventBroker.Instance.RegisterPublisher("LastHeldBillRecalled", this, "LastHeldBillRecalled");
        }
        #endregion Constructor
        #region Methods

        /// <summary>
        /// Must run after construction, before the view is used, because the grid has no data until
        /// the binding source is set here.
        /// </summary>
        public void Load()
        {
            // Index 0 is the "this terminal only" choice; the other choice shows every terminal
            // (see radgrpTerminals_SelectedIndexChanged).
            _ui.radgrpTerminals.SelectedIndex = 0; 
            _ui.deliverySlipHoldDataTableBindingSource.DataSource= _invoice.GetHeldDeliverySlips();
            // The filter puts the machine name in single quotes; on a machine named TILL01 it
            // reads TerminalName = 'TILL01'.
            _ui.deliverySlipHoldDataTableBindingSource.Filter = "TerminalName = '" + Environment.MachineName + "'";
            // Each button is enabled only if IsExecuteAllowed grants the named task:
            // "DeliverySlipHold" for recall and "DeliverySlipHoldCancel" for cancel.
            _ui.btnRecallHeldDeliverySlip.Enabled = _invoice.IsExecuteAllowed("DeliverySlipHold");
            _ui.btnCancelHeldDeliverySlip.Enabled = _invoice.IsExecuteAllowed("DeliverySlipHoldCancel");
        }
        #region Event handlers

        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                 // DialogResult is set before Close so the code that opened the form can tell it
                 // was cancelled.
                 _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The "WinFormUIPolicy" handling policy decides whether the exception is swallowed
                // or rethrown.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the grid goes through the recall button, so keyboard and mouse take the
                // same path.
                _ui.btnRecallHeldDeliverySlip.PerformClick();
            }
        }

        void gridView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
                Point pt = view.GridControl.PointToClient(Control.MousePosition);
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(pt);
                // A double-click outside a row or cell (header, empty space) returns without
                // recalling anything.
                if (!info.InRow && !info.InRowCell) return;
                 _ui.btnRecallHeldDeliverySlip.PerformClick();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) _ui.btnCancel.PerformClick();
            if (e.KeyCode == Keys.Return)
            {
                // Enter elsewhere in the view moves focus to the next control.
                SendKeys.Send("{TAB}"); 
            }
        }

        private void gridView1_DataSourceChanged(object sender, EventArgs e)
        {
            _ui.xtraDeliverySlips.TabStop = (_ui.gridView1.RowCount>0);
        }

        /// <summary>
        /// Only the first selected row is used, even if several are selected.
        /// </summary>
        private void btnRecallHeldDeliverySlip_Click(object sender, EventArgs e)
        {
            try
            {
                int[] iSelectedRows = _ui.gridView1.GetSelectedRows();
                if (iSelectedRows.Length == 0) return;

                // Reads the DeliverySlipHoldId cell of that row and converts it to int, with 0
                // passed as the converter's second argument.
                int iDeliverySlipHoldId = DBValueToCLRConverter.ToInt(_ui.gridView1.GetRowCellValue(iSelectedRows[0], "DeliverySlipHoldId"), 0);
                _invoice.RecallHeldDeliverySlip(iDeliverySlipHoldId);

                // Raised only after RecallHeldDeliverySlip returns without throwing; the list
                // itself is not reloaded here.
                OnLastHeldBillRecalled(this, new GlobalEventArgs(EventArgs.Empty));
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void radgrpTerminals_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 puts back the filter on this machine's name; any other index removes the
            // filter so every terminal's slips are shown.
            if (_ui.radgrpTerminals.SelectedIndex == 0) 
            _ui.deliverySlipHoldDataTableBindingSource.Filter = "TerminalName = '" + Environment.MachineName + "'";
            else
            _ui.deliverySlipHoldDataTableBindingSource.RemoveFilter();
        }

        private void btnCancelHeldDeliverySlip_Click(object sender, EventArgs e)
        {
            try
            {
                int[] iSelectedRows = _ui.gridView1.GetSelectedRows();
                if (iSelectedRows.Length == 0) return;

                int iDeliverySlipHoldId = DBValueToCLRConverter.ToInt(_ui.gridView1.GetRowCellValue(iSelectedRows[0], "DeliverySlipHoldId"), 0);
                _invoice.CancelHeldDeliverySlip(iDeliverySlipHoldId);
                // The binding source is cleared before the fresh table from GetHeldDeliverySlips
                // is bound, so the grid drops the cancelled row.
                _ui.deliverySlipHoldDataTableBindingSource.DataSource = null;
                _ui.deliverySlipHoldDataTableBindingSource.DataSource = _invoice.GetHeldDeliverySlips();
                WindowsHelper.ShowMessage(string.Format("Held delivery slip id: '{0}' is cancelled successfully.", iDeliverySlipHoldId), MessageBoxIcon.Asterisk); 
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        #endregion Event handlers
        #endregion Methods
    }
}
