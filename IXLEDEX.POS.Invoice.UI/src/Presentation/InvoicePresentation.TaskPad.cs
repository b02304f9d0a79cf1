/*
 * Handles the task-pad commands of the invoice screen. Each method either calls the invoice or
 * terminal business objects, moves the bill-item binding source, or opens a view in the task-pad
 * region or a modal dialog. Region views come from the Unity container with two parameter
 * overrides: "applyAt" ("I" for one item, "B" for the whole bill) and "itemSerial" (0 for the
 * bill). Item-level commands read the shared _selectedItemSerial field or the binding source's
 * current row. Each task-pad view is added only when the region lacks a view of that name. Modal
 * dialogs are built, shown, unloaded and then disposed, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using IXLEDEX.Common;
using IXLEDEX.CrystalReports;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
using NPOS.Types.ItemMaster;
using IXLEDEX.Report.UI;
using IXLEDEX.POSOrder.UI;
using IXLEDEX.POS.Invoice.UI.Presenter;
using IXLEDEX.POSBillModification.UI;


using RegionNames = NPOS.Types.RegionNames;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class InvoicePresentation : PresentationModelBase
    {
        #region Public Methods

        /// <summary>
        /// Prints one copy of the terminal's most recent delivery slip; an id of zero or less means
        /// there is none, and nothing happens. The slip's stored print count is raised only after
        /// printing succeeds. If Print throws, the count is not incremented and the user sees the
        /// exception type and message.
        /// </summary>
        public void ReprintLastSlip()
        {
            int billId = _invoice.GetLastDeliverySlipId(_terminal.TerminalId);//Bug_7395
            if (billId > 0)
            {
                try
                {
                    // The same count goes to the printer and to the print-count update, so the
                    // recorded count matches the copies sent.
                    int count = 1;
                    TerminalPrintManager.Print(ReportType.DeliverySlip, billId, _invoice.OnlinePrintingState, count);
                    _invoice.IncrementDeliverySlipPrintCount(billId, count);

                }
                catch (Exception ex)
                {
                    Logger.LogToFile("Error while printing invoice - InvoicePresentation.ReprintLastSlip()...");
                    Logger.LogError(ex);
                    WindowsHelper.ShowMessage("Error occured while printing the bill. Reason is specified below. For detailed error information, refer the log file." + Environment.NewLine + Environment.NewLine + ex.GetType().Name + ": " + ex.Message, MessageBoxIcon.Error);
                }

            }
        }

        /// <summary>
        /// Moves the binding source to the previous bill item; at the first row the position stays
        /// where it is.
        /// </summary>
        public void MoveUp()
        {
            _posBillItemsBindingSource.MovePrevious();
        }

        /// <summary>
        /// Moves the binding source to the next bill item; at the last row the position stays where
        /// it is.
        /// </summary>
        public void MoveDown()
        {
            _posBillItemsBindingSource.MoveNext();
        }

        public void SetTaskPadWidth(Int32 taskPadWidth)
        {
            this.TaskpadWidth = taskPadWidth;
        }

        /// <summary>
        /// Recalls the last held bill and refreshes the screen for it. Selection-dependent state
        /// and applicable promotions are recomputed. If the task pad is the active region, stray
        /// views from the previous work are then removed. Errors during region cleanup are only
        /// logged, so the recall itself still stands.
        /// </summary>
        public void RecallLastHeldBill()
        {
            _invoice.LoadLastHeldBill();
            //20220106: Bug-14070-When we recall held bills, the EMR customer detilas are not shown
            if (Customer.HasValue)
            {
                //DEV-16778-Eclinic EMR Customer Profile View Config
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.None)
                {
                    // Only a non-empty EMR response replaces the customer's display text; an empty
                    // reply leaves the earlier value in place.
                    string emrResponseString = "";
                    EMRIntegrator eMRIntegrator = Unity.Instance.Resolve<EMRIntegrator>();
                    // Settings are loaded before the lookup that depends on them.
                    eMRIntegrator.LoadSettings();
                    eMRIntegrator.GetCustomerInfo(_invoice.Customer.Mobile, _invoice.Customer.MembershipNumber, _invoice.Customer.ISDCode, _invoice.Customer.IsEmployee, out emrResponseString);
                    if (!string.IsNullOrEmpty(emrResponseString))
                        _invoice.Customer.EMRCustomerInfoDisplay = emrResponseString;
                }
            }
            // Called directly, with the binding source as sender, so the current-item handler
            // recomputes its state for the recalled bill's rows.
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
            // Promotions are re-evaluated after the bill's items are loaded.
            ShowApplicablePromos();
            try
            {
                string regName = RegionManager.Instance.GetActiveRegionName();
                // Cleanup runs only when the task pad is the active region; otherwise the method
                // returns quietly.
                if (regName != "TASKPAD")
                    return;
                List<ViewPart> regionViews = RegionManager.Instance.GetRegion(regName).GetAllViews();
                foreach (ViewPart view in regionViews)
                {
                    // Views other than the three task-pad variants are removed by their registered
                    // name.
                    if (view.RegisteredName != "TaskPad" && view.RegisteredName != "TaskPadForDS" && view.RegisteredName != "TaskPadForCC")
                        RegionManager.Instance.GetRegion(regName).RemoveView(view.RegisteredName);
                }
            }
            catch (Exception exp)
            {
                Logger.LogToFile("Error while removing region...");
                Logger.LogToFile(exp.Message);
            }
        }

        /// <summary>
        /// Holds the current delivery slip. A positive id means it was held: a fresh invoice is
        /// started and the id is shown. Any other result does nothing and shows no message.
        /// </summary>
        public void HoldDeliverySlip() //Bug_7395
        {
            int deliverySlipId = _invoice.HoldDeliverySlip();

            if (deliverySlipId > 0)
            {
                _invoice.New();

                WindowsHelper.ShowMessage(string.Format("Delivery Slip id: '{0}' is successfully put on hold.", deliverySlipId), MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Recalls the last held delivery slip and re-evaluates promotions. Unlike a held bill, it
        /// does no EMR refresh and no region cleanup.
        /// </summary>
        public void RecallLastHeldDeliverySlip() //Bug_7395
        {
            _invoice.LoadLastHeldDeliverySlip();
            ShowApplicablePromos();
        }

        public void ClearGlobalCN()
        {
            _invoice.ClearGlobalCN();
        }

        /// <summary>
        /// Precondition: the binding source must have a current row. This method clears both that
        /// row's ReturnReason column and the return remarks shown on screen.
        /// </summary>
        public void ClearReturnReason()
        {
            //Bug #3045 
            DataRow row = ((DataRowView)_posBillItemsBindingSource.Current).Row;
            row["ReturnReason"] = "";
            ReturnRemarksDisplay = ""; //20210901 # Given Return Resion show fro display on dev-11 11797
        }

        /// <summary>
        /// Finds the selected bill line by SerialNo through a DataTable filter and returns if there
        /// is no match. It opens the quantity popup with absolute values, so a return line with Qty
        /// -2 and ESP -50 shows as 2 at 50. The item is kept in the shared _item field.
        /// </summary>
        public void ShowItemPriceEdit()
        {
            decimal qty = 0, unitESP = 0;
            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);
            if (rows.Length == 0) { return; }
            qty = Math.Abs(rows[0].Qty);
            unitESP = Math.Abs(rows[0].ESP);
            _item = ItemInfo.Get(rows[0].BarCode);
            ShowAutoQtyPopupUI(_item, unitESP, qty, true);
        }
        /// <summary>
        /// Opens the same popup, with the same arguments, as ShowItemPriceEdit.
        /// </summary>
        public void ShowItemQuantityEdit()
        {
            decimal qty = 0, unitESP = 0;
            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);
            if (rows.Length == 0) { return; }
            qty = Math.Abs(rows[0].Qty);
            unitESP = Math.Abs(rows[0].ESP);
            _item = ItemInfo.Get(rows[0].BarCode);
            ShowAutoQtyPopupUI(_item, unitESP, qty, true);
        }
        /// <summary>
        /// A serial of 0 means no item is selected. If the line has no item discount yet, the
        /// discount list opens so one can be picked; if it has one, DiscountUI opens to show it.
        /// DiscountUI also gets an empty list of items to which the bill discount does not apply.
        /// </summary>
        public void ShowItemDiscount()
        {
            if (_selectedItemSerial == 0)
                return;

            ParameterOverride applyAt = new ParameterOverride("applyAt", "I");
            ParameterOverride itemSerial = new ParameterOverride("itemSerial", _selectedItemSerial);
            List<POSBillItemCollection.POSBillItem> list = new List<POSBillItemCollection.POSBillItem>();
            ParameterOverride items = new ParameterOverride("billDiscountNotApplicableItems", list);

            DataRow[] rows = _invoice.POSBillItems.Select("SerialNo=" + _selectedItemSerial);
            if (rows.Length == 0) { return; }
            // A DBNull or missing IDiscountId becomes "", which selects the discount-list branch.
            string discountId = DBValueToCLRConverter.ToString(rows[0]["IDiscountId"], "");

            if (string.IsNullOrEmpty(discountId))
            {
                // The discount list is shown only when it is newly added; an existing one is left
                // as it is.
                if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DiscountList"))
                {
                    ViewPart discountList = Unity.Instance.Resolve<DiscountList>(applyAt, itemSerial);
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(discountList, "DiscountList");
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("DiscountList");
                }
            }
            else
            {
                if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DiscountUI"))
                {
                    ViewPart discountInfo = Unity.Instance.Resolve<DiscountUI>(applyAt, itemSerial, items);
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(discountInfo, "DiscountUI");
                }
                // DiscountUI is shown whether or not it was already in the region.
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("DiscountUI");
            }
        }
        /// <summary>
        /// Opens salesperson selection for the selected item. If the view already exists, it is
        /// neither recreated nor shown again.
        /// </summary>
        public void ShowSalesPersonListForItem()
        {
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("SalesPersonList"))
            {
                ParameterOverride applyAt = new ParameterOverride("applyAt", "I");
                ParameterOverride itemSerial = new ParameterOverride("itemSerial", _selectedItemSerial);

                ViewPart salesPersonList = Unity.Instance.Resolve<SalesPersonListDevX>(applyAt, itemSerial);
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(salesPersonList, "SalesPersonList");
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("SalesPersonList");
            }
        }
        /// <summary>
        /// Warns and stops when the bill has no items. Otherwise it opens item remarks for
        /// _selectedItemSerial, using the region's view named "RemarksUI".
        /// </summary>
        public void ShowItemComment()
        {
            if (_invoice.POSBillItems.Rows.Count == 0)
            {
                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")), MessageBoxIcon.Warning);
                return;
            }
            // An open remarks view (the bill's or another item's) gives way to the selected item's.
            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).RemoveView("RemarksUI");
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("RemarksUI"))
            {
                ParameterOverride applyAt = new ParameterOverride("applyAt", "I");
                ParameterOverride itemSerial = new ParameterOverride("itemSerial", _selectedItemSerial);

                ViewPart remarksUI = Unity.Instance.Resolve<RemarksUI>(applyAt, itemSerial);
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(remarksUI, "RemarksUI");
            }
            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("RemarksUI");
        }


        /// <summary>
        /// Bill-level discount, using "B" and item serial 0. Unlike the item path, both views are
        /// shown even when they already exist.
        /// </summary>
        public void ShowInvoiceDiscount()
        {
            ParameterOverride applyAt = new ParameterOverride("applyAt", "B");
            ParameterOverride itemSerial = new ParameterOverride("itemSerial", 0);

            // show the bill discount list or bill selected discount based on the data in invoice
            if (!_invoice.InvoiceDiscount.HasValue)
            {
                if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DiscountList"))
                {
                    ViewPart discountList = Unity.Instance.Resolve<DiscountList>(applyAt, itemSerial);
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(discountList, "DiscountList");
                }
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("DiscountList");
            }
            else
            {
                if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("DiscountUI"))
                {
                    ViewPart discountInfo = Unity.Instance.Resolve<DiscountUI>(applyAt, itemSerial);
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(discountInfo, "DiscountUI");
                }
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("DiscountUI");
            }
        }
        /// <summary>
        /// Opens bill-level remarks only when no "RemarksUI" view exists. An open item remarks view
        /// stays in place and is not replaced or shown again.
        /// </summary>
        public void ShowInvoiceComment()
        {
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("RemarksUI"))
            {
                ParameterOverride applyAt = new ParameterOverride("applyAt", "B");
                ParameterOverride itemSerial = new ParameterOverride("itemSerial", 0);

                ViewPart remarksUI = Unity.Instance.Resolve<RemarksUI>(applyAt, itemSerial);
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(remarksUI, "RemarksUI");
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("RemarksUI");
            }
        }
        /// <summary>
        /// Needs an open POS session in the application settings; without one it warns and returns.
        /// Otherwise it reads that session's opening amount, which may be null, and shows it in a
        /// modal form.
        /// </summary>
        public void ShowOpeningAmt()
        {
            Int32 sessionID = 0;

            if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo") == false)
            {
                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                return;
            }
            else
            {
                sessionID = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;

            }

            // The nullable amount is passed to the form as it is.
            decimal? openingAmt = _terminal.GetOpeningAmount(sessionID);


            //In Bug 6539: View related fields are handle in View, instead of presentation. That's why View is open from here, instead of in a view part.
            frmOpeningAmount frm = new frmOpeningAmount(openingAmt);
            frm.ShowDialog();
        }
        /// <summary>
        /// Hosts the close-session presenter's UI in a fixed-size modal form without maximize or
        /// minimize. After the dialog closes, the UI is unloaded from the form before the form is
        /// disposed, and the presenter is disposed last.
        /// </summary>
        public void ShowClosingAmt()
        {
            CloseSessionPresenter p2 = new CloseSessionPresenter();

            Form form = WindowsHelper.LoadControlInForm(p2.UI, "Close Session Details", true);
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            form.ShowDialog();
            WindowsHelper.UnloadControlFromForm(form, p2.UI);
            form.Dispose();
            p2.Dispose();
        }

        /// <summary>
        /// Uses the same modal pattern as ShowClosingAmt for the return-bill search, adding 10
        /// pixels of padding around the hosted control.
        /// </summary>
        internal void ShowReturnBillSearchFromStores()
        {
            SearchReturnBillPresenter presenter = new SearchReturnBillPresenter();
            Form form = WindowsHelper.LoadControlInForm(presenter.UI, "Search Bills", true);
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            form.Padding = new Padding(10);
            form.ShowDialog();
            WindowsHelper.UnloadControlFromForm(form, presenter.UI);
            form.Dispose();
            presenter.Dispose();
        }
        #endregion
    }
}
