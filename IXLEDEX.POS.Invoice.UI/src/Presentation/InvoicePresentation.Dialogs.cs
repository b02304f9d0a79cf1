/*
 * Opens the dialogs, popups and task-pad views that the invoice screen launches, and applies some
 * of their results back to the bill or the terminal. Most methods first check a right, a mode or a
 * state on `_invoice`, `_terminal` or `AppContext` settings, and stop with a message or a silent
 * return when the check fails. Views reach the screen in one of two ways. Some are hosted in a
 * modal form through `LoadControlInForm`, `ShowDialog`, `UnloadControlFromForm` and `Dispose`.
 * Others are resolved from the Unity container, added once under a name to a `RegionManager`
 * region, and shown by that name. Results written back include UDF values, device ports,
 * redemption amounts and customer removal, and fields such as `_barCode`, `_selectedItemSerial`
 * and `_item` supply the current line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using Microsoft.Practices.Unity;
using IXLEDEX.Customer.Business;
using IXLEDEX.DepRefBill.Business;
using NPOS.LicenseHelper;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.Presenter;
using IXLEDEX.POS.Task;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Report.UI;
using IXLEDEX.POSOrder.Business;
using IXLEDEX.Security.Business;
using IXLEDEX.SharedBusiness;
using IXLEDEX.SharedUI.Presenter;
using IXLEDEX.Terminal.UI;
using NPOS.Types;
using C1.Win.C1Command;
using RFIDReader;
using IXLEDEX.POSOrder.UI.Presenter;
using IXLEDEX.PaymentDrop.UI;
using IXLEDEX.DepRefBill;
using IXLEDEX.DepRefBill.UI;
using IXLEDEX.POSBillModification.UI;
using AppContext = VeldeBex.AppContext;
using POSRegions = NPOS.Types.RegionNames.POSRegions;
using POSMode = NPOS.Types.Terminal.POSMode;
using ItemMaster = NPOS.Types.ItemMaster;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class InvoicePresentation : PresentationModelBase
    {
        /// <summary>
        /// Adds the held-bill list to the TaskPad region under the name "HeldBillList" and shows
        /// it. Resolving, adding and showing all sit inside the `ContainsView` check, so when a
        /// view with that name is already in the region, this call neither adds nor shows anything.
        /// </summary>
        public void ShowHeldBillList()
        {



            if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("HeldBillList"))
            {
                ViewPart regionview = Unity.Instance.Resolve<HeldBillList>();
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(regionview, "HeldBillList");
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("HeldBillList");
            }
        }

        /// <summary>
        /// Opens bill search in "VOID" mode as a fixed-size modal window without maximize or
        /// minimize buttons. The call blocks until the window closes, and only then is the search
        /// UI taken out of the form and the form disposed.
        /// </summary>
        public void ShowBillSearchForVoidBill()
        {
            BillSearchPresenter billSearchPresenter = new BillSearchPresenter("VOID");
            Form billSearchForm = WindowsHelper.LoadControlInForm(billSearchPresenter.UI, "Search Bills", true);
            billSearchForm.MaximizeBox = false;
            billSearchForm.MinimizeBox = false;
            billSearchForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            billSearchForm.ShowDialog();
            // Unloading comes first because disposing a form disposes the controls it still
            // contains, so the presenter's UI would be disposed along with it.
            WindowsHelper.UnloadControlFromForm(billSearchForm, billSearchPresenter.UI);
            billSearchForm.Dispose();
        }

        public void ShowBillSearchForReturnBillItems()
        {
            // Return search needs the "AllowReturn" right. Without it the method returns at once
            // and opens nothing.
            if (!_invoice.IsExecuteAllowed("AllowReturn"))
                return;

            if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("BillSearch"))
            {
                // Unity resolves the registration named "billOperation" and passes "Return" into
                // the constructor parameter of the same name. Other operations can reuse the
                // `BillSearch` view type with another value.
                ParameterOverride param = new ParameterOverride("billOperation", "Return");
                ViewPart regionview = Unity.Instance.Resolve<BillSearch>("billOperation",param);
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(regionview, "BillSearch");
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("BillSearch");
            }
            return;
        }

        /// <summary>
        /// Gathers the bill's return lines, meaning those with a negative quantity, and opens
        /// reason selection for them. A bill with no such line gets an error message instead.
        /// </summary>
        public void ShowReturnBillReasonEntry()
        {
            if (!_invoice.IsExecuteAllowed("AllowReturn"))
                return;

            // A fresh table receives copies of the lines, so the reason presenter works on its own
            // rows and not on the rows bound to the bill grid.
            IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItemDataTable returnBillItemCollection = new POSBillItemCollection.POSBillItemDataTable();
            IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItemDataTable posBillItemCollection = null;

            // The grid's binding source must hold the typed bill item table; any other
            // `DataSource` makes this cast throw `InvalidCastException`.
            posBillItemCollection = (IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItemDataTable)_posBillItemsBindingSource.DataSource;

            // Example: lines with Qty 2, -1 and -3 give two rows here. A bill with only positive
            // quantities gives none and falls through to the error message.
            DataRow[] rows = posBillItemCollection.Select("Qty < 0");


            if (rows.Length > 0)
            {
                // `OverwriteChanges` sets both the current and the original values of each copied
                // row, so the rows enter the new table as unchanged rows.
                rows.CopyToDataTable(returnBillItemCollection, LoadOption.OverwriteChanges);

                ReturnReasonPresenter returnReasonPresenter = new ReturnReasonPresenter(returnBillItemCollection);
                Form returnreason = WindowsHelper.LoadControlInForm(returnReasonPresenter.UI, "Select Reason", true);
                returnreason.FormBorderStyle = FormBorderStyle.FixedSingle;
                // `Show` is modeless: the method returns while the reason window stays open, and
                // this code neither unloads nor disposes that window.
                returnreason.Show();
            }
            else
            {
                WindowsHelper.ShowMessage("No return item has been added. Please add a return item to proceed.", MessageBoxIcon.Error);
            }

        }

        public void ShowBillSearchForReprintBill()
        {
            // Reprint needs "POSBillReprint" on a PoSTouch terminal and "Reprint" in every other
            // mode. A failed check returns before any window opens.
            if (_terminal.POSMode == POSMode.PoSTouch)
            {
                if (!_invoice.IsExecuteAllowed("POSBillReprint"))
                    return;
            }
            else
            {
                if (!_invoice.IsExecuteAllowed("Reprint"))
                    return;
            }

            // From here the flow matches the void search; only the mode string "REPRINT" differs.
            BillSearchPresenter billSearchPresenter = new BillSearchPresenter("REPRINT");
            Form billSearchForm = WindowsHelper.LoadControlInForm(billSearchPresenter.UI, "Search Bills", true);
            billSearchForm.MaximizeBox = false;
            billSearchForm.MinimizeBox = false;
            billSearchForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            billSearchForm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(billSearchForm, billSearchPresenter.UI);
            billSearchForm.Dispose();
        }

        public void ShowCustomerSearchUI()
        {
            // Only PoSTouch and WalkAround terminals are checked, against "POSAssignCustomer" and
            // "AssignCustomer" respectively. Terminals in any other mode go straight to the view.
            if (_terminal.POSMode == POSMode.PoSTouch)
            {
                if (!_invoice.IsExecuteAllowed("POSAssignCustomer"))
                    return;
            }
            else if (_terminal.POSMode == POSMode.WalkAround)
            {
                if (!_invoice.IsExecuteAllowed("AssignCustomer"))
                    return;
            }

            // The search view is created once per TaskPad region and kept by name. `ShowView` runs
            // outside the check, so a repeat call brings the existing view forward.
            if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("CustomerSearch"))
            {
                ViewPart regionview = Unity.Instance.Resolve<CustomerSearchUI>();
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(regionview, "CustomerSearch");
            }
            RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("CustomerSearch");
            return;
        }
        /// <summary>
        /// Opens the customer addition view unless a redemption or coupon is in progress. The
        /// guards run in order, and the first match shows its message and stops. The first guard
        /// applies only when `ThirdPartyLoyalty` is ER and its string setting is present. The EMR
        /// point and coupon guards look only at whether their settings exist in `AppContext`.
        /// </summary>
        public void ShowCustomer()
        {

            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.ER && AppContext.HasSettings<string>("EasyRewardzSettings"))
            {
                WindowsHelper.ShowMessage("Redemption is initiated. Can not add customer", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else if (AppContext.HasSettings<IXLEDEX.Common.EMRPointResponseData>("EMRPointResponseData"))
            {
                WindowsHelper.ShowMessage("Redemption is initiated. Can not remove customer", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else if (AppContext.HasSettings<IXLEDEX.Common.EMRCoupon>("EMRCoupon"))
            {
                WindowsHelper.ShowMessage("EMR coupon is applied. Can not remove customer", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else
            {
                if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("CustomerAdditionUI"))
                {
                    // The addition view starts with an `AddNew` action that has no filter, and its
                    // mobile parameter is an empty string.
                    UserAction action = new UserAction(UserActions.AddNew, null);

                    ViewPart regionview = Unity.Instance.Resolve<CustomerAdditionUI>(new ParameterOverride("action", action), new ParameterOverride("mobile", ""));
                    RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(regionview, "CustomerAdditionUI");
                }

                RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("CustomerAdditionUI");
            }
        }

        public void ShowSwitchUserUI()
        {
            // Shows the switch-user window modally, centered, with no border or control box,
            // seeded with the logged-in user's id, login name and full name. `UserId` must have a
            // value, because `.Value` on an empty nullable throws `InvalidOperationException`.
            SwitchUserUI switchUserUI = new SwitchUserUI(_loginUser.UserId.Value, _loginUser.Name, _loginUser.UserFullName);
            switchUserUI.StartPosition = FormStartPosition.CenterScreen;
            switchUserUI.WindowState = FormWindowState.Normal;
            switchUserUI.FormBorderStyle = FormBorderStyle.None;
            switchUserUI.ControlBox = false;
            switchUserUI.ShowDialog();

        }

        /// <summary>
        /// Pops up the multi-price list for a scanned item, with its applicable prices passed in
        /// `applicablePrices`, inside a window-modal region named "MultiPriceList".
        /// </summary>
        private void ShowMultiPriceUI(NPOS.Types.ItemMaster.ItemInfo item, DataTable applicablePrices)
        {


            // A new borderless form is built on every call. `RegisterRegion` below runs only while
            // the region does not exist, so the region keeps the form from the first call.
            Form f = new Form();
            f.StartPosition = FormStartPosition.CenterScreen;
            f.ControlBox = false;
            f.Text = "";
            f.WindowState = FormWindowState.Normal;
            f.FormBorderStyle = FormBorderStyle.None;


            if (!RegionManager.Instance.ContainsRegion("MultiPriceList"))
                RegionManager.Instance.RegisterRegion("MultiPriceList", f);

            // Window-modal behavior is attached only once; checking `HasBehavior` first keeps a
            // second copy from being added on later calls.
            if (!RegionManager.Instance.GetRegion("MultiPriceList").HasBehavior(RegionBehaviorNames.WindowModal))
                RegionManager.Instance.GetRegion("MultiPriceList").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            ViewPart regionview = null;
            if (!RegionManager.Instance.GetRegion("MultiPriceList").ContainsView("MultiPriceListView"))
            {
                // The view is built from the current `_barCode`, the item's name and the price
                // table. This happens only when the region has no view named "MultiPriceListView"
                // yet.
                regionview = Unity.Instance.Resolve<MultiPriceList>(new ParameterOverride("barCode", _barCode), new ParameterOverride("itemName", item.Name), new ParameterOverride("applicablePrices", applicablePrices));
                RegionManager.Instance.GetRegion("MultiPriceList").AddView(regionview, "MultiPriceListView");
            }
            // The beep is skipped whenever the `ScannerBeepOff` key exists in the app settings,
            // whatever its value. Otherwise `Console.Beep` sounds at 800 Hz for 100 ms.
            if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                Console.Beep(800, 100);
            RegionManager.Instance.GetRegion("MultiPriceList").ShowView("MultiPriceListView");
        }

        public void ShowAutoQtyPopupUI(NPOS.Types.ItemMaster.ItemInfo item, decimal? RSP, decimal qtyToShow, bool isInEditMode)
        {
            // Returns at once unless the item has `AutoQtyPopup` set or the call is an edit. An
            // edit therefore opens the popup even for an item without the flag.
            if (!item.AutoQtyPopup && !isInEditMode)
                return;

            // The host form, region registration and modal behavior follow the same once-only
            // pattern as the multi-price popup, here under the region name "AutoQtyPopUp".
            Form f = new Form();
            f.StartPosition = FormStartPosition.CenterScreen;
            f.ControlBox = false;
            f.Text = "";
            f.WindowState = FormWindowState.Normal;
            f.FormBorderStyle = FormBorderStyle.None;


            if (!RegionManager.Instance.ContainsRegion("AutoQtyPopUp"))
                RegionManager.Instance.RegisterRegion("AutoQtyPopUp", f);

            if (!RegionManager.Instance.GetRegion("AutoQtyPopUp").HasBehavior(RegionBehaviorNames.WindowModal))
                RegionManager.Instance.GetRegion("AutoQtyPopUp").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            ViewPart regionview = null;
            UserAction action = null;
            // The action handed to the view is `Edit` in edit mode and `AddNew` otherwise.
            if (isInEditMode)
                action = new UserAction(UserActions.Edit, null);
            else
                action = new UserAction(UserActions.AddNew, null);
            if (!RegionManager.Instance.GetRegion("AutoQtyPopUp").ContainsView("AutoQtyPopupView"))
            {
                // `RSP` must have a value here, since `RSP.Value` throws
                // `InvalidOperationException` on null. `_selectedItemSerial` is passed as the
                // `itemSerial` parameter.
                regionview = Unity.Instance.Resolve<AutoQtyPopUpUI>(new ParameterOverride("itemInfo", item), new ParameterOverride("RSP", RSP.Value), new ParameterOverride("qtyToShow", qtyToShow), new ParameterOverride("itemSerial", _selectedItemSerial), new ParameterOverride("action", action));
                RegionManager.Instance.GetRegion("AutoQtyPopUp").AddView(regionview, "AutoQtyPopupView");
            }
            // Only a non-edit call beeps; the inner test is the same `ScannerBeepOff` key check as
            // in the multi-price popup.
            if (!isInEditMode)
                if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                    Console.Beep(800, 100);
            RegionManager.Instance.GetRegion("AutoQtyPopUp").ShowView("AutoQtyPopupView");
        }

        /// <summary>
        /// Removes the tagged customer from the bill unless something still depends on it. The
        /// checks run in order, and the first match shows an error and leaves the customer in
        /// place. They cover two string settings, EMR point data, an EMR coupon, and finally any
        /// delivery slip that carries a customer id.
        /// </summary>
        public void RemoveCustomerFromInvoice()
        {
            if (AppContext.HasSettings<string>("EasyRewardzSettings"))
            {
                WindowsHelper.ShowMessage("Redemption is initiated. Can not remove customer.", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else if (AppContext.HasSettings<string>("ERCoupon"))
            {
                WindowsHelper.ShowMessage("EasyRewardz coupon is applied. Can not remove customer.", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else if (AppContext.HasSettings<IXLEDEX.Common.EMRPointResponseData>("EMRPointResponseData"))
            {
                WindowsHelper.ShowMessage("Redemption is initiated. Can not remove customer.", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else if (AppContext.HasSettings<IXLEDEX.Common.EMRCoupon>("EMRCoupon"))
            {
                WindowsHelper.ShowMessage("EMR coupon is applied. Can not remove customer.", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else if (_invoice.POSBillDeliverySlips.AsEnumerable().Where(o => o.CustomerId != null && o.CustomerId.Trim() != "").Count() > 0)
            {
                WindowsHelper.ShowMessage("Customer is tagged with Delivery Slip. Can not remove customer.", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else
                _invoice.RemoveCustomer();
        }

        /// <summary>
        /// Opens this machine's terminal record for editing in a window-modal region named
        /// "Terminal". It uses the same once-only region and view setup as the popups above.
        /// </summary>
        public void ShowTerminalUI()
        {
            Form f = new Form();
            f.StartPosition = FormStartPosition.CenterScreen;
            f.ControlBox = false;
            f.Text = "";
            f.WindowState = FormWindowState.Normal;
            f.FormBorderStyle = FormBorderStyle.None;


            if (!RegionManager.Instance.ContainsRegion("Terminal"))
                RegionManager.Instance.RegisterRegion("Terminal", f);

            if (!RegionManager.Instance.GetRegion("Terminal").HasBehavior(RegionBehaviorNames.WindowModal))
                RegionManager.Instance.GetRegion("Terminal").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            ViewPart regionview = null;

            // The terminal is looked up by `Environment.MachineName`, and its id goes into the
            // filter text. For terminal id 7 the filter reads "TerminalId = 7".
            FilterCriteria filter = new FilterCriteria("TerminalId = " + NPOS.Types.Terminal.TerminalInfo.Get(Environment.MachineName).TerminalId + "");
            UserAction action = new UserAction(UserActions.Edit, filter);
            if (!RegionManager.Instance.GetRegion("Terminal").ContainsView("TerminalView"))
            {
                // The view receives the `Edit` action carrying that filter, with `isBackoffice`
                // set to false.
                regionview = Unity.Instance.Resolve<TerminalUI>(new ParameterOverride("action", action), new ParameterOverride("isBackoffice", false));
                RegionManager.Instance.GetRegion("Terminal").AddView(regionview, "TerminalView");
            }
            RegionManager.Instance.GetRegion("Terminal").ShowView("TerminalView");
        }

        public void ShowDeposiBillUI()
        {
            // Three checks run in order before the deposit bill screen opens. First comes the
            // right to create `DepositBillPOS` objects, then `CanCreateDepositBill`, whose out
            // message is shown on failure, then an active session. Each failure shows a message
            // and returns before any view is made.
            if (!AuthorizationRules.CanCreateObject(typeof(DepositBillPOS)))
            {
                WindowsHelper.ShowMessage("You are not authorized to create deposit bills.", MessageBoxIcon.Error);
                return;
            }

            string message = string.Empty;

            // In this method the resolved deposit bill serves only for the two checks that follow.
            NPOS.Types.DepRefBill.IDepositBillPOS depositBill = Unity.Instance.Resolve<NPOS.Types.DepRefBill.IDepositBillPOS>();
            if (!depositBill.CanCreateDepositBill(out message))
            {
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                return;
            }
            if (!depositBill.IsSessionActive())
            {
                // The session warning text comes from the "Generic_Invoice_SessionClosed"
                // resource.
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                return;
            }
            

            UserAction action = null;
            // When a customer is tagged on the invoice, its `CustomerId` goes into the `AddNew`
            // action; otherwise the action carries null.
            if (_invoice.Customer.HasValue)
                action = new UserAction(UserActions.AddNew, _invoice.Customer.CustomerId);
            else
                action = new UserAction(UserActions.AddNew, null);

        
                NPOS.Types.POSOrder.POSOrderInfo posOrder = NPOS.Types.POSOrder.POSOrderInfo.Get(-1);
                // The view comes from the named registration "DepositBillPOSUI", with the action
                // and the order passed as constructor overrides. It is resolved on every call but
                // added to the root window only when no view of that name is there. Otherwise the
                // view already in the region is the one shown.
                ViewPart regionview = Unity.Instance.Resolve<ViewPart>("DepositBillPOSUI", new ParameterOverride("action", action)
                    , new ParameterOverride("posOrder", posOrder));

                if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("DepositBillPOSUI"))
                    RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(regionview, "DepositBillPOSUI");

                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("DepositBillPOSUI");
            
        }

        /// <summary>
        /// Lets the user edit the bill's user-defined fields and writes them back on OK. Current
        /// values are read from the invoice, loaded into the presenter under "POSBill", and shown
        /// in a modal form. After OK, each of 10 string, 5 number and 5 date keys is set from the
        /// presenter, and all four dictionaries go back through `SetUDFValues`.
        /// </summary>
        public void ShowUDFInformation()
        {
            UDFInformationPresenter udfInfo = new UDFInformationPresenter();

            // These empty dictionaries are replaced by `GetUDFCurrentValues`, whose out parameters
            // must assign new ones.
            Dictionary<string, string> udfStringValues = new Dictionary<string, string>();
            Dictionary<string, int?> udfNumValues = new Dictionary<string, int?>();
            Dictionary<string, decimal?> udfDecValues = new Dictionary<string, decimal?>();
            Dictionary<string, DateTime?> udfDateValues = new Dictionary<string, DateTime?>();

            _invoice.GetUDFCurrentValues(out udfStringValues, out udfNumValues, out udfDecValues, out udfDateValues);

            udfInfo.LoadUserDefinedFields("POSBill", udfStringValues, udfNumValues, udfDecValues, udfDateValues);

            Form udfForm = WindowsHelper.LoadControlInForm(udfInfo.UI, "Other Information", true);
            udfForm.MaximizeBox = false;
            udfForm.MinimizeBox = false;
            DialogResult dr = udfForm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(udfForm, udfInfo.UI);
            udfForm.Dispose();

            // Cancel, or any other result, leaves the invoice untouched; `udfInfo` is disposed in
            // both cases.
            if (dr == DialogResult.OK)
            {
                // Each Remove-then-Add pair has the same effect as assigning through the indexer.
                // Example: `UDFString1` holding "A" and the user typing "B" leaves "B" under the
                // key; a missing key is simply added.
                if (!udfStringValues.ContainsKey("UDFString1"))
                    udfStringValues.Add("UDFString1", udfInfo.UDFString1);
                else
                {
                    udfStringValues.Remove("UDFString1");
                    udfStringValues.Add("UDFString1", udfInfo.UDFString1);
                }
                if (!udfStringValues.ContainsKey("UDFString2"))
                    udfStringValues.Add("UDFString2", udfInfo.UDFString2);
                else
                {
                    udfStringValues.Remove("UDFString2");
                    udfStringValues.Add("UDFString2", udfInfo.UDFString2);
                }
                if (!udfStringValues.ContainsKey("UDFString3"))
                    udfStringValues.Add("UDFString3", udfInfo.UDFString3);
                else
                {
                    udfStringValues.Remove("UDFString3");
                    udfStringValues.Add("UDFString3", udfInfo.UDFString3);
                }

                if (!udfStringValues.ContainsKey("UDFString4"))
                    udfStringValues.Add("UDFString4", udfInfo.UDFString4);
                else
                {
                    udfStringValues.Remove("UDFString4");
                    udfStringValues.Add("UDFString4", udfInfo.UDFString4);
                }

                if (!udfStringValues.ContainsKey("UDFString5"))
                    udfStringValues.Add("UDFString5", udfInfo.UDFString5);
                else
                {
                    udfStringValues.Remove("UDFString5");
                    udfStringValues.Add("UDFString5", udfInfo.UDFString5);
                }

                if (!udfStringValues.ContainsKey("UDFString6"))
                    udfStringValues.Add("UDFString6", udfInfo.UDFString6);
                else
                {
                    udfStringValues.Remove("UDFString6");
                    udfStringValues.Add("UDFString6", udfInfo.UDFString6);
                }

                if (!udfStringValues.ContainsKey("UDFString7"))
                    udfStringValues.Add("UDFString7", udfInfo.UDFString7);
                else
                {
                    udfStringValues.Remove("UDFString7");
                    udfStringValues.Add("UDFString7", udfInfo.UDFString7);
                }

                if (!udfStringValues.ContainsKey("UDFString8"))
                    udfStringValues.Add("UDFString8", udfInfo.UDFString8);
                else
                {
                    udfStringValues.Remove("UDFString8");
                    udfStringValues.Add("UDFString8", udfInfo.UDFString8);
                }

                if (!udfStringValues.ContainsKey("UDFString9"))
                    udfStringValues.Add("UDFString9", udfInfo.UDFString9);
                else
                {
                    udfStringValues.Remove("UDFString9");
                    udfStringValues.Add("UDFString9", udfInfo.UDFString9);
                }

                if (!udfStringValues.ContainsKey("UDFString10"))
                    udfStringValues.Add("UDFString10", udfInfo.UDFString10);
                else
                {
                    udfStringValues.Remove("UDFString10");
                    udfStringValues.Add("UDFString10", udfInfo.UDFString10);
                }

                // Number keys are spelled "UDFNUM01" to "UDFNUM05" in capitals, unlike the string
                // keys. `Dictionary` keys are case-sensitive by default, so the spelling must
                // match the keys `GetUDFCurrentValues` returns, or a second entry is added beside
                // the old one.
                if (!udfNumValues.ContainsKey("UDFNUM01"))
                    udfNumValues.Add("UDFNUM01", udfInfo.UDFNum01);
                else
                {
                    udfNumValues.Remove("UDFNUM01");
                    udfNumValues.Add("UDFNUM01", udfInfo.UDFNum01);
                }

                if (!udfNumValues.ContainsKey("UDFNUM02"))
                    udfNumValues.Add("UDFNUM02", udfInfo.UDFNum02);
                else
                {
                    udfNumValues.Remove("UDFNUM02");
                    udfNumValues.Add("UDFNUM02", udfInfo.UDFNum02);
                }

                if (!udfNumValues.ContainsKey("UDFNUM03"))
                    udfNumValues.Add("UDFNUM03", udfInfo.UDFNum03);
                else
                {
                    udfNumValues.Remove("UDFNUM03");
                    udfNumValues.Add("UDFNUM03", udfInfo.UDFNum03);
                }

                if (!udfNumValues.ContainsKey("UDFNUM04"))
                    udfNumValues.Add("UDFNUM04", udfInfo.UDFNum04);
                else
                {
                    udfNumValues.Remove("UDFNUM04");
                    udfNumValues.Add("UDFNUM04", udfInfo.UDFNum04);
                }

                if (!udfNumValues.ContainsKey("UDFNUM05"))
                    udfNumValues.Add("UDFNUM05", udfInfo.UDFNum05);
                else
                {
                    udfNumValues.Remove("UDFNUM05");
                    udfNumValues.Add("UDFNUM05", udfInfo.UDFNum05);
                }

                // The date keys follow the same pattern, from "UDFDATE01" to "UDFDATE05".
                if (!udfDateValues.ContainsKey("UDFDATE01"))
                    udfDateValues.Add("UDFDATE01", udfInfo.UDFDate01);
                else
                {
                    udfDateValues.Remove("UDFDATE01");
                    udfDateValues.Add("UDFDATE01", udfInfo.UDFDate01);
                }

                if (!udfDateValues.ContainsKey("UDFDATE02"))
                    udfDateValues.Add("UDFDATE02", udfInfo.UDFDate02);
                else
                {
                    udfDateValues.Remove("UDFDATE02");
                    udfDateValues.Add("UDFDATE02", udfInfo.UDFDate02);
                }
                if (!udfDateValues.ContainsKey("UDFDATE03"))
                    udfDateValues.Add("UDFDATE03", udfInfo.UDFDate03);
                else
                {
                    udfDateValues.Remove("UDFDATE03");
                    udfDateValues.Add("UDFDATE03", udfInfo.UDFDate03);
                }

                if (!udfDateValues.ContainsKey("UDFDATE04"))
                    udfDateValues.Add("UDFDATE04", udfInfo.UDFDate04);
                else
                {
                    udfDateValues.Remove("UDFDATE04");
                    udfDateValues.Add("UDFDATE04", udfInfo.UDFDate04);
                }

                if (!udfDateValues.ContainsKey("UDFDATE05"))
                    udfDateValues.Add("UDFDATE05", udfInfo.UDFDate05);
                else
                {
                    udfDateValues.Remove("UDFDATE05");
                    udfDateValues.Add("UDFDATE05", udfInfo.UDFDate05);
                }
                // `udfDecValues` goes back exactly as `GetUDFCurrentValues` returned it, because
                // no decimal field is read from the dialog.
                _invoice.SetUDFValues(udfStringValues, udfNumValues, udfDecValues, udfDateValues);
            }
            udfInfo.Dispose();
        }


        /// <summary>
        /// Edits this terminal's RFID and VFD port settings in a fixed-size modal window.
        /// </summary>
        public void ShowTerminalDeviceConfig()
        {
            TerminalDeviceConfigPresenter terminalConfig = new TerminalDeviceConfigPresenter();
            // The terminal is refreshed before the presenter reads it, so the dialog starts from
            // the stored settings. `HasVFDSettings` is set before `LoadTerminalDevicePort` runs.
            _terminal.RefreshCurrentTerminal();
            terminalConfig.HasVFDSettings = _terminal.VFDSetting.HasValue;
            terminalConfig.LoadTerminalDevicePort(_terminal);            
            Form terminalForm = WindowsHelper.LoadControlInForm(terminalConfig.UI, "Other Information", true);
            terminalForm.MaximizeBox = false;
            terminalForm.MinimizeBox = false;
            terminalForm.WindowState = FormWindowState.Normal;
            terminalForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult dr = terminalForm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(terminalForm, terminalConfig.UI);
            terminalForm.Dispose();
            // On OK the two ports are saved under the keys "RFID" and "VFD" through
            // `UpdateCurrentTerminalDeviceConfig`. They are then copied onto `_terminal`, so it
            // holds the same values without another refresh.
            if (dr == DialogResult.OK)
            {
                Dictionary<string, string> deviceSettings = new Dictionary<string, string>();
                deviceSettings.Add("RFID", terminalConfig.RFIDPort);
                deviceSettings.Add("VFD", terminalConfig.VFDPort);
                _terminal.UpdateCurrentTerminalDeviceConfig(deviceSettings);
                _terminal.RFIDPort = terminalConfig.RFIDPort;
                _terminal.VFDPort = terminalConfig.VFDPort;
            }
            terminalConfig.Dispose();
        }

        public void ShowDeliverySlipSearchToPick()
        {
            // Opens the delivery slip search in "PICK" mode as a fixed-size modal window, hosted
            // and unloaded the same way as the bill searches.
            DeliverySlipSearchPresenter deliverySlipSearch = new DeliverySlipSearchPresenter("PICK");

            Form deliverySlipForm = WindowsHelper.LoadControlInForm(deliverySlipSearch.UI, "Search Delivery Slip", true);
            deliverySlipForm.MaximizeBox = false;
            deliverySlipForm.MinimizeBox = false;
            deliverySlipForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult dr = deliverySlipForm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(deliverySlipForm, deliverySlipSearch.UI);
            deliverySlipForm.Dispose();
        }

        public void ShowDeliverySlipSearchToVoid()
        {
            // Void and reprint use the same search presenter with the mode strings "VOID" and
            // "REPRINT". Both go through `ShowPresenterDialog`, which also disposes the presenter.
            ShowPresenterDialog(new DeliverySlipSearchPresenter("VOID"), "Search Delivery Slip");
        }

        public void ShowDeliverySlipSearchToReprint()
        {
            ShowPresenterDialog(new DeliverySlipSearchPresenter("REPRINT"), "Search Delivery Slip");
        }

        public void ShowDeliverySlipWiseDiscountUI()
        {
            DeliverySlipWiseDiscountPresenter presenter = new DeliverySlipWiseDiscountPresenter();
            // `LoadValues` runs before the dialog, so the presenter holds its data when the form
            // appears.
            presenter.LoadValues();
            ShowPresenterDialog(presenter, "Delivery Slip Wise Discount");
        }

        /// <summary>
        /// As the collection centre's task pad does: the invoice's own check comes first.
        /// </summary>
        public void ShowDeliverySlipRemoveUI()
        {
            string validationMsg = string.Empty;
            // `CanRemoveDeliverySlip` fills `validationMsg` when it refuses. That text is shown
            // with a Stop icon, and no dialog opens.
            if (!_invoice.CanRemoveDeliverySlip(out validationMsg))
            {
                WindowsHelper.ShowMessage(validationMsg, MessageBoxIcon.Stop, MessageBoxButtons.OK);
                return;
            }
            ShowPresenterDialog(new DeliverySlipRemovePresenter(), "Remove Delivery Slip");
        }

        /// <summary>
        /// The order lines of the bill (those with an order number) are offered for selection.
        /// </summary>
        public void ShowOrderItemSelection()
        {
            // The filter keeps only lines whose `POSOrderNo` is set. Those lines go to the
            // selection presenter together with the tagged customer's id.
            POSBillItemCollection.POSBillItem[] orderItems = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("POSOrderNo is not null");
            ShowPresenterDialog(new POSOrderItemSelectionPresenter(_invoice.Customer.CustomerId, orderItems), "Order Items");
        }

        /// <summary>
        /// A new POS order, as the POS order list adds one, taken from the till.
        /// </summary>
        public void ShowPOSOrderUI()
        {
            POSOrderPresenter presenter = new POSOrderPresenter(NPOS.Types.POSOrder.CallerModuleType.POS);
            // `CanOpenPOSOrder` is given null and can refuse, in which case nothing opens.
            // Otherwise `AddNew` is called on the presenter before the dialog shows.
            if (!presenter.CanOpenPOSOrder(null))
                return;
            presenter.AddNew();
            ShowPresenterDialog(presenter, "POS Order");
        }

        /// <summary>
        /// The EasyRewardz points redemption for the tagged customer, as the payment screen opens it.
        /// </summary>
        public void ShowERRedemptionUI()
        {
            if (!_invoice.Customer.HasValue)
            {
                // Without a tagged customer, the message comes from the
                // "Invoice_NoCustomerAssigned" resource and nothing opens.
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_NoCustomerAssigned")), MessageBoxIcon.Information);
                return;
            }
            // The presenter receives the net payable amount, the bill number and the customer's
            // mobile number. `AssignRedemptionAmount` runs after the dialog closes, however it was
            // closed.
            ShowPresenterDialog(new ERRedemptionPresenter(_invoice.NetPayable, _invoice.BillNo, _invoice.Customer.Mobile), "Easy Rewardz Redemption");
            _invoice.AssignRedemptionAmount();
        }

        /// <summary>
        /// Capillary redemption starts from the tagged customer's Capillary user; a customer the
        /// service does not know stops it with CapillaryRedemptionException.
        /// </summary>
        public void ProcessCapillaryRedemption()
        {
            if (!_invoice.Customer.HasValue)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_NoCustomerAssigned")), MessageBoxIcon.Information);
                return;
            }
            string capillaryReference;
            // `GetCustomer` returns a string and fills `capillaryReference`. A null or empty
            // return throws with the mobile number in the message; this method does not catch it,
            // so `AssignRedemptionAmount` is skipped.
            if (string.IsNullOrEmpty(IXLEDEX.Common.CapillaryGVRedeemer.GetCustomer(_invoice.Customer.Mobile, out capillaryReference)))
                throw new IXLEDEX.Common.CapillaryRedemptionException("No Capillary customer for " + _invoice.Customer.Mobile);
            _invoice.AssignRedemptionAmount();
        }

        /// <summary>
        /// Maps the bill's `ThirdPartyLoyalty` to `IntegratedCRMs`: ER becomes `EasyRewardz`,
        /// `Capillary` becomes `Capillary`, and any other value becomes `None`.
        /// </summary>
        public IntegratedCRMs CurrentlyIntegratedCRM()
        {
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.ER)
                return IntegratedCRMs.EasyRewardz;
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.Capillary)
                return IntegratedCRMs.Capillary;
            return IntegratedCRMs.None;
        }

        public void ShowDelayedSearchItemList()
        {
            IXLEDEX.POS.Invoice.UI.Presenter.DelayedSearchItemListPresenter presenter = new IXLEDEX.POS.Invoice.UI.Presenter.DelayedSearchItemListPresenter();
            // `Load` fills the presenter before `ShowPresenterDialog` shows it and then disposes
            // it.
            presenter.Load();
            ShowPresenterDialog(presenter, "Item Search");
        }

        /// <summary>
        /// The promotion applied to the selected line, in full.
        /// </summary>
        public void ShowPromoDescription()
        {
            // `AppliedItemLevelPromotion` is read once, when the presenter is built.
            ShowPresenterDialog(new PromoDescriptionPresenter(AppliedItemLevelPromotion), "Promotion");
        }

        /// <summary>
        /// The promotions that apply to the selected item.
        /// </summary>
        public void ShowApplicablePromoDetail()
        {
            PromoDetailPresenter presenter = new PromoDetailPresenter();
            // When there is no current item, null is passed in place of an item id.
            presenter.LoadApplicablePromos(_item == null ? null : _item.ItemId);
            ShowPresenterDialog(presenter, "Applicable Promotions");
        }

        public void ShowCustomerProfile()
        {
            // `CheckIfAnyCustomerIsTagged` decides whether the profile opens; when it returns
            // false, this method shows nothing.
            if (!CheckIfAnyCustomerIsTagged())
                return;
            // The details view comes from the container and is hosted in a modal form. It is
            // removed from the form before the form is disposed, as in `ShowPresenterDialog`.
            ViewPart view = Unity.Instance.Resolve<CustomerDetails>();
            Form form = WindowsHelper.LoadControlInForm(view, "Customer", true);
            form.ShowDialog();
            WindowsHelper.UnloadControlFromForm(form, view);
            form.Dispose();
        }

        /// <summary>
        /// The selected line's item image, under the "Display Item Image at POS" policy, as the
        /// item list shows it.
        /// </summary>
        public void ViewImage()
        {
            // The policy value is compared after `ToUpper`, so "none", "None" and "NONE" all block
            // viewing.
            if (_imageReader.ToUpper() == "NONE")
            {
                WindowsHelper.ShowMessage("User is not allowed to view the image as per policy [Display Item Image at POS].", MessageBoxIcon.Warning);
                return;
            }
            // The selected line is found by `SerialNo`; for serial 3 the filter reads "SerialNo =
            // 3". No matching line, or no item for its barcode, ends the method without a message.
            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);
            if (rows.Length == 0) return;
            NPOS.Types.ItemMaster.ItemInfo item = NPOS.Types.ItemMaster.ItemInfo.Get(rows[0].BarCode, true);
            if (!item.HasValue) return;
            // The image reader receives the item's image naming convention, barcode, article,
            // category and description fields, and item id. The resulting image is shown in a
            // modal viewer together with the item's prices and hierarchy.
            System.Drawing.Image image = _itemImageReader.GetItemImage(item.ImageConvention, item.Barcode, item.ArticleId, item.Cat1, item.Cat2, item.Cat3, item.Cat4, item.Cat5, item.Cat6,
                item.Desc1, item.Desc2, item.Desc3, item.Desc4, item.Desc5, item.Desc6, item.ItemId);
            new IXLEDEX.SharedUI.xctlImageViewer(image, item.Barcode, item.RSP, item.MRP, item.ItemId, item.Division, item.Section, item.Department, item.Article).ShowDialog();
        }

        public void OpenCashDrawer()
        {
            // Passes straight through to the terminal object.
            _terminal.OpenCashDrawer();
        }

        /// <summary>
        /// mode is "I" (pay in) or "O" (pay out), as the back office list passes it.
        /// </summary>
        public void OpenPayinPayout(string mode)
        {
            // `CanOpenPayInOut` is called with null and can stop the flow. After `AddNew`, the
            // dialog caption is taken from the presenter's `PaymentMode`.
            IXLEDEX.PayInPayOut.UI.Presenter.PayInPayOutPresenter presenter = new IXLEDEX.PayInPayOut.UI.Presenter.PayInPayOutPresenter(NPOS.Types.PayInPayOut.CallerModuleType.POS, mode);
            if (!presenter.CanOpenPayInOut(null)) return;
            presenter.AddNew();
            ShowPresenterDialog(presenter, presenter.PaymentMode);
        }

        /// <summary>
        /// True when a wallet payment has been made on the bill (a WLT line with its detail).
        /// </summary>
        public bool WLTPaymentCheckONBillClearOrHold()
        {
            // Example: MOP rows CSH, and WLT with `Detail` null, give false; a WLT row with
            // `Detail` filled gives true.
            return _invoice.POSBillMOPs.Select("MOPType = 'WLT' AND Detail IS NOT NULL").Length > 0;
        }

        /// <summary>
        /// The F5 task actions read their enabled states anew after their popup is shown.
        /// </summary>
        public void SetPropertyValue()
        {
            OnDataBindingChanged();
        }

        /// <summary>
        /// Hosts any presenter's UI in a fixed-size modal window with the given caption and owns
        /// its cleanup. The call blocks until the window closes; then the UI is unloaded, the form
        /// disposed and the presenter disposed, so callers must not use the presenter afterwards.
        /// </summary>
        private void ShowPresenterDialog(PresenterBase presenter, string caption)
        {
            Form form = WindowsHelper.LoadControlInForm(presenter.UI, caption, true);
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            form.ShowDialog();
            // Unloading comes before `form.Dispose` because disposing a form disposes the controls
            // it still contains, including the presenter's UI.
            WindowsHelper.UnloadControlFromForm(form, presenter.UI);
            form.Dispose();
            presenter.Dispose();
        }

    }


}
