/*
 * Wraps one settlement model for a Windows Forms screen. It exposes the model's values and grid
 * data through bindable properties and BindingSources, and runs the New, Get, Save and Settle
 * commands against it. The constructor sets up grid column metadata and data sources through
 * BindToDomainModels, then registers the instance's two events with the application event broker;
 * OnDispose unregisters them and disposes the model. Save and Settle raise SettlementAdded or
 * SettlementUpdated depending on whether the last command was New or Get. Settling reads the
 * "SettleWithOpenDocumentsMode" policy to decide how to handle open inventory documents, then
 * shows a summary report.
 */
using NPOS.Types;
using NPOS.Types.Currency;
using NPOS.Types.Reason;
using NPOS.Types.Reporting;
using NPOS.Types.Reporting.BackOffice.Settlement;
using NPOS.Types.Report.POS;
using NPOS.Types.Settlement;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using VeldeBex.Types.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.CrystalReports.Infrastructure;
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using IXLEDEX.Settlement.Business;
using IXLEDEX.CrystalReports;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Settlement.UI.Presentation
{
    /// <summary>
    /// Holds no settlement data of its own: every bindable value is read from or written to
    /// _settlement, so the view sees the model's current state.
    /// </summary>
    public class SettlementPresentation : PresentationModelBase
    {
        /// <summary>
        /// Both events are published through the broker under these same names, and the
        /// GlobalEventArgs carries the settlement Id after the save or settle.
        /// </summary>
        public event EventHandler<GlobalEventArgs> SettlementAdded;
		public event EventHandler<GlobalEventArgs> SettlementUpdated;

		/// <summary>
		/// Raises the event only when at least one handler is attached, so a null delegate is never
		/// invoked.
		/// </summary>
		private void OnSettlementAdded(object sender, GlobalEventArgs e)
		{
            if (SettlementAdded != null)
                SettlementAdded(sender, e);
		}
		
		private void OnSettlementUpdated(object sender, GlobalEventArgs e)
		{
            if (SettlementUpdated != null)
                SettlementUpdated(sender, e);
		}

        /// <summary>
        /// Owned by this instance. UnbindFromDomainModels disposes it and sets it to null, so
        /// members that read it must not be used after disposal.
        /// </summary>
        private ISettlementModel _settlement = null;
        private BindingSource _settlementCashBookBindingSource = null;
        private BindingSource _settlementOthParamBindingSource = null;
        private BindingSource _settlementSessionBindingSource = null;
        private BindingSource _settlementInapplicableCollectionBindingSource = null;
        private BindingSource _noSaleReasonsBindingSource = null;
        /// <summary>
        /// Set to Add by New and to Edit by Get. While it is still null, Save raises neither event
        /// and Settle raises no SettlementUpdated.
        /// </summary>
        private UserAction _lastAction = null;
        private int? _footFall = null;

        private int _POSSessionId = 0;
        private int _terminalId = 0;

        /// <summary>
        /// Captured once from the base currency at construction, so a later change of base currency
        /// is not reflected here.
        /// </summary>
        private string _currencySymbol;

        public SettlementPresentation(ISettlementModel settlement)
        {
            _settlement = settlement;
            DisplayName = "Settlement";
            _settlementCashBookBindingSource = new BindingSource();
            _settlementOthParamBindingSource = new BindingSource();
            _settlementSessionBindingSource = new BindingSource();
            _settlementInapplicableCollectionBindingSource = new BindingSource();
            _noSaleReasonsBindingSource = new BindingSource();

            CurrencyInfo _baseCurrency = CurrencyInfo.GetBaseCurrency();
            _currencySymbol = _baseCurrency.Symbol;

            // Binding runs before the publishers are registered, so the grids are configured
            // before any subscriber can receive events from this instance.
            BindToDomainModels();

            // Each call maps a broker topic to the event of the same name on this object, so
            // subscribers elsewhere receive SettlementAdded and SettlementUpdated without a direct
            // reference.
            ApplicationEventBroker.Instance.RegisterPublisher("SettlementAdded", this, "SettlementAdded");
			ApplicationEventBroker.Instance.RegisterPublisher("SettlementUpdated", this, "SettlementUpdated");
        }

		/// <summary>
		/// Unregisters from the broker first, then unbinds; unbinding disposes the model, so
		/// nothing that needs _settlement can run after this point.
		/// </summary>
		protected override void OnDispose()
		{
			ApplicationEventBroker.Instance.UnregisterPublisher("SettlementAdded", this, "SettlementAdded");
			ApplicationEventBroker.Instance.UnregisterPublisher("SettlementUpdated", this, "SettlementUpdated");
			
            UnbindFromDomainModels();
            base.OnDispose();
		}

		#region "Bindable"

        public int Id
        {
            get { return _settlement.SettlementId; }
        }

        public DateTime? SettledOn
        {
            get { return _settlement.SettledOn; }
        }

        public DateTime SettlementFor
        {
            get { return _settlement.SettlementFor; }
        }

        public AppUserInfo SettledBy
        {
            get { return _settlement.SettledBy; }
        }

        public SettlementStatus Status
        {
            get { return _settlement.Status; }
        }

        public string StatusDisplay
        {
            get
            {
                // Only SettlementStatus.Settled shows "Settled"; every other status value shows
                // "Not settled".
                return _settlement.Status == SettlementStatus.Settled ? "Settled" : "Not settled";
            }
        }

        public string CurrencySymbol
        {
            get { return _currencySymbol; }
        }

        public Boolean NewSessionsLoaded
        {
            get { return _settlement.NewSessionsLoaded; }
        }

        public string ReasonId
        {
            get { return _settlement.Reason.ReasonId; }
            // A null or empty value is replaced by "0" before ToInt(0), so clearing the selection
            // calls ReasonInfo.Get(0). For example, "7" calls ReasonInfo.Get(7).
            set
            {
                string _temp = string.IsNullOrEmpty(value) ? "0" : value;
                _settlement.Reason = ReasonInfo.Get(_temp.ToInt(0));
            }
        }

        public int? FootFall
        {
            get { return _settlement.FootFall; }
            set
            {
                _settlement.FootFall = value;
            }
        }

        public string Comment
        {
            get { return _settlement.Comment; }
            set { _settlement.Comment = value; }
        }

        /// <summary>
        /// The grids bind to these BindingSources; their DataSource values are assigned once in
        /// BindToDomainModels.
        /// </summary>
        public BindingSource SettlementCashBookList
        {
            get { return _settlementCashBookBindingSource; }
        }

        public BindingSource SettlementOthParamList
        {
            get { return _settlementOthParamBindingSource; }
        }

        public BindingSource SettlementInapplicableCollections
        {
            get { return _settlementInapplicableCollectionBindingSource; }
        }

        public BindingSource SettlementSessionList
        {
            get { return _settlementSessionBindingSource; }
        }

        public BindingSource NoSaleReasonsBindingSource
        {
            get { return _noSaleReasonsBindingSource; }
        }

        /// <summary>
        /// The getter always reports the model's dirty state; the protected setter only passes the
        /// value on to the base class.
        /// </summary>
        public override bool IsDirty
        {
            get { return _settlement.IsDirty; }
            protected set
            {
                base.IsDirty = value;
            }
        }

        #region Command Methods

        /// <summary>
        /// Recording Add here makes a later Save raise SettlementAdded instead of
        /// SettlementUpdated. OnDataBindingChanged lets the view refresh from the reset model.
        /// </summary>
        public void New()
        {
            _lastAction = new UserAction(UserActions.Add, null);
            _settlement.New();
            OnDataBindingChanged();
        }

        /// <summary>
        /// The read-only notice is shown before the refresh, and the binding is refreshed even when
        /// the loaded settlement is read-only.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.Edit, null);
            _settlement.Get(criteria);

            if (_settlement.IsReadOnly)
                WindowsHelper.ShowReadOnlyInstanceMessage(_settlement.ReadOnlyReason);

            OnDataBindingChanged();
        }

        /// <summary>
        /// If the model's Save throws, no event is raised and no prompt appears. The prompt
        /// defaults to No; answering Yes calls Settle(true), which skips Settle's own confirmation
        /// question.
        /// </summary>
        public void Save()
        {
            _settlement.Save();
            OnDataBindingChanged();
            if (_lastAction != null)
            {
                if (_lastAction.Action == UserActions.Add)
                    OnSettlementAdded(this, new GlobalEventArgs(Id));
                else
                    OnSettlementUpdated(this, new GlobalEventArgs(Id));
            }

            if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Settlement_AskToSettleAfterSave")), MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                Settle(true);
            }
        }

        /// <summary>
        /// Ends early without refreshing or raising events when the user declines or open documents
        /// block the settle. Only a successful settle reaches the report and the SettlementUpdated
        /// event; exceptions other than OpenDocumentsExistException propagate to the caller.
        /// </summary>
        public void Settle(bool settleAfterSave)
        {
            string _message = "";

            // When called from Save the user has already agreed to settle, so the second question
            // is asked only for a direct call.
            if (!settleAfterSave)
            {
                if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Settlement_AskToSettle")), MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
            }

            string settleOption = string.Empty;
            // The policy value is compared as a string: "Ignore" passes true on the first attempt,
            // and every other value passes false, which lets the model report open documents
            // through OpenDocumentsExistException.
            settleOption = PolicySettingReader.Read("SettleWithOpenDocumentsMode").ToString();

            try
            {
                if (settleOption == "Ignore")
                    _settlement.Settle(true);
                else
                    _settlement.Settle(false);
            }
            catch (OpenDocumentsExistException odException)
            {

                // The exception carries the open documents as typed tables, which
                // BuildOpenDocumentMessage turns into the numbered lists shown to the user.
                NPOS.Types.Settlement.OpenDocumentCollection openDocList = odException.OpenDocumentCollection;
                string strMessage = BuildOpenDocumentMessage(openDocList);
                _message = "Some documents were found on this date that are not yet posted (to the inventory). " +
                        System.Environment.NewLine + System.Environment.NewLine + strMessage;

                // With "Warn", the user sees the list and may retry with Settle(true). Answering
                // No returns without a refresh, a report or an event.
                if (settleOption == "Warn")
                {
                    _message += System.Environment.NewLine + "The above documents cannot be posted on this date anymore if you continue. Do you still want to settle this date?";


                    if (WindowsHelper.ShowMessage(_message, MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        _settlement.Settle(true);
                    else
                        return;
                }
                else if (settleOption == "Stop")
                {
                    // With "Stop", the list is shown with instructions only, and the settle is
                    // abandoned.
                    _message = _message + System.Environment.NewLine +
                              "Please post the above documents first or change their dates before you can continue.";
                    WindowsHelper.ShowMessage(_message, MessageBoxIcon.Exclamation);
                    return;
                }
                else
                {
                    // Any other policy value that reaches this catch ends the command silently,
                    // with no message.
                    return;
                }


            }

            // Reached only after a successful settle: the view refreshes before the summary report
            // is shown, and listeners are told of the update only if New or Get ran first.
            OnDataBindingChanged();
            ShowReport();
            if (_lastAction != null)
            {
                OnSettlementUpdated(this, new GlobalEventArgs(Id));
            }
            return;
        }

        /// <summary>
        /// Previews the cash book for the settlement date whatever the settlement status, passing
        /// SettlementFor as the bill-date parameter.
        /// </summary>
        public void ViewReport()
        {
            CashBookParamBillDate reportParamObject = new CashBookParamBillDate(SettlementFor);
            ReportManager.Preview("CashBookReport", reportParamObject, true);
        }

        #endregion Command Methods

        #region Command Status

        /// <summary>
        /// Mirrors the model's read-only flag: any read-only settlement disables saving.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                if (_settlement.IsReadOnly)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Settling needs a settlement that has already been saved (not new), is not yet settled,
        /// and a user with edit rights on SettlementModel. The checks run in that order and the
        /// first failure returns false.
        /// </summary>
        public bool SettlementEnabled
        {
            get
            {
                if(_settlement.IsNew)
                    return false;

                if (_settlement.Status == SettlementStatus.Settled)
                    return false;

                if (!AuthorizationRules.CanEditObject(typeof(IXLEDEX.Settlement.Business.SettlementModel)))
                    return false;

                return true;
            }
        }

        #endregion

        #endregion "Bindable"

		#region "Model Related"

        /// <summary>
        /// Column metadata is looked up by name. DataColumnCollection's string indexer returns null
        /// for an unknown name, so a renamed column would raise a NullReferenceException here. Each
        /// BindingSource receives its DataSource only after its table is configured.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_settlement == null)
                return; 

            _settlement.PropertyChanged += new PropertyChangedEventHandler(_settlement_PropertyChanged);

            //CashBook related
            _settlement.SettlementCashBookCollection.AddTableProperty(ExtendedTableProperties.ReadOnly, true);

            // The four cash book columns split the grid width 35/15/35/15, which totals 100
            // percent, as receipt and payment pairs side by side.
            _settlement.SettlementCashBookCollection.Columns["Receipt"].AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _settlement.SettlementCashBookCollection.Columns["ReceivedAmount"].AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _settlement.SettlementCashBookCollection.Columns["Payment"].AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _settlement.SettlementCashBookCollection.Columns["PaidAmount"].AddColumnProperty(ExtendedColumnProperties.Visible, true);

            _settlement.SettlementCashBookCollection.Columns["Receipt"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 35);
            _settlement.SettlementCashBookCollection.Columns["ReceivedAmount"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);
            _settlement.SettlementCashBookCollection.Columns["Payment"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 35);
            _settlement.SettlementCashBookCollection.Columns["PaidAmount"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 15);

            _settlement.SettlementCashBookCollection.Columns["Receipt"].AddColumnProperty(ExtendedColumnProperties.Caption, "Receipt");
            _settlement.SettlementCashBookCollection.Columns["ReceivedAmount"].AddColumnProperty(ExtendedColumnProperties.Caption, "Amount");
            _settlement.SettlementCashBookCollection.Columns["Payment"].AddColumnProperty(ExtendedColumnProperties.Caption, "Payment");
            _settlement.SettlementCashBookCollection.Columns["PaidAmount"].AddColumnProperty(ExtendedColumnProperties.Caption, "Amount");
            _settlementCashBookBindingSource.DataSource = _settlement.SettlementCashBookCollection;

            //Inapplicable modes of payment related
            _settlement.SettlementInapplicableMOPsCollection.AddTableProperty(ExtendedTableProperties.ReadOnly, true);

            // The ID and type columns of the inapplicable payment modes table are hidden; only the
            // name, particulars and amount remain for display.
            _settlement.SettlementInapplicableMOPsCollection.MOPIdColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _settlement.SettlementInapplicableMOPsCollection.MOPTypeColumn.AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _settlement.SettlementInapplicableMOPsCollection.Columns["Particulars"].AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _settlement.SettlementInapplicableMOPsCollection.MOPNameColumn.AddColumnProperty(ExtendedColumnProperties.Visible, true);

            _settlement.SettlementInapplicableMOPsCollection.Columns["Particulars"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 45);
            _settlement.SettlementInapplicableMOPsCollection.Columns["Particulars"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 35);
            _settlement.SettlementInapplicableMOPsCollection.Columns["Amount"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 20);

            // The ForExAmt column is not set up here; _settlement_PropertyChanged shows or hides
            // it once rows exist.
            _settlement.SettlementInapplicableMOPsCollection.Columns["MOPName"].AddColumnProperty(ExtendedColumnProperties.Caption, "Modes of Payment");
            _settlement.SettlementInapplicableMOPsCollection.Columns["Particulars"].AddColumnProperty(ExtendedColumnProperties.Caption, "Particulars");
            _settlementInapplicableCollectionBindingSource.DataSource = _settlement.SettlementInapplicableMOPsCollection;

            //SettlementOthParam related
            _settlement.SettlementOthParamMatrix.AddTableProperty(ExtendedTableProperties.EditOnRequestOff, true);

            // Only OthParamName and Value are visible. The columns hidden below still hold the
            // per-row type, length and validation data that the grid can use.
            _settlement.SettlementOthParamMatrix.Columns["OthParamName"].AddColumnProperty(ExtendedColumnProperties.Caption, "Settlement (Other)");
            _settlement.SettlementOthParamMatrix.Columns["SettlementId"].AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _settlement.SettlementOthParamMatrix.Columns["OthParamId"].AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _settlement.SettlementOthParamMatrix.Columns["OthParamName"].AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _settlement.SettlementOthParamMatrix.Columns["Value"].AddColumnProperty(ExtendedColumnProperties.Visible, true);
            _settlement.SettlementOthParamMatrix.Columns["DataType"].AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _settlement.SettlementOthParamMatrix.Columns["MaxLength"].AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _settlement.SettlementOthParamMatrix.Columns["Precision"].AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _settlement.SettlementOthParamMatrix.Columns["ValidateFromList"].AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _settlement.SettlementOthParamMatrix.Columns["Mandatory"].AddColumnProperty(ExtendedColumnProperties.Visible, false);
            _settlement.SettlementOthParamMatrix.Columns["ValidateList"].AddColumnProperty(ExtendedColumnProperties.Visible, false);

            _settlement.SettlementOthParamMatrix.Columns["OthParamName"].AddColumnProperty(ExtendedColumnProperties.ReadOnly, true);
            // The Value column takes its data type for each row from that row's DataType column,
            // so one column can hold values of different types.
            _settlement.SettlementOthParamMatrix.Columns["Value"].AddColumnProperty(ExtendedColumnProperties.DynamicDataTypeSource, "DataType");

            _settlement.SettlementOthParamMatrix.Columns["Value"].AddColumnProperty(ExtendedColumnProperties.MaxLength, 12);

            _settlement.SettlementOthParamMatrix.Columns["OthParamName"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 50);
            _settlement.SettlementOthParamMatrix.Columns["Value"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 50);

            _settlementOthParamBindingSource.DataSource = _settlement.SettlementOthParamMatrix;
            // The session list and the no-sale reasons are fetched when binding runs;
            // GetNoSaleReasons is not called again afterwards.
            _settlementSessionBindingSource.DataSource = _settlement.AllSessionsForDay;

            _noSaleReasonsBindingSource.DataSource = _settlement.GetNoSaleReasons();

            // Registers the model under a fixed name so code elsewhere can resolve the current
            // settlement. ExternallyControlledLifetimeManager keeps only a weak reference in the
            // container, which leaves disposal to UnbindFromDomainModels.
            Unity.Instance.RegisterInstance<ISettlementModel>("CurrentSettlementModelInstance", _settlement, new ExternallyControlledLifetimeManager());
        }

        /// <summary>
        /// The handler is removed before the model is disposed; removing a new delegate instance
        /// works because delegates compare equal by target and method. Setting the field to null
        /// makes a second call return at the guard.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_settlement == null)
                return;

            _settlement.PropertyChanged -= new PropertyChangedEventHandler(_settlement_PropertyChanged);

            _settlement.Dispose();
            _settlement = null;
        }

        /// <summary>
        /// Runs on every model property change. When the inapplicable payment modes table has rows,
        /// it shows ForExAmt only if the column sums above zero: for example, rows with ForExAmt 0
        /// and 12.5 sum to 12.5, so the column appears and widths become 50/25/25. With no rows,
        /// the column settings stay as they were.
        /// </summary>
        void _settlement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_settlement.SettlementInapplicableMOPsCollection.Rows.Count > 0)
            {
                if (_settlement.SettlementInapplicableMOPsCollection.Compute("SUM(ForExAmt)", "").ToDecimal(0) > 0)
                {
                    _settlement.SettlementInapplicableMOPsCollection.Columns["ForExAmt"].AddColumnProperty(ExtendedColumnProperties.Visible, true);
                    _settlement.SettlementInapplicableMOPsCollection.Columns["ForExAmt"].AddColumnProperty(ExtendedColumnProperties.Caption, "Forex Amount");

                    _settlement.SettlementInapplicableMOPsCollection.Columns["Particulars"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 50);
                    _settlement.SettlementInapplicableMOPsCollection.Columns["Amount"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 25);
                    _settlement.SettlementInapplicableMOPsCollection.Columns["ForExAmt"].AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, 25);
                }
                else
                    _settlement.SettlementInapplicableMOPsCollection.Columns["ForExAmt"].AddColumnProperty(ExtendedColumnProperties.Visible, false);
            }

            // The model's property name is passed on unchanged, so view bindings named after model
            // properties refresh as well.
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Resolves the report model from the Unity container each time and loads data for the
        /// settlement date. The layout comes from SettlementMain.rpt in the system report folder.
        /// </summary>
        private void ShowReport()
        {
            IPOSReportModel _POSReportModel = Unity.Instance.Resolve<IPOSReportModel>();
            string reportPath = Path.Combine(AppContext.SystemReportPath, "SettlementMain.rpt");

            DataSet reportData = _POSReportModel.GetSettlementSummaryReportdata(_settlement.SettlementFor);
            IXLEDEX.CrystalReports.CrystalReportManager objCRViewerManager = new CrystalReportManager();
            objCRViewerManager.ViewReport("Settlement Summary", reportPath, reportData , false);
        }


        /// <summary>
        /// Builds up to four sections in a fixed order: GRCs, GRTs, stock transfers, then stock
        /// audit journals. A section appears only when its table has rows, and each section numbers
        /// its rows from 1. With all four tables empty, the result is an empty string.
        /// </summary>
        private string BuildOpenDocumentMessage(NPOS.Types.Settlement.OpenDocumentCollection OpenDocument)
        {
            string strMessage = "";

            string strGRCDocNoList = "";
            string strStockTransferDocNoList = "";
            string strJournalList = "";
            string strGRTList = "";
            string openDocNo = "";

            int iDocCount = 0;

            if (OpenDocument.Tables["OpenGRCDataTable"].Rows.Count > 0)
            {
                iDocCount = 0;
                strGRCDocNoList = "List of Open GRCs:" + System.Environment.NewLine + System.Environment.NewLine;
                foreach (NPOS.Types.Settlement.OpenDocumentCollection.OpenGRCDataTableRow dr in OpenDocument.Tables["OpenGRCDataTable"].Rows)
                {
                    iDocCount += 1;
                    // Each line reads "n. " followed by the document number padded to 25
                    // characters, a space and the short date padded to 15. For example, "GRC-001"
                    // is followed by 18 spaces, so the dates line up in a fixed-width font.
                    strGRCDocNoList = strGRCDocNoList + iDocCount + ". " + dr.DocNo.PadRight(25) + " " +
                                      dr.DocDate.ToString(AppContext.ShortDateFormat).PadRight(15) +  System.Environment.NewLine;
                }
                strGRCDocNoList = strGRCDocNoList + System.Environment.NewLine;
            }

            if (OpenDocument.Tables["OpenGRTDataTable"].Rows.Count > 0)
            {
                iDocCount = 0;
                strGRTList = "List of Open GRTs:" + System.Environment.NewLine + System.Environment.NewLine;
                foreach (NPOS.Types.Settlement.OpenDocumentCollection.OpenGRTDataTableRow dr in OpenDocument.Tables["OpenGRTDataTable"].Rows)
                {
                    iDocCount += 1;
                    strGRTList = strGRTList + iDocCount + ". " + dr.DocNo.PadRight(25) + " " +
                                      dr.DocDate.ToString(AppContext.ShortDateFormat).PadRight(15) + System.Environment.NewLine;
                }
                strGRTList = strGRTList + System.Environment.NewLine;
            }

            if (OpenDocument.Tables["OpenSTFRDataTable"].Rows.Count > 0)
            {
                iDocCount = 0;
                strStockTransferDocNoList = "List of Open Stock Transfers:" + System.Environment.NewLine + System.Environment.NewLine;
                foreach (NPOS.Types.Settlement.OpenDocumentCollection.OpenSTFRDataTableRow dr in OpenDocument.Tables["OpenSTFRDataTable"].Rows)
                {
                    iDocCount += 1;
                    strStockTransferDocNoList = strStockTransferDocNoList + iDocCount + ". " + dr.DocNo.PadRight(25) + " " +
                                      dr.DocDate.ToString(AppContext.ShortDateFormat).PadRight(15) + System.Environment.NewLine;
                }
                strStockTransferDocNoList = strStockTransferDocNoList + System.Environment.NewLine;
            }

            if (OpenDocument.Tables["OpenJournalsDataTable"].Rows.Count > 0)
            {
                iDocCount = 0;
                strJournalList = "List of Open Stock Audit Journals:" + System.Environment.NewLine + System.Environment.NewLine;
                foreach (NPOS.Types.Settlement.OpenDocumentCollection.OpenJournalsDataTableRow dr in OpenDocument.Tables["OpenJournalsDataTable"].Rows)
                {
                    iDocCount += 1;
                    // Only journal numbers are cut to 25 characters after padding, so a
                    // 30-character number keeps its first 25. The other sections only pad, so a
                    // longer number pushes its date to the right.
                    strJournalList = strJournalList + iDocCount + ". " + dr.DocNo.PadRight(25).Substring(0,25) + " " +
                                      dr.DocDate.ToString(AppContext.ShortDateFormat).PadRight(15) + System.Environment.NewLine;
                }
                strJournalList = strJournalList + System.Environment.NewLine;
            }

            // The sections are joined without separators, because each one already ends with a
            // blank line.
            strMessage = strMessage + strGRCDocNoList + strGRTList + strStockTransferDocNoList + strJournalList;
            return strMessage;
        }
		#endregion "Model Related"
    }
}
