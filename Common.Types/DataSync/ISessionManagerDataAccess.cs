/*
 * Declares the storage calls behind data exchange sessions, terminals, sites and licence data. A
 * session row is created under a caller-supplied id, which the later update and close calls take
 * again. Reads of sessions and web site info take the column list, filter and sort order also used
 * by the other data access interfaces. Several site, site parent and licence reads and writes come
 * in _Local and _Web forms.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace Common.Types.DataSync
{
    /// <summary>
    /// Data access of the data exchange sessions, sites and licence data.
    /// </summary>
    public interface ISessionManagerDataAccess
    {
        /// <summary>
        /// Returns nothing, so the caller owns the session id and must reuse it for UpdateLogFile,
        /// UpdateBackupStatus and CloseSession.
        /// </summary>
        void CreateSession(int sessionId, DateTime startTime, string runMode, string baseLogFile, string terminalName);
        void UpdateLogFile(string logFileName, int sessionId);
        void UpdateBackupStatus(string backupStatus, int sessionId);
        void CloseSession(int sessionId, DateTime closeTime);
        DataSet GetSessionInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        bool IsServiceInstalledInMultipleTerminal();
        /// <summary>
        /// Takes a nullable terminal id, unlike the plain int that GetCurrentTerminalId returns.
        /// </summary>
        void MarkCurrentTerminalAsServer(int? currentTerminalId, bool isServer);
        int GetCurrentTerminalId(string terminalName);
        string GetWebCPInHO();
        string GetWebCP();
        string GetWebCPInStore();
        DataSet GetSiteInfo_Web(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSiteParentInfo_Local();
        DataSet GetSiteParentInfo_Web();
        DataSet GetLicenseDetails();
        void UpdateSiteParent_Local(string licenseData);
        /// <summary>
        /// Writes the same two password settings as UpdateStoreParent_Web: nullable expiry days and
        /// a string flag.
        /// </summary>
        void UpdateSiteParentInfo_Local(int? passwordExpiryDays, string isStrongPassEnforced);
        DataSet GetSiteInfo_Local();
        void UpdateLICSACKData_Site_Web(int storeId, string licenseData);
        void UpdateSiteLICS_Local(string licenseData);
        void UpdateStoreParent_Web(int? passwordExpiryDays, string isStrongPassEnforced);
        /// <summary>
        /// Licence allocation is read here as raw bytes; UpdateLicenseAllocation_Web takes it as a
        /// string.
        /// </summary>
        byte[] GetLicenseAllocation_Local();
        DataSet GetLicenseData_Local();
        void UpdateLICSData_Siteparent_Web(string licenseData);
        void UpdateLicenseAllocation_Web(int storeId, string licenseAllocation);
        void UpdateLicsData(byte[] licsData);
        DataSet GetSite_Local(int siteCode);
        DataSet GetStoreParent_Local();
    }
}
