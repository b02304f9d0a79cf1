/*
 * Reads and writes application user records through the inherited POSDB object. Inserts, updates
 * and deletes go through stored procedures, and reads go through GetDataSet. Save picks the insert
 * or update procedure by whether the id is positive and returns the key the row ends up with.
 * UpdatePassword writes one password to three tables in a fixed order inside its own transaction
 * scope, and reports success as a bool instead of throwing. The other reads pass the caller's
 * columns, filter and sort straight through.
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Types.Security;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace VeldeBex.Security.DataAccess.Oracle
{
	/// <summary>
	/// This is a data access layer for the App User Entity.
	/// </summary>
	public class AppUserDataAccess : VeldeBex.Core.DataAccessBaseOracle, IAppUserDataAccess
	{
        /// <summary>
        /// Returns the v_AppUser rows that match the caller's criteria, limited to the requested
        /// columns and sorted as asked; nothing is added to or checked in the arguments here.
        /// </summary>
        public DataSet GetUsers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
			DataSet ds = null;

            ds = this.GetDataSet("v_AppUser", columnsToFetch, criteria, sortOrder);
			return ds;
        }

        /// <summary>
        /// Updates the user with this id when id is positive, and inserts a new user otherwise. For
        /// example, id 12 runs spAppUserUpd and returns 12, while id 0 runs spAppUserIns and
        /// returns the NewId output. The created* arguments are used only on insert; modifiedBy,
        /// modifiedOn and dataVersion are used only on update.
        /// </summary>
        public int Save(int id, string name, string fullName, string password,
			bool isActive, bool isExtinct, string empno, string address1, string address2, string address3,
            int? cityId, string PIN, string phone1, string phone2, string mobile, string email, byte[] picture,
			string remarks, int roleId, int createdBy, DateTime createdOn, int modifiedBy, DateTime modifiedOn, long dataVersion, string encryptLastPassChangedOn)

        {
			string sqlCommand;
			DbCommand dbCommand;
            int userId = 0;

			if (id > 0)
			{
				sqlCommand = "spAppUserUpd";
				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "UserId", DbType.Int32, id);
				this.POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int32, modifiedBy);
				this.POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, modifiedOn);
				this.POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
			}
			else
			{
				sqlCommand = "spAppUserIns";
				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, createdBy);
				this.POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, createdOn);
				this.POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
			}

			// The parameters from here on are added in both branches, so the insert and update
			// procedures must both accept every one of these names.
			this.POSDB.AddInParameter(dbCommand, "UserName", DbType.String, CLRToDBValueConverter.ConvertString(name));
			this.POSDB.AddInParameter(dbCommand, "FullName", DbType.String, CLRToDBValueConverter.ConvertString(fullName));
			this.POSDB.AddInParameter(dbCommand, "Password", DbType.String, CLRToDBValueConverter.ConvertString(password));
			this.POSDB.AddInParameter(dbCommand, "IsActive", DbType.Boolean, isActive);
			this.POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Boolean, isExtinct);

			this.POSDB.AddInParameter(dbCommand, "EmployeeNo", DbType.String, empno);
			this.POSDB.AddInParameter(dbCommand, "Address1", DbType.String, CLRToDBValueConverter.ConvertString(address1));
			this.POSDB.AddInParameter(dbCommand, "Address2", DbType.String, CLRToDBValueConverter.ConvertString(address2));
			this.POSDB.AddInParameter(dbCommand, "Address3", DbType.String, CLRToDBValueConverter.ConvertString(address3));
			this.POSDB.AddInParameter(dbCommand, "CityId", DbType.Int32, cityId);
			this.POSDB.AddInParameter(dbCommand, "PIN", DbType.String, CLRToDBValueConverter.ConvertString(PIN));
			this.POSDB.AddInParameter(dbCommand, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
			this.POSDB.AddInParameter(dbCommand, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
			this.POSDB.AddInParameter(dbCommand, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
			this.POSDB.AddInParameter(dbCommand, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
			this.POSDB.AddInParameter(dbCommand, "Picture", DbType.Binary, picture);
			this.POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
			this.POSDB.AddInParameter(dbCommand, "RoleId", DbType.Int32, roleId); 
            // The last-password-change value is bound as a string, not a DateTime, so it is passed
            // as whatever text the caller built.
            this.POSDB.AddInParameter(dbCommand, "LastPassChangedOn", DbType.String, CLRToDBValueConverter.ConvertString(encryptLastPassChangedOn));
			this.POSDB.ExecuteNonQuery(dbCommand);
            		
            // For an insert the NewId output is parsed with int.Parse, so a null or non-numeric
            // output throws after the procedure has already run.
            if (id > 0)
                userId = id;
            else
            	userId = int.Parse(this.POSDB.GetParameterValue(dbCommand, "NewId").ToString());
 
            return userId;
       }

		/// <summary>
		/// Deletes through spAppUserDel, keyed only by user id; no result or affected-row count
		/// reaches the caller.
		/// </summary>
		public void Delete(int userId)
		{
            string sqlCommand = "spAppUserDel";
            DbCommand dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
            this.POSDB.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            this.POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Writes the new password to AppUser by id, to HRDEMP where ECODE equals the user id, and
        /// to PSITE_GLOBAL_APPUSER by user name. The last-change value goes only to the first and
        /// third of these. Returns true only when all three statements ran without an exception; a
        /// statement that matches no row still counts as success.
        /// </summary>
        public bool UpdatePassword(string userName, int userId, string password, string encryptLastPassChangedOn)
		{
			// RequiresNew starts a fresh transaction even when the caller already has one, so this
			// change commits or rolls back apart from the caller's work.
			using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.RequiresNew))
			{
				try
				{
				   UpdatePasswordinAppUser(userId, password, encryptLastPassChangedOn);
                   UpdatePasswordinHRDEMP(userId, password, encryptLastPassChangedOn);
                   UpdatePasswordinGlobalAppUser(userName, password, encryptLastPassChangedOn);
                   // Complete is reached only after all three updates; it marks the scope to
                   // commit when the using block disposes it.
                   scope.Complete();
                   return true;
			    }
				catch (Exception)
				{
					// An exception skips Complete, so disposing the scope rolls back the updates
					// made in it, and the caller sees only false with no error detail.
					return false;
				}
			}
		}

        /// <summary>
        /// The id is concatenated into the statement text, while the password and change value are
        /// bound as Oracle named parameters. Their AddInParameter names match the colon-prefixed
        /// placeholders without the colon.
        /// </summary>
        private void UpdatePasswordinAppUser(int userId, string password, string encryptLastPassChangedOn)
        {         
            //Update the password for the AppUser
            string sqlCommand = "Update AppUser set Password=:p_password , LASTPASSCHANGEDON =:p_lastpasschangedon" +
			                            " where ID = " + userId;
            DbCommand dbCommand = this.POSDB.GetSqlStringCommand(sqlCommand);
            this.POSDB.AddInParameter(dbCommand, "p_password", DbType.String, password);
            this.POSDB.AddInParameter(dbCommand, "p_lastpasschangedon", DbType.String, encryptLastPassChangedOn);
            this.POSDB.ExecuteNonQuery(dbCommand);
        }
        private void UpdatePasswordinHRDEMP(int userId, string password, string encryptLastPassChangedOn)
        {        
            //Update the password for the employee
            string sqlCommand = "Update HRDEMP set PASS =:p_password where ECODE = " + userId;
            DbCommand dbCommand = this.POSDB.GetSqlStringCommand(sqlCommand);
            this.POSDB.AddInParameter(dbCommand, "p_password", DbType.String, password);
            this.POSDB.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// The row is matched by name rather than id, so the userName given to UpdatePassword must
        /// equal the NAME stored here for this update to reach it.
        /// </summary>
        private void UpdatePasswordinGlobalAppUser(string userName, string password, string encryptLastPassChangedOn)
        { 
            //Update the password for the Main Password App
            string sqlCommand1 = "Update PSITE_GLOBAL_APPUSER set Password=:p_password , LASTPASSCHANGEDON =:p_lastpasschangedon" + 
			                            " where NAME = :p_username";
            DbCommand dbCommand = this.POSDB.GetSqlStringCommand(sqlCommand1);
            this.POSDB.AddInParameter(dbCommand, "p_password", DbType.String, password);
            this.POSDB.AddInParameter(dbCommand, "p_lastpasschangedon", DbType.String, encryptLastPassChangedOn);
            this.POSDB.AddInParameter(dbCommand, "p_username", DbType.String, userName);
            this.POSDB.ExecuteNonQuery(dbCommand);
        }


        public DataSet GetCities(ColumnList columnsToFetch, FilterCriteria criteria,SortOrder sortOrder)
        {
        	DataSet ds = null;
            ds = this.GetDataSet("v_psite_city",
                columnsToFetch,
                criteria,
                sortOrder);
        	return ds;
        }


        /// <summary>
        /// Reads ADMCMPPROF directly with the caller's columns, filter and sort; no calculation is
        /// done here.
        /// </summary>
        public DataSet GetPasswordExpiryDays(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return this.GetDataSet("ADMCMPPROF", columnsToFetch, criteria, order);
        }

        public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return this.GetDataSet("v_Store", columnsToFetch, criteria, order);
        }
    }
}
