/*
 * Holds helpers for the invoice presentation model. A modal sales-person tagging dialog tags the
 * selected bill item or removes it, and a maximum-discount policy check reports violations and
 * blocks the caller. The event handlers raise property-change notifications or refresh the
 * selected-item state when invoice or order events fire. Most helpers act on the shared _invoice
 * and _selectedItemSerial, so they depend on the current selection.
 */
using System;
using System.Windows.Forms;

using System.Data;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.EventBroker;
using VeldeBex.Security.Business;
using VeldeBex.Reporting;
using VeldeBex.Types;
using NPOS.Types.Terminal;

using IXLEDEX.SharedUI;
using IXLEDEX.SharedBusiness;
using IXLEDEX.Common;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POSOrder.Business;
using IXLEDEX.POS.Invoice.UI.Presenter;
using IXLEDEX.Report.Business;
using IXLEDEX.Report.UI;
using IXLEDEX.Customer.Business;
using IXLEDEX.DepRefBill.Business;
using IXLEDEX.DepRefBill.UI;
using NPOS.LicenseHelper;
/// <summary>
/// Representation Model of POS UI.
/// </summary>
/// 


namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class InvoicePresentation : PresentationModelBase
    {
        /// <summary>
        /// Opens a fixed-size, centred modal dialog pre-filled with salesPersonTagged; nothing
        /// changes unless the dialog returns OK.
        /// </summary>
        private void ShowSalesPersonUI(string salesPersonTagged)
        {
            SalespersonTaggingPresenter uiPresenter = new SalespersonTaggingPresenter();
            uiPresenter.SalesPersonNo = salesPersonTagged;
            uiPresenter.Loadvalues();
            Form newfrm = WindowsHelper.LoadControlInForm(uiPresenter.UI, "Sales Person Tagging", true);
            newfrm.MaximizeBox = false;
            newfrm.MinimizeBox = false;
            newfrm.ControlBox = false;
            newfrm.StartPosition = FormStartPosition.CenterParent;
            newfrm.FormBorderStyle = FormBorderStyle.FixedSingle;
            DialogResult dr = newfrm.ShowDialog();
            // Detaches the presenter's control before the form is disposed, because a form's
            // Dispose also disposes controls still placed on it.
            WindowsHelper.UnloadControlFromForm(newfrm, uiPresenter.UI);
            newfrm.Dispose();

            if (dr == DialogResult.OK)
            {
                // The number is read back from the presenter after the dialog closes, not taken
                // from salesPersonTagged.
                SalesPersonInfo spInfo = SalesPersonInfo.Get(uiPresenter.SalesPersonNo); ;
                if (spInfo.HasValue)
                    _invoice.AddItemSalesPerson(_selectedItemSerial, spInfo.SalesPersonId);
                else
                {
                    WindowsHelper.ShowMessage("No sales person is available, but as per policy sales person tagging is mandatory." + Environment.NewLine + "Removing scanned item.", MessageBoxIcon.Error);
                    // Tagging is mandatory, so an item with no valid sales person is removed
                    // rather than left untagged.
                    _invoice.RemoveItem(_selectedItemSerial);
                }
            }
        }

        #region Are Methods


        private bool IsPOSOrderItem()
        {
            // Builds a filter such as "SerialNo = 3 and POSOrderNo is not null" for serial 3, and
            // returns true when any row of that serial carries an order number.
            POSBillItemCollection.POSBillItem[] foundRow = (POSBillItemCollection.POSBillItem[])_invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial + " and POSOrderNo is not null"); return foundRow.Length == 0 ? false : true;
        }

        #endregion

        private void HandleOrderItemsAdded(object sender, GlobalEventArgs e) //POS Order events
        {
            // Customer and return-mode availability are recalculated by the bound properties once
            // order items join the bill.
            OnPropertyChanged("AssignCustomerEnabled");
            OnPropertyChanged("NewCustomerEnabled");
            OnPropertyChanged("ClearCustomerEnabled");
            OnPropertyChanged("ReturnModeEnabled");
        }

        private void HandleBillHeld(object sender, GlobalEventArgs e) //POS Order events
        {
            // Refreshes the on-hold count after a bill is held.
            BillsOnHoldOrNoOfTaggedDS = _terminal.GetNumberofBillsOnHold();
        }

        private void _invoice_PromoClearedInCurrentBill(object sender, PromoClearedInCurrentBillEventArgs e)
        {
            // Raises the cleared notification first, then re-runs the current-item handler so
            // selection-dependent state reflects the removed promotion.
            OnPromoCleared(this, new GlobalEventArgs(EventArgs.Empty));
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
        }

        private void _invoice_PromoResumedInCurrentBill(object sender, PromoResumedInCurrentBillEventArgs e)
        {
            // Re-runs the current-item handler so state that depends on the selected item picks up
            // the resumed promotion.
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
        }

        /// <summary>
        /// Validates policy restricting maximum discount applied on an item.
        /// </summary>
        /// <returns></returns>
        /// 
        private bool MaxDiscountPolicyValidationPassed()
        {
            // The check only runs for the mode "WHICHEVER IS LOWER", compared case-insensitively.
            // Any other mode returns true.
            string policy = PolicySettingReader.Read("MaxDiscountValidationMode") as string;
            if (policy.ToUpper() == "WHICHEVER IS LOWER")
            {
                // Keeps current rows that have a reason for an invalid discount. ToTable with
                // distinct set collapses rows that are identical in the six listed columns.
                var rows = new DataView(_invoice.POSBillItems,
                    "InvalidDiscountReason is not null", "",
                    DataViewRowState.CurrentRows);
                DataTable dtViewTables = rows.ToTable(true, new string[] { "SerialNo", "Barcode", "ItemName", "IDiscountAmt",
                                                    "BackCalculatedDiscountPercentage", "InvalidDiscountReason" });
                decimal? maxAllowableDiscountPercent = PolicySettingReader.Read("MaxAllowableDiscountPercent") as decimal?;
                decimal? maxAllowableDiscountAmt = PolicySettingReader.Read("MaxAllowableDiscountAmt") as decimal?;
                // Any item-level violation shows the dialog and returns false whatever the dialog
                // result. The bill-level check is then skipped.
                if (dtViewTables.Rows.Count > 0)
                {
                    var viewPresenter = new MaxDiscountViolationPresenter(dtViewTables, maxAllowableDiscountPercent, maxAllowableDiscountAmt);
                    Form uiForm = WindowsHelper.LoadControlInForm(viewPresenter.UI,
                                                     "Maximum discount allowed policy violation", true);
                    uiForm.MaximizeBox = false;
                    uiForm.MinimizeBox = false;
                    uiForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                    DialogResult dr = uiForm.ShowDialog();
                    WindowsHelper.UnloadControlFromForm(uiForm, viewPresenter.UI);
                    uiForm.Dispose();
                    viewPresenter.Dispose();
                    return false;
                }
                else if (_terminal.POSMode == POSMode.Sales || _terminal.POSMode == POSMode.ManualItemSales)
                {
                    // The bill-level discount is checked only when no item violates the policy and
                    // the terminal is in Sales or ManualItemSales mode.
                    decimal discountPercent = 0;
                    if (!_invoice.IsInvoiceDiscountValidAsPerPolicy(out discountPercent))
                    {
                        WindowsHelper.ShowMessage(string.Format("Maximum discount allowed policy is getting violated against the bill level discount applied. Please check the discount and try again.\n\n Maximum allowable discount Amount: {0}; Percent: {1}.\n\nCurrently applied discount Amount: {2}; Percent: {3}.",
                            maxAllowableDiscountAmt, maxAllowableDiscountPercent, _invoice.MDiscountAmt, discountPercent), MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            // Reached when the mode is not "WHICHEVER IS LOWER", when nothing is violated, or in
            // any other POS mode.
            return true;
        }

        
        private void _invoice_AfterPromoItemSplitting(object sender, AfterPromoItemSpliitingEventArgs e)
        {
            // Splitting a promotion item changes whether quantity and price edits are allowed, so
            // both bindings are refreshed.
            OnPropertyChanged("ItemEditQtyEnabled");
            OnPropertyChanged("ItemEditPriceEnabled");
        }
    }
}
