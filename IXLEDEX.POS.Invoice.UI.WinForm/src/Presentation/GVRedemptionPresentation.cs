/*
 * Backs a gift-voucher redemption screen for one bill payment entry. It resolves the invoice
 * service from the Unity container and exposes the invoice's redeem-voucher table to a grid
 * through a BindingSource. It forwards add, remove and redeem requests to the invoice. The grid
 * layout is set by tagging the shared table and its columns with extended properties before the
 * BindingSource is attached. Because the table belongs to the invoice, rows the invoice adds or
 * removes show in the grid without any refresh code here.
 */
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.ObjectCollections;
using VeldeBex.Windows.Forms;
using VeldeBex.Types.Lookup;

using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.Business.POSBillItemCollectionTableAdapters;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.GiftVoucherLeavesItem;
using Microsoft.Practices.Unity;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class GVRedemptionPresentation : VeldeBex.Core.PresentationModelBase
    {

        /// <summary>
        /// Resolved in the constructor; every voucher operation and the GiftVouchers table go
        /// through it.
        /// </summary>
        IInvoice _invoice;
        ITask _task;
        ICurrentTerminal _terminal;
        string _gvNo;
        POSBillItemCollection.RedeemGVDataTable _redeemGVs;
        /// <summary>
        /// Id of the bill payment-mode row the vouchers are redeemed against; fixed at construction
        /// and passed with each added voucher.
        /// </summary>
        int _posBillMOPId;
        /// <summary>
        /// Wraps GiftVouchers for the grid; its Current row is the one RemoveGiftVoucher acts on.
        /// </summary>
        BindingSource _gvListBindingSource;

        public GVRedemptionPresentation(int posBillMOPId)
        {
            _invoice=VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task=VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            _gvListBindingSource = new BindingSource();

            _posBillMOPId = posBillMOPId;

            DisplayName = "Redeem GV";
            // Must come after _invoice is resolved, since BindToDomainModels reads GiftVouchers,
            // which dereferences _invoice.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Properties
        public string GVNo
        {
            get { return _gvNo; }
            set
            {
                _gvNo = value;
                // Raised so controls bound to the voucher-number field pick up values set in code.
                OnPropertyChanged("GVNo");
            }
        }

        public POSBillItemCollection.RedeemGVDataTable GiftVouchers
        {
            get
            {
                // Returns the invoice's own table, so the layout settings and column ordinals
                // applied in BindToDomainModels change that shared table.
                return _invoice.GiftVouchers;
            }
        }

        public BindingSource GvList
        {
            get
            {
                return _gvListBindingSource;
            }
        }
        #endregion

        #region Methods

        public void AddGiftVoucher()
        {
            // Sends the voucher number currently held in GVNo; any checks on it are left to the
            // invoice.
            _invoice.AddGiftVoucher(_posBillMOPId, GVNo);
        }

        public void RemoveGiftVoucher()
        {
            // Current is null when the grid has no rows or no position, so the user is told and
            // nothing is removed.
            if (_gvListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage("No gift voucher is selected for removal. Please select a gift voucher.",MessageBoxIcon.Error);
                return;
            }

            // A BindingSource over a DataTable yields DataRowView items; unwrapping to the typed
            // row gives the voucher number used as the removal key.
            POSBillItemCollection.RedeemGVRow gvRow = (POSBillItemCollection.RedeemGVRow)((DataRowView)_gvListBindingSource.Current).Row;
            _invoice.RemoveGiftVoucher(gvRow.GVNo);
            
        }

        public void RedeemGiftVouchers()
        {
            // With an empty list the call is skipped and no message is shown.
            if(this.GvList.Count >0)
                _invoice.RedeemGiftVouchers();
        }
        #endregion

        #region BindToDomainModels
        protected override void BindToDomainModels()
        {
            /*Table Properties*/
            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.EditOnRequestOff, true);
            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.GridLines, "H");
            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.ColumnSizing, false);
            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.RowHeight, 25);

            // Only four columns are shown: number, category, booklet number and value. The rest
            // stay in the table but are hidden from the grid.
            Utilities.AddColumnProperty(GiftVouchers.GVNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(GiftVouchers.GVCategoryNameColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(GiftVouchers.GVBookletNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(GiftVouchers.ValueColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(GiftVouchers.ValidUptoColumn,ExtendedColumnProperties.Visible,false);
            Utilities.AddColumnProperty(GiftVouchers.ExpiresOnColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(GiftVouchers.IsReedemedColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(GiftVouchers.GVLeavesIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(GiftVouchers.DataVersionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(GiftVouchers.POSBillMOPIdColumn, ExtendedColumnProperties.Visible, false);


            /*Column Properties*/
            Utilities.AddColumnProperty(GiftVouchers.GVNoColumn, ExtendedColumnProperties.Caption, "GV Number");
            Utilities.AddColumnProperty(GiftVouchers.GVCategoryNameColumn, ExtendedColumnProperties.Caption, "GV Category");
            Utilities.AddColumnProperty(GiftVouchers.GVBookletNoColumn, ExtendedColumnProperties.Caption, "Booklet No.");
            Utilities.AddColumnProperty(GiftVouchers.ValueColumn, ExtendedColumnProperties.Caption, "Denomination");
            
            // Widths are percentages of the grid and sum to 100: 20 + 40 + 20 + 20.
            Utilities.AddColumnProperty(GiftVouchers.GVNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(GiftVouchers.GVCategoryNameColumn, ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(GiftVouchers.GVBookletNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(GiftVouchers.ValueColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            
            // The .NET custom pattern of digit placeholders prints the value rounded to a whole
            // number. For example, 500.75 shows as 501, and a zero value shows as empty text.
            Utilities.AddColumnProperty(GiftVouchers.ValueColumn, ExtendedColumnProperties.Format, "#####");
            // All visible columns are read-only, so vouchers change only through add and remove,
            // not by editing cells.
            Utilities.AddColumnProperty(GiftVouchers.GVNoColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(GiftVouchers.GVCategoryNameColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(GiftVouchers.GVBookletNoColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(GiftVouchers.ValueColumn, ExtendedColumnProperties.ReadOnly, true);

            // SetOrdinal moves the columns within the table itself, putting the visible ones first
            // in the order the grid shows them.
            GiftVouchers.GVNoColumn.SetOrdinal(0);
            GiftVouchers.GVCategoryNameColumn.SetOrdinal(1);
            GiftVouchers.GVBookletNoColumn.SetOrdinal(2);
            GiftVouchers.ValueColumn.SetOrdinal(3);
           
            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.FilterStyle, 'D');

            // Attached last, so the grid builds its columns after every property and ordinal above
            // is in place.
            _gvListBindingSource.DataSource = GiftVouchers;
        }
        #endregion

        #region UnBindFromDomainModels
        protected override void UnbindFromDomainModels()
        {
            
        }
        #endregion
    }
}
