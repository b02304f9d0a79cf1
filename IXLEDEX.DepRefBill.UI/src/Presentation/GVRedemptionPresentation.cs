/*
 * Presentation model for a redeem-GV screen that holds a gift voucher number entered by the user
 * and a filtered grid list of voucher denomination rows. It forwards add, remove and redeem
 * requests to a bill object resolved from the Unity container. The constructor picks that bill
 * object from the caller and bill-type codes, then calls BindToDomainModels, which sets grid
 * display properties on the bill's denomination table and binds that table to the list. Because
 * the list and the bill share one table, rows the bill adds or removes appear through the binding
 * source. Disposal runs UnbindFromDomainModels before the base cleanup.
 */
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;
using NPOS.Types.DepRefBill;

namespace IXLEDEX.DepRefBill.UI.Presentation
{
    public class GVRedemptionPresentation : PresentationModelBase
    {
        #region Constructors

        /// <summary>
        /// posBillMOPId is kept and passed to every add and redeem call; caller and billType only
        /// choose which bill instance is resolved.
        /// </summary>
        public GVRedemptionPresentation(int posBillMOPId, string caller, string billType)
        {
            // The binding source must exist before BindToDomainModels assigns its data source at
            // the end of the constructor.
            _gvListBindingSource = new BindingSource();
            _posBillMOPId = posBillMOPId;
            _caller = caller;
            _billType = billType;

            // Only three caller and bill-type pairs are handled, each resolving a named
            // registration; every later member reads _depRefBillBase.
            if (_caller == "B" && _billType == "D") _depRefBillBase = Unity.Instance.Resolve<IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
            else if (_caller == "B" && _billType == "R") _depRefBillBase = Unity.Instance.Resolve<IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
            else if (_caller == "P" && _billType == "D") _depRefBillBase = Unity.Instance.Resolve<IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");

            DisplayName = "Redeem GV";

            // Runs last because it needs both the binding source and the resolved bill.
            BindToDomainModels();
        }

        #endregion

        #region UI Properties

        public string GVNo
        {
            get { return _gvNo; }
            set
            {
                _gvNo = value;
                // Raising the change notification lets a bound input control and the base model
                // pick up the new number.
                OnPropertyChanged("GVNo");
            }
        }

        public BindingSource GvList
        {
            get { return _gvListBindingSource; }
        }

        #endregion

        #region Method Handlers

        public void AddGiftVoucher()
        {
            // The voucher number is passed as entered, without any check in this method.
            _depRefBillBase.AddGiftVoucher(_posBillMOPId, GVNo);
        }

        public void RemoveGiftVoucher()
        {
            // Current is null when the filtered list has no current row, so the user is told to
            // select one instead of the cast below failing.
            if (_gvListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage("No gift voucher is selected for removal. Please select a gift voucher.", MessageBoxIcon.Error);
                return;
            }

            // Each list item is a DataRowView over the typed denomination row, and its DenoNo
            // identifies the voucher to remove.
            var rower = (DepRefBillCollection.DepRefBillMOPDenoRow)((System.Data.DataRowView)_gvListBindingSource.Current).Row;
            _depRefBillBase.RemoveGiftVoucher(rower.DenoNo);
        }

        public void RedeemGiftVouchers()
        {
            // Redemption happens only for a new bill and only when the filtered list has at least
            // one row; otherwise the call does nothing.
            if (_depRefBillBase.IsNew)
            {
                // Count is taken from the filtered view, so rows of other voucher types do not
                // count toward it.
                if (GvList.Count > 0) _depRefBillBase.RedeemGiftVouchers(_posBillMOPId);
            }
        }

        #endregion

        #region OnDispose

        protected override void OnDispose()
        {
            // Unbinding runs before the base cleanup, the reverse of the order used when binding.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #region Protected Methods

        protected override void BindToDomainModels()
        {
            #region Gift voucher denominations

            // These properties are set on the bill's own denomination table, not on the binding
            // source.
            VeldeBex.Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, VeldeBex.ExtendedTableProperties.CurrentRowPointer, false);
            VeldeBex.Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, VeldeBex.ExtendedTableProperties.EditOnRequestOff, true);
            VeldeBex.Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, VeldeBex.ExtendedTableProperties.GridLines, "H");
            VeldeBex.Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, VeldeBex.ExtendedTableProperties.ColumnSizing, false);
            VeldeBex.Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, VeldeBex.ExtendedTableProperties.RowHeight, 25);

            // Every column is hidden except the four named ones, which are captioned, sized and
            // ordered below.
            foreach (System.Data.DataColumn dpcFav in _depRefBillBase.DepRefBillMOPDenos.Columns)
            {
                if (dpcFav.ColumnName == "DenoNo" || dpcFav.ColumnName == "GVCategoryName" || dpcFav.ColumnName == "GVBookletNo" || dpcFav.ColumnName == "DenoAmt")
                    VeldeBex.Utilities.AddColumnProperty(dpcFav, VeldeBex.ExtendedColumnProperties.Visible, true);
                else
                    VeldeBex.Utilities.AddColumnProperty(dpcFav, VeldeBex.ExtendedColumnProperties.Visible, false);
            }

            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "GV No.");
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVCategoryNameColumn, VeldeBex.ExtendedColumnProperties.Caption, "GV Category");
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVBookletNoColumn, VeldeBex.ExtendedColumnProperties.Caption, "Booklet No.");
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, VeldeBex.ExtendedColumnProperties.Caption, "Denomination");

            // The four widths sum to 100 percent: 20 + 40 + 20 + 20.
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVCategoryNameColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 40);
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVBookletNoColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);

            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, VeldeBex.ExtendedColumnProperties.Format, "#####");

            // All four shown columns are read-only, so changes to the list go through the add and
            // remove methods.
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoNoColumn, VeldeBex.ExtendedColumnProperties.ReadOnly, true);
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVCategoryNameColumn, VeldeBex.ExtendedColumnProperties.ReadOnly, true);
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.GVBookletNoColumn, VeldeBex.ExtendedColumnProperties.ReadOnly, true);
            VeldeBex.Utilities.AddColumnProperty(_depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn, VeldeBex.ExtendedColumnProperties.ReadOnly, true);

            // SetOrdinal moves the four shown columns to positions 0 to 3 in this order; the
            // hidden columns follow after them.
            _depRefBillBase.DepRefBillMOPDenos.DenoNoColumn.SetOrdinal(0);
            _depRefBillBase.DepRefBillMOPDenos.GVCategoryNameColumn.SetOrdinal(1);
            _depRefBillBase.DepRefBillMOPDenos.GVBookletNoColumn.SetOrdinal(2);
            _depRefBillBase.DepRefBillMOPDenos.DenoAmtColumn.SetOrdinal(3);

            VeldeBex.Utilities.AddTableProperty(_depRefBillBase.DepRefBillMOPDenos, VeldeBex.ExtendedTableProperties.FilterStyle, 'D');

            _gvListBindingSource.DataSource = _depRefBillBase.DepRefBillMOPDenos; ;
            // The row filter keeps only rows whose VCHType equals GVH, so the list, its Current
            // row and its Count all work on that subset.
            _gvListBindingSource.Filter = "VCHType = 'GVH'";

            #endregion
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion

        #region Fields

        private string _gvNo;
        /// <summary>
        /// Resolved once in the constructor and shared by every handler and by the bindings.
        /// </summary>
        private IDepRefBillBase _depRefBillBase;
        private int _posBillMOPId;

        private BindingSource _gvListBindingSource;

        /// <summary>
        /// Caller and bill-type codes as passed to the constructor; they are compared only there.
        /// </summary>
        private string _caller;
        private string _billType;

        #endregion
    }
}
