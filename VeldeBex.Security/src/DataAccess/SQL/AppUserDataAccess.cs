/*
 * Reads and writes application user records through stored procedures and views on the inherited
 * POSDB database. Save picks the update or insert procedure by whether id is positive, binds the
 * shared user fields to that command, and returns the user's id, read back from an output
 * parameter after an insert. UpdatePassword changes only the password-related fields and reports
 * its outcome as a bool instead of throwing. The Get methods each hand their column list, filter
 * and sort order unchanged to the inherited GetDataSet with a fixed view name.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using SortOrder = VeldeBex.Core.SortOrder;

#endregion

namespace VeldeBex.Security.DataAccess.SQL
{
	/// <summary>
	/// Data Access class for the table 'AppUser'.
	/// </summary>
	public class AppUserDataAccess : DataAccessBaseSQL, IAppUserDataAccess
	{
		/// <summary>
		/// Rows come from the v_AppUser view; the result of the inherited GetDataSet is cast to
		/// DataSet before it is returned.
		/// </summary>
		public DataSet GetUsers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
		{
			DataSet ds = null;

			
			ds = (DataSet)this.GetDataSet("v_AppUser", columnsToFetch, criteria, sortOrder);
			
			
			return ds;
		}

		/// <summary>
		/// On update it returns id unchanged; on insert it returns the key produced by
		/// spAppUserIns. Any id of zero or less, such as 0 or -1, is treated as a new user.
		/// </summary>
		public int Save(int id, string name, string fullName, string password, bool isActive, bool isExtinct,
			string empno,  string address1, string address2, string address3, int? cityId, string PIN,
			string phone1, string phone2, string mobile, string email, byte[] picture, string remarks, int roleId, int createdBy, DateTime createdOn,
			int modifiedBy, DateTime modifiedOn, long dataVersion, string encryptLastPassChangedOn)
		{
			string sqlCommand;
			DbCommand dbCommand;
			int newId = 0;
			
			// For id 15 the update procedure gets UserId 15 plus the modifier fields and
			// DataVersion; for id 0 the insert procedure gets the creator fields and an output
			// NewId instead.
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
				// NewId is an output Int32 with size 10, and it holds the new key only after
				// ExecuteNonQuery below has run.
				this.POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
			}

			// These are bound after the branch so both procedures receive the same user fields.
			// Most strings pass through ConvertString, while EmployeeNo, CityId and Picture are
			// bound as given.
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
			// The last password change travels as a string, which the caller names as encrypted,
			// not as a DateTime.
			this.POSDB.AddInParameter(dbCommand, "LastPassChangedOn", DbType.String, CLRToDBValueConverter.ConvertString(encryptLastPassChangedOn));
			
			this.POSDB.ExecuteNonQuery(dbCommand);

			// After an insert the output value is turned to text and parsed. If the procedure
			// leaves NewId unset, the parse throws rather than yielding 0.
			if (id > 0) newId = id;
			else newId = int.Parse(this.POSDB.GetParameterValue(dbCommand, "NewId").ToString());
		
			return newId;
		}
	
		public void Delete(int userId)
		{
			string sqlCommand;
			DbCommand dbCommand;

			sqlCommand = "spAppUserDel";

			dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
			this.POSDB.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);

			this.POSDB.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Sends the password, the caller's last-changed value and the current application date to
		/// spAppUserPwdUpd. It returns true once the command runs and false if building or running
		/// it throws anything, so callers get no error detail. userName is not sent.
		/// </summary>
		public bool UpdatePassword(string userName, int userId, string password, string encryptLastPassChangedOn)
		{
			try
			{
				string sqlCommand = "";
				DbCommand dbCommand;

				sqlCommand = "spAppUserPwdUpd";

				dbCommand = this.POSDB.GetStoredProcCommand(sqlCommand);
				this.POSDB.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
				this.POSDB.AddInParameter(dbCommand, "Password", DbType.String, password);
				// The modification time comes from AppContext.CurrentDate, not from a parameter.
				this.POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, AppContext.CurrentDate);
				this.POSDB.AddInParameter(dbCommand, "LastPassChangedOn", DbType.String, encryptLastPassChangedOn);
				

				this.POSDB.ExecuteNonQuery(dbCommand);

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public DataSet GetCities(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
		{
			DataSet ds = null;

			
			// City rows come from the v_city view with the caller's columns, filter and order.
			ds = (DataSet)this.GetDataSet("v_city", columnsToFetch, criteria, sortOrder);
			
			
			return ds;
		}

		public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
		{
			return (DataSet)this.GetDataSet("v_Store", columnsToFetch, criteria, order);
		}
		/// <summary>
		/// This reads rows of the v_StoreParent view, passing the caller's columns, filter and
		/// order through unchanged.
		/// </summary>
		public DataSet GetPasswordExpiryDays(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
		{
			return (DataSet)this.GetDataSet("v_StoreParent", columnsToFetch, criteria, order);
		}
	}
}
