/*
 * SQL data access for numbering schemes. Reads go through GetDataSet on the view v_DocScheme with
 * an optional column list, filter and sort order, which are passed straight through.
 * CheckForWildCardCharacter runs a stored procedure and returns its integer output parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.DocNumberingScheme;
using SortOrder = VeldeBex.Core.SortOrder;


namespace IXLEDEX.DocNumberingScheme.DataAccess.SQL
{
    public class DocNumberingSchemeDataAccess : DataAccessBaseSQL, IDocNumberingSchemeDataAccess
    {
        public DataSet GetDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            DataSet dataSet = null;
            // Every read uses this view, so the column names used by the model and the lookup
            // readers must exist in it.
            dataSet = GetDataSet("v_DocScheme", columnsToFetch, criteria , sortOrder);

            return dataSet;
        }
        public int Save(int id, string docSchemeName, string prefixFormat, string suffixFormat, int seqStartFrom, int seqSegmentLength, string seqPaddingChar, string resetType, int? resetDay, int? resetMonth, bool isExtinct, string menuName, string sampleNo, int createdBy, DateTime createdOn, int modifiedBy, DateTime modifiedOn, long dataVersion)
        {
            throw new DALException("Not Implemented.");
        }
        /// <summary>
        /// Runs sp_check_SampleNo and returns its NewId output. Any failure, whether a
        /// SqlException, another error or a parse error, also returns 0, so a 0 result can mean
        /// either the procedure's answer or a failure.
        /// </summary>
        public int CheckForWildCardCharacter()
        {
            try
            {
                string spName = "sp_check_SampleNo";
                DbCommand cmdNew = POSDB.GetStoredProcCommand(spName);
                POSDB.AddOutParameter(cmdNew, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(cmdNew);
                // The output value is parsed from its string form. A DBNull output becomes "",
                // which int.Parse rejects, and the catch blocks then turn that into 0.
                return int.Parse(POSDB.GetParameterValue(cmdNew, "NewId").ToString());

            }
            catch (SqlException)
            {
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
