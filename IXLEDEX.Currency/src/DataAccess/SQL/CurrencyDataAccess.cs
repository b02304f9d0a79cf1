/*
 * Reads currency rows from the V_CURRENCY view and writes exchange-rate updates through the
 * spCurrencyExRateUpd stored procedure on POSDB.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.Currency;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
namespace IXLEDEX.Currency.DataAccess.SQL
{
    public class CurrencyDataAccess : DataAccessBaseSQL, ICurrencyDataAccess
    {

        #region ICurrencyDataAccess Members

        public DataSet GetCurrencies(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            // The column selection, filter and sort order are passed straight to the base
            // GetDataSet.
            return GetDataSet("V_CURRENCY", columnsToFetch, criteria, order);
        }

        public int SaveCurrency(int id, decimal exchangeRate, int modifiedBy, DateTime modifiedOn, long dataVersion)
        {
            string sqlString = "spCurrencyExRateUpd";

            DbCommand cmd;

            int newId = 0;

            cmd = POSDB.GetStoredProcCommand(sqlString);

            POSDB.AddInParameter(cmd, "CurrencyId", DbType.Int32, id);
            POSDB.AddInParameter(cmd, "ExchangeRate", DbType.Decimal, exchangeRate);
            POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, modifiedOn);
            POSDB.AddInParameter(cmd, "LastModifiedById", DbType.Int32, modifiedBy);
            POSDB.AddInParameter(cmd, "DataVersion", DbType.Int64, dataVersion);

            POSDB.ExecuteNonQuery(cmd);

            // A positive id is returned as given. Otherwise the P_newcode parameter value is read
            // after execution and parsed as an int. For example, an id of 0 returns whatever
            // P_newcode holds.
            if (id > 0)
                newId = id;
            else
                newId = int.Parse(POSDB.GetParameterValue(cmd, "P_newcode").ToString());

            return newId;

        }


        #endregion
    }
}
