/*
 * Lists the redemption tokens on the invoice customer's card that are not yet received, and lets
 * the user pick one to assign. The posBillMOPId given to the constructor is kept for that
 * assignment. The token table is built on the first read of List, which also styles its columns
 * and binds it. Moving the current row copies that row's token id and number into the selected
 * properties, and AdjustRedemptionToken passes the selected id and the stored posBillMOPId to the
 * invoice.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class RedemptionTokenListPresentation : PresentationModelBase
    {
        private IInvoice _invoice;
        private IXLEDEX.POS.Task.Business.ITask _task;        
        private IXLEDEX.POS.Terminal.Business.ICurrentTerminal _terminal;
        /// <summary>
        /// Stays null until the first read of List, which is the signal to build it.
        /// </summary>
        private POSBillItemCollection.RedemptionTokensDataTable _redemptionTokenList;
        private BindingSource _redemptionTokenListBindingSource;
        /// <summary>
        /// Zero until a row becomes current; AdjustRedemptionToken treats zero or less as no
        /// selection.
        /// </summary>
        private int _selectedLPRedemptionTokenId;
        private string _selectedredemptionTokenNo;
        private int _posBillMOPId;

        public RedemptionTokenListPresentation(int posBillMOPId)
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Task.Business.ITask>();           
            _terminal = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Terminal.Business.ICurrentTerminal>();
            _posBillMOPId = posBillMOPId;
         
            this.DisplayName = "Redemption Token List";
            // Build the list...
            _redemptionTokenListBindingSource = new BindingSource();
            // Hooked before any data source is assigned, so the selection follows the current row
            // from the start.
            _redemptionTokenListBindingSource.CurrentChanged += new EventHandler(_redemptionTokenListBindingSource_CurrentChanged);
            this.BindToDomainModels();
        }

        protected override void OnDispose()
        {
            _redemptionTokenListBindingSource.CurrentChanged -= new EventHandler(_redemptionTokenListBindingSource_CurrentChanged);
            this.UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource List
        {
            get 
            {
                // The first reader triggers the query and OnDataBindingChanged; later reads return
                // the same binding source without querying again.
                if (_redemptionTokenList == null)
                {
                    this.PrepareList();
                    this.OnDataBindingChanged();
                }
                return _redemptionTokenListBindingSource; 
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

        public void AdjustRedemptionToken()
        {
            // Nothing is assigned if no row with a positive id has been current.
            if (_selectedLPRedemptionTokenId > 0)
            {
                _invoice.AssignRedemptionToken(_selectedLPRedemptionTokenId, _posBillMOPId, false);
            }
        }

        protected override void BindToDomainModels()
        {           
        }

        protected override void UnbindFromDomainModels()
        { 
        }

        #region Event Handlers
        private void _redemptionTokenListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            DataRowView view = _redemptionTokenListBindingSource.Current as DataRowView;
            // Current is not a row view when the list is empty, so the earlier selection is kept.
            if (view == null) return;
            DataRow dr = view.Row;
            // The id and token number are read by column name, so both columns must stay in the
            // query result.
            _selectedLPRedemptionTokenId = dr["LPRedemptionTokenId"].ToInt();
            _selectedredemptionTokenNo = dr["TokenNo"].ToString();
            OnPropertyChanged("SelectedLPRedemptionTokenId");
            OnPropertyChanged("SelectedLPRedemptionTokenNo");
        }

        #endregion
        #region Private Routines

        private void PrepareList()
        {
            // A null card number becomes empty, and single quotes are doubled so the value stays
            // inside the quoted literal; for example, 12'34 becomes 12''34.
            string cardNo = (_invoice.Customer.Card.CardNo ?? string.Empty).Replace("'", "''");
            _redemptionTokenList = _invoice.GetRedemptionTokenList(new VeldeBex.Core.FilterCriteria("CardNo = '" + cardNo + "' And IsReceived = 0"));

            _redemptionTokenList.AddTableProperty(VeldeBex.ExtendedTableProperties.CurrentRowPointer, false);
            _redemptionTokenList.AddTableProperty(VeldeBex.ExtendedTableProperties.GridLines, "N");
            _redemptionTokenList.AddTableProperty(VeldeBex.ExtendedTableProperties.ListMode, true);
            _redemptionTokenList.AddTableProperty(VeldeBex.ExtendedTableProperties.FilterStyle, "D");
            _redemptionTokenList.AddTableProperty(VeldeBex.ExtendedTableProperties.ReadOnly, true);
            _redemptionTokenList.AddTableProperty(VeldeBex.ExtendedTableProperties.RowHeight, 25);
            // The id column is hidden yet still read from the row when the selection changes.
            _redemptionTokenList.LPRedemptionTokenIdColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Visible, false);
            _redemptionTokenList.TokenNoColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.CardNoColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.RedeemOnColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.RedeemPointColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.RewardAmountColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Visible, true);
            // Visible columns are ordered as token number, date, card number, points, amount.
            _redemptionTokenList.TokenNoColumn.SetOrdinal(0);
            _redemptionTokenList.RedeemOnColumn.SetOrdinal(1);
            _redemptionTokenList.CardNoColumn.SetOrdinal(2);
            _redemptionTokenList.RedeemPointColumn.SetOrdinal(3);
            _redemptionTokenList.RewardAmountColumn.SetOrdinal(4);
            _redemptionTokenList.TokenNoColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Caption, "Token no.");
            _redemptionTokenList.RedeemOnColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Caption, "Date");
            _redemptionTokenList.CardNoColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Caption, "Card no.");
            _redemptionTokenList.RedeemPointColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Caption, "Points redeemed");
            _redemptionTokenList.RewardAmountColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.Caption, "Amount rewarded");

            // The five visible columns take 20 percent each, totalling 100.
            _redemptionTokenList.TokenNoColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            _redemptionTokenList.RedeemOnColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            _redemptionTokenList.CardNoColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            _redemptionTokenList.RedeemPointColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            _redemptionTokenList.RewardAmountColumn.AddColumnProperty(VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);
            // Assigned last, so the grid sees the table only after its properties and column order
            // are set.
            _redemptionTokenListBindingSource.DataSource = _redemptionTokenList;

        }
        #endregion

    }
}
