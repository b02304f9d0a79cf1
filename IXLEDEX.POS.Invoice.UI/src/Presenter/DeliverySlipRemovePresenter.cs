/*
 * Shows the invoice's delivery slips in a grid with a checkable Select column and removes the
 * checked ones from the invoice. The constructor creates the control, wires its buttons, resolves
 * the invoice service through Unity, copies _invoice.POSBillDeliverySlips into the typed table
 * _deliverySlipList and binds it to the grid. Mark All and Unmark All set the Select column.
 * Remove calls _invoice.RemoveDeliverySlip for each checked row and raises DeliverySlipRemoved,
 * which is published through the application event broker under that name. Cancel closes the host
 * form with DialogResult.Cancel.
 */
#region Using Directives

using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Validation.CompositeValidation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Report.Business;
using NPOS.Types;
using IXLEDEX.POS.Invoice.UI;
using IXLEDEX.POS.Task.Business;

#endregion Using Directives

using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class DeliverySlipRemovePresenter : PresenterBase
    {
        #region Private Members

        xctlRemoveDeliverySlip _ui;
        IInvoice _invoice;
        ITask _task;
        ICurrentTerminal _terminal;
        private string _query;
        private string _deliverySlipOperation;
        /// <summary>
        /// Grid source for the dialog: its Select column holds each row's check state, and its
        /// DeliverySlipId column identifies the slip to remove.
        /// </summary>
        private POSBillDeliverySlipRemoveDataTable _deliverySlipList;

        #endregion Private Members

        #region Events

        public event EventHandler<GlobalEventArgs> DeliverySlipRemoved;
        /// <summary>
        /// Raises DeliverySlipRemoved once per call; btnRemove_Click calls it after each slip it
        /// removes, so three checked rows give three notifications.
        /// </summary>
        void OnDeliverySlipRemoved(object sender, GlobalEventArgs e)
        {
            if (DeliverySlipRemoved != null)
                DeliverySlipRemoved(sender, e);
        }

        #endregion

        #region CONSTRUCTOR

        public DeliverySlipRemovePresenter()
        {
            UI = new xctlRemoveDeliverySlip();
            _ui = (xctlRemoveDeliverySlip)UI;

            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.btnRemove.Click += new EventHandler(btnRemove_Click);
            // Registers this presenter's DeliverySlipRemoved event with the broker under the same
            // name; OnDispose unregisters it with matching arguments.
            ApplicationEventBroker.Instance.RegisterPublisher("DeliverySlipRemoved", this, "DeliverySlipRemoved");
            _ui.btnMarkAll.Click += new EventHandler(btnMarkAll_Click);
            _ui.btnUnMarkAll.Click += new EventHandler(btnUnMarkAll_Click);

            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            _deliverySlipList = new POSBillDeliverySlipRemoveDataTable();
            // The slip table must be filled before PopulateDeliverySlip binds it, since the grid
            // reads its rows from _deliverySlipList.
            Utilities.BuildTypedDataTable(_deliverySlipList, _invoice.POSBillDeliverySlips, true);

            PopulateDeliverySlip();
        }
        protected override void OnDispose()
        {
            // Detaches the grid key handler that PopulateDeliverySlip attached, then drops the
            // broker registration and the mark button handlers.
            _ui.xctlDeliverySlipList.ProcessGridKey -= new KeyEventHandler(xctlDeliverySlipList_ProcessGridKey);

            ApplicationEventBroker.Instance.UnregisterPublisher("DeliverySlipRemoved", this, "DeliverySlipRemoved");
            _ui.btnMarkAll.Click -= new EventHandler(btnMarkAll_Click);
            _ui.btnUnMarkAll.Click -= new EventHandler(btnUnMarkAll_Click);

            base.OnDispose();
        }
        #endregion CONSTRUCTOR

        #region UI Events

        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // HandleException returns true when WinFormUIPolicy asks for a rethrow; otherwise
                // the exception is absorbed here, and the same pattern guards every handler below.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow row = null;
                // Walks the grid from the last visible row to the first, so deleting a row does
                // not shift the indices of rows still to be visited.
                for (int i = _ui.gridView1.RowCount - 1; i >= 0; i--)
                {
                    row = _ui.gridView1.GetDataRow(i);
                    // Compares as text so the check works on the string form of the value: true
                    // becomes "True", upper-cased to "TRUE"; false or DBNull gives "FALSE" or an
                    // empty string, and the row is skipped.
                    if (row["Select"].ToString().ToUpper() == "TRUE")
                    {
                        var id = Convert.ToInt32(_ui.gridView1.GetRowCellValue(i, "DeliverySlipId"));
                        // The slip leaves the invoice before its grid row is deleted; if
                        // RemoveDeliverySlip throws, that row stays, the loop ends in the handler
                        // below, and slips removed earlier remain removed.
                        _invoice.RemoveDeliverySlip(id);
                        row.Delete();
                        OnDeliverySlipRemoved(this, new GlobalEventArgs(EventArgs.Empty));
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void xctlDeliverySlipList_ProcessGridKey(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                _ui.xctlDeliverySlipList.Refresh();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {

            }
        }

        private void btnMarkAll_Click(object sender, EventArgs e)
        {
            try
            {
                MarkAll();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {

            }
        }

        private void btnUnMarkAll_Click(object sender, EventArgs e)
        {
            try
            {
                UnMarkAll();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {

            }
        }

        #endregion UI Events

        void PopulateDeliverySlip()
        {
            _ui.xctlDeliverySlipList.DataSource = _deliverySlipList;
            _ui.xctlDeliverySlipList.ProcessGridKey += new KeyEventHandler(xctlDeliverySlipList_ProcessGridKey);
        }
        void MarkAll()
        {
            // Only rows the grid view currently shows are marked, since RowCount and GetDataRow
            // work on view rows; UnMarkAll below clears them the same way.
            for (int i = 0; i < _ui.gridView1.RowCount; i++)
            {
                _ui.gridView1.GetDataRow(i)["Select"] = true;
            }
        }
        void UnMarkAll()
        {
            for (int i = 0; i < _ui.gridView1.RowCount; i++)
            {
                _ui.gridView1.GetDataRow(i)["Select"] = false;
            }
        }
    }
}
