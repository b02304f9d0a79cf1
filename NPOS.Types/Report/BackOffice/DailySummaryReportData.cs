/*
 * Gathers the tables of a daily summary report into one typed DataSet whose constructor builds
 * fifty tables in a fixed order, with each property returning the same table object that was
 * added. Each table is a nested typed table class paired with a typed row class: the table's
 * NewRowFromBuilder creates that row class, so NewRow, the indexer and loads all yield it.
 * dtDsReportParams, OtherThanCashCollection and dtAppSetting declare bound columns, CashBook
 * declares four unbound ones, and v_DayWiseGVBillSummary declares only a keyed CalendarDate. The
 * other tables have just a name and take their columns from whatever loads them. Column fields are
 * bound by name in InitVars after deserializing or cloning.
 */
using System;
using System.Data;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// Daily summary of a business date.
    /// </summary>
    [Serializable]
    public partial class DailySummaryReportData : DataSet
    {
        /// <summary>
        /// Each field holds the table that the constructor adds to Tables, and its property returns
        /// that field, so the property and Tables by name give the same object unless a table is
        /// later removed or replaced in Tables.
        /// </summary>
        private dtDsReportParamsDataTable _tabledtDsReportParams;
        private CashBookDataTable _tableCashBook;
        private OtherThanCashCollectionDataTable _tableOtherThanCashCollection;
        private dtAppSettingDataTable _tabledtAppSetting;
        private v_DayWiseBillStatisticsDataTable _tablev_DayWiseBillStatistics;
        private v_DayWiseCollectionSummaryDataTable _tablev_DayWiseCollectionSummary;
        private dtOtherBillStatisticsDataTable _tabledtOtherBillStatistics;
        private v_DayWiseDepRefBillSummaryDataTable _tablev_DayWiseDepRefBillSummary;
        private v_DayWisePTCBillSummaryDataTable _tablev_DayWisePTCBillSummary;
        private v_DayWisePOSOrderSummaryDataTable _tablev_DayWisePOSOrderSummary;
        private v_DayWiseOnlineSaleSummaryDataTable _tablev_DayWiseOnlineSaleSummary;
        private v_CurrencyDataTable _tablev_Currency;
        private v_DayWiseGVBillSummaryDataTable _tablev_DayWiseGVBillSummary;
        private dtDayWiseTerminalSessionDataTable _tabledtDayWiseTerminalSession;
        private dtDayWiseBillSummaryDataTable _tabledtDayWiseBillSummary;
        private v_DayWiseCashierBillSummaryDataTable _tablev_DayWiseCashierBillSummary;
        private dtCashierWiseMopSummaryDataTable _tabledtCashierWiseMopSummary;
        private v_DayWiseUOMWiseDetailDataTable _tablev_DayWiseUOMWiseDetail;
        private v_POSBillDataTable _tablev_POSBill;
        private v_DayWisePOSOrderDataTable _tablev_DayWisePOSOrder;
        private v_DayWiseBillCollectionDataTable _tablev_DayWiseBillCollection;
        private v_POSGVBillDataTable _tablev_POSGVBill;
        private v_DayWiseGVBillCollectionDataTable _tablev_DayWiseGVBillCollection;
        private v_POSDepRefBillDataTable _tablev_POSDepRefBill;
        private v_DayWiseDepRefBillCollectionDataTable _tablev_DayWiseDepRefBillCollection;
        private v_DaywiseDeliverySlipSummaryDataTable _tablev_DaywiseDeliverySlipSummary;
        private v_DaywiseDeliverySlipVoidSummaryDataTable _tablev_DaywiseDeliverySlipVoidSummary;
        private v_PTCBillDataTable _tablev_PTCBill;
        private dtPTCHeadwiseDataTable _tabledtPTCHeadwise;
        private dtCreditNoteReceivedDataTable _tabledtCreditNoteReceived;
        private dtCreditNoteIssuedDataTable _tabledtCreditNoteIssued;
        private dtDebitNoteReceivedDataTable _tabledtDebitNoteReceived;
        private dtDebitNoteIssuedDataTable _tabledtDebitNoteIssued;
        private v_POSBillVoidDataTable _tablev_POSBillVoid;
        private v_DayWiseVoidBillCollectionDataTable _tablev_DayWiseVoidBillCollection;
        private v_DayWiseVoidDepRefBillCollectionDataTable _tablev_DayWiseVoidDepRefBillCollection;
        private v_POSBillHoldDataTable _tablev_POSBillHold;
        private v_DayWiseDiscountedBillsDataTable _tablev_DayWiseDiscountedBills;
        private v_DayWiseDuplicateBillsDataTable _tablev_DayWiseDuplicateBills;
        private v_DayWiseDuplicateDepRefBillsDataTable _tablev_DayWiseDuplicateDepRefBills;
        private v_DayWiseDuplicatePTCBillsDataTable _tablev_DayWiseDuplicatePTCBills;
        private v_DayWiseDuplicateGVBillsDataTable _tablev_DayWiseDuplicateGVBills;
        private v_DayWiseDiscountSummaryDataTable _tablev_DayWiseDiscountSummary;
        private v_DayWiseDiscountDetailDataTable _tablev_DayWiseDiscountDetail;
        private dsMTypeDataTable _tabledsMType;
        private dsLTypeDataTable _tabledsLType;
        private v_DayWiseTaxSummaryDataTable _tablev_DayWiseTaxSummary;
        private v_POSStlmDataTable _tablev_POSStlm;
        private v_DayWiseSaleOverTimeDataTable _tablev_DayWiseSaleOverTime;
        private v_DayWiseOnlineSaleDetailsDataTable _tablev_DayWiseOnlineSaleDetails;

        /// <summary>
        /// Builds the whole schema up front, creating each table through its own constructor and
        /// adding it at once, so every table belongs to this DataSet before any data is loaded.
        /// </summary>
        public DailySummaryReportData()
        {
            // DataSetName becomes the root element name when the set is written as XML.
            DataSetName = "DailySummaryReportData";
            _tabledtDsReportParams = new dtDsReportParamsDataTable();
            // The order of Tables.Add fixes positions: dtDsReportParams is Tables[0], CashBook
            // Tables[1], and so on up to v_DayWiseOnlineSaleDetails at Tables[49]. Code that reads
            // tables by index depends on this order.
            Tables.Add(_tabledtDsReportParams);
            _tableCashBook = new CashBookDataTable();
            // Tables.Add throws DuplicateNameException for a second table with the same name, so
            // any table added here needs a name not used above.
            Tables.Add(_tableCashBook);
            _tableOtherThanCashCollection = new OtherThanCashCollectionDataTable();
            Tables.Add(_tableOtherThanCashCollection);
            _tabledtAppSetting = new dtAppSettingDataTable();
            Tables.Add(_tabledtAppSetting);
            _tablev_DayWiseBillStatistics = new v_DayWiseBillStatisticsDataTable();
            // v_DayWiseBillStatistics is Tables[4], the first of the tables added with a name and
            // no declared columns.
            Tables.Add(_tablev_DayWiseBillStatistics);
            _tablev_DayWiseCollectionSummary = new v_DayWiseCollectionSummaryDataTable();
            Tables.Add(_tablev_DayWiseCollectionSummary);
            _tabledtOtherBillStatistics = new dtOtherBillStatisticsDataTable();
            Tables.Add(_tabledtOtherBillStatistics);
            _tablev_DayWiseDepRefBillSummary = new v_DayWiseDepRefBillSummaryDataTable();
            Tables.Add(_tablev_DayWiseDepRefBillSummary);
            _tablev_DayWisePTCBillSummary = new v_DayWisePTCBillSummaryDataTable();
            Tables.Add(_tablev_DayWisePTCBillSummary);
            _tablev_DayWisePOSOrderSummary = new v_DayWisePOSOrderSummaryDataTable();
            Tables.Add(_tablev_DayWisePOSOrderSummary);
            _tablev_DayWiseOnlineSaleSummary = new v_DayWiseOnlineSaleSummaryDataTable();
            Tables.Add(_tablev_DayWiseOnlineSaleSummary);
            _tablev_Currency = new v_CurrencyDataTable();
            // v_Currency lands at Tables[11].
            Tables.Add(_tablev_Currency);
            _tablev_DayWiseGVBillSummary = new v_DayWiseGVBillSummaryDataTable();
            // v_DayWiseGVBillSummary, at Tables[12], is the one name-only table whose constructor
            // also sets a primary key.
            Tables.Add(_tablev_DayWiseGVBillSummary);
            _tabledtDayWiseTerminalSession = new dtDayWiseTerminalSessionDataTable();
            Tables.Add(_tabledtDayWiseTerminalSession);
            _tabledtDayWiseBillSummary = new dtDayWiseBillSummaryDataTable();
            Tables.Add(_tabledtDayWiseBillSummary);
            _tablev_DayWiseCashierBillSummary = new v_DayWiseCashierBillSummaryDataTable();
            Tables.Add(_tablev_DayWiseCashierBillSummary);
            _tabledtCashierWiseMopSummary = new dtCashierWiseMopSummaryDataTable();
            Tables.Add(_tabledtCashierWiseMopSummary);
            _tablev_DayWiseUOMWiseDetail = new v_DayWiseUOMWiseDetailDataTable();
            Tables.Add(_tablev_DayWiseUOMWiseDetail);
            _tablev_POSBill = new v_POSBillDataTable();
            // v_POSBill lands at Tables[18].
            Tables.Add(_tablev_POSBill);
            _tablev_DayWisePOSOrder = new v_DayWisePOSOrderDataTable();
            Tables.Add(_tablev_DayWisePOSOrder);
            _tablev_DayWiseBillCollection = new v_DayWiseBillCollectionDataTable();
            Tables.Add(_tablev_DayWiseBillCollection);
            _tablev_POSGVBill = new v_POSGVBillDataTable();
            Tables.Add(_tablev_POSGVBill);
            _tablev_DayWiseGVBillCollection = new v_DayWiseGVBillCollectionDataTable();
            Tables.Add(_tablev_DayWiseGVBillCollection);
            _tablev_POSDepRefBill = new v_POSDepRefBillDataTable();
            Tables.Add(_tablev_POSDepRefBill);
            _tablev_DayWiseDepRefBillCollection = new v_DayWiseDepRefBillCollectionDataTable();
            Tables.Add(_tablev_DayWiseDepRefBillCollection);
            _tablev_DaywiseDeliverySlipSummary = new v_DaywiseDeliverySlipSummaryDataTable();
            Tables.Add(_tablev_DaywiseDeliverySlipSummary);
            _tablev_DaywiseDeliverySlipVoidSummary = new v_DaywiseDeliverySlipVoidSummaryDataTable();
            Tables.Add(_tablev_DaywiseDeliverySlipVoidSummary);
            _tablev_PTCBill = new v_PTCBillDataTable();
            Tables.Add(_tablev_PTCBill);
            _tabledtPTCHeadwise = new dtPTCHeadwiseDataTable();
            Tables.Add(_tabledtPTCHeadwise);
            _tabledtCreditNoteReceived = new dtCreditNoteReceivedDataTable();
            Tables.Add(_tabledtCreditNoteReceived);
            _tabledtCreditNoteIssued = new dtCreditNoteIssuedDataTable();
            Tables.Add(_tabledtCreditNoteIssued);
            _tabledtDebitNoteReceived = new dtDebitNoteReceivedDataTable();
            Tables.Add(_tabledtDebitNoteReceived);
            _tabledtDebitNoteIssued = new dtDebitNoteIssuedDataTable();
            Tables.Add(_tabledtDebitNoteIssued);
            _tablev_POSBillVoid = new v_POSBillVoidDataTable();
            // v_POSBillVoid lands at Tables[33].
            Tables.Add(_tablev_POSBillVoid);
            _tablev_DayWiseVoidBillCollection = new v_DayWiseVoidBillCollectionDataTable();
            Tables.Add(_tablev_DayWiseVoidBillCollection);
            _tablev_DayWiseVoidDepRefBillCollection = new v_DayWiseVoidDepRefBillCollectionDataTable();
            Tables.Add(_tablev_DayWiseVoidDepRefBillCollection);
            _tablev_POSBillHold = new v_POSBillHoldDataTable();
            Tables.Add(_tablev_POSBillHold);
            _tablev_DayWiseDiscountedBills = new v_DayWiseDiscountedBillsDataTable();
            Tables.Add(_tablev_DayWiseDiscountedBills);
            _tablev_DayWiseDuplicateBills = new v_DayWiseDuplicateBillsDataTable();
            Tables.Add(_tablev_DayWiseDuplicateBills);
            _tablev_DayWiseDuplicateDepRefBills = new v_DayWiseDuplicateDepRefBillsDataTable();
            Tables.Add(_tablev_DayWiseDuplicateDepRefBills);
            _tablev_DayWiseDuplicatePTCBills = new v_DayWiseDuplicatePTCBillsDataTable();
            Tables.Add(_tablev_DayWiseDuplicatePTCBills);
            _tablev_DayWiseDuplicateGVBills = new v_DayWiseDuplicateGVBillsDataTable();
            Tables.Add(_tablev_DayWiseDuplicateGVBills);
            _tablev_DayWiseDiscountSummary = new v_DayWiseDiscountSummaryDataTable();
            Tables.Add(_tablev_DayWiseDiscountSummary);
            _tablev_DayWiseDiscountDetail = new v_DayWiseDiscountDetailDataTable();
            Tables.Add(_tablev_DayWiseDiscountDetail);
            _tabledsMType = new dsMTypeDataTable();
            Tables.Add(_tabledsMType);
            _tabledsLType = new dsLTypeDataTable();
            Tables.Add(_tabledsLType);
            _tablev_DayWiseTaxSummary = new v_DayWiseTaxSummaryDataTable();
            Tables.Add(_tablev_DayWiseTaxSummary);
            _tablev_POSStlm = new v_POSStlmDataTable();
            Tables.Add(_tablev_POSStlm);
            _tablev_DayWiseSaleOverTime = new v_DayWiseSaleOverTimeDataTable();
            Tables.Add(_tablev_DayWiseSaleOverTime);
            _tablev_DayWiseOnlineSaleDetails = new v_DayWiseOnlineSaleDetailsDataTable();
            // This is the last add, at Tables[49], so Tables.Count is 50 once the constructor
            // returns.
            Tables.Add(_tablev_DayWiseOnlineSaleDetails);
        }

        /// <summary>
        /// Like every table property below, this returns the field set in the constructor and never
        /// looks a table up by name.
        /// </summary>
        public dtDsReportParamsDataTable dtDsReportParams { get { return _tabledtDsReportParams; } }

        public CashBookDataTable CashBook { get { return _tableCashBook; } }

        public OtherThanCashCollectionDataTable OtherThanCashCollection { get { return _tableOtherThanCashCollection; } }

        public dtAppSettingDataTable dtAppSetting { get { return _tabledtAppSetting; } }

        public v_DayWiseBillStatisticsDataTable v_DayWiseBillStatistics { get { return _tablev_DayWiseBillStatistics; } }

        public v_DayWiseCollectionSummaryDataTable v_DayWiseCollectionSummary { get { return _tablev_DayWiseCollectionSummary; } }

        public dtOtherBillStatisticsDataTable dtOtherBillStatistics { get { return _tabledtOtherBillStatistics; } }

        public v_DayWiseDepRefBillSummaryDataTable v_DayWiseDepRefBillSummary { get { return _tablev_DayWiseDepRefBillSummary; } }

        public v_DayWisePTCBillSummaryDataTable v_DayWisePTCBillSummary { get { return _tablev_DayWisePTCBillSummary; } }

        public v_DayWisePOSOrderSummaryDataTable v_DayWisePOSOrderSummary { get { return _tablev_DayWisePOSOrderSummary; } }

        public v_DayWiseOnlineSaleSummaryDataTable v_DayWiseOnlineSaleSummary { get { return _tablev_DayWiseOnlineSaleSummary; } }

        /// <summary>
        /// Returns the same v_CurrencyDataTable object that sits at Tables[11].
        /// </summary>
        public v_CurrencyDataTable v_Currency { get { return _tablev_Currency; } }

        public v_DayWiseGVBillSummaryDataTable v_DayWiseGVBillSummary { get { return _tablev_DayWiseGVBillSummary; } }

        public dtDayWiseTerminalSessionDataTable dtDayWiseTerminalSession { get { return _tabledtDayWiseTerminalSession; } }

        public dtDayWiseBillSummaryDataTable dtDayWiseBillSummary { get { return _tabledtDayWiseBillSummary; } }

        public v_DayWiseCashierBillSummaryDataTable v_DayWiseCashierBillSummary { get { return _tablev_DayWiseCashierBillSummary; } }

        public dtCashierWiseMopSummaryDataTable dtCashierWiseMopSummary { get { return _tabledtCashierWiseMopSummary; } }

        public v_DayWiseUOMWiseDetailDataTable v_DayWiseUOMWiseDetail { get { return _tablev_DayWiseUOMWiseDetail; } }

        public v_POSBillDataTable v_POSBill { get { return _tablev_POSBill; } }

        public v_DayWisePOSOrderDataTable v_DayWisePOSOrder { get { return _tablev_DayWisePOSOrder; } }

        public v_DayWiseBillCollectionDataTable v_DayWiseBillCollection { get { return _tablev_DayWiseBillCollection; } }

        public v_POSGVBillDataTable v_POSGVBill { get { return _tablev_POSGVBill; } }

        public v_DayWiseGVBillCollectionDataTable v_DayWiseGVBillCollection { get { return _tablev_DayWiseGVBillCollection; } }

        public v_POSDepRefBillDataTable v_POSDepRefBill { get { return _tablev_POSDepRefBill; } }

        public v_DayWiseDepRefBillCollectionDataTable v_DayWiseDepRefBillCollection { get { return _tablev_DayWiseDepRefBillCollection; } }

        public v_DaywiseDeliverySlipSummaryDataTable v_DaywiseDeliverySlipSummary { get { return _tablev_DaywiseDeliverySlipSummary; } }

        public v_DaywiseDeliverySlipVoidSummaryDataTable v_DaywiseDeliverySlipVoidSummary { get { return _tablev_DaywiseDeliverySlipVoidSummary; } }

        public v_PTCBillDataTable v_PTCBill { get { return _tablev_PTCBill; } }

        public dtPTCHeadwiseDataTable dtPTCHeadwise { get { return _tabledtPTCHeadwise; } }

        public dtCreditNoteReceivedDataTable dtCreditNoteReceived { get { return _tabledtCreditNoteReceived; } }

        public dtCreditNoteIssuedDataTable dtCreditNoteIssued { get { return _tabledtCreditNoteIssued; } }

        public dtDebitNoteReceivedDataTable dtDebitNoteReceived { get { return _tabledtDebitNoteReceived; } }

        public dtDebitNoteIssuedDataTable dtDebitNoteIssued { get { return _tabledtDebitNoteIssued; } }

        public v_POSBillVoidDataTable v_POSBillVoid { get { return _tablev_POSBillVoid; } }

        public v_DayWiseVoidBillCollectionDataTable v_DayWiseVoidBillCollection { get { return _tablev_DayWiseVoidBillCollection; } }

        public v_DayWiseVoidDepRefBillCollectionDataTable v_DayWiseVoidDepRefBillCollection { get { return _tablev_DayWiseVoidDepRefBillCollection; } }

        public v_POSBillHoldDataTable v_POSBillHold { get { return _tablev_POSBillHold; } }

        public v_DayWiseDiscountedBillsDataTable v_DayWiseDiscountedBills { get { return _tablev_DayWiseDiscountedBills; } }

        public v_DayWiseDuplicateBillsDataTable v_DayWiseDuplicateBills { get { return _tablev_DayWiseDuplicateBills; } }

        public v_DayWiseDuplicateDepRefBillsDataTable v_DayWiseDuplicateDepRefBills { get { return _tablev_DayWiseDuplicateDepRefBills; } }

        public v_DayWiseDuplicatePTCBillsDataTable v_DayWiseDuplicatePTCBills { get { return _tablev_DayWiseDuplicatePTCBills; } }

        public v_DayWiseDuplicateGVBillsDataTable v_DayWiseDuplicateGVBills { get { return _tablev_DayWiseDuplicateGVBills; } }

        public v_DayWiseDiscountSummaryDataTable v_DayWiseDiscountSummary { get { return _tablev_DayWiseDiscountSummary; } }

        public v_DayWiseDiscountDetailDataTable v_DayWiseDiscountDetail { get { return _tablev_DayWiseDiscountDetail; } }

        public dsMTypeDataTable dsMType { get { return _tabledsMType; } }

        public dsLTypeDataTable dsLType { get { return _tabledsLType; } }

        public v_DayWiseTaxSummaryDataTable v_DayWiseTaxSummary { get { return _tablev_DayWiseTaxSummary; } }

        public v_POSStlmDataTable v_POSStlm { get { return _tablev_POSStlm; } }

        public v_DayWiseSaleOverTimeDataTable v_DayWiseSaleOverTime { get { return _tablev_DayWiseSaleOverTime; } }

        public v_DayWiseOnlineSaleDetailsDataTable v_DayWiseOnlineSaleDetails { get { return _tablev_DayWiseOnlineSaleDetails; } }

        /// <summary>
        /// Returns a fresh instance rather than base.Clone's copy. The result has only the schema
        /// the constructors declare and no rows, so columns that a load added to a table of this
        /// instance are not on the clone.
        /// </summary>
        public override DataSet Clone()
        {
            // The new instance's constructor rebuilds all fifty tables, which makes each table's
            // own Clone override unnecessary here.
            return new DailySummaryReportData();
        }

        /// <summary>The dtDsReportParams table.</summary>
        [Serializable]
        public partial class dtDsReportParamsDataTable : TypedTableBase<dtDsReportParamsRow>
        {
            /// <summary>
            /// One field per column, set by the constructor and rebound by InitVars, lets the row
            /// properties index by DataColumn object instead of by name.
            /// </summary>
            private DataColumn _columnDate;
            private DataColumn _columnView_Day_statistic;
            private DataColumn _columnView_Terminal_summary;
            private DataColumn _columnView_Cashier_summary;
            private DataColumn _columnView_Bill_Summary;
            private DataColumn _columnView_Bill_Collection_Summary;
            private DataColumn _columnView_Void_Bill_Summary;
            private DataColumn _columnView_Void_Bill_Collection_Summary;
            private DataColumn _columnView_Hold_Bill_Summary;
            private DataColumn _columnView_Discount_Summary;
            private DataColumn _columnView_Discounted_Bill_Summary;
            private DataColumn _columnView_Duplicate_Bill_Summary;
            private DataColumn _columnView_Tax_Summary;
            private DataColumn _columnView_Settlement_Summary;
            private DataColumn _columnView_Sale_over_time;
            private DataColumn _columnviewCreditNoteSummary;
            private DataColumn _columnViewUOMWiseSaleSummary;
            private DataColumn _columnViewGVBillSummary;
            private DataColumn _columnView_DepRefBill_Summary;
            private DataColumn _columnViewDepRefBillCollections;
            private DataColumn _columnViewDebitNoteSummary;
            private DataColumn _columnViewDuplicateDepRefBill;
            private DataColumn _columnViewGVBills;
            private DataColumn _columnViewGVBillCollections;
            private DataColumn _columnViewDuplicateGVBills;
            private DataColumn _columnViewPTCBill;
            private DataColumn _columnViewDuplicatePTCBill;
            private DataColumn _columnView_Void_DEPREFBill_Summary;
            private DataColumn _columnViewDeliverySlip;
            private DataColumn _columnViewDeliverySlipVoid;
            private DataColumn _columnViewPOSOrderSummary;
            private DataColumn _columnViewOnlineSale;

            /// <summary>
            /// Adds Date first and then thirty-one flag columns typed char, so Date is column 0 and
            /// ViewOnlineSale is column 31.
            /// </summary>
            public dtDsReportParamsDataTable()
            {
                TableName = "dtDsReportParams";
                // Nothing here sets a default value, so every column of a new row holds DBNull
                // until it is assigned.
                _columnDate = new DataColumn("Date", typeof(DateTime));
                Columns.Add(_columnDate);
                _columnView_Day_statistic = new DataColumn("View_Day_statistic", typeof(char));
                Columns.Add(_columnView_Day_statistic);
                _columnView_Terminal_summary = new DataColumn("View_Terminal_summary", typeof(char));
                Columns.Add(_columnView_Terminal_summary);
                _columnView_Cashier_summary = new DataColumn("View_Cashier_summary", typeof(char));
                Columns.Add(_columnView_Cashier_summary);
                _columnView_Bill_Summary = new DataColumn("View_Bill_Summary", typeof(char));
                Columns.Add(_columnView_Bill_Summary);
                _columnView_Bill_Collection_Summary = new DataColumn("View_Bill_Collection_Summary", typeof(char));
                Columns.Add(_columnView_Bill_Collection_Summary);
                _columnView_Void_Bill_Summary = new DataColumn("View_Void_Bill_Summary", typeof(char));
                Columns.Add(_columnView_Void_Bill_Summary);
                _columnView_Void_Bill_Collection_Summary = new DataColumn("View_Void_Bill_Collection_Summary", typeof(char));
                Columns.Add(_columnView_Void_Bill_Collection_Summary);
                _columnView_Hold_Bill_Summary = new DataColumn("View_Hold_Bill_Summary", typeof(char));
                Columns.Add(_columnView_Hold_Bill_Summary);
                _columnView_Discount_Summary = new DataColumn("View_Discount_Summary", typeof(char));
                Columns.Add(_columnView_Discount_Summary);
                _columnView_Discounted_Bill_Summary = new DataColumn("View_Discounted_Bill_Summary", typeof(char));
                Columns.Add(_columnView_Discounted_Bill_Summary);
                _columnView_Duplicate_Bill_Summary = new DataColumn("View_Duplicate_Bill_Summary", typeof(char));
                Columns.Add(_columnView_Duplicate_Bill_Summary);
                _columnView_Tax_Summary = new DataColumn("View_Tax_Summary", typeof(char));
                Columns.Add(_columnView_Tax_Summary);
                _columnView_Settlement_Summary = new DataColumn("View_Settlement_Summary", typeof(char));
                Columns.Add(_columnView_Settlement_Summary);
                _columnView_Sale_over_time = new DataColumn("View_Sale_over_time", typeof(char));
                Columns.Add(_columnView_Sale_over_time);
                // This name starts with a lower-case v, unlike its neighbours, and InitVars reads
                // it back with the same spelling.
                _columnviewCreditNoteSummary = new DataColumn("viewCreditNoteSummary", typeof(char));
                Columns.Add(_columnviewCreditNoteSummary);
                _columnViewUOMWiseSaleSummary = new DataColumn("ViewUOMWiseSaleSummary", typeof(char));
                Columns.Add(_columnViewUOMWiseSaleSummary);
                _columnViewGVBillSummary = new DataColumn("ViewGVBillSummary", typeof(char));
                Columns.Add(_columnViewGVBillSummary);
                _columnView_DepRefBill_Summary = new DataColumn("View_DepRefBill_Summary", typeof(char));
                Columns.Add(_columnView_DepRefBill_Summary);
                _columnViewDepRefBillCollections = new DataColumn("ViewDepRefBillCollections", typeof(char));
                Columns.Add(_columnViewDepRefBillCollections);
                _columnViewDebitNoteSummary = new DataColumn("ViewDebitNoteSummary", typeof(char));
                Columns.Add(_columnViewDebitNoteSummary);
                _columnViewDuplicateDepRefBill = new DataColumn("ViewDuplicateDepRefBill", typeof(char));
                Columns.Add(_columnViewDuplicateDepRefBill);
                _columnViewGVBills = new DataColumn("ViewGVBills", typeof(char));
                Columns.Add(_columnViewGVBills);
                _columnViewGVBillCollections = new DataColumn("ViewGVBillCollections", typeof(char));
                Columns.Add(_columnViewGVBillCollections);
                _columnViewDuplicateGVBills = new DataColumn("ViewDuplicateGVBills", typeof(char));
                Columns.Add(_columnViewDuplicateGVBills);
                _columnViewPTCBill = new DataColumn("ViewPTCBill", typeof(char));
                Columns.Add(_columnViewPTCBill);
                _columnViewDuplicatePTCBill = new DataColumn("ViewDuplicatePTCBill", typeof(char));
                Columns.Add(_columnViewDuplicatePTCBill);
                // The upper-case DEPREF in this name has to match the string InitVars looks up.
                _columnView_Void_DEPREFBill_Summary = new DataColumn("View_Void_DEPREFBill_Summary", typeof(char));
                Columns.Add(_columnView_Void_DEPREFBill_Summary);
                _columnViewDeliverySlip = new DataColumn("ViewDeliverySlip", typeof(char));
                Columns.Add(_columnViewDeliverySlip);
                _columnViewDeliverySlipVoid = new DataColumn("ViewDeliverySlipVoid", typeof(char));
                Columns.Add(_columnViewDeliverySlipVoid);
                _columnViewPOSOrderSummary = new DataColumn("ViewPOSOrderSummary", typeof(char));
                Columns.Add(_columnViewPOSOrderSummary);
                _columnViewOnlineSale = new DataColumn("ViewOnlineSale", typeof(char));
                Columns.Add(_columnViewOnlineSale);
            }

            /// <summary>
            /// Deserializing restores the columns from the stream but not the fields, because the
            /// parameterless constructor does not run, so InitVars reads the fields back by name.
            /// </summary>
            protected dtDsReportParamsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Called from the stream constructor and from Clone, both of which produce columns
            /// that the fields do not yet point to.
            /// </summary>
            internal void InitVars()
            {
                // Columns[name] returns null for a name that is absent, so a column missing from
                // the stream leaves its field null and the matching row property then throws.
                _columnDate = Columns["Date"];
                _columnView_Day_statistic = Columns["View_Day_statistic"];
                _columnView_Terminal_summary = Columns["View_Terminal_summary"];
                _columnView_Cashier_summary = Columns["View_Cashier_summary"];
                _columnView_Bill_Summary = Columns["View_Bill_Summary"];
                _columnView_Bill_Collection_Summary = Columns["View_Bill_Collection_Summary"];
                _columnView_Void_Bill_Summary = Columns["View_Void_Bill_Summary"];
                _columnView_Void_Bill_Collection_Summary = Columns["View_Void_Bill_Collection_Summary"];
                _columnView_Hold_Bill_Summary = Columns["View_Hold_Bill_Summary"];
                _columnView_Discount_Summary = Columns["View_Discount_Summary"];
                _columnView_Discounted_Bill_Summary = Columns["View_Discounted_Bill_Summary"];
                _columnView_Duplicate_Bill_Summary = Columns["View_Duplicate_Bill_Summary"];
                _columnView_Tax_Summary = Columns["View_Tax_Summary"];
                _columnView_Settlement_Summary = Columns["View_Settlement_Summary"];
                _columnView_Sale_over_time = Columns["View_Sale_over_time"];
                _columnviewCreditNoteSummary = Columns["viewCreditNoteSummary"];
                _columnViewUOMWiseSaleSummary = Columns["ViewUOMWiseSaleSummary"];
                _columnViewGVBillSummary = Columns["ViewGVBillSummary"];
                _columnView_DepRefBill_Summary = Columns["View_DepRefBill_Summary"];
                _columnViewDepRefBillCollections = Columns["ViewDepRefBillCollections"];
                _columnViewDebitNoteSummary = Columns["ViewDebitNoteSummary"];
                _columnViewDuplicateDepRefBill = Columns["ViewDuplicateDepRefBill"];
                _columnViewGVBills = Columns["ViewGVBills"];
                _columnViewGVBillCollections = Columns["ViewGVBillCollections"];
                _columnViewDuplicateGVBills = Columns["ViewDuplicateGVBills"];
                _columnViewPTCBill = Columns["ViewPTCBill"];
                _columnViewDuplicatePTCBill = Columns["ViewDuplicatePTCBill"];
                _columnView_Void_DEPREFBill_Summary = Columns["View_Void_DEPREFBill_Summary"];
                _columnViewDeliverySlip = Columns["ViewDeliverySlip"];
                _columnViewDeliverySlipVoid = Columns["ViewDeliverySlipVoid"];
                _columnViewPOSOrderSummary = Columns["ViewPOSOrderSummary"];
                _columnViewOnlineSale = Columns["ViewOnlineSale"];
            }

            /// <summary>
            /// These accessors return the bound fields, and they are what dtDsReportParamsRow
            /// indexes by.
            /// </summary>
            public DataColumn DateColumn { get { return _columnDate; } }
            public DataColumn View_Day_statisticColumn { get { return _columnView_Day_statistic; } }
            public DataColumn View_Terminal_summaryColumn { get { return _columnView_Terminal_summary; } }
            public DataColumn View_Cashier_summaryColumn { get { return _columnView_Cashier_summary; } }
            public DataColumn View_Bill_SummaryColumn { get { return _columnView_Bill_Summary; } }
            public DataColumn View_Bill_Collection_SummaryColumn { get { return _columnView_Bill_Collection_Summary; } }
            public DataColumn View_Void_Bill_SummaryColumn { get { return _columnView_Void_Bill_Summary; } }
            public DataColumn View_Void_Bill_Collection_SummaryColumn { get { return _columnView_Void_Bill_Collection_Summary; } }
            public DataColumn View_Hold_Bill_SummaryColumn { get { return _columnView_Hold_Bill_Summary; } }
            public DataColumn View_Discount_SummaryColumn { get { return _columnView_Discount_Summary; } }
            public DataColumn View_Discounted_Bill_SummaryColumn { get { return _columnView_Discounted_Bill_Summary; } }
            public DataColumn View_Duplicate_Bill_SummaryColumn { get { return _columnView_Duplicate_Bill_Summary; } }
            public DataColumn View_Tax_SummaryColumn { get { return _columnView_Tax_Summary; } }
            public DataColumn View_Settlement_SummaryColumn { get { return _columnView_Settlement_Summary; } }
            public DataColumn View_Sale_over_timeColumn { get { return _columnView_Sale_over_time; } }
            public DataColumn viewCreditNoteSummaryColumn { get { return _columnviewCreditNoteSummary; } }
            public DataColumn ViewUOMWiseSaleSummaryColumn { get { return _columnViewUOMWiseSaleSummary; } }
            public DataColumn ViewGVBillSummaryColumn { get { return _columnViewGVBillSummary; } }
            public DataColumn View_DepRefBill_SummaryColumn { get { return _columnView_DepRefBill_Summary; } }
            public DataColumn ViewDepRefBillCollectionsColumn { get { return _columnViewDepRefBillCollections; } }
            public DataColumn ViewDebitNoteSummaryColumn { get { return _columnViewDebitNoteSummary; } }
            public DataColumn ViewDuplicateDepRefBillColumn { get { return _columnViewDuplicateDepRefBill; } }
            public DataColumn ViewGVBillsColumn { get { return _columnViewGVBills; } }
            public DataColumn ViewGVBillCollectionsColumn { get { return _columnViewGVBillCollections; } }
            public DataColumn ViewDuplicateGVBillsColumn { get { return _columnViewDuplicateGVBills; } }
            public DataColumn ViewPTCBillColumn { get { return _columnViewPTCBill; } }
            public DataColumn ViewDuplicatePTCBillColumn { get { return _columnViewDuplicatePTCBill; } }
            public DataColumn View_Void_DEPREFBill_SummaryColumn { get { return _columnView_Void_DEPREFBill_Summary; } }
            public DataColumn ViewDeliverySlipColumn { get { return _columnViewDeliverySlip; } }
            public DataColumn ViewDeliverySlipVoidColumn { get { return _columnViewDeliverySlipVoid; } }
            public DataColumn ViewPOSOrderSummaryColumn { get { return _columnViewPOSOrderSummary; } }
            public DataColumn ViewOnlineSaleColumn { get { return _columnViewOnlineSale; } }

            /// <summary>
            /// Counts every entry in Rows, including rows marked Deleted that are not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1, and can return a Deleted row
            /// whose values then cannot be read.
            /// </summary>
            public dtDsReportParamsRow this[int index] { get { return (dtDsReportParamsRow)Rows[index]; } }

            /// <summary>
            /// The row is created Detached with this table's columns, all DBNull, and is not in
            /// Rows until AdddtDsReportParamsRow.
            /// </summary>
            public dtDsReportParamsRow NewdtDsReportParamsRow() { return (dtDsReportParamsRow)NewRow(); }

            /// <summary>
            /// Rows.Add throws ArgumentException for a row that already belongs to this or another
            /// table, and ArgumentNullException for null.
            /// </summary>
            public void AdddtDsReportParamsRow(dtDsReportParamsRow row) { Rows.Add(row); }

            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it Deleted, so no pending
            /// change for it is left behind.
            /// </summary>
            public void RemovedtDsReportParamsRow(dtDsReportParamsRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy has the schema and no rows.
            /// </summary>
            public override DataTable Clone()
            {
                // base.Clone builds the copy through CreateInstance and copies the columns onto
                // it, so the copy's fields must be rebound to its own Columns.
                dtDsReportParamsDataTable clone = (dtDsReportParamsDataTable)base.Clone();
                // Without this, the typed properties of the clone's rows would index by columns
                // the clone does not own.
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy produce this typed class instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new dtDsReportParamsDataTable(); }

            /// <summary>
            /// Makes NewRow and row loads create dtDsReportParamsRow, which is what the indexer's
            /// cast relies on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtDsReportParamsRow(builder); }

            /// <summary>
            /// Must name the same class that NewRowFromBuilder creates.
            /// </summary>
            protected override Type GetRowType() { return typeof(dtDsReportParamsRow); }
        }

        /// <summary>A row of the dtDsReportParams table.</summary>
        public partial class dtDsReportParamsRow : DataRow
        {
            /// <summary>
            /// The owning typed table, cached once so each property reaches its DataColumn without
            /// casting Table again.
            /// </summary>
            private readonly dtDsReportParamsDataTable _table;

            internal dtDsReportParamsRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is always this typed class here, because only NewRowFromBuilder creates
                // these rows.
                _table = (dtDsReportParamsDataTable)Table;
            }

            /// <summary>
            /// The getter casts the stored object, so a DBNull Date throws InvalidCastException;
            /// test IsDateNull first.
            /// </summary>
            public DateTime Date
            {
                get { return (DateTime)this[_table.DateColumn]; }
                set { this[_table.DateColumn] = value; }
            }

            /// <summary>
            /// Checks the column through the cached DataColumn, so this works the same before and
            /// after the row is added.
            /// </summary>
            public bool IsDateNull() { return IsNull(_table.DateColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value, the same marker that IsDateNull tests for.
            /// </summary>
            public void SetDateNull() { this[_table.DateColumn] = Convert.DBNull; }

            /// <summary>
            /// A null View_Day_statistic makes the (char) cast throw InvalidCastException, so test
            /// IsView_Day_statisticNull first.
            /// </summary>
            public char View_Day_statistic
            {
                get { return (char)this[_table.View_Day_statisticColumn]; }
                set { this[_table.View_Day_statisticColumn] = value; }
            }

            public bool IsView_Day_statisticNull() { return IsNull(_table.View_Day_statisticColumn); }

            public void SetView_Day_statisticNull() { this[_table.View_Day_statisticColumn] = Convert.DBNull; }

            /// <summary>
            /// The setter stores one char, and SetView_Terminal_summaryNull puts DBNull back.
            /// </summary>
            public char View_Terminal_summary
            {
                get { return (char)this[_table.View_Terminal_summaryColumn]; }
                set { this[_table.View_Terminal_summaryColumn] = value; }
            }

            public bool IsView_Terminal_summaryNull() { return IsNull(_table.View_Terminal_summaryColumn); }

            public void SetView_Terminal_summaryNull() { this[_table.View_Terminal_summaryColumn] = Convert.DBNull; }

            /// <summary>
            /// A fresh row from NewdtDsReportParamsRow holds DBNull here until set, so reading it
            /// first throws.
            /// </summary>
            public char View_Cashier_summary
            {
                get { return (char)this[_table.View_Cashier_summaryColumn]; }
                set { this[_table.View_Cashier_summaryColumn] = value; }
            }

            public bool IsView_Cashier_summaryNull() { return IsNull(_table.View_Cashier_summaryColumn); }

            public void SetView_Cashier_summaryNull() { this[_table.View_Cashier_summaryColumn] = Convert.DBNull; }

            /// <summary>
            /// Same rule as the other flags: check IsView_Bill_SummaryNull before reading.
            /// </summary>
            public char View_Bill_Summary
            {
                get { return (char)this[_table.View_Bill_SummaryColumn]; }
                set { this[_table.View_Bill_SummaryColumn] = value; }
            }

            public bool IsView_Bill_SummaryNull() { return IsNull(_table.View_Bill_SummaryColumn); }

            public void SetView_Bill_SummaryNull() { this[_table.View_Bill_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// Reads and writes through the DataColumn cached by InitVars, not by column name.
            /// </summary>
            public char View_Bill_Collection_Summary
            {
                get { return (char)this[_table.View_Bill_Collection_SummaryColumn]; }
                set { this[_table.View_Bill_Collection_SummaryColumn] = value; }
            }

            public bool IsView_Bill_Collection_SummaryNull() { return IsNull(_table.View_Bill_Collection_SummaryColumn); }

            public void SetView_Bill_Collection_SummaryNull() { this[_table.View_Bill_Collection_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// Assigning a char marks the row Modified once it is in the table.
            /// </summary>
            public char View_Void_Bill_Summary
            {
                get { return (char)this[_table.View_Void_Bill_SummaryColumn]; }
                set { this[_table.View_Void_Bill_SummaryColumn] = value; }
            }

            public bool IsView_Void_Bill_SummaryNull() { return IsNull(_table.View_Void_Bill_SummaryColumn); }

            public void SetView_Void_Bill_SummaryNull() { this[_table.View_Void_Bill_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// A DBNull value fails the char cast, so test it with
            /// IsView_Void_Bill_Collection_SummaryNull first.
            /// </summary>
            public char View_Void_Bill_Collection_Summary
            {
                get { return (char)this[_table.View_Void_Bill_Collection_SummaryColumn]; }
                set { this[_table.View_Void_Bill_Collection_SummaryColumn] = value; }
            }

            public bool IsView_Void_Bill_Collection_SummaryNull() { return IsNull(_table.View_Void_Bill_Collection_SummaryColumn); }

            public void SetView_Void_Bill_Collection_SummaryNull() { this[_table.View_Void_Bill_Collection_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// Holds one char or DBNull; only the setter or SetView_Hold_Bill_SummaryNull changes
            /// it.
            /// </summary>
            public char View_Hold_Bill_Summary
            {
                get { return (char)this[_table.View_Hold_Bill_SummaryColumn]; }
                set { this[_table.View_Hold_Bill_SummaryColumn] = value; }
            }

            public bool IsView_Hold_Bill_SummaryNull() { return IsNull(_table.View_Hold_Bill_SummaryColumn); }

            public void SetView_Hold_Bill_SummaryNull() { this[_table.View_Hold_Bill_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// Test IsView_Discount_SummaryNull before reading this flag.
            /// </summary>
            public char View_Discount_Summary
            {
                get { return (char)this[_table.View_Discount_SummaryColumn]; }
                set { this[_table.View_Discount_SummaryColumn] = value; }
            }

            public bool IsView_Discount_SummaryNull() { return IsNull(_table.View_Discount_SummaryColumn); }

            public void SetView_Discount_SummaryNull() { this[_table.View_Discount_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// The column is typed char, so a value of any other type is converted to char on set
            /// or rejected.
            /// </summary>
            public char View_Discounted_Bill_Summary
            {
                get { return (char)this[_table.View_Discounted_Bill_SummaryColumn]; }
                set { this[_table.View_Discounted_Bill_SummaryColumn] = value; }
            }

            public bool IsView_Discounted_Bill_SummaryNull() { return IsNull(_table.View_Discounted_Bill_SummaryColumn); }

            public void SetView_Discounted_Bill_SummaryNull() { this[_table.View_Discounted_Bill_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// A row read back from a stream keeps this flag because InitVars rebinds the column by
            /// name.
            /// </summary>
            public char View_Duplicate_Bill_Summary
            {
                get { return (char)this[_table.View_Duplicate_Bill_SummaryColumn]; }
                set { this[_table.View_Duplicate_Bill_SummaryColumn] = value; }
            }

            public bool IsView_Duplicate_Bill_SummaryNull() { return IsNull(_table.View_Duplicate_Bill_SummaryColumn); }

            public void SetView_Duplicate_Bill_SummaryNull() { this[_table.View_Duplicate_Bill_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// A null flag makes the getter throw, so check IsView_Tax_SummaryNull first.
            /// </summary>
            public char View_Tax_Summary
            {
                get { return (char)this[_table.View_Tax_SummaryColumn]; }
                set { this[_table.View_Tax_SummaryColumn] = value; }
            }

            public bool IsView_Tax_SummaryNull() { return IsNull(_table.View_Tax_SummaryColumn); }

            public void SetView_Tax_SummaryNull() { this[_table.View_Tax_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// Same char-or-DBNull rule as the flags above.
            /// </summary>
            public char View_Settlement_Summary
            {
                get { return (char)this[_table.View_Settlement_SummaryColumn]; }
                set { this[_table.View_Settlement_SummaryColumn] = value; }
            }

            public bool IsView_Settlement_SummaryNull() { return IsNull(_table.View_Settlement_SummaryColumn); }

            public void SetView_Settlement_SummaryNull() { this[_table.View_Settlement_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// The name keeps its lower-case "over time", matching the column string.
            /// </summary>
            public char View_Sale_over_time
            {
                get { return (char)this[_table.View_Sale_over_timeColumn]; }
                set { this[_table.View_Sale_over_timeColumn] = value; }
            }

            public bool IsView_Sale_over_timeNull() { return IsNull(_table.View_Sale_over_timeColumn); }

            public void SetView_Sale_over_timeNull() { this[_table.View_Sale_over_timeColumn] = Convert.DBNull; }

            /// <summary>
            /// The property keeps the column's lower-case v, so it reads viewCreditNoteSummary, not
            /// ViewCreditNoteSummary.
            /// </summary>
            public char viewCreditNoteSummary
            {
                get { return (char)this[_table.viewCreditNoteSummaryColumn]; }
                set { this[_table.viewCreditNoteSummaryColumn] = value; }
            }

            public bool IsviewCreditNoteSummaryNull() { return IsNull(_table.viewCreditNoteSummaryColumn); }

            public void SetviewCreditNoteSummaryNull() { this[_table.viewCreditNoteSummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// Check IsViewUOMWiseSaleSummaryNull before reading this flag.
            /// </summary>
            public char ViewUOMWiseSaleSummary
            {
                get { return (char)this[_table.ViewUOMWiseSaleSummaryColumn]; }
                set { this[_table.ViewUOMWiseSaleSummaryColumn] = value; }
            }

            public bool IsViewUOMWiseSaleSummaryNull() { return IsNull(_table.ViewUOMWiseSaleSummaryColumn); }

            public void SetViewUOMWiseSaleSummaryNull() { this[_table.ViewUOMWiseSaleSummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// A DBNull value here throws InvalidCastException on read.
            /// </summary>
            public char ViewGVBillSummary
            {
                get { return (char)this[_table.ViewGVBillSummaryColumn]; }
                set { this[_table.ViewGVBillSummaryColumn] = value; }
            }

            public bool IsViewGVBillSummaryNull() { return IsNull(_table.ViewGVBillSummaryColumn); }

            public void SetViewGVBillSummaryNull() { this[_table.ViewGVBillSummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// Stores one char; SetView_DepRefBill_SummaryNull clears it to DBNull.
            /// </summary>
            public char View_DepRefBill_Summary
            {
                get { return (char)this[_table.View_DepRefBill_SummaryColumn]; }
                set { this[_table.View_DepRefBill_SummaryColumn] = value; }
            }

            public bool IsView_DepRefBill_SummaryNull() { return IsNull(_table.View_DepRefBill_SummaryColumn); }

            public void SetView_DepRefBill_SummaryNull() { this[_table.View_DepRefBill_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// Check IsViewDepRefBillCollectionsNull before reading.
            /// </summary>
            public char ViewDepRefBillCollections
            {
                get { return (char)this[_table.ViewDepRefBillCollectionsColumn]; }
                set { this[_table.ViewDepRefBillCollectionsColumn] = value; }
            }

            public bool IsViewDepRefBillCollectionsNull() { return IsNull(_table.ViewDepRefBillCollectionsColumn); }

            public void SetViewDepRefBillCollectionsNull() { this[_table.ViewDepRefBillCollectionsColumn] = Convert.DBNull; }

            /// <summary>
            /// The same null rule holds for this flag as for the others.
            /// </summary>
            public char ViewDebitNoteSummary
            {
                get { return (char)this[_table.ViewDebitNoteSummaryColumn]; }
                set { this[_table.ViewDebitNoteSummaryColumn] = value; }
            }

            public bool IsViewDebitNoteSummaryNull() { return IsNull(_table.ViewDebitNoteSummaryColumn); }

            public void SetViewDebitNoteSummaryNull() { this[_table.ViewDebitNoteSummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// A DBNull value throws on read, so check IsViewDuplicateDepRefBillNull first.
            /// </summary>
            public char ViewDuplicateDepRefBill
            {
                get { return (char)this[_table.ViewDuplicateDepRefBillColumn]; }
                set { this[_table.ViewDuplicateDepRefBillColumn] = value; }
            }

            public bool IsViewDuplicateDepRefBillNull() { return IsNull(_table.ViewDuplicateDepRefBillColumn); }

            public void SetViewDuplicateDepRefBillNull() { this[_table.ViewDuplicateDepRefBillColumn] = Convert.DBNull; }

            /// <summary>
            /// Reached through the cached ViewGVBillsColumn.
            /// </summary>
            public char ViewGVBills
            {
                get { return (char)this[_table.ViewGVBillsColumn]; }
                set { this[_table.ViewGVBillsColumn] = value; }
            }

            public bool IsViewGVBillsNull() { return IsNull(_table.ViewGVBillsColumn); }

            public void SetViewGVBillsNull() { this[_table.ViewGVBillsColumn] = Convert.DBNull; }

            /// <summary>
            /// Check IsViewGVBillCollectionsNull before reading.
            /// </summary>
            public char ViewGVBillCollections
            {
                get { return (char)this[_table.ViewGVBillCollectionsColumn]; }
                set { this[_table.ViewGVBillCollectionsColumn] = value; }
            }

            public bool IsViewGVBillCollectionsNull() { return IsNull(_table.ViewGVBillCollectionsColumn); }

            public void SetViewGVBillCollectionsNull() { this[_table.ViewGVBillCollectionsColumn] = Convert.DBNull; }

            /// <summary>
            /// A DBNull value fails the char cast.
            /// </summary>
            public char ViewDuplicateGVBills
            {
                get { return (char)this[_table.ViewDuplicateGVBillsColumn]; }
                set { this[_table.ViewDuplicateGVBillsColumn] = value; }
            }

            public bool IsViewDuplicateGVBillsNull() { return IsNull(_table.ViewDuplicateGVBillsColumn); }

            public void SetViewDuplicateGVBillsNull() { this[_table.ViewDuplicateGVBillsColumn] = Convert.DBNull; }

            /// <summary>
            /// Stores one char or DBNull.
            /// </summary>
            public char ViewPTCBill
            {
                get { return (char)this[_table.ViewPTCBillColumn]; }
                set { this[_table.ViewPTCBillColumn] = value; }
            }

            public bool IsViewPTCBillNull() { return IsNull(_table.ViewPTCBillColumn); }

            public void SetViewPTCBillNull() { this[_table.ViewPTCBillColumn] = Convert.DBNull; }

            /// <summary>
            /// Check IsViewDuplicatePTCBillNull before reading.
            /// </summary>
            public char ViewDuplicatePTCBill
            {
                get { return (char)this[_table.ViewDuplicatePTCBillColumn]; }
                set { this[_table.ViewDuplicatePTCBillColumn] = value; }
            }

            public bool IsViewDuplicatePTCBillNull() { return IsNull(_table.ViewDuplicatePTCBillColumn); }

            public void SetViewDuplicatePTCBillNull() { this[_table.ViewDuplicatePTCBillColumn] = Convert.DBNull; }

            /// <summary>
            /// The property name keeps the column's upper-case DEPREF.
            /// </summary>
            public char View_Void_DEPREFBill_Summary
            {
                get { return (char)this[_table.View_Void_DEPREFBill_SummaryColumn]; }
                set { this[_table.View_Void_DEPREFBill_SummaryColumn] = value; }
            }

            public bool IsView_Void_DEPREFBill_SummaryNull() { return IsNull(_table.View_Void_DEPREFBill_SummaryColumn); }

            public void SetView_Void_DEPREFBill_SummaryNull() { this[_table.View_Void_DEPREFBill_SummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// A DBNull value throws on read, so check IsViewDeliverySlipNull first.
            /// </summary>
            public char ViewDeliverySlip
            {
                get { return (char)this[_table.ViewDeliverySlipColumn]; }
                set { this[_table.ViewDeliverySlipColumn] = value; }
            }

            public bool IsViewDeliverySlipNull() { return IsNull(_table.ViewDeliverySlipColumn); }

            public void SetViewDeliverySlipNull() { this[_table.ViewDeliverySlipColumn] = Convert.DBNull; }

            /// <summary>
            /// Stores one char; SetViewDeliverySlipVoidNull clears it.
            /// </summary>
            public char ViewDeliverySlipVoid
            {
                get { return (char)this[_table.ViewDeliverySlipVoidColumn]; }
                set { this[_table.ViewDeliverySlipVoidColumn] = value; }
            }

            public bool IsViewDeliverySlipVoidNull() { return IsNull(_table.ViewDeliverySlipVoidColumn); }

            public void SetViewDeliverySlipVoidNull() { this[_table.ViewDeliverySlipVoidColumn] = Convert.DBNull; }

            /// <summary>
            /// Check IsViewPOSOrderSummaryNull before reading.
            /// </summary>
            public char ViewPOSOrderSummary
            {
                get { return (char)this[_table.ViewPOSOrderSummaryColumn]; }
                set { this[_table.ViewPOSOrderSummaryColumn] = value; }
            }

            public bool IsViewPOSOrderSummaryNull() { return IsNull(_table.ViewPOSOrderSummaryColumn); }

            public void SetViewPOSOrderSummaryNull() { this[_table.ViewPOSOrderSummaryColumn] = Convert.DBNull; }

            /// <summary>
            /// The last flag, column 31, follows the same char-or-DBNull rule.
            /// </summary>
            public char ViewOnlineSale
            {
                get { return (char)this[_table.ViewOnlineSaleColumn]; }
                set { this[_table.ViewOnlineSaleColumn] = value; }
            }

            public bool IsViewOnlineSaleNull() { return IsNull(_table.ViewOnlineSaleColumn); }

            public void SetViewOnlineSaleNull() { this[_table.ViewOnlineSaleColumn] = Convert.DBNull; }
        }

        /// <summary>The CashBook table.</summary>
        [Serializable]
        public partial class CashBookDataTable : TypedTableBase<CashBookRow>
        {

            /// <summary>
            /// Declares four columns straight into Columns without keeping fields, so nothing binds
            /// them later and CashBookRow has no typed properties; values are read and written as
            /// row["PaidAmount"] and so on.
            /// </summary>
            public CashBookDataTable()
            {
                TableName = "CashBook";
                // The two sides of the cash book, as the daily summary's settlement fills them.
                Columns.Add("Payment", typeof(string));
                // Columns.Add(name, type) appends in order: Payment 0, PaidAmount 1, Receipt 2,
                // ReceivedAmount 3. The amounts are decimal and the other two columns are text.
                Columns.Add("PaidAmount", typeof(decimal));
                Columns.Add("Receipt", typeof(string));
                Columns.Add("ReceivedAmount", typeof(decimal));
            }

            protected CashBookDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream brings back the four columns with their names and types, and no field
                // needs rebinding.
                InitVars();
            }

            /// <summary>
            /// Empty because the four columns have no fields; adding a field for one of them means
            /// binding it here by name too.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows as well.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public CashBookRow this[int index] { get { return (CashBookRow)Rows[index]; } }

            /// <summary>
            /// A new row holds DBNull in all four columns until they are assigned.
            /// </summary>
            public CashBookRow NewCashBookRow() { return (CashBookRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row that already belongs to a table.
            /// </summary>
            public void AddCashBookRow(CashBookRow row) { Rows.Add(row); }

            public void RemoveCashBookRow(CashBookRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy gets the four columns and no rows.
                CashBookDataTable clone = (CashBookDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return a CashBookDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new CashBookDataTable(); }

            /// <summary>
            /// Gives CashBookRow for every row this table creates.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CashBookRow(builder); }

            protected override Type GetRowType() { return typeof(CashBookRow); }
        }

        /// <summary>A row of the CashBook table.</summary>
        public partial class CashBookRow : DataRow
        {
            /// <summary>
            /// Held so the row can reach its typed table, although CashBookRow declares no column
            /// properties.
            /// </summary>
            private readonly CashBookDataTable _table;

            internal CashBookRow(DataRowBuilder builder)
                : base(builder)
            {
                // Only NewRowFromBuilder builds these rows, so Table is always a
                // CashBookDataTable.
                _table = (CashBookDataTable)Table;
            }
        }

        /// <summary>The OtherThanCashCollection table.</summary>
        [Serializable]
        public partial class OtherThanCashCollectionDataTable : TypedTableBase<OtherThanCashCollectionRow>
        {
            /// <summary>
            /// Fields for the six columns, bound in the constructor and again in InitVars.
            /// </summary>
            private DataColumn _columnMOPId;
            private DataColumn _columnMOPType;
            private DataColumn _columnMOPName;
            private DataColumn _columnParticulars;
            private DataColumn _columnForExAmt;
            private DataColumn _columnAmount;

            /// <summary>
            /// Adds six columns in order (MOPId 0, MOPType 1, MOPName 2, Particulars 3, ForExAmt 4,
            /// Amount 5); the two amounts are decimal and the rest are text.
            /// </summary>
            public OtherThanCashCollectionDataTable()
            {
                TableName = "OtherThanCashCollection";
                _columnMOPId = new DataColumn("MOPId", typeof(string));
                Columns.Add(_columnMOPId);
                _columnMOPType = new DataColumn("MOPType", typeof(string));
                Columns.Add(_columnMOPType);
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                _columnParticulars = new DataColumn("Particulars", typeof(string));
                Columns.Add(_columnParticulars);
                _columnForExAmt = new DataColumn("ForExAmt", typeof(decimal));
                Columns.Add(_columnForExAmt);
                _columnAmount = new DataColumn("Amount", typeof(decimal));
                Columns.Add(_columnAmount);
            }

            /// <summary>
            /// Columns come back from the stream while the fields stay unset until InitVars runs.
            /// </summary>
            protected OtherThanCashCollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                // Binds by name; a name missing from Columns leaves the field null.
                _columnMOPId = Columns["MOPId"];
                _columnMOPType = Columns["MOPType"];
                _columnMOPName = Columns["MOPName"];
                _columnParticulars = Columns["Particulars"];
                _columnForExAmt = Columns["ForExAmt"];
                _columnAmount = Columns["Amount"];
            }

            public DataColumn MOPIdColumn { get { return _columnMOPId; } }
            public DataColumn MOPTypeColumn { get { return _columnMOPType; } }
            public DataColumn MOPNameColumn { get { return _columnMOPName; } }
            public DataColumn ParticularsColumn { get { return _columnParticulars; } }
            public DataColumn ForExAmtColumn { get { return _columnForExAmt; } }
            public DataColumn AmountColumn { get { return _columnAmount; } }

            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public OtherThanCashCollectionRow this[int index] { get { return (OtherThanCashCollectionRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached with all six columns DBNull.
            /// </summary>
            public OtherThanCashCollectionRow NewOtherThanCashCollectionRow() { return (OtherThanCashCollectionRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row that already belongs to a table.
            /// </summary>
            public void AddOtherThanCashCollectionRow(OtherThanCashCollectionRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row at once instead of marking it Deleted.
            /// </summary>
            public void RemoveOtherThanCashCollectionRow(OtherThanCashCollectionRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone creates the copy through CreateInstance and copies the columns, and
                // InitVars then points the fields at them.
                OtherThanCashCollectionDataTable clone = (OtherThanCashCollectionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return this typed class.
            /// </summary>
            protected override DataTable CreateInstance() { return new OtherThanCashCollectionDataTable(); }

            /// <summary>
            /// Makes every row of this table an OtherThanCashCollectionRow, so the indexer's cast
            /// holds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OtherThanCashCollectionRow(builder); }

            /// <summary>
            /// Must agree with NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(OtherThanCashCollectionRow); }
        }

        /// <summary>A row of the OtherThanCashCollection table.</summary>
        public partial class OtherThanCashCollectionRow : DataRow
        {
            /// <summary>
            /// The owning typed table, whose column fields the properties index by.
            /// </summary>
            private readonly OtherThanCashCollectionDataTable _table;

            internal OtherThanCashCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (OtherThanCashCollectionDataTable)Table;
            }

            /// <summary>
            /// (string) on DBNull throws InvalidCastException, so test IsMOPIdNull first.
            /// </summary>
            public string MOPId
            {
                get { return (string)this[_table.MOPIdColumn]; }
                set { this[_table.MOPIdColumn] = value; }
            }

            public bool IsMOPIdNull() { return IsNull(_table.MOPIdColumn); }

            public void SetMOPIdNull() { this[_table.MOPIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Test IsMOPTypeNull before reading.
            /// </summary>
            public string MOPType
            {
                get { return (string)this[_table.MOPTypeColumn]; }
                set { this[_table.MOPTypeColumn] = value; }
            }

            public bool IsMOPTypeNull() { return IsNull(_table.MOPTypeColumn); }

            public void SetMOPTypeNull() { this[_table.MOPTypeColumn] = Convert.DBNull; }

            /// <summary>
            /// Null rule as for MOPId.
            /// </summary>
            public string MOPName
            {
                get { return (string)this[_table.MOPNameColumn]; }
                set { this[_table.MOPNameColumn] = value; }
            }

            public bool IsMOPNameNull() { return IsNull(_table.MOPNameColumn); }

            public void SetMOPNameNull() { this[_table.MOPNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Check IsParticularsNull before reading.
            /// </summary>
            public string Particulars
            {
                get { return (string)this[_table.ParticularsColumn]; }
                set { this[_table.ParticularsColumn] = value; }
            }

            public bool IsParticularsNull() { return IsNull(_table.ParticularsColumn); }

            public void SetParticularsNull() { this[_table.ParticularsColumn] = Convert.DBNull; }

            /// <summary>
            /// A DBNull ForExAmt fails the decimal cast; test IsForExAmtNull first.
            /// </summary>
            public decimal ForExAmt
            {
                get { return (decimal)this[_table.ForExAmtColumn]; }
                set { this[_table.ForExAmtColumn] = value; }
            }

            public bool IsForExAmtNull() { return IsNull(_table.ForExAmtColumn); }

            public void SetForExAmtNull() { this[_table.ForExAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Amount is decimal and separate from ForExAmt; it is null-checked with IsAmountNull.
            /// </summary>
            public decimal Amount
            {
                get { return (decimal)this[_table.AmountColumn]; }
                set { this[_table.AmountColumn] = value; }
            }

            public bool IsAmountNull() { return IsNull(_table.AmountColumn); }

            public void SetAmountNull() { this[_table.AmountColumn] = Convert.DBNull; }
        }

        /// <summary>The dtAppSetting table.</summary>
        [Serializable]
        public partial class dtAppSettingDataTable : TypedTableBase<dtAppSettingRow>
        {
            /// <summary>
            /// Fields for the three text columns.
            /// </summary>
            private DataColumn _columnDateFormat;
            private DataColumn _columnDateFrom;
            private DataColumn _columnDateTo;

            /// <summary>
            /// All three columns are strings, so DateFrom and DateTo hold whatever text the filler
            /// writes and sort and compare as text, not as dates.
            /// </summary>
            public dtAppSettingDataTable()
            {
                TableName = "dtAppSetting";
                _columnDateFormat = new DataColumn("DateFormat", typeof(string));
                Columns.Add(_columnDateFormat);
                _columnDateFrom = new DataColumn("DateFrom", typeof(string));
                Columns.Add(_columnDateFrom);
                _columnDateTo = new DataColumn("DateTo", typeof(string));
                Columns.Add(_columnDateTo);
            }

            /// <summary>
            /// The columns come back from the stream and InitVars binds the fields.
            /// </summary>
            protected dtAppSettingDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                // Binds by name, and an absent name gives a null field.
                _columnDateFormat = Columns["DateFormat"];
                _columnDateFrom = Columns["DateFrom"];
                _columnDateTo = Columns["DateTo"];
            }

            public DataColumn DateFormatColumn { get { return _columnDateFormat; } }
            public DataColumn DateFromColumn { get { return _columnDateFrom; } }
            public DataColumn DateToColumn { get { return _columnDateTo; } }

            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public dtAppSettingRow this[int index] { get { return (dtAppSettingRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached with all three columns DBNull.
            /// </summary>
            public dtAppSettingRow NewdtAppSettingRow() { return (dtAppSettingRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row that already belongs to a table.
            /// </summary>
            public void AdddtAppSettingRow(dtAppSettingRow row) { Rows.Add(row); }

            public void RemovedtAppSettingRow(dtAppSettingRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone copies the columns, and InitVars then rebinds the fields.
                dtAppSettingDataTable clone = (dtAppSettingDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new dtAppSettingDataTable(); }

            /// <summary>
            /// Gives dtAppSettingRow for every row created here.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtAppSettingRow(builder); }

            protected override Type GetRowType() { return typeof(dtAppSettingRow); }
        }

        /// <summary>A row of the dtAppSetting table.</summary>
        public partial class dtAppSettingRow : DataRow
        {
            /// <summary>
            /// The owning table, cached for its column fields.
            /// </summary>
            private readonly dtAppSettingDataTable _table;

            internal dtAppSettingRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtAppSettingDataTable)Table;
            }

            /// <summary>
            /// (string) on DBNull throws, so test IsDateFormatNull first.
            /// </summary>
            public string DateFormat
            {
                get { return (string)this[_table.DateFormatColumn]; }
                set { this[_table.DateFormatColumn] = value; }
            }

            public bool IsDateFormatNull() { return IsNull(_table.DateFormatColumn); }

            public void SetDateFormatNull() { this[_table.DateFormatColumn] = Convert.DBNull; }

            /// <summary>
            /// Text, not a DateTime; check IsDateFromNull before reading.
            /// </summary>
            public string DateFrom
            {
                get { return (string)this[_table.DateFromColumn]; }
                set { this[_table.DateFromColumn] = value; }
            }

            public bool IsDateFromNull() { return IsNull(_table.DateFromColumn); }

            public void SetDateFromNull() { this[_table.DateFromColumn] = Convert.DBNull; }

            /// <summary>
            /// Text like DateFrom, with the same null rule.
            /// </summary>
            public string DateTo
            {
                get { return (string)this[_table.DateToColumn]; }
                set { this[_table.DateToColumn] = value; }
            }

            public bool IsDateToNull() { return IsNull(_table.DateToColumn); }

            public void SetDateToNull() { this[_table.DateToColumn] = Convert.DBNull; }
        }

        /// <summary>The v_DayWiseBillStatistics table.</summary>
        [Serializable]
        public partial class v_DayWiseBillStatisticsDataTable : TypedTableBase<v_DayWiseBillStatisticsRow>
        {

            /// <summary>
            /// Sets only the name, so the table starts with no columns and takes its shape from a
            /// fill or load that adds missing columns; Tables["v_DayWiseBillStatistics"] finds it
            /// by this name.
            /// </summary>
            public v_DayWiseBillStatisticsDataTable()
            {
                TableName = "v_DayWiseBillStatistics";
            }

            protected v_DayWiseBillStatisticsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream restores the name, columns and rows, and InitVars follows as in Clone
                // even though nothing needs binding.
                InitVars();
            }

            /// <summary>
            /// Empty because no column fields are declared; a field added later must be bound here
            /// by name, or deserialized and cloned tables leave it null.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_DayWiseBillStatisticsRow this[int index] { get { return (v_DayWiseBillStatisticsRow)Rows[index]; } }

            public v_DayWiseBillStatisticsRow Newv_DayWiseBillStatisticsRow() { return (v_DayWiseBillStatisticsRow)NewRow(); }

            public void Addv_DayWiseBillStatisticsRow(v_DayWiseBillStatisticsRow row) { Rows.Add(row); }

            public void Removev_DayWiseBillStatisticsRow(v_DayWiseBillStatisticsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has whatever columns this table holds at that moment and no rows.
                v_DayWiseBillStatisticsDataTable clone = (v_DayWiseBillStatisticsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DayWiseBillStatisticsDataTable(); }

            /// <summary>
            /// Makes NewRow create v_DayWiseBillStatisticsRow, which is what the indexer casts to.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseBillStatisticsRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseBillStatisticsRow); }
        }

        /// <summary>A row of the v_DayWiseBillStatistics table.</summary>
        public partial class v_DayWiseBillStatisticsRow : DataRow
        {
            /// <summary>
            /// The row class declares no properties, so values are read with the base indexer by
            /// column name.
            /// </summary>
            private readonly v_DayWiseBillStatisticsDataTable _table;

            internal v_DayWiseBillStatisticsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseBillStatisticsDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseCollectionSummary table.</summary>
        [Serializable]
        public partial class v_DayWiseCollectionSummaryDataTable : TypedTableBase<v_DayWiseCollectionSummaryRow>
        {

            /// <summary>
            /// Only the name is set; the columns come from whatever loads the table.
            /// </summary>
            public v_DayWiseCollectionSummaryDataTable()
            {
                TableName = "v_DayWiseCollectionSummary";
            }

            protected v_DayWiseCollectionSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Name, columns and rows all come from the stream.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows too.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWiseCollectionSummaryRow this[int index] { get { return (v_DayWiseCollectionSummaryRow)Rows[index]; } }

            /// <summary>
            /// With no columns loaded yet, the new row holds no values.
            /// </summary>
            public v_DayWiseCollectionSummaryRow Newv_DayWiseCollectionSummaryRow() { return (v_DayWiseCollectionSummaryRow)NewRow(); }

            public void Addv_DayWiseCollectionSummaryRow(v_DayWiseCollectionSummaryRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out immediately; it does not stay behind as Deleted.
            /// </summary>
            public void Removev_DayWiseCollectionSummaryRow(v_DayWiseCollectionSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseCollectionSummaryDataTable clone = (v_DayWiseCollectionSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets Clone and Copy return a v_DayWiseCollectionSummaryDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseCollectionSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseCollectionSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseCollectionSummaryRow); }
        }

        /// <summary>A row of the v_DayWiseCollectionSummary table.</summary>
        public partial class v_DayWiseCollectionSummaryRow : DataRow
        {
            private readonly v_DayWiseCollectionSummaryDataTable _table;

            internal v_DayWiseCollectionSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is this class because NewRowFromBuilder is the only place these rows are
                // made.
                _table = (v_DayWiseCollectionSummaryDataTable)Table;
            }
        }

        /// <summary>The dtOtherBillStatistics table.</summary>
        [Serializable]
        public partial class dtOtherBillStatisticsDataTable : TypedTableBase<dtOtherBillStatisticsRow>
        {

            /// <summary>
            /// No columns are declared, so the table is only a named slot until a load adds
            /// columns.
            /// </summary>
            public dtOtherBillStatisticsDataTable()
            {
                TableName = "dtOtherBillStatistics";
            }

            protected dtOtherBillStatisticsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to bind yet, since the table has no column fields.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public dtOtherBillStatisticsRow this[int index] { get { return (dtOtherBillStatisticsRow)Rows[index]; } }

            public dtOtherBillStatisticsRow NewdtOtherBillStatisticsRow() { return (dtOtherBillStatisticsRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException if the row already belongs to a table.
            /// </summary>
            public void AdddtOtherBillStatisticsRow(dtOtherBillStatisticsRow row) { Rows.Add(row); }

            public void RemovedtOtherBillStatisticsRow(dtOtherBillStatisticsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy keeps the loaded columns but no rows.
                dtOtherBillStatisticsDataTable clone = (dtOtherBillStatisticsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtOtherBillStatisticsDataTable(); }

            /// <summary>
            /// Every row of this table is a dtOtherBillStatisticsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtOtherBillStatisticsRow(builder); }

            protected override Type GetRowType() { return typeof(dtOtherBillStatisticsRow); }
        }

        /// <summary>A row of the dtOtherBillStatistics table.</summary>
        public partial class dtOtherBillStatisticsRow : DataRow
        {
            private readonly dtOtherBillStatisticsDataTable _table;

            internal dtOtherBillStatisticsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtOtherBillStatisticsDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseDepRefBillSummary table.</summary>
        [Serializable]
        public partial class v_DayWiseDepRefBillSummaryDataTable : TypedTableBase<v_DayWiseDepRefBillSummaryRow>
        {

            /// <summary>
            /// Sets only the name; columns come from a load.
            /// </summary>
            public v_DayWiseDepRefBillSummaryDataTable()
            {
                TableName = "v_DayWiseDepRefBillSummary";
            }

            protected v_DayWiseDepRefBillSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The table name comes back from the stream, not from the constructor.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWiseDepRefBillSummaryRow this[int index] { get { return (v_DayWiseDepRefBillSummaryRow)Rows[index]; } }

            /// <summary>
            /// The row stays Detached until Addv_DayWiseDepRefBillSummaryRow.
            /// </summary>
            public v_DayWiseDepRefBillSummaryRow Newv_DayWiseDepRefBillSummaryRow() { return (v_DayWiseDepRefBillSummaryRow)NewRow(); }

            public void Addv_DayWiseDepRefBillSummaryRow(v_DayWiseDepRefBillSummaryRow row) { Rows.Add(row); }

            public void Removev_DayWiseDepRefBillSummaryRow(v_DayWiseDepRefBillSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseDepRefBillSummaryDataTable clone = (v_DayWiseDepRefBillSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy produce this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseDepRefBillSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseDepRefBillSummaryRow(builder); }

            /// <summary>
            /// Must name the same row class as NewRowFromBuilder.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_DayWiseDepRefBillSummaryRow); }
        }

        /// <summary>A row of the v_DayWiseDepRefBillSummary table.</summary>
        public partial class v_DayWiseDepRefBillSummaryRow : DataRow
        {
            private readonly v_DayWiseDepRefBillSummaryDataTable _table;

            internal v_DayWiseDepRefBillSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseDepRefBillSummaryDataTable)Table;
            }
        }

        /// <summary>The v_DayWisePTCBillSummary table.</summary>
        [Serializable]
        public partial class v_DayWisePTCBillSummaryDataTable : TypedTableBase<v_DayWisePTCBillSummaryRow>
        {

            /// <summary>
            /// Named only; the columns arrive with the data.
            /// </summary>
            public v_DayWisePTCBillSummaryDataTable()
            {
                TableName = "v_DayWisePTCBillSummary";
            }

            protected v_DayWisePTCBillSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Deserialization restores everything, and InitVars has no field to set.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Can return a Deleted row, whose values then cannot be read.
            /// </summary>
            public v_DayWisePTCBillSummaryRow this[int index] { get { return (v_DayWisePTCBillSummaryRow)Rows[index]; } }

            public v_DayWisePTCBillSummaryRow Newv_DayWisePTCBillSummaryRow() { return (v_DayWisePTCBillSummaryRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row that belongs to a table already.
            /// </summary>
            public void Addv_DayWisePTCBillSummaryRow(v_DayWisePTCBillSummaryRow row) { Rows.Add(row); }

            public void Removev_DayWisePTCBillSummaryRow(v_DayWisePTCBillSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has no rows.
                v_DayWisePTCBillSummaryDataTable clone = (v_DayWisePTCBillSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DayWisePTCBillSummaryDataTable(); }

            /// <summary>
            /// Ensures rows here are v_DayWisePTCBillSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWisePTCBillSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWisePTCBillSummaryRow); }
        }

        /// <summary>A row of the v_DayWisePTCBillSummary table.</summary>
        public partial class v_DayWisePTCBillSummaryRow : DataRow
        {
            private readonly v_DayWisePTCBillSummaryDataTable _table;

            internal v_DayWisePTCBillSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWisePTCBillSummaryDataTable)Table;
            }
        }

        /// <summary>The v_DayWisePOSOrderSummary table.</summary>
        [Serializable]
        public partial class v_DayWisePOSOrderSummaryDataTable : TypedTableBase<v_DayWisePOSOrderSummaryRow>
        {

            /// <summary>
            /// Only the name; a fill or load that adds missing columns shapes it.
            /// </summary>
            public v_DayWisePOSOrderSummaryDataTable()
            {
                TableName = "v_DayWisePOSOrderSummary";
            }

            protected v_DayWisePOSOrderSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty, since no column fields exist to bind.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows along with the rest.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWisePOSOrderSummaryRow this[int index] { get { return (v_DayWisePOSOrderSummaryRow)Rows[index]; } }

            public v_DayWisePOSOrderSummaryRow Newv_DayWisePOSOrderSummaryRow() { return (v_DayWisePOSOrderSummaryRow)NewRow(); }

            public void Addv_DayWisePOSOrderSummaryRow(v_DayWisePOSOrderSummaryRow row) { Rows.Add(row); }

            /// <summary>
            /// Removal is immediate and leaves no pending change.
            /// </summary>
            public void Removev_DayWisePOSOrderSummaryRow(v_DayWisePOSOrderSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWisePOSOrderSummaryDataTable clone = (v_DayWisePOSOrderSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy produce v_DayWisePOSOrderSummaryDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWisePOSOrderSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWisePOSOrderSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWisePOSOrderSummaryRow); }
        }

        /// <summary>A row of the v_DayWisePOSOrderSummary table.</summary>
        public partial class v_DayWisePOSOrderSummaryRow : DataRow
        {
            /// <summary>
            /// No typed properties, so columns are read as row["name"].
            /// </summary>
            private readonly v_DayWisePOSOrderSummaryDataTable _table;

            internal v_DayWisePOSOrderSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWisePOSOrderSummaryDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseOnlineSaleSummary table.</summary>
        [Serializable]
        public partial class v_DayWiseOnlineSaleSummaryDataTable : TypedTableBase<v_DayWiseOnlineSaleSummaryRow>
        {

            /// <summary>
            /// Starts empty of columns; the name is its only setting.
            /// </summary>
            public v_DayWiseOnlineSaleSummaryDataTable()
            {
                TableName = "v_DayWiseOnlineSaleSummary";
            }

            protected v_DayWiseOnlineSaleSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream carries the name, columns and rows.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Rows are returned as v_DayWiseOnlineSaleSummaryRow, in Rows order.
            /// </summary>
            public v_DayWiseOnlineSaleSummaryRow this[int index] { get { return (v_DayWiseOnlineSaleSummaryRow)Rows[index]; } }

            /// <summary>
            /// The row is Detached until added.
            /// </summary>
            public v_DayWiseOnlineSaleSummaryRow Newv_DayWiseOnlineSaleSummaryRow() { return (v_DayWiseOnlineSaleSummaryRow)NewRow(); }

            public void Addv_DayWiseOnlineSaleSummaryRow(v_DayWiseOnlineSaleSummaryRow row) { Rows.Add(row); }

            public void Removev_DayWiseOnlineSaleSummaryRow(v_DayWiseOnlineSaleSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone copies the schema and InitVars follows.
                v_DayWiseOnlineSaleSummaryDataTable clone = (v_DayWiseOnlineSaleSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DayWiseOnlineSaleSummaryDataTable(); }

            /// <summary>
            /// Every row made here is a v_DayWiseOnlineSaleSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseOnlineSaleSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseOnlineSaleSummaryRow); }
        }

        /// <summary>A row of the v_DayWiseOnlineSaleSummary table.</summary>
        public partial class v_DayWiseOnlineSaleSummaryRow : DataRow
        {
            private readonly v_DayWiseOnlineSaleSummaryDataTable _table;

            internal v_DayWiseOnlineSaleSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseOnlineSaleSummaryDataTable)Table;
            }
        }

        /// <summary>The v_Currency table.</summary>
        [Serializable]
        public partial class v_CurrencyDataTable : TypedTableBase<v_CurrencyRow>
        {

            /// <summary>
            /// Sets the name alone; currency columns come from whatever loads it.
            /// </summary>
            public v_CurrencyDataTable()
            {
                TableName = "v_Currency";
            }

            protected v_CurrencyDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Deserialization restores the schema; nothing is left to bind.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_CurrencyRow this[int index] { get { return (v_CurrencyRow)Rows[index]; } }

            /// <summary>
            /// The new row has only the columns loaded so far.
            /// </summary>
            public v_CurrencyRow Newv_CurrencyRow() { return (v_CurrencyRow)NewRow(); }

            public void Addv_CurrencyRow(v_CurrencyRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes at once, not as a Deleted row.
            /// </summary>
            public void Removev_CurrencyRow(v_CurrencyRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_CurrencyDataTable clone = (v_CurrencyDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets Clone and Copy return v_CurrencyDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_CurrencyDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_CurrencyRow(builder); }

            protected override Type GetRowType() { return typeof(v_CurrencyRow); }
        }

        /// <summary>A row of the v_Currency table.</summary>
        public partial class v_CurrencyRow : DataRow
        {
            private readonly v_CurrencyDataTable _table;

            internal v_CurrencyRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is always v_CurrencyDataTable here.
                _table = (v_CurrencyDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseGVBillSummary table.</summary>
        [Serializable]
        public partial class v_DayWiseGVBillSummaryDataTable : TypedTableBase<v_DayWiseGVBillSummaryRow>
        {

            /// <summary>
            /// The key makes CalendarDate unique and not nullable: adding a second row for a date
            /// already present throws ConstraintException, a row without a date throws
            /// NoNullAllowedException, and Rows.Find(date) looks up a day's row.
            /// </summary>
            public v_DayWiseGVBillSummaryDataTable()
            {
                TableName = "v_DayWiseGVBillSummary";
                // One row a day: a second load of the view merges into it.
                PrimaryKey = new DataColumn[] { Columns.Add("CalendarDate", typeof(DateTime)) };
            }

            protected v_DayWiseGVBillSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream restores CalendarDate and the primary key along with any loaded
                // columns.
                InitVars();
            }

            /// <summary>
            /// Empty because CalendarDate is added without a field.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public v_DayWiseGVBillSummaryRow this[int index] { get { return (v_DayWiseGVBillSummaryRow)Rows[index]; } }

            /// <summary>
            /// A new row has DBNull in CalendarDate and must get a date before it is added.
            /// </summary>
            public v_DayWiseGVBillSummaryRow Newv_DayWiseGVBillSummaryRow() { return (v_DayWiseGVBillSummaryRow)NewRow(); }

            /// <summary>
            /// Besides ArgumentException for a foreign row, this throws ConstraintException on a
            /// repeated CalendarDate.
            /// </summary>
            public void Addv_DayWiseGVBillSummaryRow(v_DayWiseGVBillSummaryRow row) { Rows.Add(row); }

            public void Removev_DayWiseGVBillSummaryRow(v_DayWiseGVBillSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy keeps CalendarDate and its primary key but no rows.
                v_DayWiseGVBillSummaryDataTable clone = (v_DayWiseGVBillSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DayWiseGVBillSummaryDataTable(); }

            /// <summary>
            /// Every row made here is a v_DayWiseGVBillSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseGVBillSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseGVBillSummaryRow); }
        }

        /// <summary>A row of the v_DayWiseGVBillSummary table.</summary>
        public partial class v_DayWiseGVBillSummaryRow : DataRow
        {
            /// <summary>
            /// No typed properties, so CalendarDate is read as row["CalendarDate"].
            /// </summary>
            private readonly v_DayWiseGVBillSummaryDataTable _table;

            internal v_DayWiseGVBillSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseGVBillSummaryDataTable)Table;
            }
        }

        /// <summary>The dtDayWiseTerminalSession table.</summary>
        [Serializable]
        public partial class dtDayWiseTerminalSessionDataTable : TypedTableBase<dtDayWiseTerminalSessionRow>
        {

            /// <summary>
            /// Only the name is set; the columns come with the data.
            /// </summary>
            public dtDayWiseTerminalSessionDataTable()
            {
                TableName = "dtDayWiseTerminalSession";
            }

            protected dtDayWiseTerminalSessionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The name, columns and rows come from the stream.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public dtDayWiseTerminalSessionRow this[int index] { get { return (dtDayWiseTerminalSessionRow)Rows[index]; } }

            public dtDayWiseTerminalSessionRow NewdtDayWiseTerminalSessionRow() { return (dtDayWiseTerminalSessionRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row that already belongs to a table.
            /// </summary>
            public void AdddtDayWiseTerminalSessionRow(dtDayWiseTerminalSessionRow row) { Rows.Add(row); }

            public void RemovedtDayWiseTerminalSessionRow(dtDayWiseTerminalSessionRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dtDayWiseTerminalSessionDataTable clone = (dtDayWiseTerminalSessionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return dtDayWiseTerminalSessionDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new dtDayWiseTerminalSessionDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtDayWiseTerminalSessionRow(builder); }

            protected override Type GetRowType() { return typeof(dtDayWiseTerminalSessionRow); }
        }

        /// <summary>A row of the dtDayWiseTerminalSession table.</summary>
        public partial class dtDayWiseTerminalSessionRow : DataRow
        {
            private readonly dtDayWiseTerminalSessionDataTable _table;

            internal dtDayWiseTerminalSessionRow(DataRowBuilder builder)
                : base(builder)
            {
                // Only NewRowFromBuilder builds these rows, so the cast holds.
                _table = (dtDayWiseTerminalSessionDataTable)Table;
            }
        }

        /// <summary>The dtDayWiseBillSummary table.</summary>
        [Serializable]
        public partial class dtDayWiseBillSummaryDataTable : TypedTableBase<dtDayWiseBillSummaryRow>
        {

            /// <summary>
            /// Named only; it has no declared columns.
            /// </summary>
            public dtDayWiseBillSummaryDataTable()
            {
                TableName = "dtDayWiseBillSummary";
            }

            protected dtDayWiseBillSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// No fields to bind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public dtDayWiseBillSummaryRow this[int index] { get { return (dtDayWiseBillSummaryRow)Rows[index]; } }

            public dtDayWiseBillSummaryRow NewdtDayWiseBillSummaryRow() { return (dtDayWiseBillSummaryRow)NewRow(); }

            public void AdddtDayWiseBillSummaryRow(dtDayWiseBillSummaryRow row) { Rows.Add(row); }

            /// <summary>
            /// The row leaves Rows immediately.
            /// </summary>
            public void RemovedtDayWiseBillSummaryRow(dtDayWiseBillSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy keeps the columns but not the rows.
                dtDayWiseBillSummaryDataTable clone = (dtDayWiseBillSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtDayWiseBillSummaryDataTable(); }

            /// <summary>
            /// Rows here are dtDayWiseBillSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtDayWiseBillSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dtDayWiseBillSummaryRow); }
        }

        /// <summary>A row of the dtDayWiseBillSummary table.</summary>
        public partial class dtDayWiseBillSummaryRow : DataRow
        {
            private readonly dtDayWiseBillSummaryDataTable _table;

            internal dtDayWiseBillSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtDayWiseBillSummaryDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseCashierBillSummary table.</summary>
        [Serializable]
        public partial class v_DayWiseCashierBillSummaryDataTable : TypedTableBase<v_DayWiseCashierBillSummaryRow>
        {

            /// <summary>
            /// Sets the name only; cashier columns arrive with a load.
            /// </summary>
            public v_DayWiseCashierBillSummaryDataTable()
            {
                TableName = "v_DayWiseCashierBillSummary";
            }

            protected v_DayWiseCashierBillSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Deserialization supplies everything; InitVars has nothing to set.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows as well.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWiseCashierBillSummaryRow this[int index] { get { return (v_DayWiseCashierBillSummaryRow)Rows[index]; } }

            /// <summary>
            /// The new row has the loaded columns, all DBNull.
            /// </summary>
            public v_DayWiseCashierBillSummaryRow Newv_DayWiseCashierBillSummaryRow() { return (v_DayWiseCashierBillSummaryRow)NewRow(); }

            public void Addv_DayWiseCashierBillSummaryRow(v_DayWiseCashierBillSummaryRow row) { Rows.Add(row); }

            public void Removev_DayWiseCashierBillSummaryRow(v_DayWiseCashierBillSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseCashierBillSummaryDataTable clone = (v_DayWiseCashierBillSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets Clone and Copy produce this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseCashierBillSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseCashierBillSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseCashierBillSummaryRow); }
        }

        /// <summary>A row of the v_DayWiseCashierBillSummary table.</summary>
        public partial class v_DayWiseCashierBillSummaryRow : DataRow
        {
            /// <summary>
            /// No typed properties, so values are read by column name.
            /// </summary>
            private readonly v_DayWiseCashierBillSummaryDataTable _table;

            internal v_DayWiseCashierBillSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseCashierBillSummaryDataTable)Table;
            }
        }

        /// <summary>The dtCashierWiseMopSummary table.</summary>
        [Serializable]
        public partial class dtCashierWiseMopSummaryDataTable : TypedTableBase<dtCashierWiseMopSummaryRow>
        {

            /// <summary>
            /// A name and nothing else; the columns come from the loaded result.
            /// </summary>
            public dtCashierWiseMopSummaryDataTable()
            {
                TableName = "dtCashierWiseMopSummary";
            }

            protected dtCashierWiseMopSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream restores the schema that a load gave the table.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Can return Deleted rows.
            /// </summary>
            public dtCashierWiseMopSummaryRow this[int index] { get { return (dtCashierWiseMopSummaryRow)Rows[index]; } }

            public dtCashierWiseMopSummaryRow NewdtCashierWiseMopSummaryRow() { return (dtCashierWiseMopSummaryRow)NewRow(); }

            /// <summary>
            /// Rejects a row already owned by a table with ArgumentException.
            /// </summary>
            public void AdddtCashierWiseMopSummaryRow(dtCashierWiseMopSummaryRow row) { Rows.Add(row); }

            public void RemovedtCashierWiseMopSummaryRow(dtCashierWiseMopSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy keeps the columns and holds no rows.
                dtCashierWiseMopSummaryDataTable clone = (dtCashierWiseMopSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtCashierWiseMopSummaryDataTable(); }

            /// <summary>
            /// Ensures every row is a dtCashierWiseMopSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtCashierWiseMopSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(dtCashierWiseMopSummaryRow); }
        }

        /// <summary>A row of the dtCashierWiseMopSummary table.</summary>
        public partial class dtCashierWiseMopSummaryRow : DataRow
        {
            private readonly dtCashierWiseMopSummaryDataTable _table;

            internal dtCashierWiseMopSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtCashierWiseMopSummaryDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseUOMWiseDetail table.</summary>
        [Serializable]
        public partial class v_DayWiseUOMWiseDetailDataTable : TypedTableBase<v_DayWiseUOMWiseDetailRow>
        {

            /// <summary>
            /// Only the name; the columns come from whatever fills it.
            /// </summary>
            public v_DayWiseUOMWiseDetailDataTable()
            {
                TableName = "v_DayWiseUOMWiseDetail";
            }

            protected v_DayWiseUOMWiseDetailDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty because no column fields are declared.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWiseUOMWiseDetailRow this[int index] { get { return (v_DayWiseUOMWiseDetailRow)Rows[index]; } }

            public v_DayWiseUOMWiseDetailRow Newv_DayWiseUOMWiseDetailRow() { return (v_DayWiseUOMWiseDetailRow)NewRow(); }

            /// <summary>
            /// The row must have come from Newv_DayWiseUOMWiseDetailRow or another NewRow of this
            /// table.
            /// </summary>
            public void Addv_DayWiseUOMWiseDetailRow(v_DayWiseUOMWiseDetailRow row) { Rows.Add(row); }

            public void Removev_DayWiseUOMWiseDetailRow(v_DayWiseUOMWiseDetailRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseUOMWiseDetailDataTable clone = (v_DayWiseUOMWiseDetailDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseUOMWiseDetailDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseUOMWiseDetailRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseUOMWiseDetailRow); }
        }

        /// <summary>A row of the v_DayWiseUOMWiseDetail table.</summary>
        public partial class v_DayWiseUOMWiseDetailRow : DataRow
        {
            private readonly v_DayWiseUOMWiseDetailDataTable _table;

            internal v_DayWiseUOMWiseDetailRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is always this typed class.
                _table = (v_DayWiseUOMWiseDetailDataTable)Table;
            }
        }

        /// <summary>The v_POSBill table.</summary>
        [Serializable]
        public partial class v_POSBillDataTable : TypedTableBase<v_POSBillRow>
        {

            /// <summary>
            /// Sets the name alone; the bill columns come from a load.
            /// </summary>
            public v_POSBillDataTable()
            {
                TableName = "v_POSBill";
            }

            protected v_POSBillDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream restores the name, columns and rows.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public v_POSBillRow this[int index] { get { return (v_POSBillRow)Rows[index]; } }

            public v_POSBillRow Newv_POSBillRow() { return (v_POSBillRow)NewRow(); }

            public void Addv_POSBillRow(v_POSBillRow row) { Rows.Add(row); }

            /// <summary>
            /// Removal is immediate and leaves no pending change behind.
            /// </summary>
            public void Removev_POSBillRow(v_POSBillRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy keeps the columns only.
                v_POSBillDataTable clone = (v_POSBillDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_POSBillDataTable(); }

            /// <summary>
            /// Rows are v_POSBillRow so the indexer's cast succeeds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSBillRow(builder); }

            protected override Type GetRowType() { return typeof(v_POSBillRow); }
        }

        /// <summary>A row of the v_POSBill table.</summary>
        public partial class v_POSBillRow : DataRow
        {
            private readonly v_POSBillDataTable _table;

            internal v_POSBillRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSBillDataTable)Table;
            }
        }

        /// <summary>The v_DayWisePOSOrder table.</summary>
        [Serializable]
        public partial class v_DayWisePOSOrderDataTable : TypedTableBase<v_DayWisePOSOrderRow>
        {

            /// <summary>
            /// Named only, with no declared columns.
            /// </summary>
            public v_DayWisePOSOrderDataTable()
            {
                TableName = "v_DayWisePOSOrder";
            }

            protected v_DayWisePOSOrderDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to rebind.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts every entry in Rows, Deleted ones included.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWisePOSOrderRow this[int index] { get { return (v_DayWisePOSOrderRow)Rows[index]; } }

            /// <summary>
            /// Detached until Addv_DayWisePOSOrderRow.
            /// </summary>
            public v_DayWisePOSOrderRow Newv_DayWisePOSOrderRow() { return (v_DayWisePOSOrderRow)NewRow(); }

            public void Addv_DayWisePOSOrderRow(v_DayWisePOSOrderRow row) { Rows.Add(row); }

            public void Removev_DayWisePOSOrderRow(v_DayWisePOSOrderRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWisePOSOrderDataTable clone = (v_DayWisePOSOrderDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets Clone and Copy return v_DayWisePOSOrderDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWisePOSOrderDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWisePOSOrderRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWisePOSOrderRow); }
        }

        /// <summary>A row of the v_DayWisePOSOrder table.</summary>
        public partial class v_DayWisePOSOrderRow : DataRow
        {
            /// <summary>
            /// No typed properties here.
            /// </summary>
            private readonly v_DayWisePOSOrderDataTable _table;

            internal v_DayWisePOSOrderRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWisePOSOrderDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseBillCollection table.</summary>
        [Serializable]
        public partial class v_DayWiseBillCollectionDataTable : TypedTableBase<v_DayWiseBillCollectionRow>
        {

            /// <summary>
            /// The name is its only setting.
            /// </summary>
            public v_DayWiseBillCollectionDataTable()
            {
                TableName = "v_DayWiseBillCollection";
            }

            protected v_DayWiseBillCollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Deserialization restores the loaded columns.
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Can return a Deleted row.
            /// </summary>
            public v_DayWiseBillCollectionRow this[int index] { get { return (v_DayWiseBillCollectionRow)Rows[index]; } }

            public v_DayWiseBillCollectionRow Newv_DayWiseBillCollectionRow() { return (v_DayWiseBillCollectionRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row that belongs to a table already.
            /// </summary>
            public void Addv_DayWiseBillCollectionRow(v_DayWiseBillCollectionRow row) { Rows.Add(row); }

            public void Removev_DayWiseBillCollectionRow(v_DayWiseBillCollectionRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseBillCollectionDataTable clone = (v_DayWiseBillCollectionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy produce this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseBillCollectionDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseBillCollectionRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseBillCollectionRow); }
        }

        /// <summary>A row of the v_DayWiseBillCollection table.</summary>
        public partial class v_DayWiseBillCollectionRow : DataRow
        {
            private readonly v_DayWiseBillCollectionDataTable _table;

            internal v_DayWiseBillCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds because rows are only built by NewRowFromBuilder.
                _table = (v_DayWiseBillCollectionDataTable)Table;
            }
        }

        /// <summary>The v_POSGVBill table.</summary>
        [Serializable]
        public partial class v_POSGVBillDataTable : TypedTableBase<v_POSGVBillRow>
        {

            /// <summary>
            /// Sets only the name; no columns are declared.
            /// </summary>
            public v_POSGVBillDataTable()
            {
                TableName = "v_POSGVBill";
            }

            protected v_POSGVBillDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Name, columns and rows come from the stream.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_POSGVBillRow this[int index] { get { return (v_POSGVBillRow)Rows[index]; } }

            public v_POSGVBillRow Newv_POSGVBillRow() { return (v_POSGVBillRow)NewRow(); }

            public void Addv_POSGVBillRow(v_POSGVBillRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out at once.
            /// </summary>
            public void Removev_POSGVBillRow(v_POSGVBillRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone copies the schema, and InitVars follows with nothing to do.
                v_POSGVBillDataTable clone = (v_POSGVBillDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_POSGVBillDataTable(); }

            /// <summary>
            /// Every row is a v_POSGVBillRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSGVBillRow(builder); }

            protected override Type GetRowType() { return typeof(v_POSGVBillRow); }
        }

        /// <summary>A row of the v_POSGVBill table.</summary>
        public partial class v_POSGVBillRow : DataRow
        {
            private readonly v_POSGVBillDataTable _table;

            internal v_POSGVBillRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSGVBillDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseGVBillCollection table.</summary>
        [Serializable]
        public partial class v_DayWiseGVBillCollectionDataTable : TypedTableBase<v_DayWiseGVBillCollectionRow>
        {

            /// <summary>
            /// A named table without columns until a load adds them.
            /// </summary>
            public v_DayWiseGVBillCollectionDataTable()
            {
                TableName = "v_DayWiseGVBillCollection";
            }

            protected v_DayWiseGVBillCollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty, since no column fields exist.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public v_DayWiseGVBillCollectionRow this[int index] { get { return (v_DayWiseGVBillCollectionRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached.
            /// </summary>
            public v_DayWiseGVBillCollectionRow Newv_DayWiseGVBillCollectionRow() { return (v_DayWiseGVBillCollectionRow)NewRow(); }

            public void Addv_DayWiseGVBillCollectionRow(v_DayWiseGVBillCollectionRow row) { Rows.Add(row); }

            public void Removev_DayWiseGVBillCollectionRow(v_DayWiseGVBillCollectionRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseGVBillCollectionDataTable clone = (v_DayWiseGVBillCollectionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseGVBillCollectionDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseGVBillCollectionRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseGVBillCollectionRow); }
        }

        /// <summary>A row of the v_DayWiseGVBillCollection table.</summary>
        public partial class v_DayWiseGVBillCollectionRow : DataRow
        {
            /// <summary>
            /// Values are read through the base indexer by name.
            /// </summary>
            private readonly v_DayWiseGVBillCollectionDataTable _table;

            internal v_DayWiseGVBillCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseGVBillCollectionDataTable)Table;
            }
        }

        /// <summary>The v_POSDepRefBill table.</summary>
        [Serializable]
        public partial class v_POSDepRefBillDataTable : TypedTableBase<v_POSDepRefBillRow>
        {

            /// <summary>
            /// Name only; columns come with the data.
            /// </summary>
            public v_POSDepRefBillDataTable()
            {
                TableName = "v_POSDepRefBill";
            }

            protected v_POSDepRefBillDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream supplies the schema and rows.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows too.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_POSDepRefBillRow this[int index] { get { return (v_POSDepRefBillRow)Rows[index]; } }

            public v_POSDepRefBillRow Newv_POSDepRefBillRow() { return (v_POSDepRefBillRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a foreign or already added row.
            /// </summary>
            public void Addv_POSDepRefBillRow(v_POSDepRefBillRow row) { Rows.Add(row); }

            public void Removev_POSDepRefBillRow(v_POSDepRefBillRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has no rows.
                v_POSDepRefBillDataTable clone = (v_POSDepRefBillDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_POSDepRefBillDataTable(); }

            /// <summary>
            /// Rows here are v_POSDepRefBillRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSDepRefBillRow(builder); }

            protected override Type GetRowType() { return typeof(v_POSDepRefBillRow); }
        }

        /// <summary>A row of the v_POSDepRefBill table.</summary>
        public partial class v_POSDepRefBillRow : DataRow
        {
            private readonly v_POSDepRefBillDataTable _table;

            internal v_POSDepRefBillRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSDepRefBillDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseDepRefBillCollection table.</summary>
        [Serializable]
        public partial class v_DayWiseDepRefBillCollectionDataTable : TypedTableBase<v_DayWiseDepRefBillCollectionRow>
        {

            /// <summary>
            /// Sets only the name.
            /// </summary>
            public v_DayWiseDepRefBillCollectionDataTable()
            {
                TableName = "v_DayWiseDepRefBillCollection";
            }

            protected v_DayWiseDepRefBillCollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// No column fields to bind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Can return Deleted rows.
            /// </summary>
            public v_DayWiseDepRefBillCollectionRow this[int index] { get { return (v_DayWiseDepRefBillCollectionRow)Rows[index]; } }

            public v_DayWiseDepRefBillCollectionRow Newv_DayWiseDepRefBillCollectionRow() { return (v_DayWiseDepRefBillCollectionRow)NewRow(); }

            public void Addv_DayWiseDepRefBillCollectionRow(v_DayWiseDepRefBillCollectionRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row immediately, not as Deleted.
            /// </summary>
            public void Removev_DayWiseDepRefBillCollectionRow(v_DayWiseDepRefBillCollectionRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseDepRefBillCollectionDataTable clone = (v_DayWiseDepRefBillCollectionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets Clone and Copy produce this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseDepRefBillCollectionDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseDepRefBillCollectionRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseDepRefBillCollectionRow); }
        }

        /// <summary>A row of the v_DayWiseDepRefBillCollection table.</summary>
        public partial class v_DayWiseDepRefBillCollectionRow : DataRow
        {
            private readonly v_DayWiseDepRefBillCollectionDataTable _table;

            internal v_DayWiseDepRefBillCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is always v_DayWiseDepRefBillCollectionDataTable here.
                _table = (v_DayWiseDepRefBillCollectionDataTable)Table;
            }
        }

        /// <summary>The v_DaywiseDeliverySlipSummary table.</summary>
        [Serializable]
        public partial class v_DaywiseDeliverySlipSummaryDataTable : TypedTableBase<v_DaywiseDeliverySlipSummaryRow>
        {

            /// <summary>
            /// Only the name; the lower-case w in Daywise is part of it, so lookups use the same
            /// spelling.
            /// </summary>
            public v_DaywiseDeliverySlipSummaryDataTable()
            {
                TableName = "v_DaywiseDeliverySlipSummary";
            }

            protected v_DaywiseDeliverySlipSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Restores name, columns and rows from the stream.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DaywiseDeliverySlipSummaryRow this[int index] { get { return (v_DaywiseDeliverySlipSummaryRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached until added.
            /// </summary>
            public v_DaywiseDeliverySlipSummaryRow Newv_DaywiseDeliverySlipSummaryRow() { return (v_DaywiseDeliverySlipSummaryRow)NewRow(); }

            public void Addv_DaywiseDeliverySlipSummaryRow(v_DaywiseDeliverySlipSummaryRow row) { Rows.Add(row); }

            public void Removev_DaywiseDeliverySlipSummaryRow(v_DaywiseDeliverySlipSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DaywiseDeliverySlipSummaryDataTable clone = (v_DaywiseDeliverySlipSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DaywiseDeliverySlipSummaryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DaywiseDeliverySlipSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_DaywiseDeliverySlipSummaryRow); }
        }

        /// <summary>A row of the v_DaywiseDeliverySlipSummary table.</summary>
        public partial class v_DaywiseDeliverySlipSummaryRow : DataRow
        {
            /// <summary>
            /// No typed properties, so columns are read by name.
            /// </summary>
            private readonly v_DaywiseDeliverySlipSummaryDataTable _table;

            internal v_DaywiseDeliverySlipSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DaywiseDeliverySlipSummaryDataTable)Table;
            }
        }

        /// <summary>The v_DaywiseDeliverySlipVoidSummary table.</summary>
        [Serializable]
        public partial class v_DaywiseDeliverySlipVoidSummaryDataTable : TypedTableBase<v_DaywiseDeliverySlipVoidSummaryRow>
        {

            /// <summary>
            /// Named with the same lower-case w as the slip summary, and declares no columns.
            /// </summary>
            public v_DaywiseDeliverySlipVoidSummaryDataTable()
            {
                TableName = "v_DaywiseDeliverySlipVoidSummary";
            }

            protected v_DaywiseDeliverySlipVoidSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to bind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public v_DaywiseDeliverySlipVoidSummaryRow this[int index] { get { return (v_DaywiseDeliverySlipVoidSummaryRow)Rows[index]; } }

            public v_DaywiseDeliverySlipVoidSummaryRow Newv_DaywiseDeliverySlipVoidSummaryRow() { return (v_DaywiseDeliverySlipVoidSummaryRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row that already belongs to a table.
            /// </summary>
            public void Addv_DaywiseDeliverySlipVoidSummaryRow(v_DaywiseDeliverySlipVoidSummaryRow row) { Rows.Add(row); }

            public void Removev_DaywiseDeliverySlipVoidSummaryRow(v_DaywiseDeliverySlipVoidSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy keeps the columns but not the rows.
                v_DaywiseDeliverySlipVoidSummaryDataTable clone = (v_DaywiseDeliverySlipVoidSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DaywiseDeliverySlipVoidSummaryDataTable(); }

            /// <summary>
            /// Every row is a v_DaywiseDeliverySlipVoidSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DaywiseDeliverySlipVoidSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_DaywiseDeliverySlipVoidSummaryRow); }
        }

        /// <summary>A row of the v_DaywiseDeliverySlipVoidSummary table.</summary>
        public partial class v_DaywiseDeliverySlipVoidSummaryRow : DataRow
        {
            private readonly v_DaywiseDeliverySlipVoidSummaryDataTable _table;

            internal v_DaywiseDeliverySlipVoidSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DaywiseDeliverySlipVoidSummaryDataTable)Table;
            }
        }

        /// <summary>The v_PTCBill table.</summary>
        [Serializable]
        public partial class v_PTCBillDataTable : TypedTableBase<v_PTCBillRow>
        {

            /// <summary>
            /// Sets only the name.
            /// </summary>
            public v_PTCBillDataTable()
            {
                TableName = "v_PTCBill";
            }

            protected v_PTCBillDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream brings back everything the table held.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_PTCBillRow this[int index] { get { return (v_PTCBillRow)Rows[index]; } }

            public v_PTCBillRow Newv_PTCBillRow() { return (v_PTCBillRow)NewRow(); }

            public void Addv_PTCBillRow(v_PTCBillRow row) { Rows.Add(row); }

            /// <summary>
            /// The removal is immediate.
            /// </summary>
            public void Removev_PTCBillRow(v_PTCBillRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_PTCBillDataTable clone = (v_PTCBillDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy produce v_PTCBillDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_PTCBillDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_PTCBillRow(builder); }

            protected override Type GetRowType() { return typeof(v_PTCBillRow); }
        }

        /// <summary>A row of the v_PTCBill table.</summary>
        public partial class v_PTCBillRow : DataRow
        {
            private readonly v_PTCBillDataTable _table;

            internal v_PTCBillRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds because only NewRowFromBuilder builds these rows.
                _table = (v_PTCBillDataTable)Table;
            }
        }

        /// <summary>The dtPTCHeadwise table.</summary>
        [Serializable]
        public partial class dtPTCHeadwiseDataTable : TypedTableBase<dtPTCHeadwiseRow>
        {

            /// <summary>
            /// Name only, with no declared columns.
            /// </summary>
            public dtPTCHeadwiseDataTable()
            {
                TableName = "dtPTCHeadwise";
            }

            protected dtPTCHeadwiseDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty, since no fields are declared.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Can return a Deleted row.
            /// </summary>
            public dtPTCHeadwiseRow this[int index] { get { return (dtPTCHeadwiseRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached.
            /// </summary>
            public dtPTCHeadwiseRow NewdtPTCHeadwiseRow() { return (dtPTCHeadwiseRow)NewRow(); }

            public void AdddtPTCHeadwiseRow(dtPTCHeadwiseRow row) { Rows.Add(row); }

            public void RemovedtPTCHeadwiseRow(dtPTCHeadwiseRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has the columns and no rows.
                dtPTCHeadwiseDataTable clone = (dtPTCHeadwiseDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtPTCHeadwiseDataTable(); }

            /// <summary>
            /// Rows here are dtPTCHeadwiseRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtPTCHeadwiseRow(builder); }

            protected override Type GetRowType() { return typeof(dtPTCHeadwiseRow); }
        }

        /// <summary>A row of the dtPTCHeadwise table.</summary>
        public partial class dtPTCHeadwiseRow : DataRow
        {
            private readonly dtPTCHeadwiseDataTable _table;

            internal dtPTCHeadwiseRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtPTCHeadwiseDataTable)Table;
            }
        }

        /// <summary>The dtCreditNoteReceived table.</summary>
        [Serializable]
        public partial class dtCreditNoteReceivedDataTable : TypedTableBase<dtCreditNoteReceivedRow>
        {

            /// <summary>
            /// Sets the name alone.
            /// </summary>
            public dtCreditNoteReceivedDataTable()
            {
                TableName = "dtCreditNoteReceived";
            }

            protected dtCreditNoteReceivedDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Restores schema and rows from the stream.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public dtCreditNoteReceivedRow this[int index] { get { return (dtCreditNoteReceivedRow)Rows[index]; } }

            public dtCreditNoteReceivedRow NewdtCreditNoteReceivedRow() { return (dtCreditNoteReceivedRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row already owned by a table.
            /// </summary>
            public void AdddtCreditNoteReceivedRow(dtCreditNoteReceivedRow row) { Rows.Add(row); }

            public void RemovedtCreditNoteReceivedRow(dtCreditNoteReceivedRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dtCreditNoteReceivedDataTable clone = (dtCreditNoteReceivedDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new dtCreditNoteReceivedDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtCreditNoteReceivedRow(builder); }

            protected override Type GetRowType() { return typeof(dtCreditNoteReceivedRow); }
        }

        /// <summary>A row of the dtCreditNoteReceived table.</summary>
        public partial class dtCreditNoteReceivedRow : DataRow
        {
            /// <summary>
            /// No typed properties here.
            /// </summary>
            private readonly dtCreditNoteReceivedDataTable _table;

            internal dtCreditNoteReceivedRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtCreditNoteReceivedDataTable)Table;
            }
        }

        /// <summary>The dtCreditNoteIssued table.</summary>
        [Serializable]
        public partial class dtCreditNoteIssuedDataTable : TypedTableBase<dtCreditNoteIssuedRow>
        {

            /// <summary>
            /// Only the name is set.
            /// </summary>
            public dtCreditNoteIssuedDataTable()
            {
                TableName = "dtCreditNoteIssued";
            }

            protected dtCreditNoteIssuedDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// No fields to rebind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public dtCreditNoteIssuedRow this[int index] { get { return (dtCreditNoteIssuedRow)Rows[index]; } }

            public dtCreditNoteIssuedRow NewdtCreditNoteIssuedRow() { return (dtCreditNoteIssuedRow)NewRow(); }

            public void AdddtCreditNoteIssuedRow(dtCreditNoteIssuedRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out without leaving a Deleted entry.
            /// </summary>
            public void RemovedtCreditNoteIssuedRow(dtCreditNoteIssuedRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // base.Clone copies the columns, and the rows stay behind.
                dtCreditNoteIssuedDataTable clone = (dtCreditNoteIssuedDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtCreditNoteIssuedDataTable(); }

            /// <summary>
            /// Every row is a dtCreditNoteIssuedRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtCreditNoteIssuedRow(builder); }

            protected override Type GetRowType() { return typeof(dtCreditNoteIssuedRow); }
        }

        /// <summary>A row of the dtCreditNoteIssued table.</summary>
        public partial class dtCreditNoteIssuedRow : DataRow
        {
            private readonly dtCreditNoteIssuedDataTable _table;

            internal dtCreditNoteIssuedRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtCreditNoteIssuedDataTable)Table;
            }
        }

        /// <summary>The dtDebitNoteReceived table.</summary>
        [Serializable]
        public partial class dtDebitNoteReceivedDataTable : TypedTableBase<dtDebitNoteReceivedRow>
        {

            /// <summary>
            /// A named table with no declared columns.
            /// </summary>
            public dtDebitNoteReceivedDataTable()
            {
                TableName = "dtDebitNoteReceived";
            }

            protected dtDebitNoteReceivedDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The name, columns and rows come from the stream.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public dtDebitNoteReceivedRow this[int index] { get { return (dtDebitNoteReceivedRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached until added.
            /// </summary>
            public dtDebitNoteReceivedRow NewdtDebitNoteReceivedRow() { return (dtDebitNoteReceivedRow)NewRow(); }

            public void AdddtDebitNoteReceivedRow(dtDebitNoteReceivedRow row) { Rows.Add(row); }

            public void RemovedtDebitNoteReceivedRow(dtDebitNoteReceivedRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dtDebitNoteReceivedDataTable clone = (dtDebitNoteReceivedDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy produce this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new dtDebitNoteReceivedDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtDebitNoteReceivedRow(builder); }

            protected override Type GetRowType() { return typeof(dtDebitNoteReceivedRow); }
        }

        /// <summary>A row of the dtDebitNoteReceived table.</summary>
        public partial class dtDebitNoteReceivedRow : DataRow
        {
            private readonly dtDebitNoteReceivedDataTable _table;

            internal dtDebitNoteReceivedRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is always dtDebitNoteReceivedDataTable here.
                _table = (dtDebitNoteReceivedDataTable)Table;
            }
        }

        /// <summary>The dtDebitNoteIssued table.</summary>
        [Serializable]
        public partial class dtDebitNoteIssuedDataTable : TypedTableBase<dtDebitNoteIssuedRow>
        {

            /// <summary>
            /// Sets only the name.
            /// </summary>
            public dtDebitNoteIssuedDataTable()
            {
                TableName = "dtDebitNoteIssued";
            }

            protected dtDebitNoteIssuedDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to bind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Can return Deleted rows.
            /// </summary>
            public dtDebitNoteIssuedRow this[int index] { get { return (dtDebitNoteIssuedRow)Rows[index]; } }

            public dtDebitNoteIssuedRow NewdtDebitNoteIssuedRow() { return (dtDebitNoteIssuedRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a foreign row.
            /// </summary>
            public void AdddtDebitNoteIssuedRow(dtDebitNoteIssuedRow row) { Rows.Add(row); }

            public void RemovedtDebitNoteIssuedRow(dtDebitNoteIssuedRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has no rows.
                dtDebitNoteIssuedDataTable clone = (dtDebitNoteIssuedDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dtDebitNoteIssuedDataTable(); }

            /// <summary>
            /// Rows here are dtDebitNoteIssuedRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dtDebitNoteIssuedRow(builder); }

            protected override Type GetRowType() { return typeof(dtDebitNoteIssuedRow); }
        }

        /// <summary>A row of the dtDebitNoteIssued table.</summary>
        public partial class dtDebitNoteIssuedRow : DataRow
        {
            private readonly dtDebitNoteIssuedDataTable _table;

            internal dtDebitNoteIssuedRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dtDebitNoteIssuedDataTable)Table;
            }
        }

        /// <summary>The v_POSBillVoid table.</summary>
        [Serializable]
        public partial class v_POSBillVoidDataTable : TypedTableBase<v_POSBillVoidRow>
        {

            /// <summary>
            /// Name only; the columns come from a load.
            /// </summary>
            public v_POSBillVoidDataTable()
            {
                TableName = "v_POSBillVoid";
            }

            protected v_POSBillVoidDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Restores everything from the stream.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_POSBillVoidRow this[int index] { get { return (v_POSBillVoidRow)Rows[index]; } }

            public v_POSBillVoidRow Newv_POSBillVoidRow() { return (v_POSBillVoidRow)NewRow(); }

            public void Addv_POSBillVoidRow(v_POSBillVoidRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row immediately.
            /// </summary>
            public void Removev_POSBillVoidRow(v_POSBillVoidRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_POSBillVoidDataTable clone = (v_POSBillVoidDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return v_POSBillVoidDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_POSBillVoidDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSBillVoidRow(builder); }

            protected override Type GetRowType() { return typeof(v_POSBillVoidRow); }
        }

        /// <summary>A row of the v_POSBillVoid table.</summary>
        public partial class v_POSBillVoidRow : DataRow
        {
            /// <summary>
            /// Values are read by column name through the base indexer.
            /// </summary>
            private readonly v_POSBillVoidDataTable _table;

            internal v_POSBillVoidRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSBillVoidDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseVoidBillCollection table.</summary>
        [Serializable]
        public partial class v_DayWiseVoidBillCollectionDataTable : TypedTableBase<v_DayWiseVoidBillCollectionRow>
        {

            /// <summary>
            /// Sets the name alone.
            /// </summary>
            public v_DayWiseVoidBillCollectionDataTable()
            {
                TableName = "v_DayWiseVoidBillCollection";
            }

            protected v_DayWiseVoidBillCollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty, since no column fields exist.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public v_DayWiseVoidBillCollectionRow this[int index] { get { return (v_DayWiseVoidBillCollectionRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached.
            /// </summary>
            public v_DayWiseVoidBillCollectionRow Newv_DayWiseVoidBillCollectionRow() { return (v_DayWiseVoidBillCollectionRow)NewRow(); }

            public void Addv_DayWiseVoidBillCollectionRow(v_DayWiseVoidBillCollectionRow row) { Rows.Add(row); }

            public void Removev_DayWiseVoidBillCollectionRow(v_DayWiseVoidBillCollectionRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy keeps the columns only.
                v_DayWiseVoidBillCollectionDataTable clone = (v_DayWiseVoidBillCollectionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DayWiseVoidBillCollectionDataTable(); }

            /// <summary>
            /// Every row is a v_DayWiseVoidBillCollectionRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseVoidBillCollectionRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseVoidBillCollectionRow); }
        }

        /// <summary>A row of the v_DayWiseVoidBillCollection table.</summary>
        public partial class v_DayWiseVoidBillCollectionRow : DataRow
        {
            private readonly v_DayWiseVoidBillCollectionDataTable _table;

            internal v_DayWiseVoidBillCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseVoidBillCollectionDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseVoidDepRefBillCollection table.</summary>
        [Serializable]
        public partial class v_DayWiseVoidDepRefBillCollectionDataTable : TypedTableBase<v_DayWiseVoidDepRefBillCollectionRow>
        {

            /// <summary>
            /// A named table with no declared columns.
            /// </summary>
            public v_DayWiseVoidDepRefBillCollectionDataTable()
            {
                TableName = "v_DayWiseVoidDepRefBillCollection";
            }

            protected v_DayWiseVoidDepRefBillCollectionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream restores schema and rows.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWiseVoidDepRefBillCollectionRow this[int index] { get { return (v_DayWiseVoidDepRefBillCollectionRow)Rows[index]; } }

            public v_DayWiseVoidDepRefBillCollectionRow Newv_DayWiseVoidDepRefBillCollectionRow() { return (v_DayWiseVoidDepRefBillCollectionRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row already in a table.
            /// </summary>
            public void Addv_DayWiseVoidDepRefBillCollectionRow(v_DayWiseVoidDepRefBillCollectionRow row) { Rows.Add(row); }

            public void Removev_DayWiseVoidDepRefBillCollectionRow(v_DayWiseVoidDepRefBillCollectionRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseVoidDepRefBillCollectionDataTable clone = (v_DayWiseVoidDepRefBillCollectionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy produce this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseVoidDepRefBillCollectionDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseVoidDepRefBillCollectionRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseVoidDepRefBillCollectionRow); }
        }

        /// <summary>A row of the v_DayWiseVoidDepRefBillCollection table.</summary>
        public partial class v_DayWiseVoidDepRefBillCollectionRow : DataRow
        {
            private readonly v_DayWiseVoidDepRefBillCollectionDataTable _table;

            internal v_DayWiseVoidDepRefBillCollectionRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds because rows come only from NewRowFromBuilder.
                _table = (v_DayWiseVoidDepRefBillCollectionDataTable)Table;
            }
        }

        /// <summary>The v_POSBillHold table.</summary>
        [Serializable]
        public partial class v_POSBillHoldDataTable : TypedTableBase<v_POSBillHoldRow>
        {

            /// <summary>
            /// Only the name is set.
            /// </summary>
            public v_POSBillHoldDataTable()
            {
                TableName = "v_POSBillHold";
            }

            protected v_POSBillHoldDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// No fields to bind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Can return a Deleted row.
            /// </summary>
            public v_POSBillHoldRow this[int index] { get { return (v_POSBillHoldRow)Rows[index]; } }

            public v_POSBillHoldRow Newv_POSBillHoldRow() { return (v_POSBillHoldRow)NewRow(); }

            public void Addv_POSBillHoldRow(v_POSBillHoldRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out at once.
            /// </summary>
            public void Removev_POSBillHoldRow(v_POSBillHoldRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has no rows.
                v_POSBillHoldDataTable clone = (v_POSBillHoldDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_POSBillHoldDataTable(); }

            /// <summary>
            /// Rows here are v_POSBillHoldRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSBillHoldRow(builder); }

            protected override Type GetRowType() { return typeof(v_POSBillHoldRow); }
        }

        /// <summary>A row of the v_POSBillHold table.</summary>
        public partial class v_POSBillHoldRow : DataRow
        {
            private readonly v_POSBillHoldDataTable _table;

            internal v_POSBillHoldRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_POSBillHoldDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseDiscountedBills table.</summary>
        [Serializable]
        public partial class v_DayWiseDiscountedBillsDataTable : TypedTableBase<v_DayWiseDiscountedBillsRow>
        {

            /// <summary>
            /// Sets only the name.
            /// </summary>
            public v_DayWiseDiscountedBillsDataTable()
            {
                TableName = "v_DayWiseDiscountedBills";
            }

            protected v_DayWiseDiscountedBillsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Restores name, columns and rows.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWiseDiscountedBillsRow this[int index] { get { return (v_DayWiseDiscountedBillsRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached until added.
            /// </summary>
            public v_DayWiseDiscountedBillsRow Newv_DayWiseDiscountedBillsRow() { return (v_DayWiseDiscountedBillsRow)NewRow(); }

            public void Addv_DayWiseDiscountedBillsRow(v_DayWiseDiscountedBillsRow row) { Rows.Add(row); }

            public void Removev_DayWiseDiscountedBillsRow(v_DayWiseDiscountedBillsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseDiscountedBillsDataTable clone = (v_DayWiseDiscountedBillsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseDiscountedBillsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseDiscountedBillsRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseDiscountedBillsRow); }
        }

        /// <summary>A row of the v_DayWiseDiscountedBills table.</summary>
        public partial class v_DayWiseDiscountedBillsRow : DataRow
        {
            /// <summary>
            /// No typed properties, so columns are read by name.
            /// </summary>
            private readonly v_DayWiseDiscountedBillsDataTable _table;

            internal v_DayWiseDiscountedBillsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseDiscountedBillsDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseDuplicateBills table.</summary>
        [Serializable]
        public partial class v_DayWiseDuplicateBillsDataTable : TypedTableBase<v_DayWiseDuplicateBillsRow>
        {

            /// <summary>
            /// Named only.
            /// </summary>
            public v_DayWiseDuplicateBillsDataTable()
            {
                TableName = "v_DayWiseDuplicateBills";
            }

            protected v_DayWiseDuplicateBillsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to rebind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public v_DayWiseDuplicateBillsRow this[int index] { get { return (v_DayWiseDuplicateBillsRow)Rows[index]; } }

            public v_DayWiseDuplicateBillsRow Newv_DayWiseDuplicateBillsRow() { return (v_DayWiseDuplicateBillsRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a foreign or already added row.
            /// </summary>
            public void Addv_DayWiseDuplicateBillsRow(v_DayWiseDuplicateBillsRow row) { Rows.Add(row); }

            public void Removev_DayWiseDuplicateBillsRow(v_DayWiseDuplicateBillsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy keeps the columns without the rows.
                v_DayWiseDuplicateBillsDataTable clone = (v_DayWiseDuplicateBillsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DayWiseDuplicateBillsDataTable(); }

            /// <summary>
            /// Every row is a v_DayWiseDuplicateBillsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseDuplicateBillsRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseDuplicateBillsRow); }
        }

        /// <summary>A row of the v_DayWiseDuplicateBills table.</summary>
        public partial class v_DayWiseDuplicateBillsRow : DataRow
        {
            private readonly v_DayWiseDuplicateBillsDataTable _table;

            internal v_DayWiseDuplicateBillsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseDuplicateBillsDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseDuplicateDepRefBills table.</summary>
        [Serializable]
        public partial class v_DayWiseDuplicateDepRefBillsDataTable : TypedTableBase<v_DayWiseDuplicateDepRefBillsRow>
        {

            /// <summary>
            /// Sets the name alone.
            /// </summary>
            public v_DayWiseDuplicateDepRefBillsDataTable()
            {
                TableName = "v_DayWiseDuplicateDepRefBills";
            }

            protected v_DayWiseDuplicateDepRefBillsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream supplies the schema and rows.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWiseDuplicateDepRefBillsRow this[int index] { get { return (v_DayWiseDuplicateDepRefBillsRow)Rows[index]; } }

            public v_DayWiseDuplicateDepRefBillsRow Newv_DayWiseDuplicateDepRefBillsRow() { return (v_DayWiseDuplicateDepRefBillsRow)NewRow(); }

            public void Addv_DayWiseDuplicateDepRefBillsRow(v_DayWiseDuplicateDepRefBillsRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row immediately.
            /// </summary>
            public void Removev_DayWiseDuplicateDepRefBillsRow(v_DayWiseDuplicateDepRefBillsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseDuplicateDepRefBillsDataTable clone = (v_DayWiseDuplicateDepRefBillsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy produce this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseDuplicateDepRefBillsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseDuplicateDepRefBillsRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseDuplicateDepRefBillsRow); }
        }

        /// <summary>A row of the v_DayWiseDuplicateDepRefBills table.</summary>
        public partial class v_DayWiseDuplicateDepRefBillsRow : DataRow
        {
            private readonly v_DayWiseDuplicateDepRefBillsDataTable _table;

            internal v_DayWiseDuplicateDepRefBillsRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is always v_DayWiseDuplicateDepRefBillsDataTable here.
                _table = (v_DayWiseDuplicateDepRefBillsDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseDuplicatePTCBills table.</summary>
        [Serializable]
        public partial class v_DayWiseDuplicatePTCBillsDataTable : TypedTableBase<v_DayWiseDuplicatePTCBillsRow>
        {

            /// <summary>
            /// Only the name; no columns are declared.
            /// </summary>
            public v_DayWiseDuplicatePTCBillsDataTable()
            {
                TableName = "v_DayWiseDuplicatePTCBills";
            }

            protected v_DayWiseDuplicatePTCBillsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty, since no fields are declared.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Can return Deleted rows.
            /// </summary>
            public v_DayWiseDuplicatePTCBillsRow this[int index] { get { return (v_DayWiseDuplicatePTCBillsRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached.
            /// </summary>
            public v_DayWiseDuplicatePTCBillsRow Newv_DayWiseDuplicatePTCBillsRow() { return (v_DayWiseDuplicatePTCBillsRow)NewRow(); }

            public void Addv_DayWiseDuplicatePTCBillsRow(v_DayWiseDuplicatePTCBillsRow row) { Rows.Add(row); }

            public void Removev_DayWiseDuplicatePTCBillsRow(v_DayWiseDuplicatePTCBillsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has no rows.
                v_DayWiseDuplicatePTCBillsDataTable clone = (v_DayWiseDuplicatePTCBillsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DayWiseDuplicatePTCBillsDataTable(); }

            /// <summary>
            /// Rows here are v_DayWiseDuplicatePTCBillsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseDuplicatePTCBillsRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseDuplicatePTCBillsRow); }
        }

        /// <summary>A row of the v_DayWiseDuplicatePTCBills table.</summary>
        public partial class v_DayWiseDuplicatePTCBillsRow : DataRow
        {
            private readonly v_DayWiseDuplicatePTCBillsDataTable _table;

            internal v_DayWiseDuplicatePTCBillsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseDuplicatePTCBillsDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseDuplicateGVBills table.</summary>
        [Serializable]
        public partial class v_DayWiseDuplicateGVBillsDataTable : TypedTableBase<v_DayWiseDuplicateGVBillsRow>
        {

            /// <summary>
            /// Sets only the name.
            /// </summary>
            public v_DayWiseDuplicateGVBillsDataTable()
            {
                TableName = "v_DayWiseDuplicateGVBills";
            }

            protected v_DayWiseDuplicateGVBillsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Restores everything from the stream.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWiseDuplicateGVBillsRow this[int index] { get { return (v_DayWiseDuplicateGVBillsRow)Rows[index]; } }

            public v_DayWiseDuplicateGVBillsRow Newv_DayWiseDuplicateGVBillsRow() { return (v_DayWiseDuplicateGVBillsRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row already owned by a table.
            /// </summary>
            public void Addv_DayWiseDuplicateGVBillsRow(v_DayWiseDuplicateGVBillsRow row) { Rows.Add(row); }

            public void Removev_DayWiseDuplicateGVBillsRow(v_DayWiseDuplicateGVBillsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseDuplicateGVBillsDataTable clone = (v_DayWiseDuplicateGVBillsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseDuplicateGVBillsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseDuplicateGVBillsRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseDuplicateGVBillsRow); }
        }

        /// <summary>A row of the v_DayWiseDuplicateGVBills table.</summary>
        public partial class v_DayWiseDuplicateGVBillsRow : DataRow
        {
            /// <summary>
            /// No typed properties here.
            /// </summary>
            private readonly v_DayWiseDuplicateGVBillsDataTable _table;

            internal v_DayWiseDuplicateGVBillsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseDuplicateGVBillsDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseDiscountSummary table.</summary>
        [Serializable]
        public partial class v_DayWiseDiscountSummaryDataTable : TypedTableBase<v_DayWiseDiscountSummaryRow>
        {

            /// <summary>
            /// Named only.
            /// </summary>
            public v_DayWiseDiscountSummaryDataTable()
            {
                TableName = "v_DayWiseDiscountSummary";
            }

            protected v_DayWiseDiscountSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// No fields to bind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public v_DayWiseDiscountSummaryRow this[int index] { get { return (v_DayWiseDiscountSummaryRow)Rows[index]; } }

            public v_DayWiseDiscountSummaryRow Newv_DayWiseDiscountSummaryRow() { return (v_DayWiseDiscountSummaryRow)NewRow(); }

            public void Addv_DayWiseDiscountSummaryRow(v_DayWiseDiscountSummaryRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out without leaving a Deleted entry.
            /// </summary>
            public void Removev_DayWiseDiscountSummaryRow(v_DayWiseDiscountSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy keeps the columns only.
                v_DayWiseDiscountSummaryDataTable clone = (v_DayWiseDiscountSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DayWiseDiscountSummaryDataTable(); }

            /// <summary>
            /// Every row is a v_DayWiseDiscountSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseDiscountSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseDiscountSummaryRow); }
        }

        /// <summary>A row of the v_DayWiseDiscountSummary table.</summary>
        public partial class v_DayWiseDiscountSummaryRow : DataRow
        {
            private readonly v_DayWiseDiscountSummaryDataTable _table;

            internal v_DayWiseDiscountSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseDiscountSummaryDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseDiscountDetail table.</summary>
        [Serializable]
        public partial class v_DayWiseDiscountDetailDataTable : TypedTableBase<v_DayWiseDiscountDetailRow>
        {

            /// <summary>
            /// Sets the name alone.
            /// </summary>
            public v_DayWiseDiscountDetailDataTable()
            {
                TableName = "v_DayWiseDiscountDetail";
            }

            protected v_DayWiseDiscountDetailDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The name, columns and rows come from the stream.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWiseDiscountDetailRow this[int index] { get { return (v_DayWiseDiscountDetailRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached until added.
            /// </summary>
            public v_DayWiseDiscountDetailRow Newv_DayWiseDiscountDetailRow() { return (v_DayWiseDiscountDetailRow)NewRow(); }

            public void Addv_DayWiseDiscountDetailRow(v_DayWiseDiscountDetailRow row) { Rows.Add(row); }

            public void Removev_DayWiseDiscountDetailRow(v_DayWiseDiscountDetailRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_DayWiseDiscountDetailDataTable clone = (v_DayWiseDiscountDetailDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy produce this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseDiscountDetailDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseDiscountDetailRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseDiscountDetailRow); }
        }

        /// <summary>A row of the v_DayWiseDiscountDetail table.</summary>
        public partial class v_DayWiseDiscountDetailRow : DataRow
        {
            private readonly v_DayWiseDiscountDetailDataTable _table;

            internal v_DayWiseDiscountDetailRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds because rows come only from NewRowFromBuilder.
                _table = (v_DayWiseDiscountDetailDataTable)Table;
            }
        }

        /// <summary>The dsMType table.</summary>
        [Serializable]
        public partial class dsMTypeDataTable : TypedTableBase<dsMTypeRow>
        {

            /// <summary>
            /// Only the name is set.
            /// </summary>
            public dsMTypeDataTable()
            {
                TableName = "dsMType";
            }

            protected dsMTypeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Nothing to rebind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Can return a Deleted row.
            /// </summary>
            public dsMTypeRow this[int index] { get { return (dsMTypeRow)Rows[index]; } }

            public dsMTypeRow NewdsMTypeRow() { return (dsMTypeRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a foreign row.
            /// </summary>
            public void AdddsMTypeRow(dsMTypeRow row) { Rows.Add(row); }

            public void RemovedsMTypeRow(dsMTypeRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has no rows.
                dsMTypeDataTable clone = (dsMTypeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new dsMTypeDataTable(); }

            /// <summary>
            /// Rows here are dsMTypeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsMTypeRow(builder); }

            protected override Type GetRowType() { return typeof(dsMTypeRow); }
        }

        /// <summary>A row of the dsMType table.</summary>
        public partial class dsMTypeRow : DataRow
        {
            private readonly dsMTypeDataTable _table;

            internal dsMTypeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsMTypeDataTable)Table;
            }
        }

        /// <summary>The dsLType table.</summary>
        [Serializable]
        public partial class dsLTypeDataTable : TypedTableBase<dsLTypeRow>
        {

            /// <summary>
            /// Sets only the name.
            /// </summary>
            public dsLTypeDataTable()
            {
                TableName = "dsLType";
            }

            protected dsLTypeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Restores schema and rows.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public dsLTypeRow this[int index] { get { return (dsLTypeRow)Rows[index]; } }

            public dsLTypeRow NewdsLTypeRow() { return (dsLTypeRow)NewRow(); }

            public void AdddsLTypeRow(dsLTypeRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row immediately.
            /// </summary>
            public void RemovedsLTypeRow(dsLTypeRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                dsLTypeDataTable clone = (dsLTypeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return dsLTypeDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new dsLTypeDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new dsLTypeRow(builder); }

            protected override Type GetRowType() { return typeof(dsLTypeRow); }
        }

        /// <summary>A row of the dsLType table.</summary>
        public partial class dsLTypeRow : DataRow
        {
            /// <summary>
            /// Values are read by column name.
            /// </summary>
            private readonly dsLTypeDataTable _table;

            internal dsLTypeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (dsLTypeDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseTaxSummary table.</summary>
        [Serializable]
        public partial class v_DayWiseTaxSummaryDataTable : TypedTableBase<v_DayWiseTaxSummaryRow>
        {

            /// <summary>
            /// A named table with no declared columns.
            /// </summary>
            public v_DayWiseTaxSummaryDataTable()
            {
                TableName = "v_DayWiseTaxSummary";
            }

            protected v_DayWiseTaxSummaryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// Empty, since no fields exist.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Throws IndexOutOfRangeException outside 0 to Count-1.
            /// </summary>
            public v_DayWiseTaxSummaryRow this[int index] { get { return (v_DayWiseTaxSummaryRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached.
            /// </summary>
            public v_DayWiseTaxSummaryRow Newv_DayWiseTaxSummaryRow() { return (v_DayWiseTaxSummaryRow)NewRow(); }

            public void Addv_DayWiseTaxSummaryRow(v_DayWiseTaxSummaryRow row) { Rows.Add(row); }

            public void Removev_DayWiseTaxSummaryRow(v_DayWiseTaxSummaryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy keeps the columns only.
                v_DayWiseTaxSummaryDataTable clone = (v_DayWiseTaxSummaryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DayWiseTaxSummaryDataTable(); }

            /// <summary>
            /// Every row is a v_DayWiseTaxSummaryRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseTaxSummaryRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseTaxSummaryRow); }
        }

        /// <summary>A row of the v_DayWiseTaxSummary table.</summary>
        public partial class v_DayWiseTaxSummaryRow : DataRow
        {
            private readonly v_DayWiseTaxSummaryDataTable _table;

            internal v_DayWiseTaxSummaryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseTaxSummaryDataTable)Table;
            }
        }

        /// <summary>The v_POSStlm table.</summary>
        [Serializable]
        public partial class v_POSStlmDataTable : TypedTableBase<v_POSStlmRow>
        {

            /// <summary>
            /// Sets the name alone.
            /// </summary>
            public v_POSStlmDataTable()
            {
                TableName = "v_POSStlm";
            }

            protected v_POSStlmDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // The stream restores everything.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Counts Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_POSStlmRow this[int index] { get { return (v_POSStlmRow)Rows[index]; } }

            public v_POSStlmRow Newv_POSStlmRow() { return (v_POSStlmRow)NewRow(); }

            /// <summary>
            /// Throws ArgumentException for a row already in a table.
            /// </summary>
            public void Addv_POSStlmRow(v_POSStlmRow row) { Rows.Add(row); }

            public void Removev_POSStlmRow(v_POSStlmRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                v_POSStlmDataTable clone = (v_POSStlmDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy produce this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_POSStlmDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_POSStlmRow(builder); }

            protected override Type GetRowType() { return typeof(v_POSStlmRow); }
        }

        /// <summary>A row of the v_POSStlm table.</summary>
        public partial class v_POSStlmRow : DataRow
        {
            private readonly v_POSStlmDataTable _table;

            internal v_POSStlmRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is always v_POSStlmDataTable here.
                _table = (v_POSStlmDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseSaleOverTime table.</summary>
        [Serializable]
        public partial class v_DayWiseSaleOverTimeDataTable : TypedTableBase<v_DayWiseSaleOverTimeRow>
        {

            /// <summary>
            /// Only the name is set.
            /// </summary>
            public v_DayWiseSaleOverTimeDataTable()
            {
                TableName = "v_DayWiseSaleOverTime";
            }

            protected v_DayWiseSaleOverTimeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            /// <summary>
            /// No fields to bind.
            /// </summary>
            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Can return Deleted rows.
            /// </summary>
            public v_DayWiseSaleOverTimeRow this[int index] { get { return (v_DayWiseSaleOverTimeRow)Rows[index]; } }

            public v_DayWiseSaleOverTimeRow Newv_DayWiseSaleOverTimeRow() { return (v_DayWiseSaleOverTimeRow)NewRow(); }

            public void Addv_DayWiseSaleOverTimeRow(v_DayWiseSaleOverTimeRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out at once.
            /// </summary>
            public void Removev_DayWiseSaleOverTimeRow(v_DayWiseSaleOverTimeRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                // The copy has no rows.
                v_DayWiseSaleOverTimeDataTable clone = (v_DayWiseSaleOverTimeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new v_DayWiseSaleOverTimeDataTable(); }

            /// <summary>
            /// Rows here are v_DayWiseSaleOverTimeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseSaleOverTimeRow(builder); }

            protected override Type GetRowType() { return typeof(v_DayWiseSaleOverTimeRow); }
        }

        /// <summary>A row of the v_DayWiseSaleOverTime table.</summary>
        public partial class v_DayWiseSaleOverTimeRow : DataRow
        {
            private readonly v_DayWiseSaleOverTimeDataTable _table;

            internal v_DayWiseSaleOverTimeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (v_DayWiseSaleOverTimeDataTable)Table;
            }
        }

        /// <summary>The v_DayWiseOnlineSaleDetails table.</summary>
        [Serializable]
        public partial class v_DayWiseOnlineSaleDetailsDataTable : TypedTableBase<v_DayWiseOnlineSaleDetailsRow>
        {

            /// <summary>
            /// The last table, Tables[49], sets only its name.
            /// </summary>
            public v_DayWiseOnlineSaleDetailsDataTable()
            {
                TableName = "v_DayWiseOnlineSaleDetails";
            }

            protected v_DayWiseOnlineSaleDetailsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Restores name, columns and rows from the stream.
                InitVars();
            }

            internal void InitVars()
            {
            }


            /// <summary>
            /// Includes Deleted rows.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            public v_DayWiseOnlineSaleDetailsRow this[int index] { get { return (v_DayWiseOnlineSaleDetailsRow)Rows[index]; } }

            /// <summary>
            /// The new row is Detached until added.
            /// </summary>
            public v_DayWiseOnlineSaleDetailsRow Newv_DayWiseOnlineSaleDetailsRow() { return (v_DayWiseOnlineSaleDetailsRow)NewRow(); }

            public void Addv_DayWiseOnlineSaleDetailsRow(v_DayWiseOnlineSaleDetailsRow row) { Rows.Add(row); }

            public void Removev_DayWiseOnlineSaleDetailsRow(v_DayWiseOnlineSaleDetailsRow row) { Rows.Remove(row); }

            /// <summary>
            /// The copy keeps the columns without the rows.
            /// </summary>
            public override DataTable Clone()
            {
                v_DayWiseOnlineSaleDetailsDataTable clone = (v_DayWiseOnlineSaleDetailsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes Clone and Copy return this class.
            /// </summary>
            protected override DataTable CreateInstance() { return new v_DayWiseOnlineSaleDetailsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new v_DayWiseOnlineSaleDetailsRow(builder); }

            /// <summary>
            /// Must name the same row class that NewRowFromBuilder creates.
            /// </summary>
            protected override Type GetRowType() { return typeof(v_DayWiseOnlineSaleDetailsRow); }
        }

        /// <summary>A row of the v_DayWiseOnlineSaleDetails table.</summary>
        public partial class v_DayWiseOnlineSaleDetailsRow : DataRow
        {
            /// <summary>
            /// No typed properties, so values are read by column name.
            /// </summary>
            private readonly v_DayWiseOnlineSaleDetailsDataTable _table;

            internal v_DayWiseOnlineSaleDetailsRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds because only NewRowFromBuilder builds these rows.
                _table = (v_DayWiseOnlineSaleDetailsDataTable)Table;
            }
        }
    }
}
