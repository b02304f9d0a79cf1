/*
 * Shows the unreceived redemption tokens for the current customer's card and assigns the selected
 * one to a bill payment. The constructor picks a domain-model component from the caller and bill
 * type, then hooks the binding source's selection event. The first read of List loads and formats
 * the token table; later reads reuse it. Each selection change copies the current row's id and
 * token number into fields. AdjustRedemptionToken then uses those fields and does nothing while
 * the id is not positive.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using DevExpress.XtraEditors.Controls;
using VeldeBex.EventBroker;
using NPOS.Types.DepRefBill;

namespace IXLEDEX.DepRefBill.UI.Presentation
{
    public class RedemptionTokenListPresentation : VeldeBex.Core.PresentationModelBase
    {

        #region Private variables

        #region Domain model references

        /// <summary>
        /// Set only for the three caller/bill-type pairs tested in the constructor; for any other
        /// pair it stays null.
        /// </summary>
        private IDepRefBillBase _depRefBillBase;
        /// <summary>
        /// Null until List is first read, and that null check is what triggers loading, so the
        /// table is fetched at most once per instance.
        /// </summary>
        private DepRefBillCollection.RedemptionTokensDataTable _redemptionTokenList;
        #endregion

        #region Data source components for binding

        private BindingSource _redemptionTokenListBindingSource;
        #endregion
        #region Controls for display

        /// <summary>
        /// Zero means no usable selection, which AdjustRedemptionToken treats as nothing to assign.
        /// </summary>
        private int _selectedLPRedemptionTokenId;
        private string _selectedredemptionTokenNo;


        /// <summary>
        /// Payment id passed unchanged to AssignRedemptionToken.
        /// </summary>
        private int _posBillMOPId;


        private string _caller;
        private string _billType;

        #endregion

        #endregion

        public RedemptionTokenListPresentation(int posBillMOPId, string caller, string billType)
        {
            _posBillMOPId = posBillMOPId;
            DisplayName = "Redemption Token List";
            _caller = caller;
            _billType = billType;
            // Pairs tested: "B"/"D", "B"/"R" and "P"/"D"; "P"/"R" matches no branch. The "P"/"D"
            // case resolves IDepositBillPOS under the same registration name used for the
            // back-office deposit instance.
            if (_caller == "B" && _billType == "D")
                _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IDepositBillBackOffice>("CurrentDepositBillBackOfficeInstance");/// Domain Model Component
            else if (_caller == "B" && _billType == "R")
                _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IRefundBillBackOffice>("CurrentRefundBillBackOfficeInstance");/// Domain Model Component
            else if (_caller == "P" && _billType == "D")
                _depRefBillBase = VeldeBex.Unity.Instance.Resolve<IDepositBillPOS>("CurrentDepositBillBackOfficeInstance");/// Domain Model Component

            _redemptionTokenListBindingSource = new BindingSource();
            // Subscribed before any data source is set, so selections made after PrepareList binds
            // the table reach the handler.
            _redemptionTokenListBindingSource.CurrentChanged +=
               new EventHandler(_redemptionTokenListBindingSource_CurrentChanged);

            BindToDomainModels();
        }

        #region Event handlers

        #region Data binding event handlers

        protected override void OnDispose()
        {
            // A new delegate for the same target and method compares equal to the subscribed one,
            // so this removes the subscription.
            _redemptionTokenListBindingSource.CurrentChanged -=
               new EventHandler(_redemptionTokenListBindingSource_CurrentChanged);

            UnbindFromDomainModels();
            base.OnDispose();
        }

        /// <summary>
        /// Reading this property has a side effect: the first read fetches the tokens and raises
        /// OnDataBindingChanged, while later reads return the same binding source unchanged.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_redemptionTokenList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _redemptionTokenListBindingSource;
            }
        }

        public int SelectedLPRedemptionTokenId
        {
            get
            {
                return _selectedLPRedemptionTokenId;
            }
        }

        public string SelectedLPRedemptionTokenNo
        {
            get
            {
                return _selectedredemptionTokenNo;
            }
        }

        /// <summary>
        /// Assign the selected redemption token to the bill payment
        /// </summary>
        public void AdjustRedemptionToken()
        {
            // The id is 0 when nothing is selected or when the row's id was DBNull, since the
            // converter defaults it to 0.
            if (_selectedLPRedemptionTokenId > 0)
            {
                _depRefBillBase.AssignRedemptionToken(_selectedLPRedemptionTokenId, _posBillMOPId, false);
            }
        }

        #endregion

        #endregion

        #region Protected methods

        /// <summary>
        /// Bind to domain model objects
        /// </summary>
        protected override void BindToDomainModels()
        {
        }

        /// <summary>
        /// Unbind the domain model objects
        /// </summary>
        protected override void UnbindFromDomainModels()
        {

        }
        #endregion

        #region Private methods

        private void _redemptionTokenListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null for an empty list, and the as-cast gives null for any item that is
            // not a DataRowView; both cases clear the selection below.
            System.Data.DataRowView currentView = _redemptionTokenListBindingSource.Current as System.Data.DataRowView;
            if (currentView == null)
            {
                _selectedLPRedemptionTokenId = 0;
                _selectedredemptionTokenNo = "";
                OnPropertyChanged("SelectedLPRedemptionTokenId");
                OnPropertyChanged("SelectedLPRedemptionTokenNo");
                return;
            }
            DataRow drCurrent = currentView.Row;
            // Defaults of 0 and "" keep DBNull values from being read as a real token.
            _selectedLPRedemptionTokenId = VeldeBex.DBValueToCLRConverter.ToInt(drCurrent["LPRedemptionTokenId"], 0);
            _selectedredemptionTokenNo = VeldeBex.DBValueToCLRConverter.ToString(drCurrent["TokenNo"], "");
            OnPropertyChanged("SelectedLPRedemptionTokenId");
            OnPropertyChanged("SelectedLPRedemptionTokenNo");
        }
        /// <summary>
		/// Prepare redemption token list
		/// </summary>
		private void PrepareList()
        {
            // Doubling single quotes keeps the value inside the quoted literal of the filter
            // expression; for example, O'1 becomes O''1. A null card number becomes "", so the
            // filter matches CardNo = ''.
            string cardNo = (_depRefBillBase.Customer.Card.CardNo ?? "").Replace("'", "''");
            // Only tokens not yet received are listed.
            string criteria = "CardNo = '" + cardNo + "' And IsReceived = 0";

            _redemptionTokenList =
                _depRefBillBase.GetRedemptionTokenList(new VeldeBex.Core.FilterCriteria(criteria));

            // Table-level extended properties for the grid that displays this table, such as
            // read-only list mode and a row height of 25.
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, ExtendedTableProperties.CurrentRowPointer, false);
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, VeldeBex.ExtendedTableProperties.GridLines, "N");
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, VeldeBex.ExtendedTableProperties.ListMode, true);
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, ExtendedTableProperties.FilterStyle, "D");
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, ExtendedTableProperties.ReadOnly, true);
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, ExtendedTableProperties.RowHeight, 25);

            // The id column is hidden but kept, because the selection handler reads
            // LPRedemptionTokenId from each row.
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.LPRedemptionTokenIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.TokenNoColumn, ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.CardNoColumn, ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RedeemOnColumn, ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RedeemPointColumn, ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RewardAmountColumn, ExtendedColumnProperties.Visible, true);

            // SetOrdinal shifts the other columns, so after these five calls the visible columns
            // occupy positions 0 to 4 in this order. The hidden id column ends up at position 5 or
            // later.
            _redemptionTokenList.TokenNoColumn.SetOrdinal(0);
            _redemptionTokenList.RedeemOnColumn.SetOrdinal(1);
            _redemptionTokenList.CardNoColumn.SetOrdinal(2);
            _redemptionTokenList.RedeemPointColumn.SetOrdinal(3);
            _redemptionTokenList.RewardAmountColumn.SetOrdinal(4);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.TokenNoColumn, ExtendedColumnProperties.Caption, "Token no.");
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RedeemOnColumn, ExtendedColumnProperties.Caption, "Date");
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.CardNoColumn, ExtendedColumnProperties.Caption, "Card no.");
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RedeemPointColumn, ExtendedColumnProperties.Caption, "Points redeemed");
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RewardAmountColumn, ExtendedColumnProperties.Caption, "Amount rewarded");

            // The five visible columns at 20 percent each add up to the full width.
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.TokenNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RedeemOnColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.CardNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RedeemPointColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RewardAmountColumn, ExtendedColumnProperties.WidthInPercentage, 20);

            // Assigned last, so the table is already filtered and fully configured when the
            // binding source starts exposing it.
            _redemptionTokenListBindingSource.DataSource =
                _redemptionTokenList;
        }
        #endregion
    }


}
