/*
 * Presentation model for a gift-voucher redemption screen tied to one bill payment-mode entry,
 * whose id it keeps from construction. It does not own a voucher table: BindToDomainModels writes
 * display metadata onto the table returned by the resolved invoice and binds GvList to that table,
 * so rows the invoice adds or removes show through the binding source. AddGiftVoucher,
 * RemoveGiftVoucher and RedeemGiftVouchers only gather input from GVNo or from the selected row
 * and hand the work to the invoice. The constructor runs BindToDomainModels, so GvList is ready as
 * soon as the object exists.
 */
using System;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;


using IXLEDEX.POS.Invoice.Business;

using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using DevExpress.XtraEditors.ViewInfo;
using DBNull = System.DBNull;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;


using System.Data;
using DevExpress.XtraEditors.DXErrorProvider;
using Microsoft.Practices.Unity;
using Common.DataSync.Business;
using System.Data.SqlClient;
using DevExpress.XtraEditors;

using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class GVRedemptionPresentation : PresentationModelBase
    {
        /// <summary>
        /// Invoice service resolved from the Unity container; every voucher change made by this
        /// class goes through it.
        /// </summary>
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private string _gvNo;
        private RedeemGVDataTable _redeemGVs;
        /// <summary>
        /// Payment-mode entry of the bill that added vouchers are linked to; it is set once in the
        /// constructor and never changed.
        /// </summary>
        private int _posBillMOPId;
        /// <summary>
        /// Sits between the grid and the invoice's voucher table; its Current row is the one
        /// RemoveGiftVoucher acts on.
        /// </summary>
        BindingSource _gvListBindingSource;



        /// <summary>
        /// Services are resolved and the binding source is created before BindToDomainModels runs,
        /// because that method reads GiftVouchers through _invoice and assigns the new binding
        /// source's DataSource.
        /// </summary>
        public GVRedemptionPresentation(int posBillMOPId)
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

            _gvListBindingSource = new BindingSource();
            _posBillMOPId = posBillMOPId;

            DisplayName = "Redeem GV";

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        /// <summary>
        /// Voucher number entered by the user. Change notification keeps a bound editor and this
        /// model in step, and AddGiftVoucher reads the value as it is at call time.
        /// </summary>
        public string GVNo
        {
            get { return _gvNo; }

            set
            {
                _gvNo = value;
                OnPropertyChanged("GVNo");
            }
        }

        /// <summary>
        /// Read from the invoice on each access, so the metadata set in BindToDomainModels goes
        /// onto the invoice's table and not onto a table held by this class.
        /// </summary>
        public RedeemGVDataTable GiftVouchers
        {
            get { return _invoice.GiftVouchers; }
        }

        public BindingSource GvList
        {
            get { return _gvListBindingSource; }
        }

        /// <summary>
        /// Checks the web database connection first. If the check fails, a fixed error message is
        /// shown and the invoice is not called, so no voucher is added. If it passes, GVNo is
        /// passed on as it is, with no empty check here.
        /// </summary>
        public void AddGiftVoucher()
        {
            string message = string.Empty;

            if (!SessionManager.ValidateWebDBConnection(out message))
            {
                WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nProcessing response against your request failed. Reason:\n1. Your internet connection is down.\n2. Antivrus/firewall rules might be  blocking internet connectivity.\n3. The server is un-reachable.", MessageBoxIcon.Error, MessageBoxButtons.OK);
            }
            else
                _invoice.AddGiftVoucher(_posBillMOPId, GVNo);
        }
        /// <summary>
        /// Needs a selected grid row; with none it shows an error and returns without touching the
        /// invoice.
        /// </summary>
        public void RemoveGiftVoucher()
        {
            if (_gvListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage(
                    "No gift voucher is selected for removal. Please select a gift voucher.",
                    MessageBoxIcon.Error);

                return;
            }

            // The cast holds because the binding source's DataSource is the typed
            // RedeemGVDataTable, whose DataRowView rows wrap RedeemGVRow objects. Only the row's
            // GVNo is passed on to identify the voucher.
            RedeemGVRow selectedRow = (RedeemGVRow)((DataRowView)_gvListBindingSource.Current).Row;
            _invoice.RemoveGiftVoucher(selectedRow.GVNo);
        }
        /// <summary>
        /// GvList.Count counts the rows the binding source exposes, so with an empty list the
        /// invoice is never asked to redeem.
        /// </summary>
        public void RedeemGiftVouchers()
        {
            if (GvList.Count > 0)
                _invoice.RedeemGiftVouchers();
        }

        /// <summary>
        /// Only the four columns the user sees get captions, widths and read-only flags, and their
        /// widths add up to 100 percent (20 + 40 + 20 + 20).
        /// </summary>
        protected override void BindToDomainModels()
        {
            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.EditOnRequestOff, true);

            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.GridLines, "H");
            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.ColumnSizing, false);
            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.RowHeight, 25);

            Utilities.AddColumnProperty(GiftVouchers.GVNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(GiftVouchers.GVCategoryNameColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(GiftVouchers.GVBookletNoColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(GiftVouchers.ValueColumn, ExtendedColumnProperties.Visible, true);

            // The remaining columns stay in the table but are marked hidden.
            Utilities.AddColumnProperty(GiftVouchers.ValidUptoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(GiftVouchers.ExpiresOnColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(GiftVouchers.IsReedemedColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(GiftVouchers.GVLeavesIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(GiftVouchers.DataVersionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(GiftVouchers.POSBillMOPIdColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(GiftVouchers.GVNoColumn, ExtendedColumnProperties.Caption, "GV Number");
            Utilities.AddColumnProperty(GiftVouchers.GVCategoryNameColumn, ExtendedColumnProperties.Caption, "GV Category");
            Utilities.AddColumnProperty(GiftVouchers.GVBookletNoColumn, ExtendedColumnProperties.Caption, "Booklet No.");
            Utilities.AddColumnProperty(GiftVouchers.ValueColumn, ExtendedColumnProperties.Caption, "Denomination");

            Utilities.AddColumnProperty(GiftVouchers.GVNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(GiftVouchers.GVCategoryNameColumn, ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(GiftVouchers.GVBookletNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(GiftVouchers.ValueColumn, ExtendedColumnProperties.WidthInPercentage, 20);

            Utilities.AddColumnProperty(GiftVouchers.ValueColumn, ExtendedColumnProperties.Format, "#####");
            Utilities.AddColumnProperty(GiftVouchers.GVNoColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(GiftVouchers.GVCategoryNameColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(GiftVouchers.GVBookletNoColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(GiftVouchers.ValueColumn, ExtendedColumnProperties.ReadOnly, true);

            // SetOrdinal reorders the columns of the invoice's table itself, putting the visible
            // columns first: number, category, booklet, value.
            GiftVouchers.GVNoColumn.SetOrdinal(0);
            GiftVouchers.GVCategoryNameColumn.SetOrdinal(1);
            GiftVouchers.GVBookletNoColumn.SetOrdinal(2);
            GiftVouchers.ValueColumn.SetOrdinal(3);

            Utilities.AddTableProperty(GiftVouchers, ExtendedTableProperties.FilterStyle, 'D');

            // DataSource is assigned last, so the grid binds only after all metadata and column
            // order are in place.
            _gvListBindingSource.DataSource = GiftVouchers;
        }

        protected override void UnbindFromDomainModels()
        {

        }
    }
}
