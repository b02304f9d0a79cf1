/*
 * Lets the user pick one of the current customer's unreceived redemption tokens and assign it to
 * the payment identified by the posBillMOPId given at construction. The invoice, task and terminal
 * services come from the Unity container. The token rows are loaded lazily the first time List is
 * read, then exposed through a BindingSource. Moving the current row refreshes the selected token
 * id and number and raises property notifications. AdjustRedemptionToken then passes the selected
 * id to the invoice service, so List must be read before any selection can exist.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Task.Business;


namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class RedemptionTokenListPresentation : PresentationModelBase
    {
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private POSBillItemCollection.RedemptionTokensDataTable _redemptionTokenList;
        private BindingSource _redemptionTokenListBindingSource;
        /// <summary>
        /// Holds 0 when no row is current; AdjustRedemptionToken treats any value of 0 or below as
        /// no selection.
        /// </summary>
        private int _selectedLPRedemptionTokenId;
        private string _selectedredemptionTokenNo;
        private int _posBillMOPId;

        
        public RedemptionTokenListPresentation(int posBillMOPId)
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            _posBillMOPId = posBillMOPId;

            DisplayName = "Redemption Token List";
            _redemptionTokenListBindingSource = new BindingSource();
            // The handler is attached before the binding source has a DataSource, so it also runs
            // when PrepareList assigns the table and the first row becomes current.
            _redemptionTokenListBindingSource.CurrentChanged += new EventHandler(_redemptionTokenListBindingSource_CurrentChanged);
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // A new delegate instance still unsubscribes the handler, because delegate equality
            // compares the target and the method.
            _redemptionTokenListBindingSource.CurrentChanged -= new EventHandler(_redemptionTokenListBindingSource_CurrentChanged);
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource List
        {
            get
            {
                // The query runs only on the first read; later reads return the same binding
                // source, so tokens changed after that load are not picked up.
                if (_redemptionTokenList == null)
                {
                    PrepareList();
                    // Raised only when rows were just loaded, so bound views rebind once.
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
        
        public void AdjustRedemptionToken()
        {
            // Nothing is assigned when the list is empty or no row is current, since the handler
            // then leaves the id at 0.
            if (_selectedLPRedemptionTokenId > 0)
            {
                _invoice.AssignRedemptionToken(_selectedLPRedemptionTokenId, _posBillMOPId, false);
            }
        }


        #region "Private Methods"
        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion

        private void _redemptionTokenListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null for an empty table, which sends control to the branch that clears
            // the selection.
            DataRowView currentRowView = _redemptionTokenListBindingSource.Current as DataRowView;

            if (currentRowView != null)
            {
                DataRow currentRow = currentRowView.Row;

                // The converters fall back to 0 and "" when the cell cannot be read as a value.
                _selectedLPRedemptionTokenId = VeldeBex.DBValueToCLRConverter.ToInt(currentRow["LPRedemptionTokenId"], 0);
                _selectedredemptionTokenNo = VeldeBex.DBValueToCLRConverter.ToString(currentRow["TokenNo"], "");
            }
            else
            {
                _selectedLPRedemptionTokenId = 0;
                _selectedredemptionTokenNo = "";
            }

            // Both notifications fire on every current-row change, even when the values stay the
            // same.
            OnPropertyChanged("SelectedLPRedemptionTokenId");
            OnPropertyChanged("SelectedLPRedemptionTokenNo");
        }

        private void PrepareList()
        {
            // Single quotes in the card number are doubled so they cannot end the quoted literal;
            // for example, O'Neil becomes O''Neil. A null card number becomes an empty string
            // before quoting.
            _redemptionTokenList = _invoice.GetRedemptionTokenList(new FilterCriteria("CardNo = '" + (_invoice.Customer.Card.CardNo ?? "").Replace("'", "''") + "' And IsReceived = 0"));

            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.CurrentRowPointer, false);
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.GridLines, "N");
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.ListMode, true);
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.FilterStyle, "D");
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            _redemptionTokenList.AddTableProperty(ExtendedTableProperties.RowHeight, 25);

            // The id column is hidden from the grid but stays in the table, because the
            // CurrentChanged handler reads LPRedemptionTokenId from each row.
            _redemptionTokenList.LPRedemptionTokenIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _redemptionTokenList.TokenNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.CardNoColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.RedeemOnColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.RedeemPointColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _redemptionTokenList.RewardAmountColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);

            // These calls put the five visible columns at ordinals 0 to 4, in this order, and push
            // the hidden id column after them.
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

            // The table is fully configured before it is bound; assigning the DataSource makes the
            // binding source raise CurrentChanged for the first row.
            _redemptionTokenListBindingSource.DataSource = _redemptionTokenList;
        }
    }
}
