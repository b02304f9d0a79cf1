/*
 * Lists the current customer's redemption tokens whose IsReceived is 0 and lets the user pick one
 * to attach to the current bill. The list is built lazily on the first read of List. The binding
 * source's CurrentChanged handler copies the chosen row's token id and number into the selection
 * properties. AdjustRedemptionToken then assigns the selected token to the bill under the
 * mode-of-payment id given at construction.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.GiftVoucher;
using VeldeBex.Security;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class RedemptionTokenListPresentation : PresentationModelBase
    {
        #region Declaration Section

        private IGVBill _gvBill;
        private GiftVoucherCollection.RedemptionTokensDataTable _redemptionTokenList;
        private BindingSource _redemptionTokenListBindingSource;
        private int _selectedLPRedemptionTokenId;
        private string _selectedredemptionTokenNo;
        private int _posBillMOPId;
        #endregion

        #region Constructor

        /// <summary>
        /// BindToDomainModels does nothing here; the token list is loaded only when List is first
        /// read.
        /// </summary>
        public RedemptionTokenListPresentation(int posBillMOPId)
        {
            _gvBill = UnityContainerExtensions.Resolve<IGVBill>(Unity.Instance, "CurrentGVBillModelInstance");
            _posBillMOPId = posBillMOPId;
            this.DisplayName = "Redemption Token List";
            _redemptionTokenListBindingSource = new BindingSource();
            _redemptionTokenListBindingSource.CurrentChanged += new EventHandler(_redemptionTokenListBindingSource_CurrentChanged);
            //Bind GVBill with UI
            BindToDomainModels();
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Detaching with a new delegate works because delegates for the same method and target
        /// compare equal.
        /// </summary>
        protected override void OnDispose()
        {
            _redemptionTokenListBindingSource.CurrentChanged -= new EventHandler(_redemptionTokenListBindingSource_CurrentChanged);
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Bindable props

        public BindingSource List
        {
            get
            {
                // A null table means the list has not been built yet; once built, later reads
                // return the same binding source without reloading.
                if (_redemptionTokenList == null)
                {
                    // List page requested.
                    this.PrepareList();
                    OnDataBindingChanged();
                }

                return this._redemptionTokenListBindingSource;
            }
        }

        public int SelectedLPRedemptionTokenId
        {
            get { return _selectedLPRedemptionTokenId; }
        }
        public string SelectedLPRedemptionTokenNo
        {
            get { return _selectedredemptionTokenNo; }
        }
        #endregion

        #region Public Functions
        public void AdjustRedemptionToken()
        {
            // An id of 0, whether nothing was selected or the row's id was null, assigns nothing;
            // unlike Redeem, false is passed as the last argument.
            if (_selectedLPRedemptionTokenId > 0)
            {
                _gvBill.AssignRedemptionToken(_selectedLPRedemptionTokenId, _posBillMOPId, false);
            }
        }
        #endregion

        #region Protected Functions: Binding UI controls

        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion

        #region Custom functions

        private void _redemptionTokenListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            DataRowView currentRowView = _redemptionTokenListBindingSource.Current as DataRowView;
            // A null current item, as on an empty list, returns early and keeps the previous
            // selection.
            if (currentRowView == null)
                return;
            DataRow currentRow = currentRowView.Row;
            // Null values fall back to 0 and an empty string, and both properties are raised only
            // after both fields are set.
            _selectedLPRedemptionTokenId = DBValueToCLRConverter.ToInt(currentRow["LPRedemptionTokenId"], 0);
            _selectedredemptionTokenNo = DBValueToCLRConverter.ToString(currentRow["TokenNo"],"");
            this.OnPropertyChanged("SelectedLPRedemptionTokenId");
            this.OnPropertyChanged("SelectedLPRedemptionTokenNo");
        }
       
        private void PrepareList()
        {
            // A null card number becomes empty, and quotes are doubled, so a card number like
            // AB'12 becomes 'AB''12' inside the filter.
            string cardNo = _gvBill.Customer.Card.CardNo ?? string.Empty;
            this._redemptionTokenList = _gvBill.GetRedemptionTokenList(new FilterCriteria("CardNo = '" + cardNo.Replace("'", "''") + "' And IsReceived = 0"));

            // Display settings are attached to the table itself before it is bound.
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, ExtendedTableProperties.CurrentRowPointer, false);
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, ExtendedTableProperties.GridLines, "N");
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, ExtendedTableProperties.ListMode, true);
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, ExtendedTableProperties.FilterStyle, "D");
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, ExtendedTableProperties.ReadOnly, true);
            VeldeBex.Utilities.AddTableProperty(_redemptionTokenList, ExtendedTableProperties.RowHeight, 25);

            //settings for column properties
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.LPRedemptionTokenIdColumn, ExtendedColumnProperties.Visible, false);
            // The id column stays hidden but remains in the table, because the selection handler
            // reads it.
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.TokenNoColumn, ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.CardNoColumn, ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RedeemOnColumn, ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RedeemPointColumn, ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RewardAmountColumn, ExtendedColumnProperties.Visible, true);
             

            // The ordinals put the five visible columns in display order: token number, date, card
            // number, points and amount.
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
             

             

            // The five visible columns get 20 percent each, together filling 100 percent of the
            // width.
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.TokenNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RedeemOnColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.CardNoColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RedeemPointColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_redemptionTokenList.RewardAmountColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            
             
            // The data source is set last, after every table and column property is in place.
            _redemptionTokenListBindingSource.DataSource = _redemptionTokenList;
        }
        #endregion
    }
}
