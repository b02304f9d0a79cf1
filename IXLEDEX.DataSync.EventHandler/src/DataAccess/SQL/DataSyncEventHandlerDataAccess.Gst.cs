/*
 * Writes synced master and configuration data (UDF definitions, mail servers, mail event
 * templates, HSN/SAC codes with their detail and slab rows, GST rates, additional cess rates, POS
 * API settings, online sale documents and items) into the local POS database through stored
 * procedures. Most upsert methods first read the existing row with a lookup method of the same
 * class, then pick an insert or an update procedure and bind one shared parameter set to whichever
 * was chosen. Most string arguments pass through CLRToDBValueConverter.ConvertString before
 * binding, and every method executes its command through RunLoggedExecuteNonQuery_Local. Mail
 * event, HSN/SAC slab and API config rows have only separate delete and insert methods with no
 * existence check. The class holds no state of its own beyond the inherited POSDB database object.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq.Expressions;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
    {
        #region UDF
        /// <summary>
        /// Chooses insert or update by looking up the existing definition by table name and column
        /// name, not by udfId, so a changed udfId for an existing column goes down the update path.
        /// udfId arrives as a string but is bound as Int32, so it must hold an integer value.
        /// </summary>
        public void UpsertUDFConfigDetail(string udfId, string tableName, string columnName, string prompt, int isUnique, int isMandatory, string listValue, int isEnabled,
                                          string defaultValue, string dataType, string description, string inputMask, string lookUpQuery)
        {
            string strCommand = "";

            DbCommand cmd;
            // The lookup returns a DataSet, and only its first table is checked. Zero rows there
            // means the column has no definition yet and the insert procedure is used.
            if ((GetUDFConfigDetail(tableName, columnName).Tables[0].Rows.Count == 0))   // no records found
            {
                strCommand = "spDxUDFConfigDetailIns";
                cmd = POSDB.GetStoredProcCommand(strCommand);
                // DataType is bound only on the insert path, so the update procedure receives no
                // DataType parameter and an update call cannot change the stored data type.
                POSDB.AddInParameter(cmd, "DataType", DbType.String, CLRToDBValueConverter.ConvertString(dataType));
            }
            else
            {
                strCommand = "spDxUDFConfigDetailUpd";
                cmd = POSDB.GetStoredProcCommand(strCommand);
            }

            // The parameters below are added after the branch so both procedures get the same set;
            // the insert command gets the extra DataType parameter that was added above.
            POSDB.AddInParameter(cmd, "TableName", DbType.String, CLRToDBValueConverter.ConvertString(tableName));
            POSDB.AddInParameter(cmd, "ColumnName", DbType.String, CLRToDBValueConverter.ConvertString(columnName));
            POSDB.AddInParameter(cmd, "UDFId", DbType.Int32, udfId);
            POSDB.AddInParameter(cmd, "Prompt", DbType.String, CLRToDBValueConverter.ConvertString(prompt));
            POSDB.AddInParameter(cmd, "IsUnique", DbType.Int32, isUnique);
            POSDB.AddInParameter(cmd, "IsMandatory", DbType.Int32, isMandatory);
            POSDB.AddInParameter(cmd, "ListValue", DbType.String, CLRToDBValueConverter.ConvertString(listValue));
            POSDB.AddInParameter(cmd, "IsEnabled", DbType.Int32, isEnabled);
            POSDB.AddInParameter(cmd, "DefaultValue", DbType.String, CLRToDBValueConverter.ConvertString(defaultValue));
            POSDB.AddInParameter(cmd, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
            POSDB.AddInParameter(cmd, "InputMask", DbType.String, CLRToDBValueConverter.ConvertString(inputMask));
            POSDB.AddInParameter(cmd, "LookUpQuery", DbType.String, CLRToDBValueConverter.ConvertString(lookUpQuery));

            // Runs the prepared command with the shared helper; no result is read back.
            RunLoggedExecuteNonQuery_Local(cmd);

        }
        /// <summary>
        /// Changes only the IsEnabled flag, matching by UDFId alone, with no existence check. udfId
        /// is bound as Int32, as in the upsert.
        /// </summary>
        public void ExtinctUDF(string udfId, int isEnabled)
        {
            string strCommand = "spDxUDFConfigDetailIsEnabledUpd";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);
            POSDB.AddInParameter(cmd, "UDFId", DbType.Int32, udfId);
            POSDB.AddInParameter(cmd, "IsEnabled", DbType.Int32, isEnabled);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        #endregion
        #region Mail Server Setup
        /// <summary>
        /// The existence check uses MailServerId. Both the insert and update procedures receive
        /// that same caller-supplied id, so the insert path does not generate a new key here.
        /// </summary>
        public void UpsertMailserver(int MailServerId, string Name, string SmtpHost, string UserId, string Pwd, string Port, string Footer, DateTime CreatedOn, DateTime? ModifiedOn, string MailFrom, int? SendTimeOut, int? RetryCount, int? Usessl)
        {
            string strCommand = "";
            DbCommand cmd;
            if ((GetMailserverDetail(MailServerId).Tables[0].Rows.Count == 0))   // no records found
            {
                strCommand = "spDxMailServerIns";
                cmd = POSDB.GetStoredProcCommand(strCommand);
            }
            else
            {
                strCommand = "spDxMailServerUpd";
                cmd = POSDB.GetStoredProcCommand(strCommand);
            }
            POSDB.AddInParameter(cmd, "MailServerId", DbType.Int32, MailServerId);
            POSDB.AddInParameter(cmd, "Name", DbType.String, CLRToDBValueConverter.ConvertString(Name));
            POSDB.AddInParameter(cmd, "SmtpHost", DbType.String, CLRToDBValueConverter.ConvertString(SmtpHost));
            POSDB.AddInParameter(cmd, "UserId", DbType.String, CLRToDBValueConverter.ConvertString(UserId));
            POSDB.AddInParameter(cmd, "Pwd", DbType.String, CLRToDBValueConverter.ConvertString(Pwd));
            POSDB.AddInParameter(cmd, "Port", DbType.String, CLRToDBValueConverter.ConvertString(Port));
            POSDB.AddInParameter(cmd, "Footer", DbType.String, CLRToDBValueConverter.ConvertString(Footer));
            POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, CreatedOn);
            // ModifiedOn, SendTimeOut, RetryCount and Usessl are nullable and are passed as they
            // are, without the string converter used for text fields.
            POSDB.AddInParameter(cmd, "ModifiedOn", DbType.DateTime, ModifiedOn);
            POSDB.AddInParameter(cmd, "MailFrom", DbType.String, CLRToDBValueConverter.ConvertString(MailFrom));
            POSDB.AddInParameter(cmd, "SendTimeOut", DbType.Int32, SendTimeOut);
            POSDB.AddInParameter(cmd, "RetryCount", DbType.Int32, RetryCount);
            POSDB.AddInParameter(cmd, "Usessl", DbType.Int32, Usessl);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        #endregion
        #region MailEventConfig
        /// <summary>
        /// Passes EventName directly, without ConvertString as used by the insert below, so the
        /// delete procedure gets the raw string.
        /// </summary>
        public void DeleteMailEventConfig(string EventName)
        {
            string strCommand = "spDxMailEventConfigDel";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);
            POSDB.AddInParameter(cmd, "EventName", DbType.String, EventName);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Always runs the insert procedure. No existing row is checked, so any clash on EventName
        /// is left to the procedure.
        /// </summary>
        public void InsertMailEventConfig(string EventName, string MailSubject, string MailBody, string CC, string BCC, string ReplyTo)
        {
            string strCommand = "";
            strCommand = "spDxMailEventConfigIns";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);
            POSDB.AddInParameter(cmd, "EventName", DbType.String, CLRToDBValueConverter.ConvertString(EventName));
            POSDB.AddInParameter(cmd, "MailSubject", DbType.String, CLRToDBValueConverter.ConvertString(MailSubject));
            POSDB.AddInParameter(cmd, "MailBody", DbType.String, CLRToDBValueConverter.ConvertString(MailBody));
            POSDB.AddInParameter(cmd, "CC", DbType.String, CLRToDBValueConverter.ConvertString(CC));
            POSDB.AddInParameter(cmd, "BCC", DbType.String, CLRToDBValueConverter.ConvertString(BCC));
            POSDB.AddInParameter(cmd, "ReplyTo", DbType.String, CLRToDBValueConverter.ConvertString(ReplyTo));
            RunLoggedExecuteNonQuery_Local(cmd);

        }
        #endregion
        #region HSNSAC MASTER
        /// <summary>
        /// Upsert keyed on HSNSACMasterId. Here the lookup returns a DataTable, so Rows is read
        /// directly rather than through Tables[0].
        /// </summary>
        public void UpsertHSNSACMaster(string hsnsacmasterId, string hsnsacode, string description, int isExtinct, DateTime createdOn, DateTime? lastModifiedOn)
        {
            string strCommand = "";
            // The filter is built as text; QuoteFilterValue quotes the id, so "AB'1" becomes
            // HSNSACMasterId = 'AB''1', and a null id compares against ''.
            if ((GetHSNSACMaster(new FilterCriteria("HSNSACMasterId = " + QuoteFilterValue(hsnsacmasterId))).Rows.Count > 0))   // record exists for update
            {
                strCommand = "spDxHSNSACMasterUpd";
            }
            else
            {
                strCommand = "spDxHSNSACMasterIns";
            }
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);
            POSDB.AddInParameter(cmd, "HSNSACMasterId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacmasterId));
            POSDB.AddInParameter(cmd, "HSNSACCode", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacode));
            POSDB.AddInParameter(cmd, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
            POSDB.AddInParameter(cmd, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(cmd, "LastModifiedon", DbType.DateTime, lastModifiedOn);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Keyed on both the master id and the detail id. An existing detail id under a different
        /// master does not match, so that case takes the insert path.
        /// </summary>
        public void UpsertHSNSACDetail(string hsnsscdetailId, string hsnsscmasterId, DateTime effectivedate, string gstrateid, string remarks, int slabappl, string slabbasis)
        {
            string strCommand = "";
            // With a null or empty detail id the method returns at once. No lookup runs and
            // nothing is written.
            if (string.IsNullOrEmpty(hsnsscdetailId))
                return;
            // The two quoted values are joined with "and", so both must match for the update
            // procedure to be chosen.
            if ((GetHSNSACDetail(new FilterCriteria("HSNSACMasterId = " + QuoteFilterValue(hsnsscmasterId) + " and HSNSACDetailId = " + QuoteFilterValue(hsnsscdetailId))).Rows.Count > 0))   // record exists for update
            {
                strCommand = "spDxHSNSACDetailUpd";
            }
            else
            {
                strCommand = "spDxHSNSACDetailIns";
            }
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);

            POSDB.AddInParameter(cmd, "HSNSACDetailId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsscdetailId));
            POSDB.AddInParameter(cmd, "HSNSACMasterId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsscmasterId));
            POSDB.AddInParameter(cmd, "EffectiveDate", DbType.DateTime, effectivedate);
            POSDB.AddInParameter(cmd, "GSTRateId", DbType.String, CLRToDBValueConverter.ConvertString(gstrateid));
            POSDB.AddInParameter(cmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(cmd, "SlabAppl", DbType.Int32, slabappl);
            POSDB.AddInParameter(cmd, "SlabBasis", DbType.String, CLRToDBValueConverter.ConvertString(slabbasis));

            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Sends only the master id to the delete procedure. No detail or slab id is passed.
        /// </summary>
        public void DeleteHSNSACSlab(string HSNSACMasterId)
        {
            string strCommand = "spDxHSNSACSlabDel";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);

            POSDB.AddInParameter(cmd, "HSNSACMasterId", DbType.String, HSNSACMasterId);
            RunLoggedExecuteNonQuery_Local(cmd);

        }
        /// <summary>
        /// Always inserts. There is no lookup, so an existing slab id is handled only as far as the
        /// procedure handles it. AmountFrom is the only decimal value here.
        /// </summary>
        public void InsertHSNSACSlab(string hsnsscslabId, string hsnsscdetailId, string hsnsscmasterId, decimal amountfrom, string gstrateid, string remarks)
        {

            string strCommand = "spDxHSNSACSlabIns";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);

            POSDB.AddInParameter(cmd, "HSNSACSlabId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsscslabId));
            POSDB.AddInParameter(cmd, "HSNSACDetailId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsscdetailId));
            POSDB.AddInParameter(cmd, "HSNSACMasterId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsscmasterId));
            POSDB.AddInParameter(cmd, "AmountFrom", DbType.Decimal, amountfrom);
            POSDB.AddInParameter(cmd, "GSTRateId", DbType.String, CLRToDBValueConverter.ConvertString(gstrateid));
            POSDB.AddInParameter(cmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            RunLoggedExecuteNonQuery_Local(cmd);

        }
        /// <summary>
        /// Despite its name this runs one update procedure without any existence check. It passes
        /// the department id, the HSN/SAC master id and the update basis string.
        /// </summary>
        public void UpsertHSNSACinfoInItemMaster(string hsnsacmasterId, string departmentId, string updbasis)
        {
            string strCommand = "";

            strCommand = "spDxHSNUpd";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);

            POSDB.AddInParameter(cmd, "DepartmentId", DbType.String, CLRToDBValueConverter.ConvertString(departmentId));
            POSDB.AddInParameter(cmd, "HSNSACMasterId", DbType.String, CLRToDBValueConverter.ConvertString(hsnsacmasterId));
            POSDB.AddInParameter(cmd, "Updbasis", DbType.String, CLRToDBValueConverter.ConvertString(updbasis));
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        #endregion
        #region GST RATE
        /// <summary>
        /// Same lookup-then-choose pattern as the HSN/SAC master, keyed on GSTRateId. The four rate
        /// values are bound as Decimal and pass through unchanged.
        /// </summary>
        public void UpsertGSTRate(string gSTRateId, string taxName, string remarks, decimal iGSTRate, decimal cGSTRate, decimal sGSTRate, decimal cessRate, int isExtinct, DateTime createdOn, DateTime? lastModifiedOn)
        {
            string strCommand = "";

            // More than zero matching rows selects the update procedure. An empty result,
            // including one from a null id filtered as '', selects insert.
            if ((GetGSTRate(new FilterCriteria("GSTRateId = " + QuoteFilterValue(gSTRateId))).Rows.Count > 0))   // record exists for update
            {
                strCommand = "spDxGSTRateUpd";
            }
            else
            {
                strCommand = "spDxGSTRateIns";
            }
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);

            POSDB.AddInParameter(cmd, "GSTRateId", DbType.String, CLRToDBValueConverter.ConvertString(gSTRateId));
            POSDB.AddInParameter(cmd, "TaxName", DbType.String, CLRToDBValueConverter.ConvertString(taxName));
            POSDB.AddInParameter(cmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(cmd, "IGSTRate", DbType.Decimal, iGSTRate);
            POSDB.AddInParameter(cmd, "CGSTRate", DbType.Decimal, cGSTRate);
            POSDB.AddInParameter(cmd, "SGSTRate", DbType.Decimal, sGSTRate);
            POSDB.AddInParameter(cmd, "CessRate", DbType.Decimal, cessRate);
            POSDB.AddInParameter(cmd, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(cmd, "LastModifiedon", DbType.DateTime, lastModifiedOn);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Sets only the IsExtinct flag for one rate. GSTRateId is a string bound as Int32 here, so
        /// it must hold an integer value.
        /// </summary>
        public void ExtinctGSTRate(string GSTRateId, int isExtinct)
        {
            string strCommand = "spDxExtinctGSTRate";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);
            POSDB.AddInParameter(cmd, "GSTRateId", DbType.Int32, GSTRateId);
            POSDB.AddInParameter(cmd, "IsExtinct", DbType.Int32, isExtinct);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        #endregion
        #region GSTADDCESSRATE
        /// <summary>
        /// Upsert keyed on GSTAddCessRateID. Its string parameters are bound directly, without the
        /// ConvertString call most other methods use.
        /// </summary>
        public void UpsertGSTAddlCessRate(string GSTAddCessRateID, DateTime effectiveDate, string GSTStateCode, string GSTRateID, decimal addCessRate)
        {
            string strCommand = "";

            // The same quoting as above is applied to the id inside the filter text.
            if ((GetGSTAddCessRate(new FilterCriteria("GSTAddCessRateID = " + QuoteFilterValue(GSTAddCessRateID))).Rows.Count > 0))   // record exists for update
            {
                strCommand = "spDxGSTAddCessRateUpd";
            }
            else
            {
                strCommand = "spDxGSTAddCessRateIns";
            }
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);

            POSDB.AddInParameter(cmd, "GSTAddCessRateID", DbType.String, GSTAddCessRateID);
            POSDB.AddInParameter(cmd, "effectiveDate", DbType.DateTime, effectiveDate);
            POSDB.AddInParameter(cmd, "GSTStateCode", DbType.String, GSTStateCode);
            POSDB.AddInParameter(cmd, "GSTRateID", DbType.String, GSTRateID);
            POSDB.AddInParameter(cmd, "addCessRate", DbType.Decimal, addCessRate);
            RunLoggedExecuteNonQuery_Local(cmd);

        }

        #endregion

        #region POSAPICONFIG
        /// <summary>
        /// Removes the API config row by its integer id, the same id InsertAPIConfig binds.
        /// </summary>
        public void DeleteAPIConfig(int apiConfigId)
        {
            string strCommand = "spDXPOSApiConfigDel";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);

            POSDB.AddInParameter(cmd, "POSApiConfigId", DbType.Int32, apiConfigId);
            RunLoggedExecuteNonQuery_Local(cmd);

        }

        /// <summary>
        /// Always inserts with the caller-supplied id. There is no existence check, so repeating an
        /// existing id is left to the procedure.
        /// </summary>
        public void InsertAPIConfig(int configId, string HOBaseURL, DateTime effectiveFrom, string APIKey)
        {
            string strCommand = "spDXPOSApiConfigIns";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);

            POSDB.AddInParameter(cmd, "POSApiConfigId", DbType.Int32, configId);
            POSDB.AddInParameter(cmd, "HOBaseURL", DbType.String, CLRToDBValueConverter.ConvertString(HOBaseURL));
            POSDB.AddInParameter(cmd, "EffectiveFrom", DbType.DateTime, effectiveFrom);
            POSDB.AddInParameter(cmd, "APIKey", DbType.String, CLRToDBValueConverter.ConvertString(APIKey));
            RunLoggedExecuteNonQuery_Local(cmd);

        }
        #endregion
        #region ONLINESALEDOC
        /// <summary>
        /// Inserts one online sale header and returns the integer key produced by the procedure
        /// through the NewId output parameter. That key is the value callers can use as ParentId or
        /// a foreign key for the item rows.
        /// </summary>
        public int InsertOnlinesaleDoc(int parentId, string docNumber, DateTime docDate, string refNo, int tradegroupId, string remarks, String intgRef1, String intgRef2, String intgRef3, String intgRef4, DateTime createdOn, string customerId, string MOPCntlSLId, string MOPControlSLName, string GDSEntity, string GDSEntityId, string GDSEntityDocId)
        {
            string strCommand = "";
            strCommand = "spDxOnlineSaleDocIns";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);

            POSDB.AddInParameter(cmd, "ParentId", DbType.Int32, parentId);
            POSDB.AddInParameter(cmd, "DocNo", DbType.String, CLRToDBValueConverter.ConvertString(docNumber));
            POSDB.AddInParameter(cmd, "DocDate", DbType.DateTime, docDate);
            POSDB.AddInParameter(cmd, "RefNo", DbType.String, CLRToDBValueConverter.ConvertString(refNo));
            POSDB.AddInParameter(cmd, "TradeGroupId", DbType.Int32, tradegroupId);
            POSDB.AddInParameter(cmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(cmd, "IntgRef1", DbType.String, CLRToDBValueConverter.ConvertString(intgRef1));
            POSDB.AddInParameter(cmd, "IntgRef2", DbType.String, CLRToDBValueConverter.ConvertString(intgRef2));
            POSDB.AddInParameter(cmd, "IntgRef3", DbType.String, CLRToDBValueConverter.ConvertString(intgRef3));
            POSDB.AddInParameter(cmd, "IntgRef4", DbType.String, CLRToDBValueConverter.ConvertString(intgRef4));
            POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(cmd, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(cmd, "MOPControlSLId", DbType.String, CLRToDBValueConverter.ConvertString(MOPCntlSLId));
            POSDB.AddInParameter(cmd, "MOPControlSLName", DbType.String, CLRToDBValueConverter.ConvertString(MOPControlSLName));
            POSDB.AddInParameter(cmd, "GDSEntity", DbType.String, CLRToDBValueConverter.ConvertString(GDSEntity));
            POSDB.AddInParameter(cmd, "GDSEntityId", DbType.String, CLRToDBValueConverter.ConvertString(GDSEntityId));
            POSDB.AddInParameter(cmd, "GDSEntityDocId", DbType.String, CLRToDBValueConverter.ConvertString(GDSEntityDocId));
            // Declares NewId as an Int32 output with size 10. The procedure must assign it for the
            // return below to succeed.
            POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            RunLoggedExecuteNonQuery_Local(cmd);
            // The output value is turned to a string and parsed back. If it is left as DBNull, its
            // string form is empty and Int32.Parse throws a FormatException after the insert has
            // already run.
            return Int32.Parse((POSDB.GetParameterValue(cmd, "NewId")).ToString());
        }
        #endregion
        #region ONLINESALEITEM
        /// <summary>
        /// Sends every row of the DataTable in one call as a structured, table-valued parameter.
        /// The table's columns must match the table type that the procedure declares.
        /// </summary>
        public void InsertOnlinesaleItemsInBulk(DataTable onlinesaleitem)
        {
            string strCommand = "";
            strCommand = "spDxOnlineSaleItemInsBatch";
            DbCommand cmd = POSDB.GetStoredProcCommand(strCommand);
            // Uses SqlDbType.Structured instead of DbType, which is the SQL Server type for
            // table-valued parameters.
            base.POSDB.AddInParameter(cmd, "OnlineSaleItemTableVar", SqlDbType.Structured, onlinesaleitem);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        #endregion

        /// <summary>
        /// Builds a quoted literal for the textual filters above. It wraps the value in single
        /// quotes and doubles any embedded quote, so "a'b" becomes 'a''b' and null becomes ''.
        /// </summary>
        private static string QuoteFilterValue(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }
    }
}
