using System;
using System.Linq;
using System.Data;

using Microsoft.Practices.Unity;

using VeldeBex.Core;

/* Information Object defines a API for sharing in the Information Objects with the caller. 
 * This object is like a entity (read only)*/

namespace VeldeBex.Types.Security
{
	public class AppUserInfo : InfoObjectBase
	{
		private AppUserInfo()
		{
			//Prevents Direct Creation
		}

		private int _userId;

		/// <summary>Gets or sets the Id of the User .</summary>
		public int UserId
		{
			get { return _userId; }
			private set { _userId = value; }
		}

		private string _userName;

		/// <summary>Gets or sets the Name of the User .</summary>
		public string Name
		{
			get { return _userName; }
			private set { _userName = value; }
		}

		private string _fullName;

		/// <summary>Gets or sets the Full Name of the User .</summary>
		public string FullName
		{
			get { return _fullName; }
			private set { _fullName = value; }
		}

		protected override void Reset_Values()
		{
			_userId = 0;
			_userName = "";
		}

		#region Guts

		/// <summary>
		///	Reads the Object from database with specified primary key
		/// </summary>
		/// <param name="userId">Unique user id.</param>
		/// <returns>AppUserInfo object</returns>
		public static AppUserInfo Get(int userId)
		{
			// Created even when no user is found, so callers always get an object back and should
			// test HasValue rather than null.
			AppUserInfo infoObject = new AppUserInfo();
			
			// Ids of zero or below skip the database call and return the empty object.
			if (userId > 0)
			{
                IAppUserDataAccess dataAccess = Unity.Instance.Resolve<IAppUserDataAccess>();

                ColumnList columnList = new ColumnList("UserId", "UserName", "FullName");
                FilterCriteria filter = new FilterCriteria("UserId = " + userId);
                
                DataSet ds = dataAccess.GetUsers(columnList, filter, null);

				// Only the first matching row is read; with no rows, the fields keep their
				// defaults.
				if (ds.Tables[0].Rows.Count > 0)
				{
                    infoObject.UserId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["UserId"], 0);
                    infoObject.Name = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["UserName"], "");
                    infoObject.FullName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["FullName"], "");
					
					// Set only here, after a row has been copied.
					infoObject.HasValue = true;
				}
			}
			return infoObject;
		}

		#endregion
	}
}
