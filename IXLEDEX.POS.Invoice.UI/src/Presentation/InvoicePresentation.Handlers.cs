using System;
using System.Data;
using System.Drawing;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Types;
using NPOS.Types.Terminal;
using IXLEDEX.POS.Invoice.Business;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    /// <summary>
    /// The handlers that the constructor wires to the bill items' binding source, the invoice's
    /// events and the broker's events, written from what each event's publisher does before it
    /// raises it.
    /// </summary>
    public partial class InvoicePresentation : PresentationModelBase
    {
        /// <summary>
        /// The bill line the cashier is on changed (or its values did): the line-level fields the
        /// view shows are read from it, and its serial goes out as ItemSelectionChanged. With no
        /// line, the fields are emptied.
        /// </summary>
        private void _posBillItemsBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            DataRowView current = _posBillItemsBindingSource.Current as DataRowView;
            if (current == null)
            {
                _selectedItemSerial = 0;
                LineItemBarcode = string.Empty;
                ItemSalesPerson = string.Empty;
                MDiscountAmt = 0;
                AppliedItemLevelPromotion = string.Empty;
                LineLevelItemRSP = 0;
                LineLevelItemRSPFormatted = string.Empty;
                ItemRemarksDisplay = string.Empty;
                ReturnRemarksDisplay = string.Empty;
                OnSelectedLineStateChanged();
                return;
            }

            DataRow row = current.Row;
            _selectedItemSerial = DBValueToCLRConverter.ToInt(row["SerialNo"], 0);
            LineItemBarcode = DBValueToCLRConverter.ToString(row["BarCode"], "");
            ItemSalesPerson = DBValueToCLRConverter.ToString(row["SalesPersonName"], "");
            MDiscountAmt = DBValueToCLRConverter.ToDecimal(row["MDiscountAmt"], 0);
            AppliedItemLevelPromotion = DBValueToCLRConverter.ToString(row["PromoName"], "");
            LineLevelItemRSP = DBValueToCLRConverter.ToDecimal(row["RSP"], 0);
            LineLevelItemRSPFormatted = LineLevelItemRSP.ToString(AppContext.NumberFormatAmount);
            ItemRemarksDisplay = DBValueToCLRConverter.ToString(row["Remarks"], "");
            ReturnRemarksDisplay = DBValueToCLRConverter.ToString(row["ReturnReason"], "");

            OnItemSelectionChanged(this, new GlobalEventArgs(_selectedItemSerial));
            OnSelectedLineStateChanged();
        }

        /// <summary>
        /// The line buttons' states follow the selected line.
        /// </summary>
        private void OnSelectedLineStateChanged()
        {
            foreach (string property in new string[] { "ItemRemoveEnabled", "ItemReturnEnabled", "SaleReturnButtonText", "ItemDiscountEnabled",
                "ItemEditPriceEnabled", "ItemEditQtyEnabled", "PromoDescriptionEnabled", "ApplicablePromoDescriptionEnabled", "ViewItemImageEnabled", "DSOrOrderNoText" })
                OnPropertyChanged(property);
        }

        /// <summary>
        /// The bill's lines were numbered anew, so the current line is read again.
        /// </summary>
        private void _invoice_BillItemResequenced(object sender, BillItemsResequencedEventArgs e)
        {
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
        }

        /// <summary>
        /// The invoice built new customer display lines: they are written to the display, as the
        /// payment screen does, when a display port is configured. Errors are logged only.
        /// </summary>
        private void _invoice_VFDRefreshRequired(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(_terminal.VFDPort))
                    VFDWriter.TwoLineWriter.WriteString(_invoice.VFDLine1, _invoice.VFDLine2);
            }
            catch (Exception ex) { Logger.LogError(ex); }
        }

        /// <summary>
        /// A held bill was picked in the held bill list (its id is the event data): it is recalled
        /// into the invoice.
        /// </summary>
        private void HandlePOSHoldBillSelected(object sender, GlobalEventArgs e)
        {
            _invoice.Recall(Convert.ToInt32(e.EventData));
            BillsOnHoldOrNoOfTaggedDS = _terminal.GetNumberofBillsOnHold();
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
            ShowApplicablePromos();
            OnDataBindingChanged();
        }

        /// <summary>
        /// The task pad or the held slip list recalled the last held bill or slip into the invoice.
        /// </summary>
        private void HandleLastHeldBillRecalled(object sender, GlobalEventArgs e)
        {
            if (_terminal.POSMode == POSMode.POS)
                BillsOnHoldOrNoOfTaggedDS = _terminal.GetNumberofBillsOnHold();
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
            ShowApplicablePromos();
            OnDataBindingChanged();
        }

        /// <summary>
        /// A discount was chosen in the discount list (a fixed one is applied there at once).
        /// </summary>
        private void HandlePOSDiscountSelected(object sender, GlobalEventArgs e)
        {
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
            OnDataBindingChanged();
        }

        /// <summary>
        /// The discount screen applied a discount to the bill or to a line.
        /// </summary>
        private void HandlePOSDiscountChanged(object sender, GlobalEventArgs e)
        {
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
            OnDataBindingChanged();
        }

        /// <summary>
        /// The discount screen cleared the bill's or a line's discount.
        /// </summary>
        private void HandlePOSDiscountCleared(object sender, GlobalEventArgs e)
        {
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
            OnDataBindingChanged();
        }

        /// <summary>
        /// A sales person was tagged to a line (the invoice holds it already).
        /// </summary>
        private void HandleSalesPersonSelected(object sender, GlobalEventArgs e)
        {
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
        }

        /// <summary>
        /// Remarks were added to the bill or to a line.
        /// </summary>
        private void HandleItemRemarksAdded(object sender, GlobalEventArgs e)
        {
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
        }

        /// <summary>
        /// A task pad view asks for another size (the event data is a Size): the task pad takes
        /// its width.
        /// </summary>
        private void HandleViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            TaskpadWidth = ((Size)e.EventData).Width;
        }

        /// <summary>
        /// A customer was added: the customer fields the view shows are read again.
        /// </summary>
        private void HandleCustomerAdded(object sender, GlobalEventArgs e)
        {
            OnDataBindingChanged();
        }

        /// <summary>
        /// A delivery slip's items were added to the bill: in sales order mode the header counts
        /// the bill's tagged slips.
        /// </summary>
        private void HandleDeliverySlipPicked(object sender, GlobalEventArgs e)
        {
            if (_terminal.POSMode == POSMode.SalesOrder)
                BillsOnHoldOrNoOfTaggedDS = _invoice.POSBillDeliverySlips.Count;
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
            OnDataBindingChanged();
        }

        /// <summary>
        /// A delivery slip was saved and the invoice started anew.
        /// </summary>
        private void HandleDeliverySlipAdded(object sender, GlobalEventArgs e)
        {
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
            OnDataBindingChanged();
        }

        /// <summary>
        /// A delivery slip's items were taken off the bill.
        /// </summary>
        private void HandleDeliverySlipRemoved(object sender, GlobalEventArgs e)
        {
            if (_terminal.POSMode == POSMode.SalesOrder)
                BillsOnHoldOrNoOfTaggedDS = _invoice.POSBillDeliverySlips.Count;
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
            OnDataBindingChanged();
        }

        /// <summary>
        /// The bill was cleared (saved, held or started anew, here or by the task pad or the
        /// payment screen): the line fields empty and the bill's figures are read again.
        /// </summary>
        private void HandleBillCleared(object sender, GlobalEventArgs e)
        {
            _posBillItemsBindingSource_CurrentChanged(_posBillItemsBindingSource, EventArgs.Empty);
            OnDataBindingChanged();
        }
    }
}
