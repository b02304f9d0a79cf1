/*
 * Drives the detail dialog of one goods return advice. LoadTransferOrderDocument fetches the
 * document into this presenter's own business model and binds the header fields and the item grid.
 * It then disables whatever the document's status, completion and cancellation rules or read-only
 * state forbid. Cancelling one line or all lines opens CancelTransferQtyPresenter as a modal
 * dialog and writes the confirmed quantity, remarks and recomputed pending quantities back into
 * the item rows. OK saves through the model and Close completes the document; both then finish
 * through the Cancel button handler, which disposes the model and closes the hosting form. A
 * broker event marks item rows whose packet quantity changed.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using System.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using Types = NPOS.Types;

namespace IXLEDEX.TransferOrder.UI.Presenter
{
    public class TransferOrderPresenter : PresenterBase
    {
        private xctlTransferOrder _ui;
        /// <summary>
        /// Owned by this presenter: created here and disposed in the Cancel handler, the path that
        /// every successful exit goes through.
        /// </summary>
        private IXLEDEX.TransferOrder.Business.TransferOrderModel _transferOrderModel;

        #region Constructor
        public TransferOrderPresenter()
        {
            this.UI = new xctlTransferOrder();
            _ui = (xctlTransferOrder)UI;
            _transferOrderModel = new IXLEDEX.TransferOrder.Business.TransferOrderModel();
            
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.lnkCancelQty.Click += new EventHandler(LnkCancelQty_Click);
            _ui.lnkCancelAllQty.Click += new EventHandler(LnkCancelAllQty_Click);
            _ui.btnOk.Click += new EventHandler(BtnOk_Click);
            _ui.btnClose.Click += new EventHandler(BtnClose_Click);
            _ui.btnShowPackets.Click += new EventHandler(BtnShowPackets_Click);
            _ui.gridView1.KeyDown += new KeyEventHandler(GridView1_KeyDown);
            // Keeps the remarks box in step with whichever item row is current.
            _ui.bsTransferOrderItemDataTableBindingSource.CurrentChanged += new EventHandler(BsTransferOrderItemDataTableBindingSource_CurrentChanged);
            _ui.gridView1.DoubleClick += new EventHandler(GridView1_DoubleClick);

            // The event data is expected to hold an item id; see HandlePacketAdded.
            ApplicationEventBroker.Instance.RegisterSubscriber("GRTAdviceHalted", HandlePacketAdded);

        }
        #endregion

        #region Public Methods
        public void LoadTransferOrderDocument(string id)
        {
            // Single quotes in the id are doubled so the id stays one string literal in the
            // filter, and a null id becomes an empty string. Example: A'1 gives GRTAdviceDocId =
            // 'A''1'.
            _transferOrderModel.Get(new FilterCriteria("GRTAdviceDocId = '" + (id ?? string.Empty).Replace("'", "''") + "'"));
            _ui.bsTransferOrderModelBindingSource.DataSource = _transferOrderModel;
            _ui.bsTransferOrderItemDataTableBindingSource.DataSource = _transferOrderModel.TransferOrder;
            _ui.txtDocNo.Text = _transferOrderModel.TransferOrderDocNo;
            // Dates are shown day first, with the time part dropped.
            _ui.txtDocDate.Text = _transferOrderModel.TransferOrderDocDate.Date.ToString("dd/MM/yyyy");
            _ui.txtDueDate.Text = _transferOrderModel.TransferOrderDueDate.Date.ToString("dd/MM/yyyy");
            _ui.txtReplnSource.Text = _transferOrderModel.StoreReplnSource;
            _ui.txtStatus.Text = _transferOrderModel.StatusDisplay;
            _ui.txtRemarks.Text = _transferOrderModel.Remarks;
            // These checks only ever disable controls and never re-enable them, so each later
            // check can only narrow what the earlier ones allowed.
            if (_transferOrderModel.Status == Types.TransferOrder.GRTAdviceStatus.Closed)
            {
                _ui.lnkCancelAllQty.Enabled = false;
                _ui.lnkCancelQty.Enabled = false;
                _ui.btnClose.Enabled = false;
                _ui.btnOk.Enabled = false;
            }
            string reason = string.Empty;
            // The reason text is not shown here; only the Close button's state changes.
            if (!_transferOrderModel.CanComplete(out reason))
                _ui.btnClose.Enabled = false;

            if (!_transferOrderModel.CanCancel(out reason))
            {
                _ui.lnkCancelAllQty.Enabled = false;
                _ui.lnkCancelQty.Enabled = false;
            }
            // A read-only instance blocks saving and completing and tells the user why, while the
            // cancellation links keep whatever state the earlier checks left.
            if (_transferOrderModel.IsReadOnly)
            {
                _ui.btnOk.Enabled = false;
                _ui.btnClose.Enabled = false;
                WindowsHelper.ShowReadOnlyInstanceMessage(_transferOrderModel.ReadOnlyReason);
            }

            if (!_transferOrderModel.IsReadOnly)
            {
                // Compares dates only, so a document due today is not flagged but one due
                // yesterday is.
                if (DateTime.Now.Date > _transferOrderModel.TransferOrderDueDate.Date)
                {
                    _ui.lblExpiryInfo.Visible = true;
                    _ui.lblExpiryInfo.ForeColor = System.Drawing.Color.Red;
                }
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // If saving fails, the catch below hands the error to the policy and the dialog
                // stays open with the edits intact.
                _transferOrderModel.Save();
                WindowsHelper.ShowSaveSuccessful();
                // Reuses the Cancel path, so the model is disposed and the form closed exactly as
                // on a dismissal.
                _ui.btnCancel.PerformClick();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The result is set before closing so the caller sees Cancel, and the model is
                // disposed before its form goes away.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _transferOrderModel.Dispose();
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                    _ui.btnCancel.PerformClick();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void GridView1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            DevExpress.XtraGrid.Columns.GridColumn colOrderQty = view.Columns["OrderQty"];
            DevExpress.XtraGrid.Columns.GridColumn colPacketQty = view.Columns["PacketQty"];
            DevExpress.XtraGrid.Columns.GridColumn colCancelledQty = view.Columns["CancelledQty"];
            DevExpress.XtraGrid.Columns.GridColumn colRemarks = view.Columns["LRemarks"];
            if (_ui.gridView1.GetSelectedRows().Length == 0)
                return;
            int rowHandle = _ui.gridView1.GetSelectedRows()[0];
            object orderQty = _ui.gridView1.GetRowCellValue(rowHandle, "OrderQty");
            object packetQty = _ui.gridView1.GetRowCellValue(rowHandle, "PacketQty");
            object cancelledQty = _ui.gridView1.GetRowCellValue(rowHandle, "CancelledQty");
            object remarks = _ui.gridView1.GetRowCellValue(rowHandle, "LRemarks");
            if (orderQty == null)
                return;
            decimal orderQuantity = DBValueToCLRConverter.ToDecimal(orderQty, 0);
            decimal packetQuantity = DBValueToCLRConverter.ToDecimal(packetQty, 0);
            decimal cancelledQuantity = DBValueToCLRConverter.ToDecimal(cancelledQty, 0);
            string rowremarks = DBValueToCLRConverter.ToString(remarks, "");
            if (cancelledQuantity > (orderQuantity - packetQuantity))
            {
                WindowsHelper.ShowMessage("Cancelled qty should be less than (orderQty - packetQty).", System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);
                e.Value = _ui.gridView1.ActiveEditor.OldEditValue;
            }
            else if (cancelledQuantity > 0 && string.IsNullOrEmpty(rowremarks))
            {
                e.ErrorText = "Remarks is mandatory to cancel any quantity.";
                e.Valid = false;
            }
        }

        private void LnkCancelQty_Click(object sender, EventArgs e)
        {
            try
            {
                // CanCancel is not checked here because LoadTransferOrderDocument already disables
                // this link when cancelling is not allowed.
                ShowCancellationWindow();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        void LnkCancelAllQty_Click(object sender, EventArgs e)
        {
            try
            {
                // All mode starts with zero quantities and empty remarks; only the remarks the
                // user enters are used afterwards.
                CancelTransferQtyPresenter cancelPres = new CancelTransferQtyPresenter("ALL",0, 0, 0, 0,"");
                Form modalForm = WindowsHelper.LoadControlInForm(cancelPres.UI, "GRT Advice Document Cancellation", true);
                modalForm.MaximizeBox = false;
                modalForm.MinimizeBox = false;
                modalForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                modalForm.ShowDialog();
                // Rows change only on OK; any other result leaves the grid as it was.
                if (modalForm.DialogResult == DialogResult.OK)
                {
                    System.Data.DataRow dtRow;
                    // Walks each data row the grid view counts and cancels everything not yet
                    // packed on that line.
                    for (int i = 0; i < _ui.gridView1.DataRowCount; i++)
                    {
                        dtRow = _ui.gridView1.GetDataRow(i);
                        decimal packetPending = DBValueToCLRConverter.ToDecimal(dtRow["PacketPending"], 0);
                        decimal orderPending = DBValueToCLRConverter.ToDecimal(dtRow["OrderPending"], 0);
                        decimal orderQty = DBValueToCLRConverter.ToDecimal(dtRow["OrderQty"], 0);
                        decimal packetQty = DBValueToCLRConverter.ToDecimal(dtRow["PacketQty"], 0);
                        decimal transferredQty = DBValueToCLRConverter.ToDecimal(dtRow["TransferredQty"], 0);
                        // Example: order 10, packet 4 and transferred 3 give cancelled 6, packet
                        // pending 10 - (4 + 6) = 0 and order pending 10 - (3 + 6) = 1. Packet
                        // pending is therefore zero on every line after a cancel-all.
                        decimal cancelledQty = orderQty - packetQty;
                        packetPending = (orderQty - (packetQty + cancelledQty));
                        orderPending = (orderQty - (transferredQty + cancelledQty));
                        string remarks = cancelPres.Remarks;
                        dtRow["PacketPending"] = packetPending;
                        dtRow["OrderPending"] = orderPending;
                        dtRow["CancelledQty"] = (orderQty - packetQty);
                        // Remarks are stored only on lines where something was cancelled; fully
                        // packed lines keep the remarks they already had.
                        if((orderQty - packetQty)>0)
                            dtRow["CancellationRemarks"] = cancelPres.Remarks;
                    }
                }
                // The dialog is released whether or not it was confirmed.
                WindowsHelper.UnloadControlFromForm(modalForm, cancelPres.UI);
                modalForm.Dispose();
                cancelPres.Dispose();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Completes the document through the model; if that fails, the policy handles the
                // error and the dialog stays open.
                _transferOrderModel.CloseTransferOrder();
                WindowsHelper.ShowMessage("GRT Advice has been completed successfully.", System.Windows.Forms.MessageBoxIcon.Information, MessageBoxButtons.OK);
                _ui.btnCancel.PerformClick();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void BtnShowPackets_Click(object sender, EventArgs e)
        {
            try
            {
                TransferOrderPacketsPresenter tranOrderPresenter = new TransferOrderPacketsPresenter();
                // Packets are looked up by the loaded document's TransferOrderId.
                tranOrderPresenter.LoadTransferOrderDocument(_transferOrderModel.TransferOrderId);
                Form modalForm = WindowsHelper.LoadControlInForm(tranOrderPresenter.UI, "Packets", true);
                modalForm.MaximizeBox = false;
                modalForm.MinimizeBox = false;
                modalForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                modalForm.ShowDialog();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        private void BsTransferOrderItemDataTableBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_ui.bsTransferOrderItemDataTableBindingSource.Current != null)
            {
                DataRow dr = ((DataRowView)_ui.bsTransferOrderItemDataTableBindingSource.Current).Row;
                // Shows the cancellation remarks of the current item; DBNull becomes an empty
                // string.
                _ui.mEditRemarks.Text = DBValueToCLRConverter.ToString(dr["CancellationRemarks"], "");
            }
        }

        void GridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter opens the dialog; other keys are left to the grid.
            if (e.KeyCode != Keys.Return)
                return;
            string reason = string.Empty;
            if (!_transferOrderModel.CanCancel(out reason))
            {
                // The model's reason is shown so the user knows why the line can't be cancelled.
                WindowsHelper.ShowMessage(reason, System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else
                if (e.KeyCode == Keys.Return)
                {
                    try
                    {
                        ShowCancellationWindow();
                    }
                    catch (Exception ex)
                    {
                        bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                        if (rethrow) throw;
                    }
                }
        }

        void GridView1_DoubleClick(object sender, EventArgs e)
        {
            string reason = string.Empty;
            // Same gate as Enter: the model must allow cancelling before the dialog opens.
            if (!_transferOrderModel.CanCancel(out reason))
            {
                WindowsHelper.ShowMessage(reason, System.Windows.Forms.MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else
                try
                {
                    ShowCancellationWindow();
                }
                catch (Exception ex)
                {
                    bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                    if (rethrow) throw;
                }
        }

        /// <summary>
        /// Works on the first selected row only; with no selection it does nothing.
        /// </summary>
        private void ShowCancellationWindow()
        {
            if (_ui.gridView1.GetSelectedRows().Length == 0)
                return;
            int rowHandle = _ui.gridView1.GetSelectedRows()[0];
            object orderQty = _ui.gridView1.GetRowCellValue(rowHandle, "OrderQty");
            object packetQty = _ui.gridView1.GetRowCellValue(rowHandle, "PacketQty");
            object cancelledQty = _ui.gridView1.GetRowCellValue(rowHandle, "CancelledQty");
            object transferQty = _ui.gridView1.GetRowCellValue(rowHandle, "TransferQty");
            object packetPending = _ui.gridView1.GetRowCellValue(rowHandle, "PacketPending");
            object orderPending = _ui.gridView1.GetRowCellValue(rowHandle, "OrderPending");
            object remarks = _ui.gridView1.GetRowCellValue(rowHandle, "CancellationRemarks");
            object Barcode = _ui.gridView1.GetRowCellValue(rowHandle, "Barcode");

            decimal orderQuantity = DBValueToCLRConverter.ToDecimal(orderQty, 0);
            decimal packetQuantity = DBValueToCLRConverter.ToDecimal(packetQty, 0);
            decimal transferQuantity = DBValueToCLRConverter.ToDecimal(transferQty, 0);
            decimal packetPendingQty = DBValueToCLRConverter.ToDecimal(packetPending, 0);
            decimal orderPendingQty = DBValueToCLRConverter.ToDecimal(orderPending, 0);
            decimal cancelledQuantity = DBValueToCLRConverter.ToDecimal(cancelledQty, 0);
            string rowremarks = DBValueToCLRConverter.ToString(remarks, "");
            string itemBarcode = DBValueToCLRConverter.ToString(Barcode, "");
            // The dialog is prefilled with the line's current cancelled quantity and remarks, so
            // reopening a line replaces the earlier cancel rather than adding to it.
            CancelTransferQtyPresenter cancelPres = new CancelTransferQtyPresenter("SELECTIVE", orderQuantity, packetQuantity,transferQuantity, cancelledQuantity, rowremarks);
            Form modalForm = WindowsHelper.LoadControlInForm(cancelPres.UI, "Item Cancellation", true);
            modalForm.MaximizeBox = false;
            modalForm.MinimizeBox = false;
            modalForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            modalForm.ShowDialog();
            if (modalForm.DialogResult == DialogResult.OK)
            {
                cancelledQuantity = cancelPres.CancelQty;
                // Pending quantities are recomputed from the order quantity, not adjusted from
                // their old values. Example: order 10, packet 4, transfer 3 and cancel 5 give
                // packet pending 1 and order pending 2.
                packetPendingQty = orderQuantity - (packetQuantity + cancelPres.CancelQty);
                orderPendingQty = orderQuantity - (transferQuantity + cancelPres.CancelQty);
                rowremarks = cancelPres.Remarks;
                // Writing through the grid view puts the values into the bound data row for this
                // handle.
                _ui.gridView1.SetRowCellValue(rowHandle, "PacketPending", packetPendingQty);
                _ui.gridView1.SetRowCellValue(rowHandle, "OrderPending", orderPendingQty);
                _ui.gridView1.SetRowCellValue(rowHandle, "CancelledQty", cancelledQuantity);
                _ui.gridView1.SetRowCellValue(rowHandle, "CancellationRemarks", rowremarks);
            }
            WindowsHelper.UnloadControlFromForm(modalForm, cancelPres.UI);
            modalForm.Dispose();
            cancelPres.Dispose();
        }

        private void HandlePacketAdded(object sender, GlobalEventArgs e)
        {
            int _grtAdviceItemId = 0;
            // Unparsable event data leaves the id at 0.
            Int32.TryParse(e.EventData.ToString(), out _grtAdviceItemId);
            try
            {
                // An id with no matching row makes the indexing below throw, and the empty catch
                // ignores it, so events for items outside this document are dropped.
                DataRow[] rowToHighlight = _transferOrderModel.TransferOrder.Select("GRTAdviceItemId = " + _grtAdviceItemId);
                // RowError makes the bound grid show the row as having an error, with this text as
                // the message.
                rowToHighlight[0].RowError = "Packet quantity is updated after loading the GRT advice document.";
            }
            catch (Exception)
            { }
        }

        #endregion
    }
}
