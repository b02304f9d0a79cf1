/*
 * Sets up and keeps current the payment-mode grid of a point-of-sale invoice screen. When binding,
 * it subscribes to three invoice events and attaches display metadata to the bill's MOP table:
 * hidden columns, format, lengths, widths, captions and column order. It then points the binding
 * source at that table and filters the offered payment modes by customer presence, the sign of
 * NetPayable and the loyalty redemption mode. Invoice property changes are re-raised together with
 * the computed totals, and the filter is rebuilt when NetPayable changes; most handlers end in
 * RefreshControlStates, which copies the current row into presentation state. The Show* helpers
 * read the current row as a POSBillMOP, apply guards, resolve a detail view through the Unity
 * container and place it in the TaskPad region.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using IXLEDEX.POS.Invoice.Business;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class MOPPresentation : PresentationModelBase
    {
        #region overridden methods
        /// <summary>
        /// Runs when the presentation attaches to its invoice, and does nothing if no invoice is
        /// set yet. UnbindFromDomainModels removes the same three handlers, so the two should be
        /// called in pairs on the same invoice. Otherwise a handler stays attached, or is attached
        /// twice and fires twice per event.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (this._invoice == null) return;

            // These subscriptions drive the rest of the file. Property changes re-raise totals and
            // rebuild the filter, and both promotion events end in RefreshControlStates.
            this._invoice.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_invoice_PropertyChanged);
            _invoice.PromoResumedInCurrentBill += new PromoResumedInCurrentBillEventHandler(_invoice_PromoResumedInCurrentBill);
            _invoice.PromoClearedInCurrentBill += new PromoClearedInCurrentBillEventHandler(_invoice_PromoClearedInCurrentBill);

            // Table-level metadata is written before the binding source is given the table, so the
            // settings are already on the table when the data source is assigned.
            Utilities.AddTableProperty(this._invoice.POSBillMOPs, ExtendedTableProperties.EditOnRequestOff, true);
            Utilities.AddTableProperty(this._invoice.POSBillMOPs, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(this._invoice.POSBillMOPs, ExtendedTableProperties.GridLines, "H");
            Utilities.AddTableProperty(this._invoice.POSBillMOPs, ExtendedTableProperties.ColumnSizing, false);
            Utilities.AddTableProperty(this._invoice.POSBillMOPs, ExtendedTableProperties.RowHeight, 25);
            Utilities.AddTableProperty(this._invoice.POSBillMOPs, ExtendedTableProperties.AllowSorting, false);

            // Each column is explicitly marked visible or hidden. Of the columns listed, only
            // TenderColumn and DetailColumn are marked visible; everything else, including
            // identifiers, card, currency, wallet and plugin fields, is marked hidden.
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.POSBillMOPIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.POSBillIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.POSSessionIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.POSStlmIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.MOPIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.MOPNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.MOPDescColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.MOPStlmDescColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.MOPShortCodeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.MOPTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CCCommPercentColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CCCommAmtColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CurrencyIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CurrencyNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CurrencySymbolColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.IsBaseCurrencyColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.DisplayOrderColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.BaseTenderColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.BaseBalanceColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.BaseAmtColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.ForexRateColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.ForexTenderColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.ForexAmtColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.AdjBaseAmtColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CCNoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CCHolderNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CCValidUptoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CCTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.ForexBalanceColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.RefPOSBillIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.RefPOSBillMOPIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.TenderColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.BlockPromotionModeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.RecordTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.IsDenoApplicableColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.AllowMultiLineColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.POSBillCNIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.POSBillCNDataVersionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CreditNoteCustomerIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CreditNoteNumberColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.LPRedemptionTokenIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.LPRedemptionTokenNoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.LPRedemptionTokenMemberCardNoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.POSBillRedemptionTokenDataVersionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.DetailColumn, ExtendedColumnProperties.Visible, true);

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.POSBillDNIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.POSBillDNDataVersionColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.DebitNoteCustomerIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.DebitNoteNumberColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.RestrictBenefitColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.POSOrderIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.OrderNoColumn, ExtendedColumnProperties.Visible, false);            

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.AllowNegativeTenderColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.PendingCNAmountColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.AllowGlobalIssueReceiveColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.GlobalPOSBillCNIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CNIBillNoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CNIStoreIdColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.TpEDCBankNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.TpBillRefNumberColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.TpEDCCardTypeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.TPEDCColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.TpEDCResponseColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.WLTOTPCodeColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.WLTMobileColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.WLTResponseColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.WalletRefNumberColumn, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.PluginAssemblyNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.PluginClassNameColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.PluginMethodNameColumn, ExtendedColumnProperties.Visible, false);

            // Tender is shown with the application-wide amount format from AppContext, so amount
            // display follows that shared setting rather than a local format string.
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.TenderColumn, ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatAmount);
            // A null digit count falls back to a maximum length of 16. A configured value,
            // including zero, is passed through unchanged, so a count of 0 gives a maximum length
            // of 0.
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CCNoColumn, ExtendedColumnProperties.MaxLength, _cardNoDigitsToCapture ?? 16);
            // Five characters is exactly the length of the MM/yy pattern: two month digits, a
            // slash and two year digits.
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CCValidUptoColumn, ExtendedColumnProperties.MaxLength, 5); //MM/yy

            // Detail is readable but not editable in the grid; only the column itself is locked,
            // not the data row.
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.DetailColumn, ExtendedColumnProperties.ReadOnly, true);

            // The three width percentages add up to the whole grid: 35 + 20 + 45 = 100.
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.MOPNameColumn, ExtendedColumnProperties.WidthInPercentage, 35);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.TenderColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.DetailColumn, ExtendedColumnProperties.WidthInPercentage, 45);

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.MOPNameColumn, ExtendedColumnProperties.Caption, "Payment Mode");
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.TenderColumn, ExtendedColumnProperties.Caption, "Amount");
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.DetailColumn, ExtendedColumnProperties.Caption, "Detail");
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CCNoColumn, ExtendedColumnProperties.Caption, "Card Number");
            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.CCValidUptoColumn, ExtendedColumnProperties.Caption, "Valid Upto");
            // SetOrdinal moves the columns inside the DataTable itself, so after these calls
            // MOPName is at 0, Tender at 1 and Detail at 2 for every consumer of the table, not
            // only this grid.
            this._invoice.POSBillMOPs.MOPNameColumn.SetOrdinal(0);
            this._invoice.POSBillMOPs.TenderColumn.SetOrdinal(1);
            this._invoice.POSBillMOPs.DetailColumn.SetOrdinal(2);

            Utilities.AddColumnProperty(this._invoice.POSBillMOPs.MOPNameColumn, ExtendedColumnProperties.ShowAsFixed, true);

            // Assigning the data source is what makes _mopBindingSource.Current available. Current
            // is read by RefreshControlStates and by every Show* helper below.
            this._mopBindingSource.DataSource = this._invoice.POSBillMOPs;

            // Filter choice, for example: with a customer on the bill and a NetPayable of -50,
            // _supressCNIAndDNITypeMOP is used. With no customer, or with NetPayable at 0 or
            // above, _supressCNIDNIAndDNATypeMOP is used instead. The same branch is repeated in
            // _invoice_PropertyChanged so the filter follows later NetPayable changes.
            if (this._invoice.Customer.HasValue == true && _invoice.NetPayable < 0)
                _mopBindingSource.Filter = _supressCNIAndDNITypeMOP;
            else
                _mopBindingSource.Filter = _supressCNIDNIAndDNATypeMOP;

            // The redemption mode is upper-cased and trimmed before the comparison, so a value
            // such as " discount " also matches.
            if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.Capillary &&
                _invoice.RedemptionMode.ToUpper().Trim() == "DISCOUNT")
            {
                // When the base filter is empty, the redemption clause is used on its own. This
                // avoids a filter that starts with " AND ", which a DataView row filter would
                // reject as invalid syntax.
                if (String.IsNullOrEmpty(_mopBindingSource.Filter))
                    _mopBindingSource.Filter = _supressRedemptionTypeMOP;
                else
                    _mopBindingSource.Filter += " AND " + _supressRedemptionTypeMOP;
            }

            // The debit-note permission is read once, at bind time, and cached. It is not
            // recomputed when the invoice later changes.
            _canIssueDebitNote = this._invoice.CanIssueDebitNoteInPOSBill();
        }

        protected override void UnbindFromDomainModels()
        {
            // Removing a handler with a freshly created delegate works because C# compares
            // delegates by target and method, not by reference.
            this._invoice.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_invoice_PropertyChanged);
            _invoice.PromoResumedInCurrentBill -= new PromoResumedInCurrentBillEventHandler(_invoice_PromoResumedInCurrentBill);
            _invoice.PromoClearedInCurrentBill -= new PromoClearedInCurrentBillEventHandler(_invoice_PromoClearedInCurrentBill);

            // These two notifications are raised after the handlers are detached, so any bound
            // view re-reads the promotion visibility properties once more.
            OnPropertyChanged("AppliedPromoVisibility");
            OnPropertyChanged("ApplicablePromoVisibility");
        }
        #endregion
        #region control event handlers

        /// <summary>
        /// This method would be invoked when the current item of the MOP binding source changes.
        /// The control states are refreshed for the newly selected MOP.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event args</param>
        private void _mopBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // The current row changes when the user selects another row, and can also change when
            // the filter is reassigned. Refreshing here keeps MOP type, plugin and forex state in
            // line with the selected row.
            RefreshControlStates();
        }

        /// <summary>
        /// Every invoice property change is forwarded under its own name and also under the eight
        /// total and formatted-total names. Views bound to those computed values are refreshed even
        /// when the changed property is something else.
        /// </summary>
        private void _invoice_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);

            OnPropertyChanged("NetPayable");
            OnPropertyChanged("DueAmount");
            OnPropertyChanged("PaidAmount");
            OnPropertyChanged("ChangeRefund");

            OnPropertyChanged("NetPayableAmountFormatted");
            OnPropertyChanged("PaidAmountFormatted");
            OnPropertyChanged("DueAmountFormatted");
            OnPropertyChanged("ChangeRefundAmountFormatted");

            // The filter is rebuilt only for NetPayable changes, since both the base filter choice
            // and the refund case depend on its sign.
            if (e.PropertyName == "NetPayable")
            {
                if (this._invoice.Customer.HasValue == true && _invoice.NetPayable < 0)
                    _mopBindingSource.Filter = _supressCNIAndDNITypeMOP;
                else
                    _mopBindingSource.Filter = _supressCNIDNIAndDNATypeMOP;

                // Unlike the bind path, this appends the redemption clause without first checking
                // whether the filter is empty.
                if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.Capillary &&
                    _invoice.RedemptionMode.ToUpper().Trim() == "DISCOUNT")
                    _mopBindingSource.Filter += " AND " + _supressRedemptionTypeMOP;
            }
            // Reassigning the filter can move the current row to another payment mode, so state is
            // refreshed after the filter step rather than before it.
            RefreshControlStates();
        }

        /// <summary>
        /// Closing this list view, or either of the two below, can change the bill's MOP rows, and
        /// the selected row's fields are re-read afterwards.
        /// </summary>
        private void creditNoteListView_ViewPartClosed(object sender, GlobalEventArgs e)
        {
            RefreshControlStates();
        }

        private void redemptionTokenListView_ViewPartClosed(object sender, GlobalEventArgs e)
        {
            RefreshControlStates();
        }

        private void debitNoteListView_ViewPartClosed(object sender, GlobalEventArgs e)
        {
            RefreshControlStates();
        }

        /// <summary>
        /// A promotion being resumed or cleared can change what the selected mode shows, so both
        /// promotion events refresh the same state.
        /// </summary>
        void _invoice_PromoResumedInCurrentBill(object sender, PromoResumedInCurrentBillEventArgs e)
        {
            RefreshControlStates();
        }

        void _invoice_PromoClearedInCurrentBill(object sender, PromoClearedInCurrentBillEventArgs e)
        {
            RefreshControlStates();
        }

        #endregion

        #region Helper Functions
        /// <summary>
        /// Refreshes the visibility of the currency block depending on the selected virtual MOP.
        /// </summary>
        private void RefreshControlStates()
        {
            // When no row is selected, all fields and properties keep the values from the last
            // refresh; nothing is reset.
            if (_mopBindingSource.Current != null)
            {
                System.Data.DataRowView drv = (System.Data.DataRowView)_mopBindingSource.Current;
                this.MOPType = VeldeBex.DBValueToCLRConverter.ToString(drv["MOPType"], "");
                // Any nonzero integer in the column turns the flag on. Zero turns it off, as does
                // the 0 supplied to the converter alongside the cell value.
                this._isDenominationApplicable = VeldeBex.DBValueToCLRConverter.ToInt(drv["IsDenoApplicable"], 0) == 0 ? false : true;
                this._isMultiLineAllowed = VeldeBex.DBValueToCLRConverter.ToInt(drv["AllowMultiLine"], 0) == 0 ? false : true;
                this._mopTenderedAmount = VeldeBex.DBValueToCLRConverter.ToDecimal(drv["Tender"], 0);
                this.Plugin = VeldeBex.DBValueToCLRConverter.ToString(drv["PluginAssemblyName"], "");
                this.PluginClassName = VeldeBex.DBValueToCLRConverter.ToString(drv["PluginClassName"], "");
                this.PluginMethodName = VeldeBex.DBValueToCLRConverter.ToString(drv["PluginMethodName"], "");
                this._forexRate = VeldeBex.DBValueToCLRConverter.ToDecimal(drv["ForexRate"], 0);

                // A zero rate hides the foreign-currency label and leaves ForeignCurrencySymbol
                // and ForexRateDisplay as they were. The check also keeps the DueAmount /
                // forexRate division below from dividing by zero.
                if (_forexRate != 0)
                {
                    ForeignCurrencyLabelVisible = true;
                    ForeignCurrencySymbol = VeldeBex.DBValueToCLRConverter.ToString(drv["CurrencySymbol"], "");

                    decimal forexRate = VeldeBex.DBValueToCLRConverter.ToDecimal(drv["ForexRate"], 0);
                    // Worked example: with symbol "$", a rate of 75 and DueAmount 150, this builds
                    // "$ @75.00 (approx $ 2.00)", because 150 / 75 = 2 and both numbers are
                    // formatted with N2.
                    ForexRateDisplay = ForeignCurrencySymbol + " @" + VeldeBex.DBValueToCLRConverter.ToDecimal(drv["ForexRate"], 0).ToString("N2") +
                        " (approx " + ForeignCurrencySymbol + " " +
                        VeldeBex.DBValueToCLRConverter.ToDecimal(DueAmount / forexRate, 0).ToString("N2") + ")";
                }
                else
                {
                    ForeignCurrencyLabelVisible = false;
                }
            }
        }

        /// <summary>
        /// Shows card number capture screen.
        /// </summary>
        /// <returns></returns>
        private int ShowCreditCardDetail()
        {
            // Returns 0 when no card view is opened and 1 after the view has been resolved and
            // focused. With no selected row there is nothing to capture.
            if (_mopBindingSource.Current == null) return 0;

            System.Data.DataRowView drv = (System.Data.DataRowView)_mopBindingSource.Current;
            IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP mop = (IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP)drv.Row;

            // A zero tender on the selected mode stops here, so card details are only taken for a
            // mode that already carries an amount.
            if (mop.Tender == 0) return 0;

            // The digit-count policy is checked only when the terminal's IsPlutusInstalled flag is
            // false. In that case a null or zero count blocks entry; when the flag is true, the
            // view opens even with no count configured.
            if (!_terminal.IsPlutusInstalled)
            {
                if (_cardNoDigitsToCapture == null || _cardNoDigitsToCapture.Value == 0)
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Credit card detail entry is restricted by policy.", System.Windows.Forms.MessageBoxIcon.Warning);
                    return 0;
                }
            }

            // Unity matches each override to a constructor parameter by name, so these keys must
            // equal CreditCardDetailUI's parameter names exactly.
            Microsoft.Practices.Unity.ParameterOverrides overrides = new Microsoft.Practices.Unity.ParameterOverrides();
            overrides.Add("posBillMOPId", mop.POSBillMOPId);
            // The digit count is passed as text, with the literal "NULL" when no count is
            // configured, for example "16" or "NULL".
            overrides.Add("cardNumberDigitsToCapture", _cardNoDigitsToCapture == null ? "NULL" : _cardNoDigitsToCapture.ToString());
            overrides.Add("mopName", mop.MOPName);
            overrides.Add("tenderAmt", mop.Tender);

            VeldeBex.Windows.Forms.Composite.ViewPart veiwPart = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<IXLEDEX.POS.Invoice.UI.CreditCardDetailUI>(VeldeBex.Unity.Instance, overrides);

            // The view is added and shown only if no view named "CreditCardDetailView" is already
            // in the TaskPad region. Focus is called on the newly resolved instance in either
            // case.
            if (VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("CreditCardDetailView") == false)
            {
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(veiwPart, "CreditCardDetailView");
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("CreditCardDetailView");
            }
            veiwPart.Focus();

            return 1;
        }

        /// <summary>
        /// Shows denomination entry screen for the selected mode of payment.
        /// </summary>
        /// <returns></returns>
        private int ShowDenominationDetail()
        {
            // Returns 0 when nothing is opened and 1 once the denomination view has been resolved
            // and focused.
            if (_mopBindingSource.Current == null) return 0;

            System.Data.DataRowView drv = (System.Data.DataRowView)_mopBindingSource.Current;
            IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP mop = (IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP)drv.Row;

            // Only the ModifyLockedModesByActivePromotion reason blocks entry; any other value
            // returned by IsMOPLocked lets the view open.
            MOPEntryLockedReasons lockedReason = _invoice.IsMOPLocked(mop.POSBillMOPId);
            if (lockedReason == MOPEntryLockedReasons.ModifyLockedModesByActivePromotion)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", System.Windows.Forms.MessageBoxIcon.Stop);
                return 0;
            }

            Microsoft.Practices.Unity.ParameterOverride overrides = new Microsoft.Practices.Unity.ParameterOverride("posBillMOPId", mop.POSBillMOPId);
            // The string argument is the Unity registration name used for the resolve, while the
            // override supplies the posBillMOPId constructor argument.
            VeldeBex.Windows.Forms.Composite.ViewPart veiwPart = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<IXLEDEX.POS.Invoice.UI.MOPDenoList>(VeldeBex.Unity.Instance, "posBillMOPId", overrides);

            // The region is keyed by "MopDenoListView", so a second call while that view is open
            // does not add another one.
            if (VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("MopDenoListView") == false)
            {
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(veiwPart, "MopDenoListView");
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("MopDenoListView");
            }
            veiwPart.Focus();

            return 1;
        }

        /// <summary>
        /// Shows the voucher list for the selected mode of payment.
        /// </summary>
        /// <returns></returns>
        private int ShowDenominationDetailForCapillary()
        {
            // Same guards and return values as ShowDenominationDetail, but it resolves the voucher
            // list view and passes the mode's short code as well.
            if (_mopBindingSource.Current == null) return 0;

            System.Data.DataRowView drv = (System.Data.DataRowView)_mopBindingSource.Current;
            IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP mop = (IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOP)drv.Row;

            MOPEntryLockedReasons lockedReason = _invoice.IsMOPLocked(mop.POSBillMOPId);
            if (lockedReason == MOPEntryLockedReasons.ModifyLockedModesByActivePromotion)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", System.Windows.Forms.MessageBoxIcon.Stop);
                return 0;
            }

            Microsoft.Practices.Unity.ParameterOverride overrides = new Microsoft.Practices.Unity.ParameterOverride("posBillMOPId", mop.POSBillMOPId);
            // Both overrides are matched to CapillaryVoucherList constructor parameters by name,
            // so "posBillMOPId" and "mopShortCode" must stay in step with that constructor.
            Microsoft.Practices.Unity.ParameterOverride overrideMOPShortCode = new Microsoft.Practices.Unity.ParameterOverride("mopShortCode", mop.MOPShortCode);

            // The log line joins the two override objects into text by string concatenation, and
            // it is written before the view is resolved.
            VeldeBex.Logger.LogToFile("Capillary: Getting parameters before calling the capillary voucher redeem. Parameters POSBILLMOPID:" + overrides + ",MOPSHORTCODE :" + overrideMOPShortCode);

            VeldeBex.Windows.Forms.Composite.ViewPart veiwPart = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<IXLEDEX.POS.Invoice.UI.CapillaryVoucherList>(VeldeBex.Unity.Instance, overrides, overrideMOPShortCode);

            // The view is added under "capillaryVoucherList" only when no view by that name is
            // already present in the TaskPad region.
            if (VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("capillaryVoucherList") == false)
            {
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(veiwPart, "capillaryVoucherList");
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("capillaryVoucherList");
            }
            veiwPart.Focus();

            return 1;
        }
        #endregion
    }
}
