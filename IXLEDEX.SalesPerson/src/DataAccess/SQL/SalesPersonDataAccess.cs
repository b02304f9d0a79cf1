/*
 * Reads and writes sales-person records through the POSDB database object inherited from
 * DataAccessBaseSQL. Queries go through the base GetDataSet helper against the V_SalesPerson and
 * V_CITY views. Save and Delete instead build stored-procedure commands and execute them without
 * reading rows back. Save chooses between an update and an insert procedure from the id it is
 * given, then adds the shared field parameters to whichever command it built. IsCentrallyManaged
 * reads a flag from the store table.
 */
using VeldeBex;
using System;
using System.Data;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using NPOS.Types;

namespace IXLEDEX.SalesPerson.DataAccess.SQL
{
    public class SalesPersonDataAccess : DataAccessBaseSQL, NPOS.Types.SalesPerson.ISalesPersonDataAccess
    {
       
        #region ISalespersonDataAccess Members

        public System.Data.DataSet GetSalesPersons(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            // Call the method from the base class and return the list.
            return GetDataSet("V_SalesPerson", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Runs the same view query as GetSalesPersons. Any uniqueness test comes only from the
        /// criteria the caller passes, and the caller must inspect the returned rows itself.
        /// </summary>
        public System.Data.DataSet CheckMobileNumberUnique(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            // Call the method from the base class and return the list.
            return GetDataSet("V_SalesPerson", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// A salesPersonId above zero selects the update procedure; zero or a negative id selects
        /// insert. The creator arguments are used only on insert, and the modifier arguments and
        /// dataVersion only on update; the other group is ignored.
        /// </summary>
        public int Save(int salesPersonId, string salesPersonNumber, string salesPersonFName, string salesPersonMName,
            string salesPersonLName, string address1, string address2, string address3, int? cityId, string pin, 
            string phone1, string phone2, string mobile, string email, DateTime? dob, string gender, bool isExtinct,
             int creatorId, DateTime createdOn, int modifierId, DateTime modifiedOn, Int64 dataVersion)
        {
            string strStoredProcName;
            DbCommand objDbCommand;
            int newSalesPersonId = 0;

            if (salesPersonId > 0)
            {
                strStoredProcName = "spSalesPersonUpd";
                objDbCommand = this.POSDB.GetStoredProcCommand(strStoredProcName);
                this.POSDB.AddInParameter(objDbCommand, "SalesPersonId", DbType.Int32, salesPersonId);
                this.POSDB.AddInParameter(objDbCommand, "LastModifiedById", DbType.Int32, modifierId);
                this.POSDB.AddInParameter(objDbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
                // DataVersion is sent only on the update path; the insert command never receives
                // it.
                this.POSDB.AddInParameter(objDbCommand, "DataVersion", DbType.Int64, dataVersion);
            }
            else
            {
                strStoredProcName = "spSalesPersonIns";
                objDbCommand = this.POSDB.GetStoredProcCommand(strStoredProcName);
                this.POSDB.AddInParameter(objDbCommand, "CreatedById", DbType.Int32, creatorId);
                this.POSDB.AddInParameter(objDbCommand, "CreatedOn", DbType.DateTime, createdOn);
                // The insert procedure reports the generated key through this output parameter,
                // which is read back after execution.
                this.POSDB.AddOutParameter(objDbCommand, "NewId", DbType.Int32, 10);
            }

            // These parameters are added after the branch so that both procedures receive the same
            // field set. Strings go through ConvertString, while the nullable CityId and DOB are
            // passed as they are.
            this.POSDB.AddInParameter(objDbCommand, "SpNo", DbType.String, CLRToDBValueConverter.ConvertString(salesPersonNumber));
            this.POSDB.AddInParameter(objDbCommand, "FName", DbType.String, CLRToDBValueConverter.ConvertString(salesPersonFName));
            this.POSDB.AddInParameter(objDbCommand, "MName", DbType.String, CLRToDBValueConverter.ConvertString(salesPersonMName));
            this.POSDB.AddInParameter(objDbCommand, "LName", DbType.String, CLRToDBValueConverter.ConvertString(salesPersonLName));
            this.POSDB.AddInParameter(objDbCommand, "Address1", DbType.String, CLRToDBValueConverter.ConvertString(address1));
            this.POSDB.AddInParameter(objDbCommand, "Address2", DbType.String, CLRToDBValueConverter.ConvertString(address2));
            this.POSDB.AddInParameter(objDbCommand, "Address3", DbType.String, CLRToDBValueConverter.ConvertString(address3));
            this.POSDB.AddInParameter(objDbCommand, "CityId", DbType.Int32, cityId);
            this.POSDB.AddInParameter(objDbCommand, "Pin", DbType.String, CLRToDBValueConverter.ConvertString(pin));
            this.POSDB.AddInParameter(objDbCommand, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
            this.POSDB.AddInParameter(objDbCommand, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
            this.POSDB.AddInParameter(objDbCommand, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            this.POSDB.AddInParameter(objDbCommand, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
            this.POSDB.AddInParameter(objDbCommand, "DOB", DbType.DateTime, dob);
            this.POSDB.AddInParameter(objDbCommand, "Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
            this.POSDB.AddInParameter(objDbCommand, "IsExtinct", DbType.Boolean, isExtinct);
            this.POSDB.ExecuteNonQuery(objDbCommand);

            // For example, Save(0, ...) runs spSalesPersonIns and returns whatever the procedure
            // wrote to NewId, say 42. Save(42, ...) runs spSalesPersonUpd and returns 42
            // unchanged. If NewId comes back as DBNull, its text is empty and Int32.Parse throws.
            if (salesPersonId > 0)
                newSalesPersonId = salesPersonId;
            else
                newSalesPersonId = Int32.Parse(this.POSDB.GetParameterValue(objDbCommand, "NewId").ToString());

            return newSalesPersonId;
        }
        
        /// <summary>
        /// Runs spSalesPersonDel with only the id. Nothing is returned, so the caller cannot tell
        /// from this method whether a row was removed.
        /// </summary>
        public void Delete(int salesPersonId)
        {
            string strStoredProcName;
            DbCommand objDbCommand;

            strStoredProcName = "spSalesPersonDel";
            objDbCommand = this.POSDB.GetStoredProcCommand(strStoredProcName);
            this.POSDB.AddInParameter(objDbCommand, "SalesPersonId", DbType.Int32, salesPersonId);

            this.POSDB.ExecuteNonQuery(objDbCommand);

        }

        
        #endregion

        public DataSet GetCities(VeldeBex.Core.ColumnList columnsToFetch, VeldeBex.Core.FilterCriteria criteria)
        {
            DataSet objDataSet = null;
            // Passing null for the sort order leaves the row order to the base helper and the
            // database.
            objDataSet = this.GetDataSet("V_CITY", columnsToFetch, criteria, null);
            return objDataSet;
        }

        public bool IsCentrallyManaged()
        {
            // No filter is applied, so every store row is fetched, but only the first one is read
            // below.
            string strQuery = "Select IsSalesPersonManaged from store";
            DataSet objDataSet = this.GetDataSet(strQuery);

            int salesPersonIsCentrallyManaged = 0;
            // If the store table has no rows, Rows[0] throws. Any value other than 0 counts as
            // centrally managed, so a flag of 2 also returns true.
            salesPersonIsCentrallyManaged = VeldeBex.DBValueToCLRConverter.ToInt(objDataSet.Tables[0].Rows[0]["IsSalesPersonManaged"], 0);
            if (salesPersonIsCentrallyManaged == 0) return false;
            else return true;
        }
    }
}
