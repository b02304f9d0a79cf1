/*
 * Lists the items of an earlier bill that can be returned and adds the selected one to the current
 * invoice as a return line. The constructor loads the bill's return-items table once through
 * BindToDomainModels, binds it and sets its grid display properties; selecting a row copies its
 * Remarks into LineItemRemarks. ReturnItem checks for a selection, asks the invoice to return that
 * bill item, beeps unless configured off, loads EMR customer details when the return has just set
 * a customer, and opens a quantity editor when the assigned quantity is not exactly one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Data.SqlTypes;
using VeldeBex.Windows.Forms;
using VeldeBex.Core;
using VeldeBex;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;
using VeldeBex.Windows.Forms.Composite;
using System.Linq;
using System.Data.Linq.SqlClient;

using AppContext = VeldeBex.AppContext;
using RegionNames = NPOS.Types.RegionNames;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class ReturnItemListPresentation : PresentationModelBase
    {
        public ReturnItemListPresentation(int billId)
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            // Stored before BindToDomainModels runs, because that method reads it to load the
            // bill's items.
            _billId = billId;

            _returnItemsBindingSource = new BindingSource();
            _returnItemsBindingSource.CurrentChanged += new EventHandler(_returnItemsBindingSource_CurrentChanged);

            DisplayName = "Return Items";
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource ReturnItemList
        {
            get { return _returnItemsBindingSource; }
        }

        public string LineItemRemarks
        {
            get { return _lineItemRemarks; }
            set
            {
                _lineItemRemarks = value;
                OnPropertyChanged("LineItemRemarks");
            }
        }

        public void ReturnItem()
        {
            // Without a selection only a warning from the Invoice_ItemSelection resource is shown
            // and the invoice is left unchanged.
            if (_returnItemsBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemSelection")), MessageBoxIcon.Warning, MessageBoxButtons.OK);
                return;
            }

            DataRow returnItemRow = ((System.Data.DataRowView)_returnItemsBindingSource.Current).Row;
            // A DBNull POSBillItemId is passed on as 0.
            int posBillItemId = DBValueToCLRConverter.ToInt(returnItemRow["POSBillItemId"], 0);

            // Captured before the return call so the EMR lookup below runs only when this return
            // is what set the customer.
            bool customerSelectedForInvoice = _invoice.Customer.HasValue;

            decimal quantityAssigned;
            var itemSerial = _invoice.ReturnSingleItemFromBill(_billId, posBillItemId, out quantityAssigned);

            // The beep (800 Hz for 100 ms) is skipped whenever the ScannerBeepOff key is present
            // in the app settings, whatever its value.
            if (!AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                Console.Beep(800, 100);

            if (!customerSelectedForInvoice)
            {
                if (_invoice.Customer.HasValue)
                {
                    // The EMR lookup runs only when no third-party loyalty scheme is active; an
                    // empty result leaves EMRCustomerInfoDisplay as it was.
                    if (_invoice.ThirdPartyLoyalty == Business.ThirdPartyLoyalty.NONE)
                    {
                        //get customer details from EMR
                        string mCustomerInfo = "";
                        var integrator = Unity.Instance.Resolve<IXLEDEX.Common.EMRIntegrator>();
                        integrator.LoadSettings();
                        integrator.GetCustomerInfo(_invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber, _invoice.Customer.IsEmployee, out mCustomerInfo);

                        if (!string.IsNullOrEmpty(mCustomerInfo))
                            _invoice.Customer.EMRCustomerInfoDisplay = mCustomerInfo;
                    }
                }
            }

            // An assigned quantity of exactly 1 needs no further input; any other value, such as 2
            // or 0.5, goes on to the quantity editor.
            if (quantityAssigned == (decimal)1)
            {
                return;
            }

            // If a view with this name is already in the TaskPad region nothing is added, and this
            // itemSerial is not handed to that existing view.
            if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView(typeof(ItemEditQuantityUI).Name))
            {
                ViewPart itemEditQuantityUI = Unity.Instance.Resolve<ItemEditQuantityUI>(new ParameterOverride("itemSerial", itemSerial));
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(itemEditQuantityUI, typeof(ItemEditQuantityUI).Name);
                RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView(typeof(ItemEditQuantityUI).Name);
            }
        }

        public bool AllowEditing
        {
            get
            {
                return false;
            }
        }

        protected override void BindToDomainModels()
        {
            // Loaded once per instance; the grid does not reload the bill's items later.
            _returnItems = _invoice.GetBillItemsForReturn(_billId);
            _returnItemsBindingSource.DataSource = _returnItems;

            Utilities.AddTableProperty(_returnItems, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(_returnItems, ExtendedTableProperties.GridLines, "N");
            // Grid settings here are stored on the table as extended properties for the grid to
            // read.
            Utilities.AddTableProperty(_returnItems, ExtendedTableProperties.ListMode, true);
            Utilities.AddTableProperty(_returnItems, ExtendedTableProperties.RowHeight, 25);

            Utilities.AddColumnProperty(_returnItems.ItemNameColumn, ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(_returnItems.BarCodeColumn, ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(_returnItems.QtyColumn, ExtendedColumnProperties.Caption, "Available Qty.");
            Utilities.AddColumnProperty(_returnItems.ESPColumn, ExtendedColumnProperties.Caption, "Price");
            
            Utilities.AddColumnProperty(_returnItems.ItemNameColumn, ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(_returnItems.BarCodeColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_returnItems.QtyColumn, ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(_returnItems.ESPColumn, ExtendedColumnProperties.WidthInPercentage, 20);

            // Ids, remarks and return behaviour stay in the row for ReturnItem and the remarks
            // handler but are hidden from the grid.
            Utilities.AddColumnProperty(_returnItems.ItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_returnItems.POSBillItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_returnItems.RemarksColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_returnItems.POSReturnBehaviorColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddTableProperty(_returnItems, ExtendedTableProperties.FilterStyle, 'D');
            // Comes last, once the table carries all its display properties.
            this.OnDataBindingChanged();
        }

        /// <summary>
        /// Nothing is subscribed on the invoice in this model, so there is nothing to detach.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
        }

        void _returnItemsBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // When the selection is cleared, LineItemRemarks keeps its previous text.
            if (_returnItemsBindingSource.Current == null) return;

            DataRow returnItemRow = ((System.Data.DataRowView)_returnItemsBindingSource.Current).Row;

            // A DBNull Remarks value is shown as an empty string.
            LineItemRemarks = DBValueToCLRConverter.ToString(returnItemRow["Remarks"], "");
        }


        #region Fields

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        private POSBillItemCollection.ReturnItemsDataTable _returnItems;
        private BindingSource _returnItemsBindingSource;
        private int _billId;
        private string _lineItemRemarks;

        #endregion
    }
}
