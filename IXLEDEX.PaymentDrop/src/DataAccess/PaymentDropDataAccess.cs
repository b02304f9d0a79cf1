/*
 * Reads and writes payment drops, their mode-of-payment lines and the denomination counts for each
 * line, using SQL views and stored procedures on POSDB. The read methods return view rows as
 * DataSets, except GetBelroZaMOP, which copies them into a typed collection. Save inserts or
 * updates the drop header and returns its id. BelroZaMOPSave then uses that id to replace all of
 * the drop's lines and counts. The order is: delete the counts of existing lines, delete the
 * lines, then insert each line with its counts. Amounts are written negated and read back through
 * abs().
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types.PaymentDrop;

namespace IXLEDEX.PaymentDrop.DataAccess
{
    /// <summary>
    /// GetDataSet and POSDB are inherited from DataAccessBaseSQL. Every query and procedure call
    /// here goes through them.
    /// </summary>
    public class PaymentDropDataAccess : DataAccessBaseSQL,IPaymentDropDataAccess
    {
        #region PaymentDrop Master Methods

        #region Public Methods
        public DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Terminal", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPaymentDropDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {            
            return GetDataSet("v_BelroZaDrop", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Reads the same view as GetPaymentDropDetails. The two return different rows only through
        /// the columns, filter and sort their callers pass.
        /// </summary>
        public DataSet GetPaymentDropList(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_BelroZaDrop", columns, criteria, sortOrder);
        }

        public DataSet GetMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_MOP", columnsToFetch, criteria, sortOrder);
        }

        public PaymentDropMOPCollection GetBelroZaMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Only the BelroZaMOP table of the new collection is filled. The query result is
            // expected to hold its rows in its first table.
            PaymentDropMOPCollection payDropMOPCollection = new PaymentDropMOPCollection();
            // Copies the view's rows into the typed BelroZaMOP table; columns the typed table lacks
            // are dropped rather than added, and existing keys are overwritten.
            payDropMOPCollection.BelroZaMOP.Merge(GetDataSet("v_BelroZaMOP", columnsToFetch, criteria, sortOrder).Tables[0], false, System.Data.MissingSchemaAction.Ignore);
            return payDropMOPCollection;
        }

        public DataSet GetBelroZaMOPCount(int belroZaDropId)
        {
            // Matches count rows to the drop's lines through v_POSPaymop, using EntryId equal to
            // the drop id and Source 'PayDrop'. It also renames PerUnitValue to Denomination,
            // NoOfUnit to Quantity and CountAmount to Amount, which are the column names
            // BelroZaMOPSave reads from its count table. abs() turns the negated stored values
            // positive again.
            return GetDataSet("Select MOPId,BelroZaMOPId, abs(PerUnitValue) as Denomination,NoOfUnit as Quantity,abs(CountAmount) as Amount, Remarks from v_BelroZaMOPCount where BelroZaMOPId in (select BelroZaMOPId from v_POSPaymop where EntryId = " + belroZaDropId + " and Source = 'PayDrop')");
        }

        /// <summary>
        /// Returns the id of the saved drop. For an update that is the id passed in; for an insert
        /// it is the id the procedure generates.
        /// </summary>
        public int Save(int paymentDropId, string docNo, DateTime docDate, int terminalId, int? sessionId, string remarks, decimal amount, DateTime createdOn, int createdBy, DateTime modifiedOn, int modifierId, Int64 dataVersion,int docSchemeId)
        {
            string strSPToExecute;
            DbCommand dbCmd;
            int intSavedRecordId = 0;
            // A positive id selects update, while zero or a negative id selects insert. For
            // example, 42 runs spBelroZaDropUpd and returns 42, and 0 runs spBelroZaDropIns and
            // returns its NewId.
            if (paymentDropId > 0)
            {
                strSPToExecute = "spBelroZaDropUpd";
                dbCmd = POSDB.GetStoredProcCommand(strSPToExecute);

                // Add input parameter
                POSDB.AddInParameter(dbCmd, "Id", DbType.Int32, paymentDropId);
                POSDB.AddInParameter(dbCmd, "DocNo", DbType.String, docNo);
                POSDB.AddInParameter(dbCmd, "DocDate", DbType.DateTime, docDate);
                POSDB.AddInParameter(dbCmd, "TerminalId", DbType.Int32, terminalId);
                POSDB.AddInParameter(dbCmd, "POSSessionId", DbType.Int32, sessionId);
                POSDB.AddInParameter(dbCmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
                POSDB.AddInParameter(dbCmd, "Amount", DbType.Decimal, amount);
                POSDB.AddInParameter(dbCmd, "LastModifiedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(dbCmd, "LastModifiedBy", DbType.Int32, createdBy);
                POSDB.AddInParameter(dbCmd, "DataVersion", DbType.Int64, dataVersion);
                POSDB.AddInParameter(dbCmd, "DocSchemeId", DbType.String, docSchemeId);
                POSDB.ExecuteNonQuery(dbCmd);
            }
            else
            {
                strSPToExecute = "spBelroZaDropIns";
                dbCmd = POSDB.GetStoredProcCommand(strSPToExecute);

                // Add input parameter
                POSDB.AddInParameter(dbCmd, "DocNo", DbType.String, docNo);
                POSDB.AddInParameter(dbCmd, "DocDate", DbType.DateTime, docDate);
                POSDB.AddInParameter(dbCmd, "TerminalId", DbType.Int32, terminalId);
                POSDB.AddInParameter(dbCmd, "POSSessionId", DbType.Int32, sessionId);
                POSDB.AddInParameter(dbCmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
                POSDB.AddInParameter(dbCmd, "Amount", DbType.Decimal, amount);
                POSDB.AddInParameter(dbCmd, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(dbCmd, "CreatedBy", DbType.Int32, createdBy);
                POSDB.AddInParameter(dbCmd, "DocSchemeId", DbType.String, docSchemeId);

                // NewId is only added on the insert path, and it is only read when paymentDropId
                // is not positive, so the read below always finds it.
                POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(dbCmd);
            }

            if (paymentDropId > 0)
                intSavedRecordId = paymentDropId;
            else
                intSavedRecordId = int.Parse(POSDB.GetParameterValue(dbCmd, "NewId").ToString());

            return intSavedRecordId;
        }


        /// <summary>
        /// Replaces every line and count of one drop instead of merging changes. Call it after
        /// Save, because a new drop needs the id Save returns.
        /// </summary>
        public void BelroZaMOPSave(int _paymentDropId, int? posSessionId, string docNo, DateTime docDate, PaymentDropMOPCollection.BelroZaMOPDataTable dtBelroZaMOP, DataTable dtBelroZaMOPCount)
        {
            string strSPToExecute;
            DbCommand dbCmd;
            int newId;
            // First pass: removes the denomination counts under each line that already has a
            // stored id, before the lines themselves are deleted.
            foreach (DataRow row in dtBelroZaMOP.Rows)
            {
                // Counts exist only for rows saved before; new rows have no BelroZaMOPId (null
                // reads as 0), so they are skipped.
                if (DBValueToCLRConverter.ToInt(row["BelroZaMOPId"], 0) > 0)
                {
                    strSPToExecute = "spBelroZaMOPCountDel";

                    dbCmd = POSDB.GetStoredProcCommand(strSPToExecute);

                    POSDB.AddInParameter(dbCmd, "BelroZaMOPId", DbType.Int32, row["BelroZaMOPId"]);
                    POSDB.AddInParameter(dbCmd, "POSSessionId", DbType.Int32, posSessionId);

                    // Execute the query
                    POSDB.ExecuteNonQuery(dbCmd);
                }
            }

            // Second step: deletes all of this drop's lines with source PayDrop, scoped by the
            // session id. This covers lines no longer present in the table.
            strSPToExecute = "spBelroZaMOPDel";

            dbCmd = POSDB.GetStoredProcCommand(strSPToExecute);

            POSDB.AddInParameter(dbCmd, "EntryId", DbType.Int32, _paymentDropId);
            POSDB.AddInParameter(dbCmd, "POSSessionId", DbType.Int32, posSessionId);            
            POSDB.AddInParameter(dbCmd, "Source", DbType.String, "PayDrop");
            POSDB.ExecuteNonQuery(dbCmd);


            // Every row is inserted as a new line, so each BelroZaMOPId changes on every save.
            foreach (DataRow row in dtBelroZaMOP.Rows)
            {
                strSPToExecute = "spBelroZaMOPIns";

                dbCmd = POSDB.GetStoredProcCommand(strSPToExecute);

                POSDB.AddInParameter(dbCmd, "POSSessionId", DbType.Int32, posSessionId);
                POSDB.AddInParameter(dbCmd, "Source", DbType.String, "PayDrop");
                POSDB.AddInParameter(dbCmd, "EntryId", DbType.Int32, _paymentDropId);
                POSDB.AddInParameter(dbCmd, "EntryDate", DbType.DateTime, docDate);
                POSDB.AddInParameter(dbCmd, "EntryNo", DbType.String, docNo);
                // Reads the MOPId, MOPName, ShortCode, Type, CurrencyId, DisplayOrder, Amount and
                // IsCountApplicable columns from each row, so the table must contain them.
                POSDB.AddInParameter(dbCmd, "MOPId", DbType.String, row["MOPId"]);
                POSDB.AddInParameter(dbCmd, "MOPDesc", DbType.String, row["MOPName"]);
                POSDB.AddInParameter(dbCmd, "MOPShortCode", DbType.String, row["ShortCode"]);
                POSDB.AddInParameter(dbCmd, "MOPType", DbType.String, row["Type"]);
                POSDB.AddInParameter(dbCmd, "CurrencyId", DbType.String, row["CurrencyId"]);
                POSDB.AddInParameter(dbCmd, "DisplayOrder", DbType.Int32, row["DisplayOrder"]);
                // The amount is stored negated; a drop of 500 is saved as -500, and
                // GetBelroZaMOPCount reverses this with abs().
                POSDB.AddInParameter(dbCmd, "Amount", DbType.Decimal, DBValueToCLRConverter.ToDecimal(row["Amount"], 0m) * -1);
                POSDB.AddInParameter(dbCmd, "IsCountApplicable", DbType.Int32, row["IsCountApplicable"]);
                POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);
                
                POSDB.ExecuteNonQuery(dbCmd);

                // The old line ids were deleted above, so counts must be linked to this freshly
                // generated id.
                newId = Int32.Parse(POSDB.GetParameterValue(dbCmd, "NewId").ToString());
                var isCountApplicable = DBValueToCLRConverter.ToInt(row["IsCountApplicable"], 0);
                // Counts are written only when IsCountApplicable is 1; a null value reads as 0 and
                // is skipped. A null or empty count table also means no counts are written.
                if (isCountApplicable == 1)
                {
                    if (dtBelroZaMOPCount != null)
                    {
                        if (dtBelroZaMOPCount.Rows.Count > 0)
                        {
                            // Picks this line's counts by MOPId. Single quotes are doubled for the
                            // filter expression, so an id O'X becomes 'O''X'.
                            DataRow[] currentMOPCount = dtBelroZaMOPCount.Select("MOPId = '" + row["MOPId"].ToString().Replace("'", "''") + "'");
                            foreach (DataRow drCount in currentMOPCount)
                            {
                                // Rows with a zero or null denomination are not stored.
                                if (DBValueToCLRConverter.ToDecimal(drCount["Denomination"], 0m) == 0)
                                {
                                    continue;
                                }
                                else
                                {
                                    strSPToExecute = "spBelroZaMOPCountIns";
                                    dbCmd = POSDB.GetStoredProcCommand(strSPToExecute);
                                    POSDB.AddInParameter(dbCmd, "BelroZaMOPId", DbType.Int32, newId);
                                    POSDB.AddInParameter(dbCmd, "POSSessionId", DbType.String, posSessionId);
                                    POSDB.AddInParameter(dbCmd, "PerUnitValue", DbType.Decimal, drCount["Denomination"]);
                                    POSDB.AddInParameter(dbCmd, "NoOfUnit",DbType.Int32, drCount["Quantity"]);
                                    POSDB.AddInParameter(dbCmd, "Remarks", DbType.String, drCount["Remarks"]);
                                    // Negated the same way as the line amount. For example, 5
                                    // units of 10 with Amount 50 are stored as -50, and
                                    // GetBelroZaMOPCount later reads them back as 50.
                                    POSDB.AddInParameter(dbCmd, "CountAmount", DbType.Decimal, DBValueToCLRConverter.ToDecimal(drCount["Amount"], 0m) * -1);

                                    POSDB.ExecuteNonQuery(dbCmd);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion Public Methods

        #endregion PaymentDrop Master Methods

    }
}
