/*
 * Lists the items of one bill that can be returned and returns the selected one. The constructor
 * stores the bill id and calls BindToDomainModels. That method loads the returnable rows from the
 * invoice service into a BindingSource and tags the table and its columns with grid display
 * settings. ReturnItem takes the bill item id from the current row and returns one item through
 * the invoice service. When the returned quantity is not exactly one, it opens a quantity editor
 * in the task pad region for the item serial the service handed back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using NPOS.Types;
using VeldeBex;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class ReturnItemListPresentation : PresentationModelBase
    {
        #region Domain
        IInvoice _invoice;
        ITask _task;
        ICurrentTerminal _terminal;
        ReturnItemsDataTable _returnItems;
        BindingSource _returnItemsBindingSource;
        /// <summary>
        /// Assigned in the constructor before BindToDomainModels runs, because that method loads
        /// rows for this bill.
        /// </summary>
        int _billId;
        #endregion Domain

        #region Constructors

        public ReturnItemListPresentation(int billId)
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            _billId = billId;
            _returnItemsBindingSource = new BindingSource();

            DisplayName = "Return Items";
            // Must run after _billId and the binding source are assigned, because
            // BindToDomainModels reads the first and fills the second.
            BindToDomainModels();
        }

        //overridden by inherited class to perform additional tasks for display purpose
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion Constructors

        #region Properties
        public BindingSource ReturnItemList
        {
            get
            {
                return _returnItemsBindingSource;
            }
        }
        #endregion Properties

        #region Public Method(s)

        public void ReturnItem()
        {
            // Current is null when the list is empty or no row is selected; the user is warned and
            // no service call is made.
            if (_returnItemsBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemSelection")),  MessageBoxIcon.Warning, MessageBoxButtons.OK);
            }
            else
            {
                DataRow dr = ((DataRowView)_returnItemsBindingSource.Current).Row;
                int posBillItemId = DBValueToCLRConverter.ToInt(dr["POSBillItemId"], 0);
                decimal returnedQty;
                // The service returns the item serial and, through returnedQty, the quantity it
                // returned; both values decide the steps below.
                int itemSerial = _invoice.ReturnSingleItemFromBill(_billId, posBillItemId, out returnedQty);
                System.Console.Beep(800, 100);
                // A quantity of exactly one needs no follow-up, while any other value, for example
                // 2 or 0.5, goes on to the quantity editor.
                if (returnedQty == 1)
                    return;
                // Adds the editor only if the task pad does not already hold it; an existing
                // editor is neither replaced nor shown again, so it keeps the serial it was built
                // with.
                if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("ItemEditQuantityUI"))
                {
                    // ParameterOverride makes Unity pass itemSerial to the editor constructor
                    // parameter of that name.
                    ViewPart itemEditQuantity = Unity.Instance.Resolve<ItemEditQuantityUI>(new ParameterOverride("itemSerial", itemSerial));
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(itemEditQuantity, "ItemEditQuantityUI");
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("ItemEditQuantityUI");
                }
            }
        }

        #endregion Public Method(s)

        #region Properties

        public bool AllowEditing
        {
            // Always false, so the return list is read-only.
            get { return false; }
        }

        #endregion Properties

        #region Domain Model Event Handlers
        protected override void BindToDomainModels()
        {
            _returnItems = _invoice.GetBillItemsForReturn(_billId);
            _returnItemsBindingSource.DataSource = _returnItems;

            // Grid settings are attached to the DataTable as extended properties instead of being
            // set on a control here.
            Utilities.AddTableProperty(_returnItems, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(_returnItems, ExtendedTableProperties.GridLines, "N");
            Utilities.AddTableProperty(_returnItems, ExtendedTableProperties.ListMode, true);
            Utilities.AddTableProperty(_returnItems, ExtendedTableProperties.RowHeight, 25);

            Utilities.AddColumnProperty(_returnItems.ItemNameColumn, ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(_returnItems.BarCodeColumn, ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(_returnItems.QtyColumn, ExtendedColumnProperties.Caption, "Available Qty.");
            Utilities.AddColumnProperty(_returnItems.ESPColumn, ExtendedColumnProperties.Caption, "Price");

            // Widths are percentages: 30 + 20 + 30 + 20 = 100 across the four captioned columns.
            Utilities.AddColumnProperty(_returnItems.ItemNameColumn, ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(_returnItems.BarCodeColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_returnItems.QtyColumn, ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(_returnItems.ESPColumn, ExtendedColumnProperties.WidthInPercentage, 20);

            // POSBillItemId must stay in the table because ReturnItem reads it from the selected
            // row; it and ItemId are only hidden.
            Utilities.AddColumnProperty(_returnItems.ItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_returnItems.POSBillItemIdColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddTableProperty(_returnItems, ExtendedTableProperties.FilterStyle, 'D');

            // Raised after DataSource and every property are set, so bound views rebuild with the
            // final layout.
            OnDataBindingChanged();
        }

        protected override void UnbindFromDomainModels()
        {
        }
        #endregion Domain Model Event Handlers
    }
}
