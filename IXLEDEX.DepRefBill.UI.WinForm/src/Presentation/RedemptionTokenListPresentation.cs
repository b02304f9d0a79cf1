/*
 * Shows a read-only list of a customer's redemption tokens that are not yet received, and assigns
 * the chosen token to a bill payment line. The constructor resolves the bill service from the
 * Unity container by caller and bill type, then hooks the binding source's current-row change. The
 * first read of List loads tokens filtered by the customer's card number, sets grid display
 * properties and binds the table. As the user moves between rows, the selected token id and number
 * are cached and announced. AdjustRedemptionToken then sends the cached id together with the
 * stored posBillMOPId to the service.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Lists;
using Microsoft.Practices.Unity;
using IXLEDEX.DepRefBill;
using NPOS.Types;
using NPOS.Types.DepRefBill;

namespace IXLEDEX.DepRefBill.UI.WinForm.Presentation
{
    public class RedemptionTokenListPresentation : PresentationModelBase
    {
        #region Private Varibles

        private IDepRefBillBase _depRefBillBase;
        private DepRefBillCollection.RedemptionTokensDataTable _redemptionTokenList;
        private BindingSource _redemptionTokenListBindingSource;
        /// <summary>
        /// Zero means no token is selected, and AdjustRedemptionToken does nothing while it stays
        /// 0.
        /// </summary>
        private int _selectedLPRedemptionTokenId = 0;
        private string _selectedredemptionTokenNo;
        private int _posBillMOPId;
        private string _caller;
        private string _billType;

        #endregion

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="posBillMOPId"></param>
        /// <param name="caller"></param>
        /// <param name="billType"></param>
        public RedemptionTokenListPresentation(int posBillMOPId, string caller, string billType)
        {
            _posBillMOPId = posBillMOPId;
            DisplayName = "Redemption Token List";
            _caller = caller;
            _billType = billType;

            // Only three caller and bill-type pairs resolve a service; any other pair, such as "P"
            // with "R", leaves _depRefBillBase null.
            if (_caller == "B" && _billType == "D")
                _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");
            else if (_caller == "B" && _billType == "R")
                _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");
            else if (_caller == "P" && _billType == "D")
                _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");

            _redemptionTokenListBindingSource = new BindingSource();
            // The handler is attached before any data is bound, so the selection fields follow row
            // changes from the moment PrepareList assigns the data source.
            _redemptionTokenListBindingSource.CurrentChanged += new EventHandler(_redemptionTokenListBindingSource_CurrentChanged);

            BindToDomainModels();
        }

        #endregion

        protected override void OnDispose()
        {
            // Removing the handler through a new delegate instance works because delegate equality
            // compares target and method, not the instance.
            _redemptionTokenListBindingSource.CurrentChanged -= new EventHandler(_redemptionTokenListBindingSource_CurrentChanged);
            UnbindFromDomainModels();
            base.OnDispose();
        }

        /// <summary>
        /// List
        /// </summary>
        public BindingSource List
        {
            get
            {
                // A null table means the list has not been loaded yet. The first read loads it and
                // raises OnDataBindingChanged, and later reads return the same binding source
                // without querying again.
                if (_redemptionTokenList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }

                return _redemptionTokenListBindingSource;
            }
        }

        /// <summary>
        /// SelectedLPRedemptionTokenId
        /// </summary>
        public int SelectedLPRedemptionTokenId
        {
            get
            {
                return _selectedLPRedemptionTokenId;
            }
        }

        /// <summary>
        /// SelectedLPRedemptionTokenNo
        /// </summary>
        public string SelectedLPRedemptionTokenNo
        {
            get
            {
                return _selectedredemptionTokenNo;
            }
        }

        /// <summary>
        /// AdjustRedemptionToken
        /// </summary>
        public void AdjustRedemptionToken()
        {
            // Only positive ids are sent, so nothing happens when no row has been selected or the
            // selected row's id converted to the fallback 0.
            if (_selectedLPRedemptionTokenId > 0)
            {
                _depRefBillBase.AssignRedemptionToken(_selectedLPRedemptionTokenId, _posBillMOPId, false);
            }
        }

        protected override void BindToDomainModels() { }

        protected override void UnbindFromDomainModels() { }

        /// <summary>
        /// _redemptionTokenListBindingSource_CurrentChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _redemptionTokenListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            System.Data.DataRowView currentRowView = _redemptionTokenListBindingSource.Current as System.Data.DataRowView;
            // Current is null when the list is empty, and in that case the previous selection is
            // kept unchanged.
            if (currentRowView == null)
                return;

            System.Data.DataRow dr;
            dr = currentRowView.Row;

            // The second arguments are fallbacks, 0 for the id and an empty string for the token
            // number.
            _selectedLPRedemptionTokenId = DBValueToCLRConverter.ToInt(dr["LPRedemptionTokenId"], 0);
            _selectedredemptionTokenNo = DBValueToCLRConverter.ToString(dr["TokenNo"], "");

            // Both notifications are raised only after both fields are updated, so bound views
            // never see a new id paired with an old number.
            OnPropertyChanged("SelectedLPRedemptionTokenId");
            OnPropertyChanged("SelectedLPRedemptionTokenNo");
        }

        #region Private methods for Bussiness Logic

        /// <summary>
        /// PrepareList
        /// </summary>
        private void PrepareList()
        {
            string cardNo = _depRefBillBase.Customer.Card.CardNo;
            // Quotes in the card number are doubled for the filter expression, so O'Neil becomes
            // 'O''Neil'. A null card number becomes an empty string. Customer and Card must both
            // be non-null here.
            _redemptionTokenList = _depRefBillBase.GetRedemptionTokenList(new FilterCriteria("CardNo = '" + (cardNo ?? "").Replace("'", "''") + "' " +
                                                                         "And IsReceived = 0"));
            
            // These table properties make the grid a read-only, list-mode view with 25-pixel rows
            // and no row pointer.
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.CurrentRowPointer, false);
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.GridLines, "N");
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.ListMode, true);
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.FilterStyle, "D");
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.RowHeight, 25);
            
            // The id column stays in the table, hidden, because CurrentChanged reads
            // LPRedemptionTokenId from the row.
            _redemptionTokenList.LPRedemptionTokenIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _redemptionTokenList.TokenNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.CardNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.RedeemOnColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.RedeemPointColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.RewardAmountColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);

            // Moving the five visible columns to ordinals 0 to 4 puts them in the order token
            // number, date, card number, points and amount, with the hidden id column after them.
            _redemptionTokenList.TokenNoColumn.SetOrdinal(0);
            _redemptionTokenList.RedeemOnColumn.SetOrdinal(1);
            _redemptionTokenList.CardNoColumn.SetOrdinal(2);
            _redemptionTokenList.RedeemPointColumn.SetOrdinal(3);
            _redemptionTokenList.RewardAmountColumn.SetOrdinal(4);

            _redemptionTokenList.TokenNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Token no.");
            _redemptionTokenList.RedeemOnColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Date");
            _redemptionTokenList.CardNoColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Card no.");
            _redemptionTokenList.RedeemPointColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Points redeemed");
            _redemptionTokenList.RewardAmountColumn.AddColumnProperty(ExtendedColumnProperties.Caption, "Amount rewarded");

            // Five visible columns at 20 percent each fill exactly 100 percent of the grid width.
            _redemptionTokenList.TokenNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _redemptionTokenList.RedeemOnColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _redemptionTokenList.CardNoColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _redemptionTokenList.RedeemPointColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);
            _redemptionTokenList.RewardAmountColumn.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);

            // The data source is assigned last, so the binding source receives the table with
            // every display property already set.
            _redemptionTokenListBindingSource.DataSource = _redemptionTokenList;
        }

        #endregion
    }
}
