/*
 * Declares the alert contracts: the data access reads alerts as a DataSet by column list, filter
 * and sort order, while the disposable business interface reads the alerts of one receiver and one
 * priority as a DataTable.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace Common.Types.Alerts
{
    /// <summary>
    /// Data access of the alerts.
    /// </summary>
    public interface IAlertsDataAccess
    {
        DataSet GetAlertData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Both sides offer InsertAlert with and without a receiver.
        /// </summary>
        void InsertAlert(string code, string sender, string receiver, int priority, string alertText);
        void InsertAlert(string code, string sender, int priority, string alertText);
        void Update(string alertCode, int display, string receiver);
        /// <summary>
        /// The data access deletes by numeric id or by alert code; the business interface declares
        /// only the id form.
        /// </summary>
        void Delete(int alertId);
        void Delete(string alertCode);
    }

    /// <summary>
    /// Alerts shown to a receiver (a user or a terminal) by priority.
    /// </summary>
    public interface IAlerts : IDisposable
    {
        DataTable GetAlertData(string receiver, int priority);
        void Update(string alertCode, int display, string receiver);
        void InsertAlert(string alertCode, string sender, string receiver, int priority, string alertText);
        void InsertAlert(string alertCode, string sender, int priority, string alertText);
        void Delete(int alertId);
    }
}
