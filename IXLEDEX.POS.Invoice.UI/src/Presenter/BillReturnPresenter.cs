/*
 * Shows the items of one bill in a grid and lets the user return either the selected item or every
 * item through the invoice service. The constructor creates the view, wires the button and
 * focus-change handlers, and resolves the invoice, terminal and task services from the Unity
 * container. LoadBillItems stores the bill id that both return handlers pass on, so it has to run
 * before either return button is used. After a return, if a customer is attached and the invoice's
 * third-party loyalty setting matches the checked value, customer details are fetched and shown on
 * the customer. Moving the grid focus copies the focused row's REMARKS into the comment box.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.UI;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
using IXLEDEX.Common;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    #region BillReturnPresenter
    public class BillReturnPresenter : PresenterBase
    {
        #region Private Properties
        /// <summary>
        /// Holds the same view object as UI, already cast, so its controls can be reached directly.
        /// </summary>
        private xctlBillReturn _ui;
        /// <summary>
        /// Holds the id passed to LoadBillItems. It is sent to both return calls and stays 0 until
        /// LoadBillItems runs.
        /// </summary>
        private int _billId;
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private string _query;
        private string _billOperation;
        /// <summary>
        /// The empty table created in the constructor is replaced by the table that LoadBillItems
        /// gets from the invoice service.
        /// </summary>
        private POSBillItemCollection.ReturnItemsDataTable _returnItems;
        private BindingSource _returnItemsBindingSource;
        #endregion

        #region Constructor
        public BillReturnPresenter()
        {
            //Create the UI.
            UI = new xctlBillReturn();
            _ui = (xctlBillReturn)UI;

            //Add event handles for form buttons.
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);

            //Create the return items table.
            _returnItems = new POSBillItemCollection.ReturnItemsDataTable();

            // Keeps Tab navigation from moving focus into the items control.
            _ui.xctlBillItems.TabStop = false;
            _ui.btnReturnAll.Click += new EventHandler(btnReturnAll_Click);
            _ui.btnReturnSelected.Click += new EventHandler(btnReturnSelected_Click);
            _ui.gridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);

            // Each service is resolved once, and all the handlers share that instance.
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
        }
        #endregion

        #region Public Methods
        public void LoadBillItems(int billId)
        {
            _billId = billId;
            _returnItems = _invoice.GetBillItemsForReturn(billId);

            // Binding the fetched table here is what fills the grid. Calling this again for
            // another bill rebinds it.
            _ui.xctlBillItems.DataSource = _returnItems;
        }
        #endregion
        #region Event Handlers

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set before Close, so a caller that showed the form as a dialog
                // gets Cancel back.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (System.Exception ex)
            {
                // HandleException returns true when the named policy asks for a rethrow. The bare
                // throw keeps the original stack trace.
                if(ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                      throw;
            }
        }

        private void btnUnMarkAll_Click(object sender, EventArgs e)
        {
            try
            {
                UnMarkAll();
            }
            catch(System.Exception ex)
            {
                if(ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                      throw;
            }finally{
            }
        }

        private void btnMarkAll_Click(object sender, EventArgs e)
        {
            try
            {
                MarkAll();
            }
            catch(System.Exception ex)
            {
                if(ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                      throw;
            }finally{
            }
        }

        private void btnReturnSelected_Click(object sender, EventArgs e)
        {
            // GetSelectedRows returns grid row handles. Only the first one is used below, even
            // when several rows are selected.
            int[] RowsSelected = _ui.gridView1.GetSelectedRows();
            
            if (RowsSelected.Length == 0)
            {
                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemSelection")), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }

            int billItemId = _ui.gridView1.GetRowCellValue(RowsSelected[0], "POSBillItemId").ToInt(0);
            // Records whether a customer was attached before the return. The lookup below then
            // runs only when the return call attached one.
            bool HasCustomer = _invoice.Customer.HasValue ? true : false;
            decimal discountValue = 0;
            int output = _invoice.ReturnSingleItemFromBill(_billId, billItemId, out discountValue);
            
            // The beep is silenced by the beep-off key being present in appSettings, whatever its
            // value. Otherwise it sounds at 800 Hz for 100 ms.
            if (!VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains(VeldeBex.AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
            {
                System.Console.Beep(800, 100);
            }

            // For example, a bill with no customer before the return that has one afterwards goes
            // on to the lookup. A bill that already had a customer skips it.
            if (!HasCustomer)
            {
                if (_invoice.Customer.HasValue)
                {
                    if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.GeniusSales)
                    {
                        string emrResponseString = "";
                        
                        EMRIntegrator _emrIntegrator;
                        _emrIntegrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
                        _emrIntegrator.LoadSettings();
                        _emrIntegrator.GetCustomerInfo(_invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber, _invoice.Customer.IsEmployee, out emrResponseString);
                        // An empty response leaves the existing display text as it is.
                        if (!string.IsNullOrEmpty(emrResponseString))
                            _invoice.Customer.EMRCustomerInfoDisplay = emrResponseString;
                    }
                }
            }
        }

        private void btnReturnAll_Click(object sender, EventArgs e)
        {
            
            try
            {
                // Without an active terminal session, a message is shown and nothing is returned.
                if (!_terminal.CurrentSession.HasValue)
                {
                    WindowsHelper.ShowMessage("Currently no session is active.Please create a new session to proceed.", MessageBoxIcon.Exclamation);
                    return;
                }

                _invoice.ReturnAllItemsFromBill(_billId);

                // The lookup here runs whenever a customer is present after the return, whether or
                // not one was there before.
                if (_invoice.Customer.HasValue)
                {
                    if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.GeniusSales)
                    {
                        string emrResponseString = "";

                        EMRIntegrator _emrIntegrator;
                        _emrIntegrator = VeldeBex.Unity.Instance.Resolve<EMRIntegrator>();
                        _emrIntegrator.LoadSettings();
                        _emrIntegrator.GetCustomerInfo(_invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber, _invoice.Customer.IsEmployee, out emrResponseString);
                        if (!string.IsNullOrEmpty(emrResponseString))
                            _invoice.Customer.EMRCustomerInfoDisplay = emrResponseString;
                    }
                }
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

        #endregion

        #region Private Methodss

        private void MarkAll()
        {
            // Loops over RowCount and uses each index as a row handle, setting SELECTION to 1 on
            // each row's underlying DataRow.
            for (int i = 0; i < _ui.gridView1.RowCount; i++)
            {
                _ui.gridView1.GetDataRow(i)["SELECTION"] = 1;
            }
        }

        private void UnMarkAll()
        {
            // Same loop as MarkAll, but it writes 0 to SELECTION.
            for (int i = 0; i < _ui.gridView1.RowCount; i++)
            {
                _ui.gridView1.GetDataRow(i)["SELECTION"] = 0;
            }
        }

        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // GetFocusedDataRow is null when no data row has focus, for example when the grid is
            // empty. In that case the comment box keeps its previous text.
            if (_ui.gridView1.GetFocusedDataRow() != null)
            {
                // A DBNull REMARKS value turns into an empty string here, so the branch below
                // clears the box.
                string strText = _ui.gridView1.GetFocusedDataRow()["REMARKS"].ToString();
                if (string.IsNullOrEmpty(strText))
                    _ui.txtItemComment.Text = string.Empty;
                else
                {
                    _ui.txtItemComment.Text = strText;
                }
            }
        }
        #endregion
    }
    #endregion     
}
