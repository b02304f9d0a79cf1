/*
 * Reads pay-in/pay-out entries, terminals and payment methods from database views through the
 * shared GetDataSet helper. It writes entries and their cash payment lines through stored
 * procedures. Save inserts or updates an entry and returns its id. BelroZaMOPSave then replaces
 * that entry's cash payment line for a session, booked in the base currency.
 */
using NPOS.Types.PayInPayOut;
using System;
using System.Data;
using VeldeBex.Core;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex.Security;
using System.Data.Common;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.PayInPayOut.DataAccess
{
	public class PayInPayOutDataAccess: DataAccessBaseSQL, IPayInPayOutDataAccess
	{
		/// <summary>
		/// The detail reader and the list reader query the same view and differ only in the names
		/// the business layer calls them by.
		/// </summary>
		public DataSet GetPayInPayOutDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
		{
			return GetDataSet("v_BelroZaInOut", columnsToFetch, criteria, sortOrder);
		}
		public DataSet GetBelroZaInOutList(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
		{
			return GetDataSet("v_BelroZaInOut", columns, criteria, sortOrder);
		}
		public DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
		{
			return GetDataSet("v_Terminal", columnsToFetch, criteria, sortOrder);
		}
		public DataSet GetMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
		{
			return GetDataSet("v_MOP", columnsToFetch, criteria, sortOrder);
		}
		public DataSet GetBelroZaMOP(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_BelroZaMOP", columnList, filterCriteria, sortOrder);
		}
		/// <summary>
		/// The id decides the path: a positive id updates that row and returns the same id, while
		/// zero or less inserts a row and returns the id from the NewId output parameter.
		/// </summary>
		public int Save(int Id, string DocNo, DateTime Docdate, int terminalId, int? sessionId, string type, string reasonId, string remarks, decimal amount, DateTime createdOn, int createdBy, DateTime lastModifiedOn, int lastModifiedBy, long dataVersion, int docSchemeId)
		{
			string Sql;
			DbCommand objComand;
			int retval = 0;
			// Only the exact text "Pay In" maps to I; any other type, including an empty one, is
			// stored as O.
			type = type == "Pay In" ? "I" : "O";
			if (Id > 0)
			{
				// Modify
				Sql = "spBelroZaInOutUpd";
				objComand = POSDB.GetStoredProcCommand(Sql);
				POSDB.AddInParameter(objComand, "Id", DbType.Int32, Id);
				POSDB.AddInParameter(objComand, "DocNo", DbType.String, DocNo);
				POSDB.AddInParameter(objComand, "DocDate", DbType.DateTime, Docdate);
				POSDB.AddInParameter(objComand, "TerminalId", DbType.Int32, terminalId);
				POSDB.AddInParameter(objComand, "POSSessionId", DbType.Int32, sessionId);
				POSDB.AddInParameter(objComand, "Type", DbType.String, type);
				POSDB.AddInParameter(objComand, "ReasonMasterId", DbType.String, CLRToDBValueConverter.ConvertString(reasonId));
				POSDB.AddInParameter(objComand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
				POSDB.AddInParameter(objComand, "Amount", DbType.Decimal, amount);
				// The update records the passed lastModifiedOn and lastModifiedBy as the modification stamp,
				// so callers control which values land here.
				POSDB.AddInParameter(objComand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
				POSDB.AddInParameter(objComand, "LastModifiedBy", DbType.Int32, lastModifiedBy);
				// The update takes no creator or scheme parameters. DataVersion carries the
				// version read when the entry was loaded.
				POSDB.AddInParameter(objComand, "DataVersion", DbType.Int64, dataVersion);
				POSDB.ExecuteNonQuery(objComand);
			}
			else
			{
				// Add
				Sql = "spBelroZaInOutIns";
				objComand = POSDB.GetStoredProcCommand(Sql);
				POSDB.AddInParameter(objComand, "DocNo", DbType.String, DocNo);
				POSDB.AddInParameter(objComand, "DocDate", DbType.DateTime, Docdate);
				POSDB.AddInParameter(objComand, "TerminalId", DbType.Int32, terminalId);
				POSDB.AddInParameter(objComand, "POSSessionId", DbType.Int32, sessionId);
				POSDB.AddInParameter(objComand, "Type", DbType.String, type);
				POSDB.AddInParameter(objComand, "ReasonMasterId", DbType.String, CLRToDBValueConverter.ConvertString(reasonId));
				POSDB.AddInParameter(objComand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
				POSDB.AddInParameter(objComand, "Amount", DbType.Decimal, amount);
				// The creation stamp and the document scheme are sent only on insert.
				POSDB.AddInParameter(objComand, "CreatedOn", DbType.DateTime, createdOn);
				POSDB.AddInParameter(objComand, "CreatedBy", DbType.Int32, createdBy);
				POSDB.AddInParameter(objComand, "DocSchemeId", DbType.String, docSchemeId);
				POSDB.AddOutParameter(objComand, "NewId", DbType.Int32, 10);
				POSDB.ExecuteNonQuery(objComand);
			}
			// On insert, the output value is read back after execution and parsed as an int.
			if (Id > 0)
				retval = Id;
			else
				retval = int.Parse(POSDB.GetParameterValue(objComand, "NewId").ToString());
			return retval;
		}
		/// <summary>
		/// Writes the cash movement for one entry, where a pay-out is stored as a negative amount.
		/// For example, a Pay Out of 50.00 becomes -50.00, while a Pay In of 50.00 stays 50.00.
		/// </summary>
		public void BelroZaMOPSave(Int32 currentSessionId, int BelroZaInOutId, string DocNo, DateTime Docdate, string type, decimal amount)
		{
			type = type == "Pay In" ? "I" : "O";
			amount = type == "O" ? amount * -1: amount;
			string Sql;
			DbCommand objCommand;

			// Get Base Currency
			DataSet dstData = GetMOP(null, new FilterCriteria("Type = 'CSH' and IsBaseCurrency = 1"), null);
			var MOPId = DBValueToCLRConverter.ToString(dstData.Tables[0].Rows[0]["MOPId"], "");
			var MOPName = DBValueToCLRConverter.ToString(dstData.Tables[0].Rows[0]["MOPName"], "");
			var ShortCode = DBValueToCLRConverter.ToString(dstData.Tables[0].Rows[0]["ShortCode"], "");
			var MOPType = DBValueToCLRConverter.ToString(dstData.Tables[0].Rows[0]["Type"], "");
			var CurrencyId = DBValueToCLRConverter.ToString(dstData.Tables[0].Rows[0]["CurrencyId"], "");
			var displayOrder = DBValueToCLRConverter.ToInt(dstData.Tables[0].Rows[0]["DisplayOrder"], 0);
			// The delete and the insert both use the PayInOut source tag, so the delete removes
			// only lines written by this module.
			string source = "PayInOut";

			DateTime expirtDate = AppContext.CurrentDate;

			// Delete if there was any record
			Sql = "spBelroZaMOPDel";
			objCommand = POSDB.GetStoredProcCommand(Sql);
			POSDB.AddInParameter(objCommand, "EntryId", DbType.Int32, BelroZaInOutId);
			POSDB.AddInParameter(objCommand, "POSSessionId", DbType.Int32, currentSessionId);
			POSDB.AddInParameter(objCommand, "Source", DbType.String, source);
			POSDB.ExecuteNonQuery(objCommand);

			// Add the payment
			Sql = "spBelroZaMOPIns";
			objCommand = POSDB.GetStoredProcCommand(Sql);
			POSDB.AddInParameter(objCommand, "POSSessionId", DbType.Int32, currentSessionId);
			POSDB.AddInParameter(objCommand, "Source", DbType.String, source);
			POSDB.AddInParameter(objCommand, "EntryId", DbType.Int32, BelroZaInOutId);
			POSDB.AddInParameter(objCommand, "EntryDate", DbType.DateTime, Docdate);
			POSDB.AddInParameter(objCommand, "EntryNo", DbType.String, DocNo);
			POSDB.AddInParameter(objCommand, "MOPId", DbType.Int32, MOPId);
			POSDB.AddInParameter(objCommand, "MOPDesc", DbType.String, MOPName);
			POSDB.AddInParameter(objCommand, "MOPShortCode", DbType.String, ShortCode);
			POSDB.AddInParameter(objCommand, "MOPType", DbType.String, MOPType);
			POSDB.AddInParameter(objCommand, "CurrencyId", DbType.String, CurrencyId);
			POSDB.AddInParameter(objCommand, "DisplayOrder", DbType.Int32, displayOrder);
			POSDB.AddInParameter(objCommand, "Amount", DbType.Decimal, amount);
			POSDB.AddInParameter(objCommand, "IsCountApplicable", DbType.Int32, 0);
			POSDB.AddOutParameter(objCommand, "NewId", DbType.Int32, 10);
			POSDB.ExecuteNonQuery(objCommand);
		}
	}
}
