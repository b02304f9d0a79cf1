/*
 * Saves report layouts to SQL Server. Save calls an update or insert stored procedure, chosen by
 * the sign of the layout Id, and returns the Id. SaveLayoutData replaces the layout's binary data
 * by deleting and re-inserting its row in one transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using VeldeBex.Core;

namespace Common.ReportLayout.DataAccess.SQL
{
    /// <summary>
    /// Saving of report layouts and their data on SQL Server.
    /// </summary>
    public partial class ReportLayoutDataAccess
    {
        /// <summary>
        /// Inserts (layoutId of 0 or less) or updates a layout without its data; returns its id.
        /// </summary>
        public int Save(int layoutId, string Category, string layoutName, string printingMode, string dllName, string className,
            string owner, string printingVersion, int extinct, int? pageBreakAt, int createdBy, DateTime createdOn,
            int modifiedBy, DateTime modifiedOn, long dataVersion)
        {
            // A positive Id updates; zero or a negative Id inserts, so -1 and 0 both create a new
            // layout.
            DbCommand cmd = POSDB.GetStoredProcCommand(layoutId > 0 ? "P_REPORTLAYOUT_UPD" : "P_REPORTLAYOUT_INS");
            // On update the Id is an input; on insert it is added later as an output.
            if (layoutId > 0)
                POSDB.AddInParameter(cmd, "@LayoutId", DbType.Int32, layoutId);
            POSDB.AddInParameter(cmd, "@LayoutName", DbType.String, layoutName);
            POSDB.AddInParameter(cmd, "@PrintingMode", DbType.String, printingMode);
            POSDB.AddInParameter(cmd, "@LayoutOwner", DbType.String, owner);
            POSDB.AddInParameter(cmd, "@Category", DbType.String, Category);
            POSDB.AddInParameter(cmd, "@Extinct", DbType.Int32, extinct);
            POSDB.AddInParameter(cmd, "@TextReportDllName", DbType.String, dllName);
            POSDB.AddInParameter(cmd, "@TextReportClassName", DbType.String, className);
            POSDB.AddInParameter(cmd, "@PrintingVersion", DbType.String, printingVersion);
            // A null page break is sent as DBNull rather than as a value.
            POSDB.AddInParameter(cmd, "@TextReportPageBreakAt", DbType.Int32, (object)pageBreakAt ?? DBNull.Value);
            // The update ignores the creation values and returns the caller's Id unchanged.
            if (layoutId > 0)
            {
                POSDB.AddInParameter(cmd, "@LastModifiedById", DbType.Int32, modifiedBy);
                POSDB.AddInParameter(cmd, "@LastModifiedOn", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(cmd, "@DataVersion", DbType.Int64, dataVersion);
                POSDB.ExecuteNonQuery(cmd);
                return layoutId;
            }
            // The insert sends no modification values and no data version.
            POSDB.AddInParameter(cmd, "@CreatedById", DbType.Int32, createdBy);
            POSDB.AddInParameter(cmd, "@CreatedOn", DbType.DateTime, createdOn);
            // Size 4 matches the four bytes of an Int32.
            POSDB.AddOutParameter(cmd, "@LayoutId", DbType.Int32, 4);
            POSDB.ExecuteNonQuery(cmd);
            return Convert.ToInt32(POSDB.GetParameterValue(cmd, "@LayoutId"));
        }

        /// <summary>
        /// Replaces the layout's data in one transaction.
        /// </summary>
        public void SaveLayoutData(int layoutId, byte[] layoutData)
        {
            // If the insert throws, Complete is never reached and disposing the scope rolls back
            // the delete as well, so the old data remains.
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                DbCommand delete = POSDB.GetSqlStringCommand("DELETE FROM ReportLayoutData WHERE LayoutId = @LayoutId");
                POSDB.AddInParameter(delete, "@LayoutId", DbType.Int32, layoutId);
                // The delete removes every existing data row for the layout, so the insert leaves
                // exactly one.
                POSDB.ExecuteNonQuery(delete);

                DbCommand insert = POSDB.GetSqlStringCommand("INSERT INTO ReportLayoutData (LayoutId, LayoutData) VALUES (@LayoutId, @LayoutData)");
                POSDB.AddInParameter(insert, "@LayoutId", DbType.Int32, layoutId);
                // The whole array goes in one parameter, not in chunks.
                POSDB.AddInParameter(insert, "@LayoutData", DbType.Binary, layoutData);
                POSDB.ExecuteNonQuery(insert);
                scope.Complete();
            }
        }
    }
}
