/*
 * Implements the bill operations of the invoice screen's presentation model: scanning items or
 * delivery slips into the current bill, finding and removing lines, opening and closing cashier
 * sessions, holding, clearing and reprinting bills. Each public method checks terminal or session
 * state, asks the user through message boxes where needed, hands the real work to the _invoice
 * business object or to _terminal, and then raises property-change or bill events so bound
 * controls refresh. AddItem is the longest path: the scanned code in _barCode is normalised,
 * resolved to an item, priced according to the item's multi-price action, checked against stock
 * and added. Along the way it keeps its state in shared fields (_item, _applicableMRP,
 * _applicableRSP, _finalRSP, _finalQty). It also reads _priceSelected and
 * _priceAndQtyChangeAccepted after the price and quantity popups to decide whether to stop before
 * adding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Security.Business;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using Common.Types.ItemScan;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business;
using NPOS.Types.ItemMaster;
using NPOS.Types.Terminal;
using IXLEDEX.Report.UI;
using NPOS.Types.Report.POS;
using IXLEDEX.CrystalReports;
using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
using NPOSTypes = NPOS.Types;
using AppContext = VeldeBex.AppContext;

using CustomerInfo = NPOS.Types.Customer.CustomerInfo;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class InvoicePresentation : PresentationModelBase
    {
        /// <summary>
        /// With isDeliverySlip false the scanned code in _barCode becomes one priced bill line.
        /// With true, the delivery slip named by BarCode is converted into sale lines and the
        /// bill's customer may be taken from the slips.
        /// </summary>
        public void AddItem(bool isDeliverySlip)
        {
            bool isSameItemExists = false;
            DataTable applicablePrices = null;
            decimal? applicableMRP, applicableRSP;
            applicableMRP = null;
            applicableRSP = null;
            // Delivery-slip terminals may add without an open session; every other terminal mode
            // must have one, otherwise the user is warned and the bill is left unchanged.
            if (_terminal.POSMode != NPOS.Types.Terminal.POSMode.DeliverySlip)
            {
                if (!_terminal.CurrentSession.HasValue)
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                    return;
                }
            }
            if (!isDeliverySlip)
            {
                decimal weighedQty = 0;
                string barcodeplu = string.Empty;
                if (string.IsNullOrEmpty(_barCode))
                    return;
                // Leading zeros are stripped so "000123" and "123" look up the same item; a code
                // made only of zeros becomes empty and is dropped by the check after the weighing
                // step.
                _barCode = _barCode.TrimStart('0');
                if (_terminal.IsWeighingMachineIntegrated)
                {
                    // The scanned code and the terminal's separator are passed in; a false result
                    // throws InvalidBarcodeException carrying whatever barcodeplu came back, and
                    // weighedQty is used further down for the quantity.
                    if (!IsScannedBarcodeValid(_barCode, _terminal.WeighingMachineSeparator, out barcodeplu,
                                        out weighedQty))
                        throw new InvalidBarcodeException(barcodeplu);

                    // A non-empty barcodeplu replaces the scanned code, so the item lookup, the
                    // repeat-scan check and the delivery of the sales-person prompt all use that
                    // value.
                    if (!string.IsNullOrEmpty(barcodeplu))
                        _barCode = barcodeplu;
                }
                if (string.IsNullOrEmpty(_barCode))
                    return;
                _item = ItemInfo.Get(_barCode, true);
                if (!_item.HasValue)
                    throw new InvalidBarcodeException(_barCode);
                // A positive quantity already on the bill for this code marks a repeat scan, which
                // later suppresses the sales-person prompt for items without an auto quantity
                // popup.
                decimal scannedItemQty = _invoice.GetTotalQtyofScannedItemInCurrentBill(_barCode);
                if (scannedItemQty > 0)
                    isSameItemExists = true;
                // Master prices are the default; the multi-price branches below only replace them
                // when a single applicable price is found.
                _applicableMRP = _item.MRP;
                _applicableRSP = _item.RSP;
                // Weighed quantity is scaled by the sale factor, e.g. 1.25 weighed with SaleFactor
                // 1 gives 1.25; without a weight one sale-factor unit is used, e.g. SaleFactor 6
                // gives 6.
                if (_terminal.IsWeighingMachineIntegrated && weighedQty > 0)
                {
                    _finalQty = weighedQty * _item.SaleFactor;
                }
                else
                    _finalQty = _item.SaleFactor;
                // _finalRSP is a field, so it is reset here to keep a value from the previous scan
                // from reaching this line's AddItem call.
                _finalRSP = null;
                // "N" keeps master prices, "L" and "P" look up applicable prices through two
                // different invoice calls, and any other action leaves the master prices set
                // above.
                if (_item.MultiPriceActionInPOS.ToUpper() == "N")
                {
                    _applicableRSP = _item.RSP;
                    _applicableMRP = _item.MRP;
                }
                else if (_item.MultiPriceActionInPOS.ToUpper() == "L")
                {
                     //LocationWisePromo LW
                     applicablePrices = _invoice.GetApplicablePricesList(_item, out applicableRSP, out applicableMRP);
                    // No price table falls back to master prices, exactly one row uses the prices
                    // returned through the out parameters, and more rows open the multi-price
                    // chooser.
                    if (applicablePrices == null)
                    {
                        _applicableMRP = _item.MRP;
                        _applicableRSP = _item.RSP;
                    }
                    else if (applicablePrices.Rows.Count == 1)
                    {
                        _applicableMRP = applicableMRP;
                        _applicableRSP = applicableRSP;
                    }
                    else
                        ShowMultiPriceUI(_item, applicablePrices);
                }
                else if (_item.MultiPriceActionInPOS.ToUpper() == "P")
                {
                     //MdependentPromo MD
                     applicablePrices = _invoice.GetApplicablePrices(_item, out applicableRSP, out applicableMRP);
                    // Same three-way choice as the "L" branch, but the prices come from
                    // GetApplicablePrices.
                    if (applicablePrices == null)
                    {
                        _applicableMRP = _item.MRP;
                        _applicableRSP = _item.RSP;
                    }
                    else if (applicablePrices.Rows.Count == 1)
                    {
                        _applicableMRP = applicableMRP;
                        _applicableRSP = applicableRSP;
                    }
                    else
                        ShowMultiPriceUI(_item, applicablePrices);
                }

                // Only "P" items stop here: with several prices and _priceSelected still 0 nothing
                // is added. "L" items carry on with whatever prices are in the fields after the
                // chooser closes.
                if (_item.MultiPriceActionInPOS.ToString().ToUpper() == "P")
                {
                    if (_priceSelected == 0 && applicablePrices != null && applicablePrices.Rows.Count > 1)
                        return; //Return from here if there are more than one price.
                }

                // The popup receives the current RSP and quantity; when _priceAndQtyChangeAccepted
                // is 0 afterwards the scan is abandoned before any stock check or add.
                if (_item.AutoQtyPopup)
                {
                    ShowAutoQtyPopupUI(_item, _applicableRSP, _finalQty.Value, false);
                }
                if (_priceAndQtyChangeAccepted == 0 && _item.AutoQtyPopup)
                    return;

                decimal stockQty;

                // stockQty is filled through the out parameter and drives the shortage test below.
                var isStockQtyAvailable = _invoice.IsStockQtyAvailable(_item.ItemId, out stockQty);
                string validationMethodName = "";
                bool addItem = false;
                int posBillItemsSerialNumber = 0;
                // Stock is enforced only for sales of inventory items; in return mode or for
                // non-inventory items the line is added without looking at stock.
                if (!(_invoice.ReturnMode) && _item.IsInventoryItem)
                {
                    // A shortage such as stock 2 against _finalQty 3 lets the negative-stock mode
                    // decide: "Warn" asks and adds on Yes, "Ignore" adds, "Stop" warns and
                    // returns.
                    if (stockQty < _finalQty)
                    {
                        if (DeriveNegativeStockMode(_item) == "Warn")
                        {
                            if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn")), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                // The returned serial number identifies the new bill line and is
                                // later raised through OnItemSelectionChanged so the grid can
                                // select it.
                                posBillItemsSerialNumber = _invoice.AddItem(_item, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out validationMethodName, null, false);
                                addItem = true;
                                // The beep is silenced by the mere presence of the ScannerBeepOff
                                // key in the application settings; its value is not read.
                                if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                                    Console.Beep(800, 100);
                            }
                        }
                        else if (DeriveNegativeStockMode(_item) == "Ignore")
                        {
                            posBillItemsSerialNumber = _invoice.AddItem(_item, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out validationMethodName, null, false);
                            addItem = true;
                            if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                                Console.Beep(800, 100);
                        }
                        else if (DeriveNegativeStockMode(_item) == "Stop")
                        {
                            WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock")), MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else if (stockQty >= _finalQty)
                    {
                        posBillItemsSerialNumber = _invoice.AddItem(_item, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out validationMethodName, null, false);
                        addItem = true;
                        if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                            Console.Beep(800, 100);
                    }
                }
                else
                {
                    posBillItemsSerialNumber = _invoice.AddItem(_item, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out validationMethodName, null, false);
                    addItem = true;
                    if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                        Console.Beep(800, 100);
                }
                // Follow-up steps run only when a line was actually added on one of the paths
                // above.
                if (addItem)
                {
                    OnItemSelectionChanged(this, new GlobalEventArgs(posBillItemsSerialNumber));
                    string currenTaggedSalesPerson = string.Empty;
                    
                    // When tagging is mandatory the prompt is pre-filled with the bill's tagged
                    // sales person, except in call-centre mode. Auto-quantity items always prompt;
                    // other items prompt only on the first scan of that code.
                    if (_invoice.IsSalesPersonTaggingMandatory())
                    {
                        if (_terminal.POSMode != POSMode.CallCentre)
                        {
                            if (_invoice.TaggedSalesPerson.HasValue)
                                currenTaggedSalesPerson = _invoice.TaggedSalesPerson.SalesPersonNo;
                        }
                        if (_item.AutoQtyPopup)
                            ShowSalesPersonUI(currenTaggedSalesPerson);
                        else {
                            if (isSameItemExists)
                                return;
                            else
                            ShowSalesPersonUI(currenTaggedSalesPerson);
                        }
                    }
                }
            }
            else // Add Items from Delivery Slips
            {
                // All lines of the slip are added as sales first; the customer logic below then
                // looks at every slip tagged to the bill.
                _invoice.AddItemsByDeliverySlip(BarCode, DeliverySlipOperations.ConvertToSale);
                // A bill without a customer, meaning a null or blank id, takes the first slip
                // customer found.
                if (_invoice.Customer.CustomerId == null ||
                    _invoice.Customer.CustomerId.Trim() == "")
                {
                    var obj = _invoice.POSBillDeliverySlips.Where(obj1 => !string.IsNullOrWhiteSpace(obj1.CustomerId)).FirstOrDefault();
                    var cmpCustID = obj!=null? (obj.CustomerId):"";
                    if (!string.IsNullOrEmpty(cmpCustID))
                    {
                        CustomerInfo _info = CustomerInfo.Get(cmpCustID);
                        _invoice.AssignCustomer(_info,true);
                    }
                }
                else
                {
                    // A bill that already has a customer is reassigned only when the slips name
                    // exactly one distinct customer: slips C1, C1 and blank give C1, while C1 and
                    // C2 leave the bill's customer alone.
                    List<string> result = _invoice.POSBillDeliverySlips
                        .Where(obj => !string.IsNullOrWhiteSpace(obj.CustomerId)).Select(o => o.CustomerId)
                        .Distinct().ToList();
                    if (result.Count == 1)
                    {
                        var obj = _invoice.POSBillDeliverySlips.Where(obj1 => !string.IsNullOrWhiteSpace(obj1.CustomerId)).FirstOrDefault();
                        var cmpCustID = obj!=null? (obj.CustomerId):"";
                        if (!string.IsNullOrEmpty(cmpCustID))
                        {
                            CustomerInfo _info = CustomerInfo.Get(cmpCustID);
                            _invoice.AssignCustomer(_info,true);
                        }
                    }
                }
                // Counts the slips converted into this bill; New resets it to 0 on non-POS
                // terminals, and Hold overwrites it with the held-bill count.
                _billOnHoldOrNoOfTaggedDS++;

            }
        }
        /// <summary>
        /// Sets the promotion label for the current item from the invoice's applicable promotions
        /// table.
        /// </summary>
        public void ShowApplicablePromos()
        {
            DataTable promos = _invoice.GetApplicablePromos();
            string itemid = string.Empty;

            // Without a current item the filter uses an empty id, so only promotion rows with an
            // empty ItemId match.
            if (_item != null)
                itemid = _item.ItemId;

            // ToTable(true) removes duplicate rows across all columns, so two rows for the item
            // that differ in any column still count as two and yield "MULTIPLE".
            var promoName = promos.DefaultView.ToTable(true)
                                 .Select("ItemId = '" + itemid + "'");
            if (promoName.Length > 1)
                ApplicableItemLevelPromotion = "MULTIPLE";
            else if (promoName.Length == 1)
                ApplicableItemLevelPromotion = promoName[0]["PromoName"].ToString();
            else
                ApplicableItemLevelPromotion = "";

        }

        /// <summary>
        /// Moves the grid to the next bill line whose name contains searchString, starting after
        /// currentSerial and wrapping to the top once.
        /// </summary>
        public void FindItem(int currentSerial, string searchString)
        {
            // Single quotes are doubled so a search such as O'Neil stays valid inside the
            // DataTable filter expression; null is treated as an empty search, which matches every
            // line.
            string filterText = (searchString ?? string.Empty).Replace("'", "''");
            DataRow[] drs = (_invoice.POSBillItems).Select(string.Format("SerialNo > {0} AND ItemName like '%{1}%'", currentSerial, filterText));

            if (drs.Length == 0)
            {
                // No match after the current item: search again from the first item.
                if (currentSerial > 1)
                {
                    DataRow[] allDRS = (_invoice.POSBillItems).Select(string.Format("SerialNo >= {0} AND ItemName like '%{1}%'", 1, filterText));
                    if (allDRS.Length == 0)
                        throw new Exception("The invoice is in SEARCH mode.\n\nNo matching items found in this invoice.");
                    else
                    {
                        // A missing SerialNo converts to -1, and Find returns a negative position
                        // when the serial is not in the binding source; both leave the grid
                        // position unchanged.
                        int serialNum = DBValueToCLRConverter.ToInt(allDRS[0]["SerialNo"], -1);
                        int dsPos = _posBillItemsBindingSource.Find("SerialNo", serialNum);
                        if (dsPos >= 0)
                            _posBillItemsBindingSource.Position = dsPos;
                    }
                }
                else
                {
                    throw new Exception("The invoice is in SEARCH mode.\n\nNo matching items found in this invoice.");
                }
            }
            else
            {
                int serialNo = DBValueToCLRConverter.ToInt(drs[0]["SerialNo"], -1);
                int dsPosition = _posBillItemsBindingSource.Find("SerialNo", serialNo);
                if (dsPosition >= 0)
                    _posBillItemsBindingSource.Position = dsPosition;
            }
        }

        /// <summary>
        /// Removes the selected line when one is selected, but refreshes the view and the
        /// bill-dependent states either way.
        /// </summary>
        public void RemoveItem()
        {
            if (_selectedItemSerial > 0)
                _invoice.RemoveItem(_selectedItemSerial);

            // This part is required to update the dataview linked to ultrawingrid elements
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);

            // The promotion label is recomputed because the removed line may have been the one it
            // described.
            ShowApplicablePromos();

            // These enable states are raised so bound buttons re-read them after the bill's
            // content changed.
            OnPropertyChanged("ReturnModeEnabled");
            OnPropertyChanged("AssignCustomerEnabled");
            OnPropertyChanged("ClearCustomerEnabled");
            OnPropertyChanged("NewCustomerEnabled");

        }

        /// <summary>
        /// Both session buttons are refreshed because creating a session flips which of them
        /// applies.
        /// </summary>
        public void CreateSession()
        {
            _terminal.CreateSession();
            OnPropertyChanged("CreateSessionEnabled");
            OnPropertyChanged("CloseSessionEnabled");
            WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_SessionCreated")), MessageBoxIcon.Information);
        }

        /// <summary>
        /// Closes the open session after confirmation, normally or blind depending on isBlind, and
        /// may then show the drawer summary for the session just closed.
        /// </summary>
        public void CloseSession(bool isBlind)
        {
            int sessionNo = 0;
            if (!_terminal.CurrentSession.HasValue)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                return;
            }

            // The session id is read before the close so the drawer summary below still refers to
            // the session that was closed.
            sessionNo = _terminal.CurrentSession.POSSessionId;

            // Answering No leaves the session open and nothing else happens.
            if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_AskToCloseSessionOnZOut")), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            if (isBlind)
                _terminal.CloseSessionBlind();
            else
                _terminal.CloseSession();

            WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ZOutOperationSuccessful")), MessageBoxIcon.Information);
            OnPropertyChanged("CreateSessionEnabled");
            OnPropertyChanged("CloseSessionEnabled");

            // The session is already closed at this point; failures while building or showing the
            // report are only routed through the WinFormUIPolicy exception policy and rethrown
            // when it asks for that.
            try
            {
                // The policy value is converted with Convert.ToBoolean, so the report is skipped
                // unless the policy reads as true.
                if (!Convert.ToBoolean(PolicySettingReader.Read("AllowDrawerSummaryView")))
                    return;

                var _posReportModel = Unity.Instance.Resolve<IPOSReportModel>();
                var reportData = _posReportModel.GetDrawerSummaryReportData(sessionNo);

                // The report layout file is looked up in the system report folder by this fixed
                // name.
                string repName = "DSMain.rpt";
                String reportPath = Path.Combine(AppContext.SystemReportPath, repName);

                var _reportManager = Unity.Instance.Resolve<CrystalReportManager>();
                _reportManager.ViewReport("DrawerSummary", reportPath, reportData, false);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Shows the drawer summary of the open session after three checks in order: an open
        /// session, the AllowDrawerSummaryView policy, and a terminal that is not in delivery-slip
        /// mode.
        /// </summary>
        public void ViewDrawerSummary()
        {
            if (!_terminal.CurrentSession.HasValue)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                return;
            }
            if (!Convert.ToBoolean(PolicySettingReader.Read("AllowDrawerSummaryView")))
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_DrawerSummaryViewingNotAllowed")), MessageBoxIcon.Warning);
                return;
            }
            if (_terminal.POSMode == POSMode.DeliverySlip)
            {
                WindowsHelper.ShowMessage("Drawer summary report cannot be viewed from Delivery Slip terminal.", MessageBoxIcon.Warning);
                return;
            }
            try
            {
                string repName = "DSMain.rpt";
                String reportPath = Path.Combine(AppContext.SystemReportPath, repName);

                var _posReportModel = Unity.Instance.Resolve<IPOSReportModel>();
                // The current session id is used here, unlike CloseSession, which uses the id
                // captured before closing.
                int sessionId = _terminal.CurrentSession.POSSessionId;
                var reportData = _posReportModel.GetDrawerSummaryReportData(sessionId);

                var _reportManager = Unity.Instance.Resolve<CrystalReportManager>();
                _reportManager.ViewReport("DrawerSummary", reportPath, reportData, false);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
           
        }
        /// <summary>
        /// Returns an empty string without calling the invoice when no line is selected (serial 0);
        /// otherwise passes the invoice's string back to the caller.
        /// </summary>
        public string ToggleSaleReturn(bool isReturn)
        {
            if (_selectedItemSerial == 0)
                return "";

            return _invoice.ToggleSaleReturn(_selectedItemSerial, isReturn);
        }

        /// <summary>
        /// Clears the bill-level sales-person tag and the selected line's sales person, then blanks
        /// the displayed name.
        /// </summary>
        public void RemoveTaggedSalesPerson()
        {
            _invoice.UntagSalesPerson();
            _invoice.RemoveSalesPersonFromItem(_selectedItemSerial);
            ItemSalesPerson = string.Empty;
        }

        /// <summary>
        /// Returns false with a warning for an empty bill; otherwise reports whether the selected
        /// line has a sales person.
        /// </summary>
        public bool CheckIfAnySalesPersonIsTaggedForCurrentItem()
        {
            if (_invoice.POSBillItems.Rows.Count == 0)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded_SalesPersonRemovalNotPossible")), MessageBoxIcon.Warning);
                return false;
            }

            // Select returns the typed rows of the bill table, so they are cast to POSBillItem to
            // read the sales-person column through IsSalesPersonIdNull.
            POSBillItem[] item = (POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);
            if (item[0].IsSalesPersonIdNull())
                return false;

            return true;
        }


        /// <summary>
        /// True exactly when the invoice's Customer reports HasValue.
        /// </summary>
        public bool CheckIfAnyCustomerIsTagged()
        {
            if (_invoice.Customer.HasValue)
                return true;

            return false;
        }

        /// <summary>
        /// Resets the screen for a new bill: extra task pad views, slip or hold counter, loyalty
        /// settings, promotion label and the invoice itself.
        /// </summary>
        public void New()
        {
            Region taskPadRegion = RegionManager.Instance.GetRegion(NPOSTypes.RegionNames.POSRegions.TaskPad);
            // Only the three base task pad views survive; every other view registered in the
            // region is removed.
            foreach (ViewPart viewpart in taskPadRegion.GetAllViews())
            {
                if (viewpart.RegisteredName != "TaskPad" &&
                    viewpart.RegisteredName != "TaskPadForDS" &&
                    viewpart.RegisteredName != "TaskPadForCC")
                    taskPadRegion.RemoveView(viewpart.RegisteredName);
            }
            // On POS terminals the counter holds the held-bill count and is left as it is.
            if (_terminal.POSMode != POSMode.POS)
                BillsOnHoldOrNoOfTaggedDS = 0;
             
            // Loyalty settings are cleared for the loyalty type in use, while any ERCoupon setting
            // is removed whatever the loyalty type.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz)
                AppContext.RemoveSetting<EasyRewardzSettings>("EasyRewardzSettings");
            
            if (AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon")) 
                AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");

            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
            {
                if (AppContext.HasSettings<EMRPointResponseData>("EMRPointResponseData"))
                {
                    AppContext.RemoveSetting<EMRPointResponseData>("EMRPointResponseData");
                }

                if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
                {
                    AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                }
            } 
            
            // The label is cleared and raised explicitly before the invoice resets, and
            // ShowApplicablePromos below then recomputes it against the emptied bill.
            ApplicableItemLevelPromotion = string.Empty;
            OnPropertyChanged("ApplicableItemLevelPromotion");
            _invoice.New();
            // To clear the dependento promo and location wise promo dictionary.
            _invoice.clearDictionary();
            ShowApplicablePromos();
            OnBillCleared(this, new GlobalEventArgs(EventArgs.Empty));
        }

        /// <summary>
        /// Parks the current bill; an applied loyalty coupon must be released first, and declining
        /// that release cancels the whole hold.
        /// </summary>
        public void Hold()
        {
            // Keeps the value 1, meaning no online print request was sent, unless the print call
            // below changes it.
            int onlinePrintingState = 1;  // To indicate no POSOnline printing request was sent.
            if (_invoice.POSBillItems.Rows.Count == 0)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), MessageBoxIcon.Warning);
                return;
            }

            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.EasyRewardz && AppContext.HasSettings<EasyRewardzCoupon>("ERCoupon"))
            {
                var erIntegrator = Unity.Instance.Resolve<EasyRewardIntegrator>();
                var ERCoupondata = AppContext.GetSetting<EasyRewardzCoupon>("ERCoupon");
                string status = string.Empty;
                string reasonFailure = string.Empty;

                if (WindowsHelper.ShowMessage(
                    $"The coupon benefit would be cleared if the bill is hold. Do you want to proceed?", MessageBoxIcon.Error, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    string _couponDiscountType = ERCoupondata.CouponDiscountType;
                    string _couponCode = String.Empty;

                    // The coupon is released with the external service before its item-level
                    // discounts and the ERCoupon setting are cleared, so the bill is held without
                    // the benefit.
                    erIntegrator.UnblockCoupon(ERCoupondata.RequestId, ERCoupondata.CouponCode, out status, out reasonFailure);

                    // Clear all the item level benefits added by ERCoupon Application.
                    _invoice.ClearEasyRewardzBillDiscountFromItems();
                    AppContext.RemoveSetting<EasyRewardzCoupon>("ERCoupon");
                }
                else
                {
                    return;
                }

            }

            if (AppContext.HasSettings<EMRCoupon>("EMRCoupon"))
            {
                if (WindowsHelper.ShowMessage(
                    $"The coupon benefit would be cleared if the bill is hold. Do you want to proceed?", MessageBoxIcon.Error, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    var emrIntegrator = Unity.Instance.Resolve<EMRIntegrator>();
                    Logger.LogToFile("Loading EMR settings...");
                    emrIntegrator.LoadSettings();
                    Logger.LogToFile("EMR settings are loaded...");
                    string emrStatus = string.Empty;
                    string emrFailureReason = string.Empty;
                    Logger.LogToFile("Releasing coupon..");
                    // A failed EMR release is shown and logged but does not stop the hold, and the
                    // EMRCoupon setting is removed in both cases.
                    emrIntegrator.ClearCouponRedemption(out emrStatus, out emrFailureReason);
                    if (string.IsNullOrEmpty(emrFailureReason))
                        Logger.LogToFile("Coupon is released.");
                    else
                    {
                        WindowsHelper.ShowMessage("Coupon not released.Reason : " + emrFailureReason, MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        Logger.LogToFile("Coupon not released.Reason : " + emrFailureReason);
                    }
                    AppContext.RemoveSetting<EMRCoupon>("EMRCoupon");
                }
                else
                {
                    return;
                }
            }

            // A positive id refreshes the held-bill count from the terminal and shows the id to
            // the user.
            int holdBillId = _invoice.Hold();
            if (holdBillId > 0)
            {
                BillsOnHoldOrNoOfTaggedDS = _terminal.GetNumberofBillsOnHold();
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_POSHoldBillAdded"), holdBillId), MessageBoxIcon.Information);
            }

            // Check whether to print after put on hold
            if (_terminal.POSMode != NPOS.Types.Terminal.POSMode.DeliverySlip)
            {
                // Printing after hold applies only outside delivery-slip mode and only when online
                // printing is enabled.
                if (OnlinePrintingEnabled)
                    TerminalPrintManager.Print(ReportType.Invoice, holdBillId, _invoice.OnlinePrintingState, onlinePrintingState = 1);
            }

            // The bill-cleared event is raised at the end of every hold that gets past the coupon
            // prompts.
            OnBillCleared(this, new GlobalEventArgs(EventArgs.Empty));
        }
        public void SetPrinterState()
        {
            // After the invoice changes its printer state the print button caption is refreshed.
            _invoice.SetPrinterState();
            OnPropertyChanged("PrintButtonText");
        }

        public void SetReturnMode()
        {
            // Return mode affects the return button caption and whether order items can be
            // selected, so both are refreshed.
            _invoice.SetReturnMode();
            OnPropertyChanged("ReturnButtonText");
            OnPropertyChanged("OrderItemSelectionEnabled");
        }


        /// <summary>
        /// Reprints the terminal's last bill when its age is within the back-dated reprint policy,
        /// then records the extra print.
        /// </summary>
        public void ReprintLastBill()
        {
            DateTime billDate = DateTime.Now;
            string billNumber = string.Empty;
            int totalBillsReprinted = 0;

            // A bill id of 0 or less means there is nothing to reprint, and the method ends
            // silently.
            int billId = _invoice.GetLastBillId(_terminal.TerminalId, out billDate, out billNumber);

            if (billId > 0)
            {
                try
                {
                    // A null policy value means any bill age is allowed; otherwise the limit
                    // counts back from AppContext.CurrentDate, not the machine clock.
                    int? reprintAllowedBackDatedDays = (int?)PolicySettingReader.Read("AllowBackDatedReprintPosBill");
                    DateTime? lastAllowableDate = null;
                    if (reprintAllowedBackDatedDays != null)
                        lastAllowableDate = AppContext.CurrentDate.AddDays(-Convert.ToInt32(reprintAllowedBackDatedDays));

                    // E.g. a policy of 3 days with a current date of the 10th gives the 7th: a
                    // bill from the 6th is refused and one from the 7th prints.
                    if (lastAllowableDate != null && billDate.Date < lastAllowableDate.Value.Date)
                    {
                        // its exceeds the policy
                        string recStr = string.Format("The bill '{0}' was generated on '{1}'." +
                                                      "\n\nYou are allowed to print backdated bills " +
                                                      "upto '{2}' ('{3}' days prior to today) as per policy.",
                            billNumber, billDate.Date.ToString("dd-MMM-yyyy"),
                            lastAllowableDate.Value.Date.ToString("dd-MMM-yyyy"),
                            reprintAllowedBackDatedDays.Value);

                        
                        WindowsHelper.ShowMessage(recStr, MessageBoxIcon.Stop, MessageBoxButtons.OK);
                        return;
                    }

                    totalBillsReprinted = 1; 

                    // The print count and the audit row are written only after the print call
                    // returns, so a print that throws leaves both untouched.
                    TerminalPrintManager.Print(ReportType.ReprintLastBill, billId, _invoice.OnlinePrintingState, totalBillsReprinted);

                    // Updating print count on successful bill reprint
                    _invoice.IncrementPrintCount(billId, totalBillsReprinted);
                    _invoice.InsertReprintBillAuditDet(billId, totalBillsReprinted);
                }
                catch (Exception ex)
                {
                    // Every failure in this block, including policy reading and printing, is
                    // logged with its full exception and shown to the user as its type and
                    // message.
                    Logger.LogToFile("Error while printing invoice - InvoicePresentation.ReprintLastBill()...");
                    Logger.LogError(ex);

                    string errMsg = "Error occured while printing the bill. Reason is specified below. For detailed error information, refer the log file."
                                    + Environment.NewLine + Environment.NewLine + ex.GetType().Name + ": " + ex.Message;

                    WindowsHelper.ShowMessage(errMsg, MessageBoxIcon.Stop);
                    return;
                }
            }

        }
    }
}
