/*
 * Fetches item barcode details for label printing from SQL Server. The first overload sends two
 * barcode tables as table-valued parameters to one of two table functions and loads the resulting
 * rows into a DataTable; it picks the multi-price function when isMultiPriceMode is set. The other
 * two methods run a caller-supplied SQL string through POSDB. ParseSQL returns the first cell of
 * that query's first row, or the input string itself when the query returns no rows.
 */
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types.DataAccess;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace IXLEDEX.BarcodePrinting.DataAccess.SQL
{
    /// <summary>
    /// BarcodePrintingDataAccess
    /// </summary>
    public class BarcodePrintingDataAccess : DataAccessBaseSQL, IBarcodePrintingDataAccess
    {
        /// <summary>
        /// GetItemDetails
        /// </summary>
        /// <param name="dtblPrevSelectedBarcodes"></param>
        /// <param name="dtblCurSelectedBarcodes"></param>
        /// <param name="isMultiPriceMode"></param>
        /// <param name="doRefresh"></param>
        /// <param name="effectiveMultiPriceDate"></param>
        /// <returns></returns>
        public DataTable GetItemDetails(DataTable dtblPrevSelectedBarcodes, DataTable dtblCurSelectedBarcodes, bool isMultiPriceMode, bool doRefresh,
            DateTime? effectiveMultiPriceDate)
        {
            DataTable dtblItem = new DataTable();

            using (SqlConnection cn = new SqlConnection(VeldeBex.AppContext.ConnectionString))
            {
                string CommandStr = string.Empty;

                // The multi-price function takes two extra leading arguments, an effective date
                // and a refresh flag. Those two parameters are added only in this mode, so the
                // command text and the parameter list must stay in step.
                if (isMultiPriceMode)
                    CommandStr = "select * from Sfp_Print_ItemBarcode_MultiPrice(@EffectiveDate,@RefreshPrice, @SearchedBarcodeVar, @ScannedBarcodeVar)";
                else
                    CommandStr = "select * from Sfp_Print_ItemBarcode(@SearchedBarcodeVar, @ScannedBarcodeVar)";

                cn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandText = CommandStr;
                cmd.CommandType = CommandType.Text;

                if (isMultiPriceMode)
                {
                    SqlParameter param1 = new SqlParameter();
                    param1.ParameterName = "@EffectiveDate";
                    param1.SqlDbType = SqlDbType.DateTime;
                    param1.Direction = ParameterDirection.Input;
                    param1.Value = effectiveMultiPriceDate;
                    cmd.Parameters.Add(param1);

                    SqlParameter param2 = new SqlParameter();
                    param2.ParameterName = "@RefreshPrice";
                    param2.SqlDbType = SqlDbType.Int;
                    param2.Direction = ParameterDirection.Input;
                    // The refresh flag goes to SQL as an int: doRefresh true sends 1 and false
                    // sends 0.
                    int p2Value = 0;

                    if (doRefresh)
                        p2Value = 1;

                    param2.Value = p2Value;
                    cmd.Parameters.Add(param2);
                }

                // Note the crossed pairing: the previous selection binds to @ScannedBarcodeVar
                // with type ScannedBarcodes, and the current selection binds to
                // @SearchedBarcodeVar with type SelectedBarcodes. Each DataTable's columns must
                // match its server-side table type.
                SqlParameter param3 = new SqlParameter();
                param3.ParameterName = "@ScannedBarcodeVar";
                param3.SqlDbType = SqlDbType.Structured;
                param3.TypeName = "[dbo].ScannedBarcodes";
                param3.Direction = ParameterDirection.Input;
                param3.Value = dtblPrevSelectedBarcodes;
                cmd.Parameters.Add(param3);

                SqlParameter param4 = new SqlParameter();
                param4.ParameterName = "@SearchedBarcodeVar";
                param4.SqlDbType = SqlDbType.Structured;
                param4.TypeName = "[dbo].SelectedBarcodes";
                param4.Direction = ParameterDirection.Input;
                param4.Value = dtblCurSelectedBarcodes;
                cmd.Parameters.Add(param4);

                // Load reads every row while the connection is still open, so dtblItem keeps the
                // data after the using block closes the connection.
                SqlDataReader dr = cmd.ExecuteReader();
                dtblItem.Load(dr);
            }

            return dtblItem;
        }
        /// <summary>
        /// GetItemDetails
        /// </summary>
        /// <param name="sqlString"></param>
        /// <returns></returns>
        public DataTable GetItemDetails(string sqlString)
        {
            DbCommand cmd = this.POSDB.GetSqlStringCommand(sqlString);
            // Only the first result set is returned, and Tables[0] requires the statement to
            // produce at least one.
            return this.POSDB.ExecuteDataSet(cmd).Tables[0];
        }
        /// <summary>
        /// ParseSQL
        /// </summary>
        /// <param name="sqlString"></param>
        /// <returns></returns>
        public string ParseSQL(string sqlString)
        {
            DbCommand cmd = this.POSDB.GetSqlStringCommand(sqlString);
            DataTable dtbl = this.POSDB.ExecuteDataSet(cmd).Tables[0];

            // If the query yields a row, its first column becomes the result. With zero rows the
            // caller gets back the same sqlString it passed in.
            if (dtbl.Rows.Count > 0)
                return DBValueToCLRConverter.ToString(dtbl.Rows[0][0], "");
            else
                return sqlString;
        }
    }
}
