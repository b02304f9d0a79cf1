/*
 * Drives the payment-options panel of a POS bill. It wraps the invoice resolved from the
 * container, exposes the invoice's totals as raw values and as two-decimal strings, and feeds the
 * invoice's POSBillMOPs table to a grid through a filtered BindingSource. Each time the grid's
 * current row changes, RefreshControlStates copies that row's MOPType, flags, tender and forex
 * rate into fields. The caption and Enabled properties then work out button text and state from
 * those fields, the invoice's balance status and the customer's card. Actions open views in the
 * TaskPad region or modal dialogs, keyed by the current row's POSBillMOPId. Save persists the
 * bill, resets the invoice for the next one by unbinding, calling New and rebinding, clears the
 * task pad and prints.
 */
using System;
using System.Collections.Generic;
using VeldeBex.EventBroker;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using VeldeBex.Core;
using IXLEDEX.POS.Task.Business;
using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Report.UI.WinForm;
using Microsoft.Practices.Unity;
using VeldeBex.Window.UI.Form;
using System.Data;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.SharedUI.WinForm.Presenter;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    /// <summary>
    /// Lifetime is paired: the constructor registers with the application event broker and hooks
    /// invoice events, and OnDispose must run to undo both, or the broker and invoice keep calling
    /// into a disposed panel.
    /// </summary>
    public class MOPPresentation : PresentationModelBase
    {
        /// <summary>
        /// DataView row-filter expression used when the bill has a customer and a negative net
        /// payable. It hides CNI and DNI rows but leaves DNA rows visible.
        /// </summary>
        string _supressCNIAndDNITypeMOP = String.Empty;
        /// <summary>
        /// Default row filter. It also hides DNA rows, so only the customer-with-negative-total
        /// case in BindToDomainModels and _invoice_PropertyChanged shows them.
        /// </summary>
        string _supressCNIDNIAndDNATypeMOP = String.Empty;
        /// <summary>
        /// Shared bill state that every property and action reads. It is resolved once in the
        /// constructor and reset in place by Save through New().
        /// </summary>
        IInvoice _invoice = null;
        ITask _task = null;
        /// <summary>
        /// Used for the IsPlutusInstalled check and to record the last saved bill number.
        /// </summary>
        ICurrentTerminal _terminal = null;
        /// <summary>
        /// Its Current row is the single source for the cached per-row fields. The DataSource is
        /// set to POSBillMOPs and the Filter to one of the two expressions above in
        /// BindToDomainModels.
        /// </summary>
        BindingSource _mopBindingSource = null;
        internal bool isLastRowInMOP;

        /// <summary>
        /// The constructor registers this event with the broker under the same name, so anything
        /// subscribed to that topic receives the size requests raised by ExpandView.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;
        /// <summary>
        /// The null check lets ExpandView run safely when nothing has attached a handler.
        /// </summary>
        void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e)
        {
            if (ViewContainerSizeChangeRequested != null)
                this.ViewContainerSizeChangeRequested(sender, e);
        }

        /// <summary>
        /// Order matters here. The services must be resolved and the card-digit policy read before
        /// BindToDomainModels runs at the end, because binding dereferences _invoice and uses the
        /// policy value for the card-number column's MaxLength.
        /// </summary>
        public MOPPresentation()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
           
            this.DisplayName = "Payment Options";
            _supressCNIAndDNITypeMOP = "MOPType <> 'CNI' AND MOPType <> 'DNI'";
            _supressCNIDNIAndDNATypeMOP = "MOPType <> 'DNA' AND MOPType <> 'CNI' AND MOPType <> 'DNI'";

            // Links this instance's ViewContainerSizeChangeRequested event to the broker topic.
            // OnDispose unregisters it with the same three arguments.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            // Redemption views elsewhere publish PointsRedeemed. The handler refreshes the cached
            // row state because a redemption changes the current row's tender.
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("PointsRedeemed", HandlePointsRedeemed);

            _mopBindingSource = new BindingSource();
            // Hooked before the binding source gets its DataSource, so every later change of
            // current row refreshes the cached MOP fields.
            _mopBindingSource.CurrentChanged += new EventHandler(_mopBindingSource_CurrentChanged);

            // The 'as int?' cast yields null when the setting is missing or not a boxed int. Null
            // disables card detail unless IsPlutusInstalled is set, and makes the CCNo column fall
            // back to a MaxLength of 16.
            _cardNoDigitsToCapture = VeldeBex.Security.Business.PolicySettingReader.Read("CreditCardDigitsToCapture") as int?;

            BindToDomainModels();
        }


        /// <summary>
        /// Reverses the constructor's broker registrations and the invoice event hooks before the
        /// base disposal runs.
        /// </summary>
        protected override void OnDispose()
        {
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("PointsRedeemed", HandlePointsRedeemed);

            UnbindFromDomainModels();
            base.OnDispose();
        }
 
        /// <summary>
        /// Pure pass-through with no caching. Bound controls learn of changes only through the
        /// notifications raised in _invoice_PropertyChanged.
        /// </summary>
        public decimal NetPayable
        {
            get { return _invoice.NetPayable; }
        }
       
        decimal _dueAmt = 0;
        /// <summary>
        /// The getter reads the invoice's DueAmount on every access.
        /// </summary>
        public decimal DueAmount
        {
            get { return _invoice.DueAmount; }
            private set { _dueAmt = value; }
        }

        public decimal PaidAmount
        {
            get { return _invoice.PaidAmt; }
        }
        public decimal ChangeRefund
        {
            get { return _invoice.ChangeRefund; }
        }

        /// <summary>
        /// Filled by RefreshControlStates only when the current row has a non-zero forex rate.
        /// Otherwise it keeps whatever value it last held, while ForeignCurrencyLabelVisible turns
        /// false.
        /// </summary>
        System.String foreignCurrencySymbol;
        public System.String ForeignCurrencySymbol
        {
            get { return foreignCurrencySymbol; }
            set
            {
                foreignCurrencySymbol = value;
                OnPropertyChanged("ForeignCurrencySymbol");
            }
        }

        System.String foreignCurrencydisplay;
        /// <summary>
        /// DefaultValue is only metadata for designers and serializers. The backing field still
        /// starts as null until RefreshControlStates sets it.
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public System.String ForexRateDisplay
        {
            get { return foreignCurrencydisplay; }
            private set
            {
                foreignCurrencydisplay = value;
                OnPropertyChanged("ForexRateDisplay");
            }
        }

        /// <summary>
        /// The grid binds to this source. Its Filter and Current position are managed by this
        /// class, so the view should not replace its DataSource.
        /// </summary>
        public BindingSource List
        {
            get
            {
                return _mopBindingSource;
            }
        }

        string _mopType;
        /// <summary>
        /// Set only by RefreshControlStates from the current row. It is an empty string when the
        /// column is DBNull and null before any row has become current.
        /// </summary>
        public string MOPType
        {
            get { return _mopType; }
            private set
            {
                _mopType = value;
                OnPropertyChanged("MOPType");
            }
        }


        /// <summary>
        /// The custom format "0.00" always prints two decimals with no group separator, for example
        /// 1234.5 gives "1234.50" and -3 gives "-3.00". The decimal separator follows the current
        /// culture.
        /// </summary>
        public string NetPayableAmountFormatted
        {
            get
            {
                return string.Format("{0:0.00}", _invoice.NetPayable);
            }
        }

        public string PaidAmountFormatted
        {
            get
            {
                return string.Format("{0:0.00}", this.PaidAmount);
            }
        }

        public string DueAmountFormatted
        {
            get
            {
                return string.Format("{0:0.00}", this.DueAmount);
            }
        }

        public string ChangeRefundAmountFormatted
        {
            get
            {
                return string.Format("{0:0.00}", this.ChangeRefund);
            }
        }

        /// <summary>
        /// Persists the bill, then prepares the panel for the next one. Each stage after the save
        /// has its own try/catch, so a failure while resetting or clearing the task pad is only
        /// logged and printing still happens. A failed save shows the reason and returns before
        /// anything else runs.
        /// </summary>
        public void Save(bool issueNote)
        {
            int tempBillId = 0;
            bool tempOnlinePrintingState = false;
            bool saveSuccessful = false;
            try
            {
                // With issueNote set, the debit-note path is taken only for a positive due amount
                // when debit notes are allowed. For example, a due of 50 with _canIssueDebitNote
                // true calls SaveWithDebitNote. A due of 50 with it false, or a due of -20, calls
                // SaveWithCreditNote.
                if (issueNote == true)
                {
                    if (_invoice.DueAmount > 0 && _canIssueDebitNote == true)
                        _invoice.SaveWithDebitNote();
                    else
                        _invoice.SaveWithCreditNote();
                }
                else
                    _invoice.Save();

                saveSuccessful = true;
            }
            catch (Exception e)
            {
                // The error is logged and shown, and saveSuccessful stays false, so the next block
                // returns without touching the terminal, the invoice or the printer.
                VeldeBex.Logger.LogToFile(e.Message);
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Bill cannot be saved." + Environment.NewLine + Environment.NewLine + "Reason: " + e.Message, MessageBoxIcon.Error);
            }

            if (saveSuccessful)
            {
                // The terminal's last bill number is updated only after a save that did not throw.
                _terminal.UpdateLastBillNoInCurrentTerminal(_invoice.BillNo);

                // The id and printing state are captured now because _invoice.New() below resets
                // the same invoice object. After that, POSBillId and OnlinePrintingState would
                // describe the new empty bill instead of the one to print.
                tempBillId = _invoice.POSBillId;
                tempOnlinePrintingState = _invoice.OnlinePrintingState;
            }
            else
                return;

            try
            {
                // Unbinding first keeps the invoice's events from reaching this panel while New()
                // resets it. Rebinding then hooks the events again, reapplies the column settings
                // and filter, and recomputes _canIssueDebitNote for the fresh bill.
                UnbindFromDomainModels();
                _invoice.New();
                BindToDomainModels();
            }
            catch (Exception e)
            {
                VeldeBex.Logger.LogToFile("MOPPresentation.Save() - Error while performing repetative add...");
                VeldeBex.Logger.LogToFile(e.Message);
            }

            try
            {
                // Runs only when the active region is named "TASKPAD". It removes every view
                // except the one registered as "TaskPad", closing the list and detail views that
                // were opened for the bill just saved.
                string activeRegionName = RegionManager.Instance.GetActiveRegionName();
                if (activeRegionName == "TASKPAD")
                {
                    List<ViewPart> viewsInRegion = RegionManager.Instance.GetRegion(activeRegionName).GetAllViews();
                    foreach (ViewPart vp in viewsInRegion)
                    {
                        if (vp.RegisteredName != "TaskPad")
                            RegionManager.Instance.GetRegion(activeRegionName).RemoveView(vp.RegisteredName);
                    }
                }
            }
            catch (Exception e)
            {
                VeldeBex.Logger.LogToFile("MOPPresentation.Save() - Error while removing region...");
                VeldeBex.Logger.LogToFile(e.Message);
            }

            if (saveSuccessful)
            {
                try
                {
                    // Uses the captured id, not the invoice, which now holds the new bill. The
                    // print count is raised by 1 only if Print returns without throwing.
                    TerminalPrintManager.Print(ReportType.Invoice, tempBillId, tempOnlinePrintingState);
                    _invoice.IncrementPrintCount(tempBillId, 1);
                }
                catch (Exception e)
                {
                    VeldeBex.Logger.LogToFile("Error while printing invoice - MOPPresentation.Save()...");
                    VeldeBex.Logger.LogError(e);

                    // The exception type name is shown along with its message, and the full error
                    // goes to the log through LogError.
                    string message = "Error occured while printing the bill. Reason is specified below. For detailed error information, refer the log file."
                        + Environment.NewLine + Environment.NewLine
                        + e.GetType().Name + ": " + e.Message;

                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                }
                
                // This runs even when printing failed, so bound controls re-read the reset
                // invoice.
                OnDataBindingChanged();
            }
        }
        
        public void SetPrinterOffOnError()
        {
            // Delegates to the invoice without checking anything here.
            _invoice.SetPrinterState();
        }

        /// <summary>
        /// Wraps the grid size in GlobalEventArgs and raises the brokered event, so the hosting
        /// container can resize.
        /// </summary>
        public void ExpandView(System.Drawing.Size currentGridSize)
        {
            OnViewContainerSizeChangeRequested(this, new GlobalEventArgs(currentGridSize));
        }

        /// <summary>
        /// Adds and shows ClearPromotionsUI under the name "ClearPromotionView" only when no view
        /// of that name is in the TaskPad. Focus is called on the newly resolved instance in both
        /// cases.
        /// </summary>
        public void ClearPromotion()
        {
            ViewPart tempView = VeldeBex.Unity.Instance.Resolve<ClearPromotionsUI>();
            if (!RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("ClearPromotionView"))
            {
                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(tempView, "ClearPromotionView");
                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("ClearPromotionView");
            }
            tempView.Focus();
        }

        /// <summary>
        /// Does nothing when there is no current row. The casts rely on the DataSource being
        /// POSBillMOPs, whose rows are POSBillMOP typed rows, and the invoice receives only the
        /// row's POSBillMOPId.
        /// </summary>
        public void CopyMOP()
        {
            if (_mopBindingSource.Current != null)
            {
                DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
                _invoice.CopyMOP(billMOPRow.POSBillMOPId);
            }
        }

        /// <summary>
        /// Same current-row lookup as CopyMOP. The removal is delegated to the invoice by
        /// POSBillMOPId.
        /// </summary>
        public void RemoveMOP()
        {
            if (_mopBindingSource.Current != null)
            {
                DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
                _invoice.RemoveMOP(billMOPRow.POSBillMOPId);
            }
        }        

        /// <summary>
        /// Handles only the CNR, DNA and RED rows and returns for any other type. It relies on
        /// _mopType and _mopTenderedAmount as cached by the last RefreshControlStates. In every
        /// branch a locked MOP stops the action. A non-zero tender means a note or token is already
        /// applied, so the user is asked to remove it. A zero tender opens a picker.
        /// </summary>
        public void ShowCreditNotesOrRedemptionTokenList()
        {
            int selectedMOPId = 0;

            if (_mopBindingSource.Current == null)
                return;
                       
            if (_mopType != "CNR" &&  _mopType != "RED" && _mopType != "DNA")
                return;

            if (_mopBindingSource.Current != null)
            {
                DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
                selectedMOPId = billMOPRow.POSBillMOPId;
            }

            // CNR rows work with credit notes. The removal and assignment calls below all target
            // the current row's POSBillMOPId.
            if (_mopType == "CNR")
            {
                if (_invoice.IsMOPLocked(selectedMOPId) == MOPEntryLockedReasons.Locked)
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }

                // A non-zero tender is read as "already assigned". Answering Yes removes the
                // credit note, and the refresh brings the tender back to zero, so the button
                // caption switches from Clear to Adjust.
                if (_mopTenderedAmount != 0)
                {
                    DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
                    System.Windows.Forms.DialogResult userOption =
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Are you sure you want to remove this Credit Note?", _mopTenderedAmount), System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (userOption == DialogResult.No)
                        return;
                    _invoice.RemoveCreditNote(billMOPRow.POSBillMOPId);
                    RefreshControlStates();
                }
                else
                {
                    DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;

                    // The invoice decides between a docked list view in the TaskPad, which is
                    // resolved with the row id as a constructor override, and a modal scan dialog.
                    if (_invoice.CanSearchCreditNoteFromList() == true)
                    {
                        Microsoft.Practices.Unity.ParameterOverride posBillMOPIdParameterOverride
                         = new Microsoft.Practices.Unity.ParameterOverride("posBillMOPId", billMOPRow.POSBillMOPId);
                        ViewPart tempView = VeldeBex.Unity.Instance.Resolve<CreditNoteList>("posBillMOPId", posBillMOPIdParameterOverride);
                        // A handler is attached to each newly resolved list instance. When the
                        // list closes, the cached tender is refreshed, because the list may have
                        // assigned a note to the row.
                        tempView.ViewPartClosed += new EventHandler<GlobalEventArgs>(creditNoteListView_ViewPartClosed);

                        if (!RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("CreditNoteListView"))
                        {
                            RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(tempView, "CreditNoteListView");
                            RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("CreditNoteListView");
                        }
                        tempView.Focus();
                    }
                    else
                    {
                        // The scan presenter is filtered to the bill's customer id when a customer
                        // is set, otherwise to an empty string.
                        var creditNoteScanPresenter = new CreditNoteScanPresenter();
                        if (_invoice.Customer.HasValue)
                            creditNoteScanPresenter.CustomerIdFilter = _invoice.Customer.CustomerId;
                        else
                            creditNoteScanPresenter.CustomerIdFilter = string.Empty;
                        var creditNoteScanForm = VeldeBex.Windows.Forms.WindowsHelper.LoadControlInForm(creditNoteScanPresenter.UI, "Scan credit Note", true);
                        creditNoteScanForm.MaximizeBox = false;
                        creditNoteScanForm.MinimizeBox = false;
                        // The form is unloaded and disposed right after the dialog closes. The
                        // result and the presenter's SelectedCreditNoteId are read afterwards, and
                        // the presenter is disposed last.
                        DialogResult _result = creditNoteScanForm.ShowDialog();
                        VeldeBex.Windows.Forms.WindowsHelper.UnloadControlFromForm(creditNoteScanForm, creditNoteScanPresenter.UI);
                        creditNoteScanForm.Dispose();

                        if (_result == DialogResult.OK)
                        {
                            // A note is assigned only on OK with a non-zero selected id, so
                            // cancelling or confirming with no selection leaves the row unchanged.
                            if (creditNoteScanPresenter.SelectedCreditNoteId != 0)
                                _invoice.AssignCreditNote(selectedMOPId, creditNoteScanPresenter.SelectedCreditNoteId);
                        }

                        creditNoteScanPresenter.Dispose();
                    }

                    // Refreshes after both paths. On the list path the list may still be open, and
                    // its close handler refreshes again later.
                    RefreshControlStates();
                }
            }
            // RED rows follow the same lock, remove-or-pick pattern with redemption tokens. There
            // is no scan-dialog alternative here, and the picker is always RedemptionTokenList in
            // the TaskPad.
            if (_mopType == "RED")
            {
                if (_invoice.IsMOPLocked(selectedMOPId) == MOPEntryLockedReasons.Locked)
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
                if (_mopTenderedAmount != 0)
                {
                    DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
                    System.Windows.Forms.DialogResult userOption =
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Are you sure you want to remove this redemption token?", _mopTenderedAmount), System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (userOption == DialogResult.No)
                        return;
                    // Yes removes the token from this row. The refresh then resets the cached
                    // tender, so AdjustCreditNoteRedeemTokenButtonCaption goes back to "Adjust
                    // &Token".
                    _invoice.RemoveRedemptionToken(billMOPRow.POSBillMOPId);
                    RefreshControlStates();
                }
                else
                {
                    DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;

                    Microsoft.Practices.Unity.ParameterOverride posBillMOPIdParameterOverride
                        = new Microsoft.Practices.Unity.ParameterOverride("posBillMOPId", billMOPRow.POSBillMOPId);
                    ViewPart tempView = VeldeBex.Unity.Instance.Resolve<RedemptionTokenList>("posBillMOPId", posBillMOPIdParameterOverride);
                    tempView.ViewPartClosed += new EventHandler<GlobalEventArgs>(redemptionTokenListView_ViewPartClosed);

                    if (!RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("RedemptionTokenListView"))
                    {
                        RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(tempView, "RedemptionTokenListView");
                        RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("RedemptionTokenListView");
                    }
                    tempView.Focus();
                }

            }
            // DNA rows follow the same pattern with debit notes. The picker is DebitNoteList, and
            // removal goes through RemoveDebitNote.
            if (_mopType == "DNA")
            {
                if (_invoice.IsMOPLocked(selectedMOPId) == MOPEntryLockedReasons.Locked)
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }

                if (_mopTenderedAmount != 0)
                {
                    DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
                    System.Windows.Forms.DialogResult userOption =
                        VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(string.Format("Are you sure you want to remove this Debit Note?", _mopTenderedAmount), System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (userOption == DialogResult.No)
                        return;
                    _invoice.RemoveDebitNote(billMOPRow.POSBillMOPId);
                    RefreshControlStates();
                }
                else
                {
                    DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                    POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;

                    Microsoft.Practices.Unity.ParameterOverride posBillMOPIdParameterOverride
                        = new Microsoft.Practices.Unity.ParameterOverride("posBillMOPId", billMOPRow.POSBillMOPId);
                    ViewPart tempView = VeldeBex.Unity.Instance.Resolve<DebitNoteList>("posBillMOPId", posBillMOPIdParameterOverride);
                    tempView.ViewPartClosed += new EventHandler<GlobalEventArgs>(debitNoteListView_ViewPartClosed);

                    if (!RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("DebitNoteListView"))
                    {
                        RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(tempView, "DebitNoteListView");
                        RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("DebitNoteListView");
                    }
                    tempView.Focus();
                }
            }
        }

        /// <summary>
        /// Returns 1 when a detail view was opened and 0 otherwise. The type checks match
        /// DetailButtonCaption and DetailButtonEnabled. For EDC without IsPlutusInstalled, a null
        /// card-digit policy returns 0 here, and ShowCreditCardDetail also rejects a policy of 0.
        /// VCH opens details only for rows with denominations. RED and GVH delegate directly, and
        /// any other type returns 0.
        /// </summary>
        public int ShowMOPdetail()
        {
            if (MOPType == "EDC")
            {
                if (!_terminal.IsPlutusInstalled)
                {
                    if (_cardNoDigitsToCapture != null)
                        return ShowCreditCardDetail();
                    else
                        return 0;
                }
                else
                    return ShowCreditCardDetail();
            }

            if (MOPType == "VCH")
            {
                if (_isDenominationApplicable)
                    return ShowDenominationDetail();
                else
                    return 0;
            }

            if (MOPType == "RED")
                return ShowRedemptionDetail();

            if (MOPType == "GVH")
                return ShowRedeemGVUI();

            return 0;
        }

        /// <summary>
        /// Clears with the ClearFromList option and then refreshes, because the cached tender and
        /// flags of the current row may now be stale.
        /// </summary>
        public void ClearAllMOPs()
        {
            _invoice.ClearAllMOP(ClearMOPOptions.ClearFromList);
            RefreshControlStates();
        }

        bool _isForeignCurrency = false;
        /// <summary>
        /// The attribute is designer metadata only. The field starts false, and
        /// RefreshControlStates sets it true whenever the current row's ForexRate is non-zero.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool ForeignCurrencyLabelVisible
        {
            get { return _isForeignCurrency; }
            private set
            {
                _isForeignCurrency = value;
                OnPropertyChanged("ForeignCurrencyLabelVisible");
            }
        }


        #region "Button Caption Getter Methods"

        /// <summary>
        /// Only RefundGiven gives "Refund:". Every other status, including ExactChange and
        /// InsufficentTender, gives "Change:".
        /// </summary>
        public string ChangeRefundLabelCaption
        {
            get
            {
                if (_invoice.BillBalanceStatus == BalanceStatus.ChangeGiven)
                    return "Change:";
                else if (_invoice.BillBalanceStatus == BalanceStatus.RefundGiven)
                    return "Refund:";
                else
                    return "Change:";
            }
        }
   
        /// <summary>
        /// The ampersand marks the keyboard mnemonic letter. InsufficentTender turns the caption
        /// into a warning, and any status not listed falls back to "Save".
        /// </summary>
        public string ChangeRefundButtonCaption
        {
            get
            {
                if(_invoice.BillBalanceStatus == BalanceStatus.RefundGiven)
                    return "Give Refund and &Save";

                else if(_invoice.BillBalanceStatus == BalanceStatus.ChangeGiven)
                    return "Give Change and &Save";

                else if(_invoice.BillBalanceStatus == BalanceStatus.ExactChange)
                    return "&Save the Bill";

                else if (_invoice.BillBalanceStatus == BalanceStatus.InsufficentTender)
                    return "Insufficent tender!";
                else
                    return "Save";
            }
        }

        /// <summary>
        /// Keys on the same MOP types as ShowMOPdetail, so the caption names the view that the
        /// detail action will open.
        /// </summary>
        public string DetailButtonCaption
        {
            get
            {
                if (MOPType == "EDC")
                    return "Card &Detail";

                if (MOPType == "VCH")
                    return "Voucher &Detail";

                if (MOPType == "RED")
                    return "Re&deem";

                if (MOPType == "GVH")
                    return "&GV Detail";

                return "&Detail";
            }
        }

        /// <summary>
        /// The wording follows the remove-or-pick logic of ShowCreditNotesOrRedemptionTokenList.
        /// For example, a CNR row with tender 0 shows "Adjust CR&amp;Note", and one with tender 150
        /// shows "Clear CR&amp;Note". Any other type falls back to "Adjust CR&amp;Note", and
        /// AdjustCreditNoteRedeemTokenButtonEnabled returns false for those types.
        /// </summary>
        public string AdjustCreditNoteRedeemTokenButtonCaption
        {
            get
            {
                if (_mopType == "CNR")
                {
                    if (_mopTenderedAmount != 0)
                        return "Clear CR&Note";

                    return "Adjust CR&Note";
                }
                else if (_mopType == "DNA")
                {
                    if (_mopTenderedAmount != 0)
                        return "Clear DB&Note";

                    return "Adjust DB&Note";
                }
                else
                {
                    if (_mopType == "RED")
                    {
                        if (_mopTenderedAmount != 0)
                            return "Clear &Token";

                        return "Adjust &Token";
                    }
                    else
                    {
                        return "Adjust CR&Note";
                    }
                }
            }
        }

        /// <summary>
        /// Types without their own wording get the generic "&amp;Add MOP".
        /// </summary>
        public string AddMOPButtonCaption
        {
            get
            {
                if (MOPType == "EDC")
                    return "&Add Card";

                if (MOPType == "CNR")
                    return "&Add CRNote";

                if (MOPType == "DNA")
                    return "&Add DBNote";

                if (MOPType == "RED")
                    return "&Add Token";

                return "&Add MOP";
            }
        }

        /// <summary>
        /// The RED caption puts the mnemonic on R, while the others put it on e.
        /// </summary>
        public string RemoveMOPButtonCaption
        {
            get
            {
                if (MOPType == "EDC")
                    return "R&emove Card";

                if (MOPType == "CNR")
                    return "R&emove CRNote";

                if (MOPType == "DNA")
                    return "R&emove DBNote";

                if (MOPType == "RED")
                    return "&Remove Token";
                return "R&emove MOP";
            }
        }

        /// <summary>
        /// Uses the same test as Save(true), so the caption names the note that the save will
        /// actually issue. For example, a due of 40 with debit notes allowed shows the debit-note
        /// caption, and a due of 0 shows the credit-note caption.
        /// </summary>
        public string IssueCreditOrDebitNoteButtonCaption
        {
            get 
            {
                if (_invoice.DueAmount > 0 && _canIssueDebitNote)
                    return "&Issue Debit Note and Save";
                else
                    return "&Issue Credit Note and Save";
            }
        }
        #endregion

        /// <summary>
        /// Enabled for a refund, or for insufficient tender when the due amount is positive and
        /// debit notes are allowed. For example, InsufficentTender with a due of 30 but
        /// _canIssueDebitNote false gives false.
        /// </summary>
        public bool IssueCreditNoteDebitNoteButtonEnabled
        {
            get 
            {
                if (_invoice.BillBalanceStatus == BalanceStatus.RefundGiven)
                    return true;

                else if (_invoice.BillBalanceStatus == BalanceStatus.InsufficentTender && _invoice.DueAmount > 0 && _canIssueDebitNote == true)
                    return true;

                else
                    return false;
            }
        }

        /// <summary>
        /// CNR and DNA rows are always enabled. RED rows need a customer card that carries a point
        /// benefit, and every other type is disabled.
        /// </summary>
        public bool AdjustCreditNoteRedeemTokenButtonEnabled
        {
            get
            {
                if (MOPType == "CNR")
                {                
                    return true;
                }
                else if (MOPType == "DNA")
                {
                    return true;
                }
                else if (MOPType == "RED")
                {
                    if (_invoice.Customer.Card.HasValue )
                    {
                        if (_invoice.Customer.Card.PointBenefit.HasValue)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool DetailButtonEnabled
        {
            get
            {
                //Order dependent. Changing order will break detail button behavior 

                if (MOPType == "EDC")
                {
                    // With IsPlutusInstalled the button is always on. Without it, any non-null
                    // policy enables the button, including 0. ShowCreditCardDetail then shows the
                    // policy-restriction message for 0.
                    if (_terminal.IsPlutusInstalled)
                        return true;

                    return (_cardNoDigitsToCapture != null);
                }

                else if (MOPType == "VCH")
                    return _isDenominationApplicable;

                else if (MOPType == "RED")
                {   
                    if (_invoice.Customer.Card.HasValue)
                    {
                        if (_invoice.Customer.Card.PointBenefit.HasValue)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }

                else if (MOPType == "GVH")
                    return true;

                else
                    return false;
            }
        }

        /// <summary>
        /// RED rows depend on the customer card's point benefit. All other rows follow the current
        /// row's AllowMultiLine flag as cached by RefreshControlStates.
        /// </summary>
        public bool AddMOPButtonEnabled
        {
            get
            {
                if (MOPType == "RED")
                {
                    if (_invoice.Customer.Card.HasValue)
                    {
                        if (_invoice.Customer.Card.PointBenefit.HasValue)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return _isMultiLineAllowed;
            }
        }

        /// <summary>
        /// Uses the same rule as AddMOPButtonEnabled, so add and remove are always enabled
        /// together.
        /// </summary>
        public bool RemoveMOPButtonEnabled
        {
            get
            {           
                if (MOPType == "RED")
                {
                    if (_invoice.Customer.Card.HasValue)
                    {
                        if (_invoice.Customer.Card.PointBenefit.HasValue)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return _isMultiLineAllowed;
            }
        }

        /// <summary>
        /// Returns without doing anything when there is no invoice. Each call adds the three event
        /// handlers again, so it must be paired with UnbindFromDomainModels, as Save does around
        /// New(). The extended table and column properties are attached to the invoice's
        /// POSBillMOPs table and carry grid settings such as visibility, widths and captions.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_invoice == null)
                return;

            _invoice.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_invoice_PropertyChanged);
            _invoice.PromoResumedInCurrentBill += new PromoResumedInCurrentBillEventHandler(_invoice_PromoResumedInCurrentBill);
            _invoice.PromoClearedInCurrentBill += new PromoClearedInCurrentBillEventHandler(_invoice_PromoClearedInCurrentBill);

            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPs, ExtendedTableProperties.EditOnRequestOff, true);
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPs, ExtendedTableProperties.CurrentRowPointer, false);
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPs, ExtendedTableProperties.GridLines, "H");
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPs, ExtendedTableProperties.ColumnSizing, false);
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPs, ExtendedTableProperties.RowHeight, 25);
            VeldeBex.Utilities.AddTableProperty(_invoice.POSBillMOPs, ExtendedTableProperties.AllowSorting, false);

            // Only TenderColumn and DetailColumn are flagged Visible true in this list.
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.POSBillMOPIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.POSBillIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.POSSessionIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.POSStlmIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.MOPIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.MOPNameColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.MOPDescColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.MOPStlmDescColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.MOPShortCodeColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.MOPTypeColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CCCommPercentColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CCCommAmtColumn, ExtendedColumnProperties.Visible, false); 
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CurrencyIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CurrencyNameColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CurrencySymbolColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.IsBaseCurrencyColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.DisplayOrderColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.BaseTenderColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.BaseBalanceColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.BaseAmtColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.ForexRateColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.ForexTenderColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.ForexAmtColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.AdjBaseAmtColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CCNoColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CCHolderNameColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CCValidUptoColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CCTypeColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.ForexBalanceColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.RefPOSBillIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.RefPOSBillMOPIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.TenderColumn, ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.BlockPromotionModeColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.RecordTypeColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.IsDenoApplicableColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.AllowMultiLineColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.POSBillCNIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.POSBillCNDataVersionColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CreditNoteCustomerIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CreditNoteNumberColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.LPRedemptionTokenIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.LPRedemptionTokenNoColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.LPRedemptionTokenMemberCardNoColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.POSBillRedemptionTokenDataVersionColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.DetailColumn, ExtendedColumnProperties.Visible, true);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.POSBillDNIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.POSBillDNDataVersionColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.DebitNoteCustomerIdColumn, ExtendedColumnProperties.Visible, false);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.DebitNoteNumberColumn, ExtendedColumnProperties.Visible, false);
            // The Tender display format comes from the application context. The card-number
            // MaxLength is the policy digit count, or 16 when the policy is null.
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.TenderColumn, ExtendedColumnProperties.Format, VeldeBex.AppContext.NumberFormatAmount);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CCNoColumn, ExtendedColumnProperties.MaxLength, _cardNoDigitsToCapture  ?? 16);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CCValidUptoColumn, ExtendedColumnProperties.MaxLength, 5);

            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.DetailColumn, ExtendedColumnProperties.ReadOnly, true);
            // The three width percentages add up to 100: 35, 20 and 45.
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.MOPNameColumn, ExtendedColumnProperties.WidthInPercentage, 35);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.TenderColumn, ExtendedColumnProperties.WidthInPercentage, 20);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.DetailColumn, ExtendedColumnProperties.WidthInPercentage, 45);

            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.MOPNameColumn, ExtendedColumnProperties.Caption, "Payment Mode");
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.TenderColumn, ExtendedColumnProperties.Caption, "Amount");
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.DetailColumn, ExtendedColumnProperties.Caption, "Detail");
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CCNoColumn, ExtendedColumnProperties.Caption, "Card Number");
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.CCValidUptoColumn, ExtendedColumnProperties.Caption, "Valid Upto");

            // SetOrdinal moves the columns inside the DataTable itself, so MOPName, Tender and
            // Detail become columns 0, 1 and 2 for every consumer of the table.
            _invoice.POSBillMOPs.MOPNameColumn.SetOrdinal(0);
            _invoice.POSBillMOPs.TenderColumn.SetOrdinal(1);
            _invoice.POSBillMOPs.DetailColumn.SetOrdinal(2);
            VeldeBex.Utilities.AddColumnProperty(_invoice.POSBillMOPs.MOPNameColumn, ExtendedColumnProperties.ShowAsFixed, true);

            _mopBindingSource.DataSource = _invoice.POSBillMOPs;

            // The same choice is repeated in _invoice_PropertyChanged, and the two must stay in
            // step. For example, NetPayable -120 with a customer keeps DNA rows visible. The same
            // total without a customer, or +120 with one, hides them.
            if (_invoice.Customer.HasValue && _invoice.NetPayable < 0)
                _mopBindingSource.Filter = _supressCNIAndDNITypeMOP;
            else
                _mopBindingSource.Filter = _supressCNIDNIAndDNATypeMOP;

            // Cached here and read by Save, IssueCreditOrDebitNoteButtonCaption and
            // IssueCreditNoteDebitNoteButtonEnabled. It is recomputed on each bind, including the
            // rebind after New() in Save.
            _canIssueDebitNote = _invoice.CanIssueDebitNoteInPOSBill();
        }

        /// <summary>
        /// Removal works with new delegate instances because delegates compare equal by target and
        /// method. The table and column properties, the DataSource and the Filter are left in
        /// place.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            _invoice.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_invoice_PropertyChanged);
            _invoice.PromoResumedInCurrentBill -= new PromoResumedInCurrentBillEventHandler(_invoice_PromoResumedInCurrentBill);
            _invoice.PromoClearedInCurrentBill -= new PromoClearedInCurrentBillEventHandler(_invoice_PromoClearedInCurrentBill);
        }

        /// <summary>
        /// Every change of current row, including the CurrentChanged event the redemption callback
        /// raises by hand, reloads the cached MOP fields.
        /// </summary>
        void _mopBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            RefreshControlStates();
        }

        /// <summary>
        /// Forwards the invoice's own property name, then raises every derived amount name. Any
        /// invoice change can move the totals, and bindings to the formatted strings listen only
        /// for their own names.
        /// </summary>
        void _invoice_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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

            // Re-evaluates the row filter only when NetPayable changes, using the same
            // customer-and-negative-total rule as BindToDomainModels.
            if (e.PropertyName == "NetPayable")
            {
                if (_invoice.Customer.HasValue && _invoice.NetPayable < 0)
                    _mopBindingSource.Filter = _supressCNIAndDNITypeMOP;
                else
                    _mopBindingSource.Filter = _supressCNIDNIAndDNATypeMOP;
            }
        }

        /// <summary>
        /// The closed list may have assigned or changed a credit note, so the cached tender and
        /// caption state are reloaded.
        /// </summary>
        void creditNoteListView_ViewPartClosed(object sender, GlobalEventArgs e)
        {
            RefreshControlStates();
        }

        void redemptionTokenListView_ViewPartClosed(object sender, GlobalEventArgs e)
        {
            RefreshControlStates();
        }

        void debitNoteListView_ViewPartClosed(object sender, GlobalEventArgs e)
        {
            RefreshControlStates();
        }

        /// <summary>
        /// A resumed or cleared promotion can change what IsMOPLocked reports and the rows'
        /// tenders, so the cached state is reloaded.
        /// </summary>
        void _invoice_PromoResumedInCurrentBill(object sender, PromoResumedInCurrentBillEventArgs e)
        {
            RefreshControlStates();
        }

        void _invoice_PromoClearedInCurrentBill(object sender, PromoClearedInCurrentBillEventArgs e)
        {
            RefreshControlStates();
        }

        /// <summary>
        /// The fields below cache the current row's values. Whenever there is no current row, they
        /// keep their previous values.
        /// </summary>
        bool _isDenominationApplicable = false;
        bool _isMultiLineAllowed = false;
        decimal _mopTenderedAmount = 0;
        decimal _forexRate = 0;
        /// <summary>
        /// Null means the policy setting was absent or was not an int.
        /// </summary>
        int ? _cardNoDigitsToCapture = null;
        bool _canIssueDebitNote = false;
        decimal _lastNetPayable = 0.00m, _lastPaidAmt = 0.00m;

        /// <summary>
        /// Does nothing when no row is current. DBNull values fall back to the defaults given to
        /// DBValueToCLRConverter: "" for MOPType and 0 for flags, tender and rate. Any non-zero
        /// flag value counts as true.
        /// </summary>
        void RefreshControlStates()
        {
            if (_mopBindingSource.Current != null)
            {
                DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                MOPType = DBValueToCLRConverter.ToString(currentRow["MOPType"], "");
                _isDenominationApplicable = DBValueToCLRConverter.ToInt(currentRow["IsDenoApplicable"], 0) == 0 ? false : true;
                _isMultiLineAllowed = DBValueToCLRConverter.ToInt(currentRow["AllowMultiLine"], 0) == 0 ? false : true;
                _mopTenderedAmount = DBValueToCLRConverter.ToDecimal(currentRow["Tender"], 0);
                //Forex 
                _forexRate = DBValueToCLRConverter.ToDecimal(currentRow["ForexRate"], 0.00m);
                // For example, a rate of 82.5 shows the row's currency symbol with the display
                // "(82.50)". The N2 format groups thousands, so 1234.5 becomes "(1,234.50)" under
                // a culture that uses commas.
                if (_forexRate != 0)
                {
                    ForeignCurrencyLabelVisible = true;
                    ForeignCurrencySymbol = DBValueToCLRConverter.ToString(currentRow["CurrencySymbol"], "");
                    ForexRateDisplay = "(" + DBValueToCLRConverter.ToDecimal(currentRow["ForexRate"], 0.00m).ToString("N2") + ")";
                }
                else
                {
                    ForeignCurrencyLabelVisible = false;
                }
            }
        }

        /// <summary>
        /// Returns 0 in three cases: there is no current row, the row has no tender yet, or
        /// IsPlutusInstalled is not set and the digit policy is null or 0. Otherwise it opens
        /// CreditCardDetailUI once under "CreditCardDetailView" and returns 1.
        /// </summary>
        int ShowCreditCardDetail()
        {
            if (_mopBindingSource.Current == null)
                return 0;

            DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
            POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
            if (billMOPRow.Tender == 0)
                return 0;

            if (!_terminal.IsPlutusInstalled)
            {
                if (_cardNoDigitsToCapture == null || _cardNoDigitsToCapture.Value == 0)
                {
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Credit card detail entry is restricted by policy.", MessageBoxIcon.Exclamation);
                    return 0;
                }
            }

            //Plutus may use card detail related policy...
            ParameterOverrides parameters = new ParameterOverrides();
            parameters.Add("posBillMOPId", billMOPRow.POSBillMOPId);
            // The digit count is passed as a string, with the literal "NULL" when the policy is
            // null, which can happen only when IsPlutusInstalled is set.
            parameters.Add("cardNumberDigitsToCapture", _cardNoDigitsToCapture == null ? "NULL" : _cardNoDigitsToCapture.ToString());
            ViewPart tempView = VeldeBex.Unity.Instance.Resolve<CreditCardDetailUI>(parameters);

            // The view is added only if none with this name is present. Focus below is still
            // called on the newly resolved instance.
            if (!RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("CreditCardDetailView"))
            {
                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(tempView, "CreditCardDetailView");
                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("CreditCardDetailView");
            }

            tempView.Focus();

            return 1;
        }

        /// <summary>
        /// Refuses locked MOPs before opening the denomination list for the current row.
        /// </summary>
        int ShowDenominationDetail()
        {
            if (_mopBindingSource.Current == null)
                return 0;

            DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
            POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
            if (_invoice.IsMOPLocked(billMOPRow.POSBillMOPId) == MOPEntryLockedReasons.Locked)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", System.Windows.Forms.MessageBoxIcon.Hand);
                return 0;
            }

            ParameterOverride posBillMOPIdParameterOverride
                = new Microsoft.Practices.Unity.ParameterOverride("posBillMOPId", billMOPRow.POSBillMOPId);
            ViewPart tempView = VeldeBex.Unity.Instance.Resolve<MOPDenoList>("posBillMOPId", posBillMOPIdParameterOverride);

            if (!RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("MopDenoListView"))
            {
                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(tempView, "MopDenoListView");
                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("MopDenoListView");
            }

            tempView.Focus();
            return 1;
        }

        /// <summary>
        /// The checks run in order and each failure returns 0: web connectivity, whose message is
        /// appended after two newlines, then CanRedeemPoints, which fills the message passed by
        /// ref, then the lock on the current row. With no current row the id stays 0 for the lock
        /// check and the view.
        /// </summary>
        public int ShowRedemptionDetail()
        {
            string message = string.Empty;
            int posBillMOPId = 0;
            
            if (!_invoice.CanConnectWeb(out message))
            {
                VeldeBex.Windows.Forms.WindowsHelper
                    .ShowMessage("Cannot redeem points as this machine cannot connect to the web database. Check if this machine is connected to the internet."
                                 + "\n"
                                 + "\n" 
                                 + message
                                 , MessageBoxIcon.Error);
                return 0;
            }

            if (!_invoice.CanRedeemPoints(ref message))
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                return 0;
            }

            if (_mopBindingSource.Current != null)
            {
                DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
                posBillMOPId = billMOPRow.POSBillMOPId;
            }

            if (_invoice.IsMOPLocked(posBillMOPId) == MOPEntryLockedReasons.Locked)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", System.Windows.Forms.MessageBoxIcon.Hand);
                return 0;
            }
            
            if (_mopBindingSource.Current != null)
            {
                DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
                posBillMOPId = billMOPRow.POSBillMOPId;
            }

            //Currently, pre-payment is not supported for points.
            //User has to input or scan the customer card for this MOP to work.
            ParameterOverride cardNoParameterOverride
                = new Microsoft.Practices.Unity.ParameterOverride("cardNo", _invoice.Customer.Card.CardNo);
            ParameterOverride posBillMopIdParameterOverride
                = new Microsoft.Practices.Unity.ParameterOverride("posBillMOPId", posBillMOPId);

            // Both overrides feed the PointRedemptionUI constructor. The view is added under
            // "PointRedemptionView" only when absent, and 1 is returned whether or not it was
            // added.
            ViewPart tempView = VeldeBex.Unity.Instance.Resolve<PointRedemptionUI>(cardNoParameterOverride, posBillMopIdParameterOverride);

            if (!RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("PointRedemptionView"))
            {
                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(tempView, "PointRedemptionView");
                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("PointRedemptionView");
            }

            return 1;
        }
        /// <summary>
        /// Uses the current row's id, or 0 with no current row, for both the lock check and the
        /// RedeemGVUI constructor override. It returns 1 whenever the lock check passes.
        /// </summary>
        private int ShowRedeemGVUI()
        {
            int posBillMOPId = 0;

            if (_mopBindingSource.Current != null)
            {
                DataRowView currentRow = (DataRowView)_mopBindingSource.Current;
                POSBillItemCollection.POSBillMOP billMOPRow = (POSBillItemCollection.POSBillMOP)currentRow.Row;
                posBillMOPId = billMOPRow.POSBillMOPId;
            }

            if (_invoice.IsMOPLocked(posBillMOPId) == MOPEntryLockedReasons.Locked)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Selected mode of payment is locked by either item level or memo level or both kind of promotions which is active in current bill. You cannot accept payment in this mode.", System.Windows.Forms.MessageBoxIcon.Hand);
                return 0;
            }

            ParameterOverride posBillMopIdParameterOverride
                = new Microsoft.Practices.Unity.ParameterOverride("posBillMOPId", posBillMOPId);

            ViewPart tempView = VeldeBex.Unity.Instance.Resolve<RedeemGVUI>(posBillMopIdParameterOverride);

            if (!RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ContainsView("RedeemGVView"))
            {
                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).AddView(tempView, "RedeemGVView");
                RegionManager.Instance.GetRegion(NPOS.Types.RegionNames.POSRegions.TaskPad).ShowView("RedeemGVView");
            }

            return 1;
        }

        /// <summary>
        /// Broker callback for PointsRedeemed. It reuses the CurrentChanged handler to reload the
        /// cached row state, then raises OnDataBindingChanged so bound controls re-read the changed
        /// tender.
        /// </summary>
        void HandlePointsRedeemed(object sender, GlobalEventArgs e)
        {
            _mopBindingSource_CurrentChanged(this, EventArgs.Empty);
            OnDataBindingChanged();
        }      
    }
}
