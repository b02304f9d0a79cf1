/*
 * Drives the POS order screen. It creates or edits an order held by an injected IPOSOrder model,
 * binds the order's item, cancelled-item and issued credit-note tables to grids, and turns button,
 * lookup and grid events into calls on that model. The constructor resolves the back-office or POS
 * model, registers it in the container, wires the control handlers and joins the application event
 * broker. AddNew or Edit must come next; each first registers the modal ItemSelection, ItemScan
 * and Customer regions that OnDispose later removes. Items come in through the broker's
 * SelectedItemPopulating event and deposits through DepositBillAdded, and a save publishes
 * POSOrderAdded or POSOrderUpdated. Rate editing weighs policy settings, item info and multi-price
 * tables to decide whether the rate cell is typed, picked from a popup or checked against a price
 * change limit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using C1.Win.C1Input;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Types.Lookup;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Lookup;

using NPOS.Types;
using NPOS.Types.POSOrder;
using NPOS.Types.ItemSelection;
using NPOS.Types.ItemMaster;
using NPOS.Types.Terminal;
using IXLEDEX.SharedUI;
using IXLEDEX.Report.UI;
using IXLEDEX.SharedUI.Presenter;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.POSOrder.UI.Presentation;

using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POSOrder.UI.Presenter
{
    /// <summary>
    /// Presenter that owns one xctlPOSOrder view and one order model for its whole lifetime. The
    /// fields below hold the flags passed to the item selection view and the state that several
    /// handlers share.
    /// </summary>
    public class POSOrderPresenter : PresenterBase 
    {
        /// <summary>
        /// Same object as base.UI, cast once so the handlers can reach the named controls and grids
        /// without casting each time.
        /// </summary>
        xctlPOSOrder _ui;
        /// <summary>
        /// The order model every handler works on. OnDispose sets it to null and uses that null as
        /// its guard against a second run.
        /// </summary>
        IPOSOrder _POSOrder;

        #region Declarations

        /// <summary>
        /// Host forms for the three modal regions. RegisterAdditionalRegions creates them anew on
        /// each call, and OnDispose unregisters the regions that use them.
        /// </summary>
        Form ItemSelection;
        Form ItemScan;
        Form Customer;
        /// <summary>
        /// The six flags below are set in btnItemSelect_Click and passed to the ItemSelectionUI
        /// constructor. HandleSelectedItemPopulating reads _qtyRequired and _allowQtyAccess again
        /// to decide which column of an incoming item row gives the quantity.
        /// </summary>
        bool _qtyRequired;
        bool _rateRequired;
        bool _allowQtyAccess;
        bool _allowRateAccess;
        bool _populateAllAtOnce;
        bool _isAdvanceSearchApplicable;
        /// <summary>
        /// Decides which model interface is resolved, which deposit bill view OpenDepositBillUI
        /// opens, and whether GridView1_ValidatingEditor runs its price change limit check
        /// (BackOffice only).
        /// </summary>
        CallerModuleType _callerModuleType;
        /// <summary>
        /// Minimum deposit rate read from policy. A value above zero makes a deposit mandatory:
        /// CanOpenPOSOrder then requires the Deposit right, and btnSave_Click opens the deposit
        /// view without asking.
        /// </summary>
        decimal _minDeposit;
        /// <summary>
        /// False after AddNew and true after Edit.
        /// </summary>
        bool _formInEditMode;

        //Declared for RATE and MULTI PRICING
        string itemId = string.Empty;
        //Declared for Print No. of Copy
        int noOfCopy = 0;

        //To Handle the terminal specific override
        TerminalInfo _terminal;
        #endregion

        /// <summary>
        /// The order of steps matters here. The view is created before _ui is cast and before the
        /// handlers are wired, and the model is resolved before it is registered and before
        /// IsUDFConfigured is asked.
        /// </summary>
        public POSOrderPresenter(CallerModuleType callerModuleType)
        {
            base.UI = new xctlPOSOrder();
            _ui = base.UI as xctlPOSOrder;

            _callerModuleType = callerModuleType;

            // Resolving POSOrder object through constructor dependency injection, based on calling module
            if (_callerModuleType == CallerModuleType.BackOffice)
                _POSOrder = Unity.Instance.Resolve<IPOSOrderBackOffice>();
            else
                _POSOrder = Unity.Instance.Resolve<IPOSOrderPOS>();

            // The policy value is converted to a decimal, so a fractional
            // minimum deposit rate is kept.
            _minDeposit = Convert.ToDecimal(PolicySettingReader.Read("MinRateofAdvanceAgainstPOSOrd"));
            // Registers this model under the name "CurrentPOSOrderModelInstance", so other
            // components resolving that name get the same instance. With
            // ExternallyControlledLifetimeManager the container keeps only a weak reference, so
            // this presenter holds the object alive until OnDispose.
            Unity.Instance.RegisterInstance<IPOSOrder>("CurrentPOSOrderModelInstance", _POSOrder, new ExternallyControlledLifetimeManager());

            // Each control event is routed to a handler below. gridView1 shows the order items,
            // and gridView2 is the grid that the cancel-item handlers read their Saved, Reason and
            // Remarks cells from.
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.btnItemScan.Click += new EventHandler(btnItemScan_Click);
            _ui.btnItemSelect.Click += new EventHandler(btnItemSelect_Click);
            _ui.btnItemRemove.Click += new EventHandler(btnItemRemove_Click);
            _ui.btnSave.Click += new EventHandler(btnSave_Click);
            _ui.btnDeposit.Click += new EventHandler(btnDeposit_Click);
            _ui.xctlCustomer.ButtonClick += new ButtonPressedEventHandler(xctlCustomer_ButtonClick);
            _ui.repositoryItemButtonEditSalesperson.ButtonClick += new ButtonPressedEventHandler(repositoryItemButtonEditSalesperson_ButtonClick);
            _ui.xtraTabPOSOrder.SelectedPageChanged += new TabPageChangedEventHandler(xtraTabPOSOrder_SelectedPageChanged);
            _ui.btnCancelItem.Click += new EventHandler(btnCancelItem_Click);
            _ui.btnRemoveCancelItem.Click += new EventHandler(btnRemoveCancelItem_Click);
            _ui.btnScanCancelItem.Click += new EventHandler(btnScanCancelItem_Click);
            _ui.gridView2.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView2_FocusedRowChanged);
            _ui.gridView2.ShowingEditor += new System.ComponentModel.CancelEventHandler(gridView2_ShowingEditor);
            _ui.gridView1.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            _ui.repositoryItemButtonEditRate.ButtonClick += new ButtonPressedEventHandler(repositoryItemButtonEditRate_ButtonClick);
            _ui.gridView2.CellValueChanging += new CellValueChangedEventHandler(gridView2_CellValueChanging);
            _ui.gridView1.ValidatingEditor += new BaseContainerValidateEditorEventHandler(GridView1_ValidatingEditor);
            _ui.btnAssignSalespersonToAll.Click += new EventHandler(btnAssignSalespersonToAll_Click);
            _ui.repositoryItemButtonEditReason.ButtonClick += new ButtonPressedEventHandler(repositoryItemButtonEditReason_ButtonClick);
            _ui.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(gridView1_ShowingEditor);
            // The view that owns the rate column. Its handler recomputes the row's Amount whenever
            // the rate cell changes.
            _ui.colRate.View.CellValueChanged += new CellValueChangedEventHandler(View_CellValueChanged);
            _ui.btnOtherInfo.Click += new EventHandler(btnOtherInfo_Click);

            // Publishes under the broker names; the third argument names the public event of the
            // same name declared at the end of this class, which btnSave_Click raises through
            // OnPOSOrderAdded and OnPOSOrderUpdated.
            ApplicationEventBroker.Instance.RegisterPublisher("POSOrderAdded", this, "POSOrderAdded");
            ApplicationEventBroker.Instance.RegisterPublisher("POSOrderUpdated", this, "POSOrderUpdated");

            // Item rows chosen in the selection view arrive through SelectedItemPopulating. A
            // saved deposit bill arrives through DepositBillAdded, with the bill id carried in
            // EventData.
            ApplicationEventBroker.Instance.RegisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);
            ApplicationEventBroker.Instance.RegisterSubscriber("DepositBillAdded", HandleDepositBillAdded);
            // The Other Info button, which opens the user defined fields dialog, is usable only
            // when the model reports that such fields are configured.
            if (_POSOrder.IsUDFConfigured())
            {
                _ui.btnOtherInfo.Enabled = true;
            }
            else
                _ui.btnOtherInfo.Enabled = false;
        }

        /// <summary>
        /// Tear-down runs in this order: the model is disposed, the three region views are removed
        /// and their regions unregistered, and then the broker registrations are dropped. The early
        /// return makes a second call do nothing.
        /// </summary>
        protected override void OnDispose()
        {
            if (_POSOrder == null) return;

            _POSOrder.Dispose();
            _POSOrder = null; 
            
            // A view is removed only if the region holds one under that name. The region itself is
            // then unregistered, so a later presenter's RegisterAdditionalRegions can register the
            // same region names again.
            if (RegionManager.Instance.GetRegion("ItemSelection").ContainsView("ItemSelection"))
                RegionManager.Instance.GetRegion("ItemSelection").RemoveView("ItemSelection");
            RegionManager.Instance.UnregisterRegion("ItemSelection");

            if (RegionManager.Instance.GetRegion("ItemScan").ContainsView("ItemScan"))
                RegionManager.Instance.GetRegion("ItemScan").RemoveView("ItemScan");
            RegionManager.Instance.UnregisterRegion("ItemScan");

            if (RegionManager.Instance.GetRegion("Customer").ContainsView("Customer"))
                RegionManager.Instance.GetRegion("Customer").RemoveView("Customer");
            RegionManager.Instance.UnregisterRegion("Customer");
            
            // Unsubscribing stops the broker from calling the handlers of this disposed presenter,
            // whose model is now null.
            ApplicationEventBroker.Instance.UnregisterSubscriber("SelectedItemPopulating", HandleSelectedItemPopulating);

            ApplicationEventBroker.Instance.UnregisterPublisher("POSOrderAdded", this, "POSOrderAdded");
            ApplicationEventBroker.Instance.UnregisterPublisher("POSOrderUpdated", this, "POSOrderUpdated");
            ApplicationEventBroker.Instance.UnregisterSubscriber("DepositBillAdded", HandleDepositBillAdded);
        }

        /// <summary>
        /// Meant to be called before AddNew or Edit. It runs three checks in order and returns
        /// false after showing a message on the first that fails. Example: with _minDeposit at 10
        /// and a user who lacks the Deposit right, the third check fails and the order cannot be
        /// opened.
        /// </summary>
        public bool CanOpenPOSOrder(int? POSOrderId)
        {
            // The Credit Note Issued payment mode must exist before anything else is checked;
            // HandleDepositBillAdded later attaches a deposit bill to the order through
            // AssignCreditNote.
            if (!_POSOrder.IsCNIMOPExists())
            {
                WindowsHelper.ShowMessage("Either 'Credit Note Issued' mode of payment does not exist or it has been made extinct. Cannot create any order.", MessageBoxIcon.Error);
                return false;
            }
            else
            {
                // A null id means a new order, so the lock check runs only for an existing one.
                // The model fills the message that explains the lock.
                if (POSOrderId.HasValue)
                {
                    string message = "";
                    if (_POSOrder.IsLocked(POSOrderId.Value, out message))
                    {
                        WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                        return false;
                    }
                }

                // The Deposit right matters only when a minimum deposit is set, because
                // btnSave_Click then opens the deposit view without asking the user.
                if (_minDeposit > 0)
                {
                    if (!_POSOrder.CanExecuteOperation("Deposit"))
                    {
                        WindowsHelper.ShowMessage("Taking deposit is not allowed for the current user. But minimum deposit is mandatory for any pos order. Cannot proceed.", MessageBoxIcon.Error);
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Prepares the screen for a new order. Regions are registered first so the item views have
        /// somewhere to open, and the model is reset with New before anything is bound to it. The
        /// deposit button is hidden because there is no saved order yet to take a deposit against.
        /// </summary>
        public void AddNew()
        {
            RegisterAdditionalRegions();
            _POSOrder.New();

            _ui.btnDeposit.Visible = false;

            _ui.bsPOSOrderModel.DataSource = _POSOrder;

            // Customer info is bound only when the model holds a customer. Otherwise the binding
            // source keeps whatever DataSource it had before.
            if (_POSOrder.Customer.HasValue)
                _ui.bsCustomerInfoBindingSource.DataSource = _POSOrder.Customer;

            _ui.xctlGrdOrderItems.DataSource = _POSOrder.POSOrderItems;

            // The second tab page is hidden for a new order.
            _ui.xtraTabPOSOrder.TabPages[1].PageVisible = false;

            _formInEditMode = false;

            // Passing null shows the "New" status without reading any order info.
            DisplayOrderStatus(null);
        }

        /// <summary>
        /// Loads an existing order through a filter string. Because id is an int, the concatenation
        /// only ever adds digits, for example "POSOrderId = 42".
        /// </summary>
        public void Edit(int id)
        {
            RegisterAdditionalRegions();
            _POSOrder.Get(new FilterCriteria("POSOrderId = " + id));

            _ui.btnDeposit.Visible = true;

            _ui.bsPOSOrderModel.DataSource = _POSOrder;

            if (_POSOrder.Customer.HasValue)
                _ui.bsCustomerInfoBindingSource.DataSource = _POSOrder.Customer;

            //Amount column Expression to calculate Total
            _POSOrder.POSOrderItems.AmountColumn.Expression = "Qty * Rate";
            // Binding comes after the Amount expression is set, so the grid and CalculateTotals
            // below both see Amount as Qty times Rate; for example Qty 2 and Rate 150 give 300.
            _ui.xctlGrdOrderItems.DataSource = _POSOrder.POSOrderItems;
            _ui.xctlGrdCancelledItems.DataSource = _POSOrder.CancelledOrderItems;
            _ui.xctlIssuedCreditNotes.DataSource = _POSOrder.IssuedCreditNotes;

            // On an existing order, items cannot be scanned, selected or removed and the customer
            // cannot be changed; changes go through the cancellation controls instead.
            _ui.btnItemScan.Enabled = false;
            _ui.btnItemSelect.Enabled = false;
            _ui.btnItemRemove.Enabled = false;

            _ui.xctlCustomer.Enabled = false;

            // Once any row has a delivered quantity above zero, the assign-to-all button is
            // disabled, since AssignSalespersonToAll would change every row, delivered ones
            // included.
            if (_POSOrder.POSOrderItems.Select("DeliveredQty IS NOT NULL AND DeliveredQty > 0").Length != 0)
                _ui.btnAssignSalespersonToAll.Enabled = false;

            CalculateTotals();

            // The sign of the balance chooses the wording. 250 reads "Balance: 250 receivable from
            // customer", 0 reads "Balance: 0", and -250 is shown as its absolute value: "Balance:
            // 250 due to customer".
            decimal custBalance = _POSOrder.GetCustomerBalanceAmount();
            if (custBalance > 0)
                _ui.lblBalance.Text = "Balance: " + custBalance + " receivable from customer";
            else if (custBalance == 0)
                _ui.lblBalance.Text = "Balance: " + custBalance;
            else
                _ui.lblBalance.Text = "Balance: " + Math.Abs(custBalance) + " due to customer";

            _formInEditMode = true;

            // The status comes from the order's stored info, read by id.
            DisplayOrderStatus(id);
        }

        /// <summary>
        /// Reads the model's current user defined field values into four dictionaries and shows
        /// them in a modal dialog. On OK, it writes the dialog's ten string, five number and five
        /// date values back into those dictionaries and hands all four to the model. On any other
        /// result nothing is written back.
        /// </summary>
        public void ShowUDFInformation()
        {
            IXLEDEX.SharedUI.Presenter.UDFInformationPresenter udfPresenter = new IXLEDEX.SharedUI.Presenter.UDFInformationPresenter();

            Dictionary<string, string> dicStrings = new Dictionary<string, string>();
            Dictionary<string, int?> dicNumbers = new Dictionary<string, int?>();
            Dictionary<string, decimal?> dicDecimals = new Dictionary<string, decimal?>();
            Dictionary<string, DateTime?> dicDates = new Dictionary<string, DateTime?>();

            // The out parameters replace the four empty dictionaries created just above.
            _POSOrder.GetUDFCurrentValues(out dicStrings, out dicNumbers, out dicDecimals, out dicDates);

            if (_POSOrder.IsNew)
            {
                udfPresenter.LoadUserDefinedFields("POSOrder", dicStrings, dicNumbers, dicDecimals, dicDates);
            }
            else
            {
              
                udfPresenter.LoadUserDefinedFields("POSOrder", dicStrings, dicNumbers, dicDecimals, dicDates);
            }

            // The dialog is unloaded and disposed before its values are read. The values are read
            // from udfPresenter, which stays alive until the end of this method.
            Form frmUDF = WindowsHelper.LoadControlInForm(udfPresenter.UI, "Other Information", true);
            frmUDF.MaximizeBox = false;
            frmUDF.MinimizeBox = false;

            DialogResult dr = frmUDF.ShowDialog();

            WindowsHelper.UnloadControlFromForm(frmUDF, udfPresenter.UI);
            frmUDF.Dispose();

            if (dr == DialogResult.OK)
            {
                // Dictionary.Add throws on a key that is already present, so an existing key is
                // removed first. Either way the key ends up holding the dialog's value, just as an
                // indexer assignment would.
                if (!dicStrings.ContainsKey("UDFString1"))
                    dicStrings.Add("UDFString1", udfPresenter.UDFString1);
                else
                {
                    dicStrings.Remove("UDFString1");
                    dicStrings.Add("UDFString1", udfPresenter.UDFString1);
                }

                if (!dicStrings.ContainsKey("UDFString2"))
                    dicStrings.Add("UDFString2", udfPresenter.UDFString2);
                else
                {
                    dicStrings.Remove("UDFString2");
                    dicStrings.Add("UDFString2", udfPresenter.UDFString2);
                }

                if (!dicStrings.ContainsKey("UDFString3"))
                    dicStrings.Add("UDFString3", udfPresenter.UDFString3);
                else
                {
                    dicStrings.Remove("UDFString3");
                    dicStrings.Add("UDFString3", udfPresenter.UDFString3);
                }

                if (!dicStrings.ContainsKey("UDFString4"))
                    dicStrings.Add("UDFString4", udfPresenter.UDFString4);
                else
                {
                    dicStrings.Remove("UDFString4");
                    dicStrings.Add("UDFString4", udfPresenter.UDFString4);
                }

                if (!dicStrings.ContainsKey("UDFString5"))
                    dicStrings.Add("UDFString5", udfPresenter.UDFString5);
                else
                {
                    dicStrings.Remove("UDFString5");
                    dicStrings.Add("UDFString5", udfPresenter.UDFString5);
                }

                if (!dicStrings.ContainsKey("UDFString6"))
                    dicStrings.Add("UDFString6", udfPresenter.UDFString6);
                else
                {
                    dicStrings.Remove("UDFString6");
                    dicStrings.Add("UDFString6", udfPresenter.UDFString6);
                }

                if (!dicStrings.ContainsKey("UDFString7"))
                    dicStrings.Add("UDFString7", udfPresenter.UDFString7);
                else
                {
                    dicStrings.Remove("UDFString7");
                    dicStrings.Add("UDFString7", udfPresenter.UDFString7);
                }

                if (!dicStrings.ContainsKey("UDFString8"))
                    dicStrings.Add("UDFString8", udfPresenter.UDFString8);
                else
                {
                    dicStrings.Remove("UDFString8");
                    dicStrings.Add("UDFString8", udfPresenter.UDFString8);
                }

                if (!dicStrings.ContainsKey("UDFString9"))
                    dicStrings.Add("UDFString9", udfPresenter.UDFString9);
                else
                {
                    dicStrings.Remove("UDFString9");
                    dicStrings.Add("UDFString9", udfPresenter.UDFString9);
                }

                if (!dicStrings.ContainsKey("UDFString10"))
                    dicStrings.Add("UDFString10", udfPresenter.UDFString10);
                else
                {
                    dicStrings.Remove("UDFString10");
                    dicStrings.Add("UDFString10", udfPresenter.UDFString10);
                }

                #region UDF Numbers
                // Dictionary keys are case-sensitive by default, so these spellings ("UDFNUM01",
                // "UDFDATE01") must match the keys the model returns, even though the presenter's
                // property names are written differently.
                if (!dicNumbers.ContainsKey("UDFNUM01"))
                    dicNumbers.Add("UDFNUM01", udfPresenter.UDFNum01);
                else
                {
                    dicNumbers.Remove("UDFNUM01");
                    dicNumbers.Add("UDFNUM01", udfPresenter.UDFNum01);
                }

                if (!dicNumbers.ContainsKey("UDFNUM02"))
                    dicNumbers.Add("UDFNUM02", udfPresenter.UDFNum02);
                else
                {
                    dicNumbers.Remove("UDFNUM02");
                    dicNumbers.Add("UDFNUM02", udfPresenter.UDFNum02);
                }

                if (!dicNumbers.ContainsKey("UDFNUM03"))
                    dicNumbers.Add("UDFNUM03", udfPresenter.UDFNum03);
                else
                {
                    dicNumbers.Remove("UDFNUM03");
                    dicNumbers.Add("UDFNUM03", udfPresenter.UDFNum03);
                }

                if (!dicNumbers.ContainsKey("UDFNUM04"))
                    dicNumbers.Add("UDFNUM04", udfPresenter.UDFNum04);
                else
                {
                    dicNumbers.Remove("UDFNUM04");
                    dicNumbers.Add("UDFNUM04", udfPresenter.UDFNum04);
                }

                if (!dicNumbers.ContainsKey("UDFNUM05"))
                    dicNumbers.Add("UDFNUM05", udfPresenter.UDFNum05);
                else
                {
                    dicNumbers.Remove("UDFNUM05");
                    dicNumbers.Add("UDFNUM05", udfPresenter.UDFNum05);
                }
                #endregion

                #region UDF Dates
                // Date fields follow the same replace-or-add pattern, with nullable values taken
                // straight from the dialog.
                if (!dicDates.ContainsKey("UDFDATE01"))
                    dicDates.Add("UDFDATE01", udfPresenter.UDFDate01);
                else
                {
                    dicDates.Remove("UDFDATE01");
                    dicDates.Add("UDFDATE01", udfPresenter.UDFDate01);
                }

                if (!dicDates.ContainsKey("UDFDATE02"))
                    dicDates.Add("UDFDATE02", udfPresenter.UDFDate02);
                else
                {
                    dicDates.Remove("UDFDATE02");
                    dicDates.Add("UDFDATE02", udfPresenter.UDFDate02);
                }

                if (!dicDates.ContainsKey("UDFDATE03"))
                    dicDates.Add("UDFDATE03", udfPresenter.UDFDate03);
                else
                {
                    dicDates.Remove("UDFDATE03");
                    dicDates.Add("UDFDATE03", udfPresenter.UDFDate03);
                }

                if (!dicDates.ContainsKey("UDFDATE04"))
                    dicDates.Add("UDFDATE04", udfPresenter.UDFDate04);
                else
                {
                    dicDates.Remove("UDFDATE04");
                    dicDates.Add("UDFDATE04", udfPresenter.UDFDate04);
                }

                if (!dicDates.ContainsKey("UDFDATE05"))
                    dicDates.Add("UDFDATE05", udfPresenter.UDFDate05);
                else
                {
                    dicDates.Remove("UDFDATE05");
                    dicDates.Add("UDFDATE05", udfPresenter.UDFDate05);
                }
                #endregion

                // dicDecimals passes through untouched, so decimal fields keep the values the
                // model gave out.
                _POSOrder.SetUDFValues(dicStrings, dicNumbers, dicDecimals, dicDates);
            }
            // The dialog presenter is disposed only after every value has been copied out of it.
            udfPresenter.Dispose();
        }

        #region Form Events
        /// <summary>
        /// Sets the host form's result to Cancel and closes it. btnSave_Click also ends by clicking
        /// this button, so a saved order closes with the Cancel result too.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // Every handler sends its exceptions to the "WinFormUIPolicy" exception policy and
                // rethrows only when that policy asks for it.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Refuses a deposit unless the pending payment shown is above zero. If the text does not
        /// parse, TryParse leaves the value at 0, which also leads to the message.
        /// </summary>
        private void btnDeposit_Click(object sender, EventArgs e)
        {
            try
            {
                decimal m;
                Decimal.TryParse(_ui.txtPendingPayment.EditValue.ToString(), out m);
                if (m<= 0)
                {
                    WindowsHelper.ShowMessage("Pending payment should be greater than zero to take deposit.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
                OpenDepositBillUI();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Save runs in this order: document scheme choice (new orders on terminals that allow it),
        /// due-date check, item, rate and user defined field checks, copy count, save,
        /// confirmation, status, event, print prompt, optional deposit, then close. Each failed
        /// check shows a message and returns before anything is saved.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                bool isNew = _POSOrder.IsNew;

                if (isNew)
                {
                    // The terminal is looked up by machine name and kept in _terminal. Its flag
                    // decides whether the user may pick a document numbering scheme.
                    _terminal = TerminalInfo.Get(Environment.MachineName);
                    if (_terminal.AllowPOSOrderMultiDocScheme)
                    {
                        DocSchemeSelectionPresenter docScheme = new DocSchemeSelectionPresenter(_POSOrder);

                        docScheme.Load();

                        Form frmDocScheme = WindowsHelper.LoadControlInForm(docScheme.UI, "Select Document scheme", true);
                        frmDocScheme.MaximizeBox = false;
                        frmDocScheme.MinimizeBox = false;
                        frmDocScheme.FormBorderStyle = FormBorderStyle.FixedSingle;

                        DialogResult dr = frmDocScheme.ShowDialog();

                        WindowsHelper.UnloadControlFromForm(frmDocScheme, docScheme.UI);
                        frmDocScheme.Dispose();

                        // An OK with an empty selection leaves the model's scheme as it was.
                        // Cancel ends the save after the scheme presenter is disposed, and any
                        // other result carries on.
                        if (dr == DialogResult.OK)
                        {
                            if (!string.IsNullOrEmpty(docScheme.SelectedDocSchemeId))
                                _POSOrder.SetDocumentSchemeForCurrentPOSOrder(DBValueToCLRConverter.ToInt(docScheme.SelectedDocSchemeId, 0));
                        }
                        docScheme.Dispose();
                        if (dr == DialogResult.Cancel) return;
                    }
                }

                //Handled Due Date < Order Date check
                DateTime? orderDate = DBValueToCLRConverter.ToNullableDateTime(_ui.xctlOrderDate.EditValue);
                DateTime? dueDate = DBValueToCLRConverter.ToNullableDateTime(_ui.xctlDueDate.EditValue);

                // Compares dates only, so a due date on the same day as the order passes whatever
                // the times are. For example, an order on the 10th with a due date on the 9th is
                // refused.
                if (dueDate.HasValue && dueDate.Value.Date < orderDate.Value.Date)
                {
                    WindowsHelper.ShowMessage("POS Order due date can not be less than order date.", MessageBoxIcon.Error);
                    return;
                }

                // An order with no item rows cannot be saved.
                if (_POSOrder.POSOrderItems.Rows.Count == 0)
                {
                    WindowsHelper.ShowMessage("POS order cannot be saved without any item. Please select atleast one item.", MessageBoxIcon.Error);
                    return;
                }

                // A rate that is null or zero on any row blocks the save.
                if (_POSOrder.POSOrderItems.Select("Rate is null or Rate = 0").Length != 0)
                {
                    WindowsHelper.ShowMessage("Some of the items are having invalid rate.Cannot save the order.", MessageBoxIcon.Error);
                    return;
                }

                // The model reports whether any mandatory user defined field still lacks a value.
                if (_POSOrder.IsUDFEntryRequired())
                {
                    WindowsHelper.ShowMessage("One or more mandatory user defined field entry is required. Cannot proceed.", MessageBoxIcon.Warning);
                    return;
                }

                // Number of copies of POSOrder to print
                if (!_POSOrder.IsNew)
                    noOfCopy = 1;
                else
                    noOfCopy = Convert.ToInt32(PolicySettingReader.Read("NoOfPOSOrderCopiesToPrint"));

                // isNew was read before Save and keeps deciding below which event is published and
                // whether a deposit is offered.
                _POSOrder.Save();
                // The save gives the order its number: the bound boxes read the order again (Mono's
                // BindingSource does not follow the order's PropertyChanged).
                _ui.bsPOSOrderModel.ResetBindings(false);

                WindowsHelper.ShowMessage(string.Format(@"POS Order No. '{0}' generated successfully.", _POSOrder.OrderNo), 
                    MessageBoxIcon.Information, 
                    MessageBoxButtons.OK);
                // Refreshes the status from the stored order, using the id the save produced.
                DisplayOrderStatus(_POSOrder.OrderId);

                // Other screens learn of the save through these events, which carry the order id.
                if (isNew)
                    OnPOSOrderAdded(this, new GlobalEventArgs(_POSOrder.OrderId));
                else
                    OnPOSOrderUpdated(this, new GlobalEventArgs(_POSOrder.OrderId));

                // Printing is offered with Yes as the default button. Print errors are handled
                // inside print_POSOrder, so they do not stop the steps that follow.
                if (WindowsHelper.ShowMessage("Do you want to print the POSOrder?", MessageBoxIcon.Warning, MessageBoxButtons.YesNo,
                     MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    print_POSOrder(noOfCopy);

                //Check whether deposit is to be taken on POSOrder creation
                if (isNew)
                {
                    // A positive minimum deposit forces the deposit step; otherwise the user is
                    // asked. For example, _minDeposit 0 plus the answer No skips straight to
                    // closing the form.
                    bool takeDeposit = false;
                    if (_minDeposit > 0)
                    {
                        takeDeposit = true;
                    }
                    else
                    {
                        if (WindowsHelper.ShowMessage("Do you want to take deposit from customer?", MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            takeDeposit = true;
                    }
                    if (takeDeposit)
                    {
                        // The deposit view needs an active POS session. Without one, a message is
                        // shown and the form closes directly, returning before the final Cancel
                        // click.
                        if (IsSessionActive())
                        {
                            OpenDepositBillUI();
                        }
                        else
                        {
                            WindowsHelper.ShowMessage(String.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                            _ui.FindForm().Close();
                            return;
                        }
                    }
                }

                // Closes the host form through the cancel handler, which sets its result to
                // Cancel.
                _ui.btnCancel.PerformClick();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Lets the user pick a document numbering scheme from a lookup filtered by the menu name
        /// "POS Order". Only the first selected row is used, and the order number box then shows
        /// the model's current scheme.
        /// </summary>
        private void btnSelectScheme_Click(object sender, EventArgs e)
        {
            try
            {
                ILookupReader lkpReader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.DocNumberingSchemeLookup,
                    new ParameterOverride("menuName", "POS Order"));

                LookupManager lkpManager = new LookupManager();
                lkpManager.Show(lkpReader, LookupSelectionModes.Single);

                if (lkpManager.GetSelection().Length == 0) return;
                DataRow selCustomer = lkpManager.GetSelection()[0];

                _POSOrder.AssignDocNumberingScheme(DBValueToCLRConverter.ToString(selCustomer["DocSchemeName"], ""));
                _ui.txtOrderNo.Text = _POSOrder.CurrentDocNumberingScheme;
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Only the first selected grid row is used, even when several are selected. The item is
        /// removed by its ItemId.
        /// </summary>
        private void btnItemRemove_Click(object sender, EventArgs e)
        {
            try
            {
                int[] selRows = _ui.gridView1.GetSelectedRows();
                if (selRows.Length == 0) return;
                string selectedItemID = DBValueToCLRConverter.ToString(_ui.gridView1.GetRowCellValue(selRows[0], "ItemId"), "");
                _POSOrder.RemoveItem(selectedItemID);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// A cancelled-item row whose Saved cell is 1 cannot be removed. Only unsaved cancellations
        /// can be taken back.
        /// </summary>
        private void btnRemoveCancelItem_Click(object sender, EventArgs e)
        {
            try
            {
                int[] selRows = _ui.gridView2.GetSelectedRows();
                if (selRows.Length == 0) return;
                int isSaved = DBValueToCLRConverter.ToInt(_ui.gridView2.GetRowCellValue(selRows[0], "Saved"), 0);
                string selectedItemID = DBValueToCLRConverter.ToString(_ui.gridView2.GetRowCellValue(selRows[0], "ItemId"), "");

                if (isSaved == 1)
                {
                    WindowsHelper.ShowMessage("Can not remove already saved item", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }

                _POSOrder.RemoveCancelItem(selectedItemID);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Before opening the selection view, the flags are set so that quantity is required and
        /// editable while rate is not. The chosen items come back through SelectedItemPopulating
        /// and are added in HandleSelectedItemPopulating.
        /// </summary>
        private void btnItemSelect_Click(object sender, EventArgs e)
        {
            try
            {
                #region Control Property Set
                _qtyRequired = true;
                _rateRequired = true;
                _allowQtyAccess = true;
                _allowRateAccess = false;
                _isAdvanceSearchApplicable = true;
                _populateAllAtOnce = false;
                #endregion

                ViewPart pInfo = Unity.Instance.Resolve<ItemSelectionUI>(
                        new ParameterOverride("populateAllAtOnce", _populateAllAtOnce),
                        new ParameterOverride("qtyRequired", _qtyRequired),
                        new ParameterOverride("rateRequired", _rateRequired),
                        new ParameterOverride("allowQtyAccess", _allowQtyAccess),
                        new ParameterOverride("allowRateAccess", _allowRateAccess),
                        new ParameterOverride("isAdvanceSearchApplicable", _isAdvanceSearchApplicable));

                // The view goes into the modal ItemSelection region registered by
                // RegisterAdditionalRegions, under the name "ItemSelectionView".
                RegionManager.Instance.GetRegion("ItemSelection").AddView(pInfo, "ItemSelectionView");
                RegionManager.Instance.GetRegion("ItemSelection").ShowView("ItemSelectionView");

            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Opens the item scanner with an order-specific presentation that hides available
        /// quantity. The scanner is shown in the modal ItemScan region, and the totals are
        /// recalculated once ShowView returns.
        /// </summary>
        private void btnItemScan_Click(object sender, EventArgs e)
        {
            try
            {
                POSOrderItemScannerPresentation pPresentation = Unity.Instance.Resolve<POSOrderItemScannerPresentation>(new ParameterOverride("showAvailableQty", false));

                ViewPart itemPart = Unity.Instance.Resolve<global::Common.ItemScan.UI.ItemScannerUI>(new ParameterOverride("pmodel", pPresentation));
                RegionManager.Instance.GetRegion("ItemScan").AddView(itemPart, "ItemScan");
                RegionManager.Instance.GetRegion("ItemScan").ShowView("ItemScan");
                CalculateTotals();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Same as item scanning, but with the presentation used for cancelling order items.
        /// </summary>
        private void btnScanCancelItem_Click(object sender, EventArgs e)
        {
            try
            {
                POSCancelOrderItemScannerPresentation pPresentation = Unity.Instance.Resolve<POSCancelOrderItemScannerPresentation>(new ParameterOverride("showAvailableQty", false));

                ViewPart itemPart = Unity.Instance.Resolve<global::Common.ItemScan.UI.ItemScannerUI>(new ParameterOverride("pmodel", pPresentation));
                RegionManager.Instance.GetRegion("ItemScan").AddView(itemPart, "ItemScan");
                RegionManager.Instance.GetRegion("ItemScan").ShowView("ItemScan");
                CalculateTotals();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
            finally
            {

            } 
        }

        /// <summary>
        /// The Ellipsis button picks an existing customer, the Plus button creates one, and any
        /// other button kind does nothing. Both paths assign the customer to the model and refresh
        /// the bound info and balance label.
        /// </summary>
        private void xctlCustomer_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Kind == ButtonPredefines.Ellipsis)
                {
                    LookupManager lkpManager = new LookupManager();
                    lkpManager.Show(ApplicationLookups.CustomerLookup, LookupSelectionModes.Single);

                    // Only the first selected row is used. Its CustomerId, with an empty-string
                    // fallback, is handed to the model.
                    if (lkpManager.GetSelection().Length == 0) return;
                    if (lkpManager.GetSelection().Length == 0) return;
                    DataRow selCustomer = lkpManager.GetSelection()[0];

                    _POSOrder.AssignCustomer(DBValueToCLRConverter.ToString(selCustomer["CustomerId"], ""));
                    if (_POSOrder.Customer.HasValue)
                        _ui.bsCustomerInfoBindingSource.DataSource = _POSOrder.Customer;

                    // Same sign rule as in Edit: positive is receivable, zero is shown as is, and
                    // negative is shown as its absolute value due to the customer.
                    decimal custBalance = _POSOrder.GetCustomerBalanceAmount();
                    if (custBalance > 0)
                        _ui.lblBalance.Text = "Balance: " + custBalance + " receivable from customer";
                    else if (custBalance == 0)
                        _ui.lblBalance.Text = "Balance: " + custBalance;
                    else
                        _ui.lblBalance.Text = "Balance: " + Math.Abs(custBalance) + " due to customer";
                }
                else if (e.Button.Kind == ButtonPredefines.Plus)
                {
                    // Both checks compare the model's exact runtime type. For either concrete
                    // model, the AddCustomer right must be held before the customer dialog opens.
                    if (_POSOrder.GetType() == typeof(IXLEDEX.POSOrder.Business.POSOrderBackOffice))
                    {
                        if (!_POSOrder.CanExecuteOperation("AddCustomer"))
                        {
                            WindowsHelper.ShowMessage("You do not have enough rights to add a customer.", MessageBoxIcon.Error);
                            return;
                        }
                    }
                    if (_POSOrder.GetType() == typeof(IXLEDEX.POSOrder.Business.POSOrderPOS))
                    {
                        if (!_POSOrder.CanExecuteOperation("AddCustomer"))
                        {
                            WindowsHelper.ShowMessage("You do not have enough rights to add a customer.", MessageBoxIcon.Error);
                            return;
                        }
                    }


                    // The customer editor is shown as a fixed-size modal dialog and unloaded from
                    // its form before the new customer's id is read.
                    CustomerPresenter custPresenter = new CustomerPresenter();

                    Form frmCustomer = WindowsHelper.LoadControlInForm(custPresenter.UI, "Customer", true);
                    frmCustomer.MaximizeBox = false;
                    frmCustomer.MinimizeBox = false;
                    frmCustomer.FormBorderStyle = FormBorderStyle.FixedSingle;

                    frmCustomer.ShowDialog();

                    WindowsHelper.UnloadControlFromForm(frmCustomer, custPresenter.UI);
                    frmCustomer.Dispose();

                    string custId = custPresenter.GetCustomer();

                    // An empty id means no customer came back from the dialog, so nothing is
                    // assigned and the balance is left as it was.
                    if (string.IsNullOrEmpty(custId)) return;

                    _POSOrder.AssignCustomer(custId);
                    if (_POSOrder.Customer.HasValue)
                        _ui.bsCustomerInfoBindingSource.DataSource = _POSOrder.Customer;

                    decimal custBalance = _POSOrder.GetCustomerBalanceAmount();
                    if (custBalance > 0)
                        _ui.lblBalance.Text = "Balance: " + custBalance + " receivable from customer";
                    else if (custBalance == 0)
                        _ui.lblBalance.Text = "Balance: " + custBalance;
                    else
                        _ui.lblBalance.Text = "Balance: " + Math.Abs(custBalance) + " due to customer";

                    custPresenter.UI.Dispose();
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Marks every order item as cancelled; the work is done inside the model.
        /// </summary>
        private void btnCancelItem_Click(object sender, EventArgs e)
        {
            try
            {
                _POSOrder.CancelAllOrderItems();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Assigns one salesperson to every order item. It needs at least one item, a lookup choice
        /// and a selected grid row, and it asks before overwriting when any row already has a
        /// salesperson id above zero.
        /// </summary>
        private void btnAssignSalespersonToAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (_POSOrder.POSOrderItems.Rows.Count == 0) return;

                LookupManager lkpManager = new LookupManager();
                lkpManager.Show(ApplicationLookups.SalesPersonLookup, LookupSelectionModes.Single);

                if (lkpManager.GetSelection().Length == 0) return;

                DataRow selCustomer = lkpManager.GetSelection()[0];

                int[] selRows = _ui.gridView1.GetSelectedRows();
                if (selRows.Length == 0) return;

                if (_POSOrder.POSOrderItems.Select("SalespersonId is not null and SalespersonId > 0").Length != 0)
                {
                    if (WindowsHelper.ShowMessage("Salesman is already selected for few item(s). Do you want to overwrite the selection?",
                        MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }

                int salespersonId = DBValueToCLRConverter.ToInt(selCustomer["SalespersonId"], 0);
                string salesPersonName = DBValueToCLRConverter.ToString(selCustomer["SalesPersonName"], "");

                _POSOrder.AssignSalespersonToAll(salespersonId, salesPersonName);

                // Only the first selected row is redrawn here, although the model changes every
                // row.
                _ui.gridView1.RefreshRow(selRows[0]);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Entering the deposit details tab recalculates the deposit figures, but only when the
        /// order has items. In every case the remarks box is then filled from the first selected
        /// cancelled-item row.
        /// </summary>
        private void xtraTabPOSOrder_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            try
            {
                if (_ui.xtraTabPOSOrder.SelectedTabPage.Name == "xtraTabDepositDetails")
                {
                    if (_POSOrder.POSOrderItems.Rows.Count == 0) return;
                    CalculateDepositDetails();
                }

                int[] selRows = _ui.gridView2.GetSelectedRows();
                if (selRows.Length == 0) return;
                _ui.xctlCancelItemRemarks.Text = DBValueToCLRConverter.ToString(_ui.gridView2.GetRowCellValue(selRows[0], "Remarks"), "");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        //Declared for MULTI-PRICE
        private void ShowMultiPricePopup(string barcode, string itemCode, DataTable EffectivePrices,
            out decimal selectedMRP, out decimal selectedRSP)
        {
            // The outputs start at zero, so if the popup is closed without OK the caller gets 0,
            // which SelectItemMultiPrices treats as no choice made.
            selectedMRP = 0;
            selectedRSP = 0;
            try
            {
                MultiPricePopupPresenter mPresenter = new MultiPricePopupPresenter(EffectivePrices);
                mPresenter.Barcode = barcode;
                mPresenter.ItemName = itemCode;
                mPresenter.LoadMultiPricePopup();
                Form frmLookup = WindowsHelper.LoadControlInForm(mPresenter.UI, "Multi-Price Popup", true);
                frmLookup.MaximizeBox = false;
                frmLookup.MinimizeBox = false;
                frmLookup.FormBorderStyle = FormBorderStyle.FixedSingle;
                frmLookup.ShowDialog();
                if (frmLookup.DialogResult == DialogResult.OK)
                {
                    selectedMRP = mPresenter.ApplicableMRP;
                    selectedRSP = mPresenter.ApplicableRSP;
                }

                // The item id is read from the first selected row of gridView1 and kept in the
                // itemId field. The model's per-item rate record is updated only when a nonzero
                // RSP was chosen.
                int selRow = _ui.gridView1.GetSelectedRows()[0];
                object item = _ui.gridView1.GetRowCellValue(selRow, "ItemId");
                itemId = DBValueToCLRConverter.ToString(item, "");

                if (selectedRSP != 0)
                {
                    _POSOrder.ItemIdWiseDictionaryUpdation(itemId, selectedRSP);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// EventData is expected to hold the new deposit bill id; text that does not parse as an
        /// int is ignored. A valid id is attached to the order, then the deposit figures and status
        /// are refreshed.
        /// </summary>
        private void HandleDepositBillAdded(object sender, GlobalEventArgs e)
        {
            try
            {
                int depBillId;
                if (Int32.TryParse(e.EventData.ToString(), out depBillId))
                {
                    _POSOrder.AssignCreditNote(depBillId);
                    CalculateDepositDetails();
                    this.DisplayOrderStatus(_POSOrder.OrderId);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        #endregion

        #region Other methods
        
        /// <summary>
        /// Register additional regions required like ItemSelection, ItemScan and Customer
        /// </summary>
        public void RegisterAdditionalRegions()
        {
            // Each region gets a new centered form as its host and a window-modal behavior, so
            // views added to it open as modal windows. This must run before the item selection,
            // scan or customer views are added.
            try
            {
                ItemSelection = new Form();
                ((Form)ItemSelection).StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("ItemSelection", ItemSelection);
                RegionManager.Instance.GetRegion("ItemSelection").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

                ItemScan = new Form();
                ((Form)ItemScan).StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("ItemScan", ItemScan);
                RegionManager.Instance.GetRegion("ItemScan").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

                Customer = new Form();
                ((Form)Customer).StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("Customer", Customer);
                RegionManager.Instance.GetRegion("Customer").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
    
        /// <summary>
        /// Works out the deposit tab figures. Pending order value is order value minus cancelled
        /// value minus delivered value; for example 1000 - 200 - 300 = 500. When credit notes
        /// exist, pending payment is that value minus the credit notes' summed PendingAmount, so
        /// 150 leaves 350 to pay.
        /// </summary>
        private void CalculateDepositDetails()
        {
            try
            {
                // Compute returns DBNull when no row matches its filter, and the converter's
                // second argument, 0, is used in that case.
                decimal orderValue = DBValueToCLRConverter.ToDecimal(_POSOrder.POSOrderItems.Compute("SUM(Amount)", "Amount IS NOT NULL"), 0.0M);
                decimal cancelledQty = DBValueToCLRConverter.ToDecimal(_POSOrder.CancelledOrderItems.Compute("SUM(CancelQty)", "CancelQty IS NOT NULL"), 0.0M);

                decimal cancelledValue = DBValueToCLRConverter.ToDecimal(_POSOrder.CancelledOrderItems.Compute("SUM(CancelValue)", "CancelValue IS NOT NULL"), 0.0M);
                decimal deliveryTakenQty = DBValueToCLRConverter.ToDecimal(_POSOrder.POSOrderItems.Compute("SUM(DeliveredQty)", "DeliveredQty IS NOT NULL"), 0.0M);
                // Delivered value comes from the model, not from the grid's columns.
                decimal deliveryTakenValue = _POSOrder.GetDeliveredAmount();

                decimal pendingOrderValue = orderValue - cancelledValue - deliveryTakenValue;

                decimal depositHeld = 0.0M;
                decimal depositAdjusted = 0.0M;
                decimal pendingPayment = 0.0M;

                _ui.txtOrderValue.Text = orderValue.ToString(AppContext.NumberFormatAmount);

                _ui.txtPendingOrderValue.Text = pendingOrderValue.ToString(AppContext.NumberFormatAmount);
                _ui.txtPendingOrderVal.Text = pendingOrderValue.ToString(AppContext.NumberFormatAmount);
                _ui.txtDeliveredValue.Text = deliveryTakenValue.ToString(AppContext.NumberFormatAmount);
                _ui.txtCancelledValue.Text = cancelledValue.ToString(AppContext.NumberFormatAmount);

                // When credit notes exist, the held-deposit box shows the summed PendingAmount.
                // When there are none, it shows an unformatted "0" and the pending payment equals
                // the pending order value.
                if (_POSOrder.IssuedCreditNotes.Rows.Count > 0)
                {
                    depositHeld = DBValueToCLRConverter.ToDecimal(_POSOrder.IssuedCreditNotes.Compute("SUM(Amount)", "Amount IS NOT NULL"), 0.0M);
                    depositAdjusted = DBValueToCLRConverter.ToDecimal(_POSOrder.IssuedCreditNotes.Compute("SUM(PendingAmount)", "PendingAmount IS NOT NULL"), 0.0M);
                    pendingPayment = pendingOrderValue - depositAdjusted;
                    _ui.txtDepositHeld.Text = depositAdjusted.ToString(AppContext.NumberFormatAmount);
                    _ui.txtPendingPayment.Text = pendingPayment.ToString(AppContext.NumberFormatAmount);
                }
                else
                {
                    _ui.txtDepositHeld.Text = "0";
                    _ui.txtPendingPayment.Text = pendingOrderValue.ToString(AppContext.NumberFormatAmount);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// A null id shows "New". Otherwise the stored status code chooses the text: I, P or C. Any
        /// other code leaves the label as it was.
        /// </summary>
        private void DisplayOrderStatus(int? posOrderId)
        {
            try
            {
                if (!posOrderId.HasValue)
                    _ui.lblStatus.Text = "Status:  New";
                else
                {
                    POSOrderInfo info = POSOrderInfo.Get(posOrderId.Value);
                    if (info.Status == "I")
                        _ui.lblStatus.Text = "Status:  Incomplete (Deposit Pending)";
                    else if (info.Status == "P")
                        _ui.lblStatus.Text = "Status:  Delivery Pending";
                    else if (info.Status == "C")
                        _ui.lblStatus.Text = "Status:  Closed";
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Fills the footer labels: row count, total of non-null Qty and total of non-null Amount,
        /// each formatted with the application's number formats.
        /// </summary>
        private void CalculateTotals()
        {
            try
            {
                _ui.lblTotalItems.Text = DBValueToCLRConverter.ToString(_POSOrder.POSOrderItems.Rows.Count, "0");

                decimal totalQty = DBValueToCLRConverter.ToDecimal(_POSOrder.POSOrderItems.Compute("SUM(Qty)", "Qty IS NOT NULL"), 0);
                _ui.lblTotalQty.Text = totalQty.ToString(AppContext.NumberFormatQuantity);

                decimal totalAmt = DBValueToCLRConverter.ToDecimal(_POSOrder.POSOrderItems.Compute("SUM(Amount)", "Amount IS NOT NULL"), 0);
                _ui.lblTotalAmt.Text = totalAmt.ToString(AppContext.NumberFormatAmountTotal);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Opens a new deposit bill for this order, so the order must already have an id. The
        /// deposit view type depends on the caller module; for a caller that is neither BackOffice
        /// nor POS, dpModel stays null.
        /// </summary>
        private void OpenDepositBillUI()
        {
            try
            {
                POSOrderInfo info = POSOrderInfo.Get(_POSOrder.OrderId);

                ViewPart dpModel = null;
                if (_callerModuleType == CallerModuleType.BackOffice)
                    dpModel = Unity.Instance.Resolve<IXLEDEX.DepRefBill.UI.DepositBillBackOfficeUI>("DepBillBackOfficeUI", new ParameterOverride("action", new UserAction(UserActions.AddNew, null)),
                        new ParameterOverride("posOrder", info));
                else if (_callerModuleType == CallerModuleType.POS)
                    dpModel = Unity.Instance.Resolve<IXLEDEX.DepRefBill.UI.DepositBillPOSUI>("DepositBillPOSUI", new ParameterOverride("action", new UserAction(UserActions.AddNew, null)),
                        new ParameterOverride("posOrder", info));

                // Both module views are added to the root window under the same key,
                // "DepositBillPOSUI". If a view is already there under that key, it is shown and
                // the newly resolved part is not added.
                if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("DepositBillPOSUI"))
                    RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(dpModel, "DepositBillPOSUI");

                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("DepositBillPOSUI");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Prints the given number of copies without a preview. Failures are logged and shown as a
        /// message instead of going through the exception policy, so btnSave_Click carries on after
        /// a print error.
        /// </summary>
        private void print_POSOrder(int noOfCopy)
        {
            try
            {
                int posOrderId = _POSOrder.OrderId;
                bool printPreview = false;

                TerminalPrintManager.Print(ReportType.POSOrder, posOrderId, printPreview, noOfCopy);
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Error while printing POSOrder - POSOrderPresenter.Save()...");
                Logger.LogError(ex);

               
                string errorMessage = "Error occured while printing the bill. Reason is specified below. For detailed error information, refer the log file." + Environment.NewLine + Environment.NewLine 
                    + ex.GetType().Name + ": " + ex.Message;
                WindowsHelper.ShowMessage(errorMessage, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adds one item chosen in the selection view. The quantity comes from EntryQty only when a
        /// quantity is both required and editable, and from SaleFactor otherwise. With the flags
        /// set in btnItemSelect_Click (true, true), a row with EntryQty 3 is added with quantity 3.
        /// </summary>
        private void HandleSelectedItemPopulating(object sender, GlobalEventArgs e)
        {
            string barCode;
            decimal Qty;
            // The cast sits outside the try, so EventData of any other type throws out of this
            // handler.
            PopulateItemEventArgs eventData = (PopulateItemEventArgs)e.EventData;

            try
            {
                barCode = DBValueToCLRConverter.ToString(eventData.ItemRow["BarCode"], "");
                if (_qtyRequired)
                    if (_allowQtyAccess)
                        Qty = DBValueToCLRConverter.ToDecimal(eventData.ItemRow["EntryQty"], 0.0M);
                    else
                        Qty = DBValueToCLRConverter.ToDecimal(eventData.ItemRow["SaleFactor"], 0.0M);
                else
                    Qty = DBValueToCLRConverter.ToDecimal(eventData.ItemRow["SaleFactor"], 0.0M);

                _POSOrder.AddItem(barCode, Qty, true);
                eventData.IsPopulationSuccessful = true;
            }
            catch (Exception ex)
            {
                // Failures are passed back to the selection view through the event data, with the
                // exception message as the reason, and are not sent to the exception policy.
                eventData.IsPopulationSuccessful = false;
                eventData.ErrorReason = ex.Message;
            }
        }

        /// <summary>
        /// To enforce Multi-Price popup in POSOrder.
        /// </summary>
        /// <param name="currentGrid"></param>
        private void SelectItemMultiPrices(GridView currentGrid, DateTime pricesAsOnDate)
        {
            // Picks a price for the focused item when its rate button is pressed. Rows marked "N"
            // are skipped. The applicable prices decide the result: none or an empty table gives
            // the item's own RSP and MRP, one row gives that row, and more rows open the popup.
            try
            {
                DataRow itemRow = currentGrid.GetFocusedDataRow();
                if (itemRow == null) return;

                //Items without a multi-price action are skipped
                if (DBValueToCLRConverter.ToString(itemRow["MultiPriceActionInPOS"], "") == "N")
                    return;

                decimal mrp = 0;
                decimal rsp = 0;
                string itemName = DBValueToCLRConverter.ToString(itemRow["ItemName"], "");

                DataTable itemMultiPrice = new DataTable();
                decimal? taxAmount;
                decimal? suppliedPrice;
                int allow = 0;

                // With AllowPriceOverwrite at 1, an item that allows price change in POS gets a
                // typeable rate editor, and any other value makes it read-only with the text box
                // hidden. Items that do not allow price change leave the editor as it was.
                allow = Convert.ToInt32(PolicySettingReader.Read("AllowPriceOverwrite"));
                string barcode = DBValueToCLRConverter.ToString(itemRow["BARCODE"], "");
                ItemInfo itemInfo = ItemInfo.Get(barcode, true);

                if (itemInfo.AllowPriceChangeInPOS)
                {
                    if (allow == 1)
                    {
                        _ui.repositoryItemButtonEditRate.ReadOnly = false;
                        _ui.repositoryItemButtonEditRate.TextEditStyle = TextEditStyles.Standard;
                    }
                    else
                    {
                        _ui.repositoryItemButtonEditRate.ReadOnly = true;
                        _ui.repositoryItemButtonEditRate.TextEditStyle = TextEditStyles.HideTextEditor;
                    }
                }
                
                
                // Prices are looked up as of pricesAsOnDate; the "L" branch below lists prices as
                // of the application's current date instead.
                itemMultiPrice = _POSOrder.GetApplicablePrices(itemInfo, out taxAmount, out suppliedPrice, pricesAsOnDate);
                if (itemMultiPrice == null)
                {
                    rsp = itemInfo.RSP;
                    mrp = itemInfo.MRP;
                }
                else if (itemMultiPrice.Rows.Count == 0)
                {
                    rsp = itemInfo.RSP;
                    mrp = itemInfo.MRP;
                }
                else if (itemMultiPrice.Rows.Count == 1)
                {
                    rsp = DBValueToCLRConverter.ToDecimal(itemMultiPrice.Rows[0]["RSP"], 0.0M);
                    mrp = DBValueToCLRConverter.ToDecimal(itemMultiPrice.Rows[0]["MRP"], 0.0M);
                }
                else if (itemInfo.MultiPriceActionInPOS.ToUpper() == "L")
                {
                    DataTable dt = _POSOrder.GetApplicablePricesList(itemInfo, out taxAmount, out suppliedPrice, AppContext.CurrentDate);
                    // ToTable(true, ...) keeps only distinct EffectiveDate, MRP and RSP
                    // combinations, so duplicate price rows appear once in the popup.
                    ShowMultiPricePopup(barcode, itemName, dt.DefaultView.ToTable(true, new string[] { "EffectiveDate", "MRP", "RSP" }), out mrp, out rsp);
                }
                else
                    ShowMultiPricePopup(barcode, itemName, itemMultiPrice.DefaultView.ToTable(true, new string[] { "EffectiveDate", "MRP", "RSP" }), out mrp, out rsp);


                // A zero RSP, which is what a popup closed without OK returns, leaves the row's
                // rate unchanged.
                if (DBValueToCLRConverter.ToDecimal(rsp, 0) != 0)
                    _POSOrder.AssignMultiPriceRate(barcode, rsp);

                // Redraws the focused cell, then sends an Enter keystroke to the focused control.
                currentGrid.RefreshRowCell(currentGrid.FocusedRowHandle, currentGrid.FocusedColumn);
                SendKeys.Send("{ENTER}");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        //Salesperson
        void repositoryItemButtonEditSalesperson_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Assigns the chosen salesperson to the first selected row, identified by its
            // POSOrderItemId with a fallback of 0, and redraws that row.
            try
            {
                LookupManager lkpManager = new LookupManager();
                lkpManager.Show(ApplicationLookups.SalesPersonLookup, LookupSelectionModes.Single);

                if (lkpManager.GetSelection().Length == 0) return;

                DataRow selCustomer = lkpManager.GetSelection()[0];

                int[] selRows = _ui.gridView1.GetSelectedRows();
                if (selRows.Length == 0) return;
                int posOrderItemId = DBValueToCLRConverter.ToInt(_ui.gridView1.GetRowCellValue(selRows[0], "POSOrderItemId"), 0);
                int salespersonId = DBValueToCLRConverter.ToInt(selCustomer["SalespersonId"], 0);
                string salesPersonName = DBValueToCLRConverter.ToString(selCustomer["SalesPersonName"], "");

                _POSOrder.AssignSalesperson(posOrderItemId, salespersonId, salesPersonName);
                _ui.gridView1.RefreshRow(selRows[0]);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        void repositoryItemButtonEditReason_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The policy is read before the try, so an error reading it is not sent to the
            // exception policy.
            int mandatoryEnabled = 0;
            mandatoryEnabled = Convert.ToInt32(PolicySettingReader.Read("POSOrderCancelReasonRequired"));

            try
            {
                // The reason lookup is limited to the "POSORDCNL" type.
                ILookupReader lkpReader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.ReasonLookup,
                    new ParameterOverride("type", "POSORDCNL"));

                LookupManager lkpManager = new LookupManager();
                lkpManager.Show(lkpReader, LookupSelectionModes.Single);

                if (lkpManager.GetSelection().Length == 0) return;

                DataRow selCustomer = lkpManager.GetSelection()[0];

                int[] selRows = _ui.gridView2.GetSelectedRows();
                if (selRows.Length == 0) return;
                string reason = DBValueToCLRConverter.ToString(selCustomer["Reason"], "");

                // The reason is assigned to the focused row and read back from it. When the policy
                // value is 1 and the row is unsaved, an empty reason puts an error text on the row
                // and a non-empty one clears it.
                _POSOrder.AssignReason(_ui.gridView2.GetFocusedDataRow(), reason);
                int isSaved = DBValueToCLRConverter.ToInt(_ui.gridView2.GetRowCellValue(selRows[0], "Saved"), 0);
                reason = _ui.gridView2.GetFocusedDataRow()["Reason"].ToString();
                if (mandatoryEnabled == 1)
                {
                    if (isSaved == 0)
                    {
                        if (string.IsNullOrEmpty(reason))
                        {
                            string errorText = "As per policy setting, cancellation reason is mandatory.Please provide reason for the marked item(s) and try again.";
                            _ui.gridView2.GetFocusedDataRow().RowError = errorText;
                        }
                        else
                        {
                            _ui.gridView2.GetFocusedDataRow().RowError = "";
                        }
                    }
                }


                _ui.gridView2.RefreshRow(selRows[0]);
                _ui.xctlCancelItemReason.Text = reason;
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Keeps the remarks and reason boxes in step with the focused cancelled-item row.
        /// </summary>
        void gridView2_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                _ui.xctlCancelItemRemarks.EditValue = (sender as GridView).GetFocusedRowCellValue("Remarks");
                _ui.xctlCancelItemReason.EditValue = (sender as GridView).GetFocusedRowCellValue("Reason");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Copies the focused row's remarks into the remarks box after a cell value change.
        /// </summary>
        void gridView2_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                _ui.xctlCancelItemRemarks.EditValue = (sender as GridView).GetFocusedRowCellValue("Remarks");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Cells of rows whose Saved value is 1 cannot be edited; the remarks and reason boxes are
        /// still filled from the first selected row.
        /// </summary>
        void gridView2_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                int[] selRows = _ui.gridView2.GetSelectedRows();
                if (selRows.Length == 0) return;

                int isSaved = DBValueToCLRConverter.ToInt(_ui.gridView2.GetRowCellValue(selRows[0], "Saved"), 0);
                if (isSaved == 1)
                    e.Cancel = true;

                _ui.xctlCancelItemRemarks.Text = DBValueToCLRConverter.ToString(_ui.gridView2.GetRowCellValue(selRows[0], "Remarks"), "");
                _ui.xctlCancelItemReason.Text = DBValueToCLRConverter.ToString(_ui.gridView2.GetRowCellValue(selRows[0], "Reason"), "");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// While a cell is being edited, both the remarks and reason boxes show the value being
        /// typed, whichever column it is in.
        /// </summary>
        void gridView2_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                _ui.xctlCancelItemRemarks.Text = DBValueToCLRConverter.ToString(e.Value, "");
                _ui.xctlCancelItemReason.Text = DBValueToCLRConverter.ToString(e.Value, "");
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Colors the text of each cell by the row's multi-price action: P is medium blue, L is
        /// purple, and anything else is black.
        /// </summary>
        void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                GridView view = sender as GridView;
                string multiPriceAction = (string)view.GetRowCellValue(e.RowHandle, view.Columns["MultiPriceActionInPOS"]);
                if (multiPriceAction == "P")
                    e.Appearance.ForeColor = Color.MediumBlue;
                else if (multiPriceAction == "L")
                    e.Appearance.ForeColor = Color.Purple;
                else
                    e.Appearance.ForeColor = Color.Black;

                // Runs on every drawn cell, so the footer totals are recalculated whenever the
                // grid repaints.
                CalculateTotals();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Decides how the rate cell may be edited, and runs only for the Rate column. An item has
        /// several applicable prices when its price table has more than one row.
        /// </summary>
        void gridView1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool isDiffBuyers = false;
            try
            {
                if (_ui.gridView1.FocusedColumn.FieldName.ToUpper() != "RATE") return;

                int allow = 0;
                allow = Convert.ToInt32(PolicySettingReader.Read("AllowPriceOverwrite"));
                decimal? taxAmount;
                decimal? suppliedPrice;

                DataRow itemDetails = _ui.gridView1.GetFocusedDataRow();
                string barcode = DBValueToCLRConverter.ToString(itemDetails["BARCODE"], "");

                ItemInfo itemInfo = ItemInfo.Get(barcode, true);
                DataTable itemMultiPrice = new DataTable();
                if (itemInfo.MultiPriceActionInPOS.ToUpper() == "L")
                {
                    itemMultiPrice = _POSOrder.GetApplicablePricesList(itemInfo, out taxAmount, out suppliedPrice, AppContext.CurrentDate);
                }
                else
                    itemMultiPrice = _POSOrder.GetApplicablePrices(itemInfo, out taxAmount, out suppliedPrice, AppContext.CurrentDate);

                if (itemMultiPrice != null)
                    isDiffBuyers = itemMultiPrice.Rows.Count > 1 ? true : false;


                // If the item does not allow price change and AllowPriceOverwrite is 1, a single
                // price cancels editing, while several prices leave only the button for the popup.
                // If the item allows price change and the policy is 1, the rate can be typed.
                // Other combinations leave the editor as it was.
                if (!itemInfo.AllowPriceChangeInPOS)
                {
                    if (allow == 1)
                    {
                        if (!isDiffBuyers)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            _ui.repositoryItemButtonEditRate.ReadOnly = true;
                            _ui.repositoryItemButtonEditRate.TextEditStyle = TextEditStyles.HideTextEditor;
                        }
                    }
                }
                else
                {
                    if (allow == 1)
                    {
                        _ui.repositoryItemButtonEditRate.ReadOnly = false;
                        _ui.repositoryItemButtonEditRate.TextEditStyle = TextEditStyles.Standard;
                    }
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        //Rate and MULTI-PRICE
        void repositoryItemButtonEditRate_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Runs the multi-price choice for the focused row as of the current date, then
            // refreshes the totals.
            try
            {
                SelectItemMultiPrices(_ui.gridView1, AppContext.CurrentDate);
                CalculateTotals();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        /// <summary>
        /// Only changes to the rate column are handled. Amount is set to rate times the row's Qty,
        /// for example 150 × 2 = 300. A missing value counts as 0.
        /// </summary>
        void View_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (e.Column.Name != "colRate") return;
                e.Column.View.BeginUpdate();
                decimal rate = DBValueToCLRConverter.ToDecimal(e.Value, 0);
                decimal itemQty = DBValueToCLRConverter.ToDecimal(e.Column.View.GetRowCellValue(e.RowHandle, e.Column.View.Columns["Qty"]), 0);
                e.Column.View.SetRowCellValue(e.RowHandle, e.Column.View.Columns["Amount"], rate * itemQty);
                e.Column.View.EndUpdate();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        /// <summary>
        /// Runs only for the back office, and only when the Rate cell of a selected row has a
        /// non-null editor value. The row's PriceChangeLimit must be nonzero for the check to run.
        /// </summary>
        void GridView1_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (_callerModuleType == CallerModuleType.BackOffice)
            {
                GridView view = sender as GridView;
                if (_ui.gridView1.GetSelectedRows().Length == 0) return;
                int selRow = _ui.gridView1.GetSelectedRows()[0];
                object a = _ui.gridView1.GetRowCellValue(selRow, "ItemId");
                object o = _ui.gridView1.ActiveEditor.EditValue;
                if (o == null) return;
                if (_ui.gridView1.FocusedColumn.FieldName.ToUpper() != "RATE") return;
                itemId = DBValueToCLRConverter.ToString(a, "");
                decimal rsp = DBValueToCLRConverter.ToDecimal(o, 0);

                decimal priceChangePercent = DBValueToCLRConverter.ToDecimal(_ui.gridView1.GetRowCellValue(selRow, "PriceChangeLimit"), 0);
                decimal originalPrice = DBValueToCLRConverter.ToDecimal(_ui.gridView1.GetRowCellValue(selRow, "Rate"), 0);
                decimal lowP;
                decimal hiP;
                decimal actualESP = 0;
                decimal Modifiedper = Math.Round(actualESP * priceChangePercent / 100);

                if (priceChangePercent != 0)
                {
                    // To check price modification is allowed or not
                    if (!_POSOrder.IsChangedItemRateValid(itemId, rsp, originalPrice, priceChangePercent, out lowP, out hiP, out actualESP))
                    {
                        e.Value = _ui.gridView1.ActiveEditor.OldEditValue;
                        e.ErrorText = string.Format("Price should be within the price change Limit specified by Head Office. Price change limit(%) : {0} .\nAllowed price modification range : {1}(Lower) - {2}(Higher)",
                            Math.Round(priceChangePercent, 2), lowP, hiP);
                        e.Valid = false;
                    }
                }
            }
        }
        private bool isChangedRateWithinLimit(decimal rate)
        {
            return true;
        }

        /// <summary>
        /// Opens the user defined fields dialog through ShowUDFInformation.
        /// </summary>
        void btnOtherInfo_Click(object sender, EventArgs e)
        {
            try
            {
                ShowUDFInformation();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        /// <summary>
        /// Holds the session id read by the last call to IsSessionActive.
        /// </summary>
        private int _sessionId;

        /// <summary>
        /// A session counts as active only when the application holds a SessionInfo setting whose
        /// POSSessionId is above zero. btnSave_Click checks this before opening the deposit view.
        /// </summary>
        public bool IsSessionActive()
        {
            if (AppContext.HasSettings<IXLEDEX.POS.Terminal.Business.POSSessionInfo>("SessionInfo"))
            {
                _sessionId = AppContext.GetSetting<IXLEDEX.POS.Terminal.Business.POSSessionInfo>("SessionInfo").POSSessionId;
                if (_sessionId > 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        #endregion

        #region Event Declaration
        /// <summary>
        /// Occurs when [POSOrder added].
        /// </summary>
        public event EventHandler<GlobalEventArgs> POSOrderAdded;

        /// <summary>
        /// Called when [POSOrder added].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GlobalEventArgs"/> instance containing the event data.</param>
        private void OnPOSOrderAdded(object sender, GlobalEventArgs e)
        {
            // The event field is null when nothing is subscribed, so it is raised only when it has
            // at least one handler. btnSave_Click calls this after saving a new order, passing the
            // order id.
            if (POSOrderAdded != null)
                POSOrderAdded(sender, e);
        }

        /// <summary>
        /// Occurs when [POSOrder updated].
        /// </summary>
        public event EventHandler<GlobalEventArgs> POSOrderUpdated;
        /// <summary>
        /// Called when [POSOrder updated].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GlobalEventArgs"/> instance containing the event data.</param>
        private void OnPOSOrderUpdated(object sender, GlobalEventArgs e)
        {
            // Same pattern as OnPOSOrderAdded; btnSave_Click calls this after saving an existing
            // order.
            if (POSOrderUpdated != null)
                POSOrderUpdated(sender, e);
        }
        #endregion
    }
}
