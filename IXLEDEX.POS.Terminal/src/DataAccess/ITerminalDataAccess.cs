/*
 * Declares the data-access operations that the terminal business layer calls; UserInfo.Get
 * resolves it through the Unity container. Most queries take a column list, filter criteria and
 * sort order and return a DataSet, while others are keyed by terminal or setting id. The remaining
 * methods write opening and closing amounts, create and close sessions, add a terminal and store
 * device ports.
 */
using VeldeBex.Core;
using System.Data;

namespace IXLEDEX.POS.Terminal.DataAccess
{
    public interface ITerminalDataAccess
    {
        //POSSettlement
        DataSet GetPOSSessionInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        //Function to get the stock point information//
        DataSet GetStockPointInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        //Function to get the terminal information//
        DataSet GetTerminalInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        DataSet GetTerminalVFDSetting(int terminalId);

        //POSSettelement  //
        DataSet GetPOSSettlements(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);

        /// <summary>
        /// Unlike the other column, filter and sort queries, this returns a single bill number
        /// string rather than a DataSet.
        /// </summary>
        string GetBillNo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);

        DataSet GetLastInvoice();

        DataSet GetHeldInvoices();

        DataSet GetPrinters();

        /// <summary>
        /// Returns only a count of the held bills that match the criteria, whereas GetHeldInvoices
        /// returns the rows themselves.
        /// </summary>
        int GetNoOfBillsOnHold(FilterCriteria criteria);

        // POSUserInfo //
        DataSet GetUserInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        // POS_ModeOfPayment
        DataSet GetMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        DataSet GetBelroZaMOP(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        //POSCurrentTerminal//
        void SetOpeningAmt(int currentSessionId, decimal? openingAmt);

        void SetClosingAmt(int currentSessionId, decimal? closingAmt);

        int CreateSession(int terminalId, string status, System.DateTime openOn, int openById);

        /// <summary>
        /// Closing takes the session's start and end bill numbers, and passes the blind-close
        /// choice as an int rather than a bool, as InsertCurrentTerminal does with isActive.
        /// </summary>
        void CloseSession(int terminalId, int sessionId, string startBillNo, string endBillNo, System.DateTime closedOn, int closedById, int isBlindClose);

        void InsertCurrentTerminal(string terminalName, string initial, int isActive, System.DateTime createdOn, int createdById);

        DataSet GetLastBillInCurrentTerminal(int terminalId);
        DataSet GetPlutusInformationInCurrentTerminal(int terminalId);
        /// <summary>
        /// VFD settings come in two parts, a master and a detail, and both are fetched by the same
        /// setting id.
        /// </summary>
        DataSet GetVFDSettingMaster(int vfdSettingId);
        DataSet GetVFDSettingDetail(int vfdSettingId);

        /// <summary>
        /// Both port names are written in one call, matching the settable RFIDPort and VFDPort on
        /// ICurrentTerminal.
        /// </summary>
        void UpdateCurrentTerminalDevices(int terminalId, string RFIDPort, string VFDPort);
        string GetLastSlipNoInCurrentTerminal(int terminalId);
    }
}
