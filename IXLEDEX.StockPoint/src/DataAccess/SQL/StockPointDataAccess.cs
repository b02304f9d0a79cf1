/*
 * Implements stock point data access over the POSDB database object. Reads come from the
 * v_StockPoint view with optional column, filter and sort arguments, while Save and Delete run
 * stored procedures. Save picks the update or the insert procedure from the id and returns the
 * record's key either way.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.StockPoint;

namespace IXLEDEX.StockPoint.DataAccess.SQL
{
	public class StockPointDataAccess : DataAccessBaseSQL, IStockPointDataAccess
	{
		#region GetMethods
		public DataSet GetStockPoint(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
		{
            return GetDataSet("v_StockPoint", columnsToFetch, criteria, order);
		}
		#endregion

        /// <summary>
        /// An update sends the id, modifier, modification time and DataVersion; an insert sends the
        /// creator and creation time and declares the NewId output. Name, Type and IsExtinct are
        /// sent in both cases.
        /// </summary>
        public int Save(int id, string name, string type, bool isExtinct,
                        int createdBy, DateTime createdOn,
                        int modifiedBy, DateTime modifiedOn, long dataVersion)
		{
            string spName;
            DbCommand cmd;
            int retVal = 0;
			// An id of 0 or below means the record has not been stored yet, so it takes the insert
			// path.
			if (id > 0)
            {
                spName = "spStockPointUpd";
                cmd = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(cmd, "Id", DbType.Int32, id);
                POSDB.AddInParameter(cmd, "LastModifiedById", DbType.Int32, modifiedBy);     
				POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(cmd, "DataVersion", DbType.Int64, dataVersion);
            }
            else
            {
                spName = "spStockPointIns";
                cmd = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(cmd, "CreatedById", DbType.Int32, createdBy);
                POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            }
            POSDB.AddInParameter(cmd, "Name", DbType.String, CLRToDBValueConverter.ConvertString(name));
            POSDB.AddInParameter(cmd, "Type", DbType.String, CLRToDBValueConverter.ConvertString(type));
            POSDB.AddInParameter(cmd, "IsExtinct", DbType.Boolean, isExtinct);                                
			POSDB.ExecuteNonQuery(cmd);
			// An update returns the id passed in; an insert reads and parses the NewId output
			// after execution, so an output of 12 yields 12.
			if (id > 0)
				retVal = id;
			else
                retVal = int.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());
			return retVal;
		}

        public void Delete(int stockPointId)
		{            
			string spName = "spStockPointDel";
            DbCommand cmd = POSDB.GetStoredProcCommand(spName);

            POSDB.AddInParameter(cmd, "Id", DbType.Int32, stockPointId);
			POSDB.ExecuteNonQuery(cmd);            
		}
	} // public class StockPointDataAccess : DataAccessBaseSQL, IStockPointDataAccess
} // namespace IXLEDEX.StockPoint.DataAccess.SQL
