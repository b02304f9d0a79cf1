/*
 * Rebuilds local user-security data from a data exchange event. When the event carries any AppUser
 * rows, existing user management data is deleted first. Policies, policy details, roles, role
 * menus and role menu operations are then inserted row by row from their tables, and users are
 * upserted. Each private method reads one DataTable, converts each column with
 * DBValueToCLRConverter and passes the values to the data access object resolved in the
 * constructor. After the upserts, any stored user missing from the event is marked extinct, so the
 * event's AppUser table acts as the full user list.
 */
using System;
using System.Data;
using System.Linq;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.Business
{
	public class DXUserSecurityHandler : DXEventHandlerBase
	{

		/// <summary>
		/// Resolved once from the Unity container in the constructor and shared by every method of
		/// the handler.
		/// </summary>
		IDataSyncEventHandlerDataAccess _DAL;

		public DXUserSecurityHandler()
			: base()
		{
			_DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
		}

		protected override void HandleEvent(IDataExchangeEvent dxEvent)
		{
			try
			{
				Logger.IndentLevel += 1;
				DataSet dsEventData = dxEvent.Data;

				// An empty AppUser table ends the handler before anything is deleted. The whole
				// event is then ignored, even if its other tables have rows.
				if (dsEventData.Tables["AppUser"].Rows.Count == 0) return;

				// Perform the delete and rebuild operation
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: Deleting User management data..."
				, dxEvent.Sender.PeerCUID), true);
				// Runs before any insert, so the rows from this event are added after the delete
				// and cannot be removed by it.
				this.DeleteUserManagementData();

				// Insert all the Local Policies
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: inserting local policies..."
				, dxEvent.Sender.PeerCUID), true);
				InsertPolicy(dsEventData.Tables["LocalPolicy"]);

				// Insert all the Local Policy Details
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: inserting policy details..."
				, dxEvent.Sender.PeerCUID), true);
				// Each table is inserted after the table whose IDs its rows carry. Policy details
				// and roles carry LocalPolicyId, role menus and users carry RoleId, and role menu
				// operations carry RoleMenuId.
				InsertPolicyDetails(dsEventData.Tables["LocalPolicyDetail"]);

				// Insert all the Roles
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: inserting role..."
				, dxEvent.Sender.PeerCUID), true);
				InsertRole(dsEventData.Tables["Role"]);

				// Insert all the Role menus
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: inserting role menu..."
				, dxEvent.Sender.PeerCUID), true);
				InsertRoleMenu(dsEventData.Tables["RoleMenu"]);

				// Insert all the Role menu app operations
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: inserting role menu operation..."
				, dxEvent.Sender.PeerCUID), true);
				InsertRoleMenuAppOperation(dsEventData.Tables["RoleMenuOperation"]);

				// Insert all the Users
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: inserting/updating User..."
				, dxEvent.Sender.PeerCUID), true);
				upsertUser(dsEventData.Tables["AppUser"]);
			}
			finally
			{
				Logger.IndentLevel -= 1;
			}
		}

		private void DeleteUserManagementData()
		{
			_DAL.DeleteUserManagementData();
		}
		/// <summary>
		/// Upserts every AppUser row, then marks extinct each stored user whose UserName has no row
		/// in the event. A user dropped from the sender's list is therefore flagged rather than
		/// removed.
		/// </summary>
		private void upsertUser(DataTable appuser)
		{
			string userName = string.Empty;
			string fullName = string.Empty;
			string password = string.Empty;
			int isActive = 0;
			int isExtinct = 0;
			string empNo = string.Empty;
			string address1 = string.Empty;
			string address2 = string.Empty;
			string address3 = string.Empty;
			string city = string.Empty;
			string country = string.Empty;
			string state = string.Empty;
			string district = string.Empty;
			string pin = string.Empty;
			string STD = string.Empty;
			string phone1 = string.Empty;
			string phone2 = string.Empty;
			string mobile = string.Empty;
			string email = string.Empty;
			string remarks = string.Empty;
			int roleID = 0;
			string LastPassChangedOn = string.Empty;
			byte[] bthumb = null;
			foreach (DataRow row in appuser.Rows)
			{
				userName = DBValueToCLRConverter.ToString(row["UserName"]);
				fullName = DBValueToCLRConverter.ToString(row["FullName"]);
				password = DBValueToCLRConverter.ToString(row["Password"]);
				isActive = DBValueToCLRConverter.ToInt(row["IsActive"]);
				isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"]);
				empNo = DBValueToCLRConverter.ToString(row["EmpNo"]);
				address1 = DBValueToCLRConverter.ToString(row["Address1"]);
				address2 = DBValueToCLRConverter.ToString(row["Address2"]);
				address3 = DBValueToCLRConverter.ToString(row["Address3"]);
				city = DBValueToCLRConverter.ToString(row["City"]);
				country = DBValueToCLRConverter.ToString(row["Country"]);
				state = DBValueToCLRConverter.ToString(row["State"]);
				district = DBValueToCLRConverter.ToString(row["District"]);
				STD = DBValueToCLRConverter.ToString(row["STD"]);
				pin = DBValueToCLRConverter.ToString(row["PIN"]);
				phone1 = DBValueToCLRConverter.ToString(row["Phone1"]);
				phone2 = DBValueToCLRConverter.ToString(row["Phone2"]);
				mobile = DBValueToCLRConverter.ToString(row["mobile"]);
				email = DBValueToCLRConverter.ToString(row["Email"]);
				remarks = DBValueToCLRConverter.ToString(row["Remarks"]);
				roleID = DBValueToCLRConverter.ToInt(row["RoleId"]);
				LastPassChangedOn = DBValueToCLRConverter.ToString(row["LastPassChangedOn"]);

				// The argument order differs from the read order above: district and state come
				// before country, and pin comes before STD. The literal 0 is sent for every user.
				_DAL.UpsertAppUser(userName, fullName, password, isActive, isExtinct, empNo,
															address1, address2, address3, city, district, state, country, pin, STD, phone1, phone2, mobile,
															email, remarks, roleID, 0, LastPassChangedOn);
			}

			// Read back after the upserts, so the list includes users just written. Those users
			// match an event row and are left alone.
			var datausers = _DAL.GetUsers();
			foreach (DataRow rowuser in datausers.Tables[0].Rows)
			{
				string username = DBValueToCLRConverter.ToString(rowuser["UserName"]);
				// Single quotes are doubled for the DataTable.Select filter. A name ab'c gives the
				// filter UserName = 'ab''c', which matches the literal value instead of ending the
				// string early.
				DataRow[] arrUser = appuser.Select("UserName = '" + (username ?? string.Empty).Replace("'", "''") + "'");
				if (arrUser.Length == 0)
					_DAL.ExtinctUser(username, 1, DateTime.Now);
			}
		}

		/// <summary>
		/// Inserts each Role row with the sender's RoleId, so role menus and users inserted later
		/// can refer to it.
		/// </summary>
		private void InsertRole(DataTable dtblRole)
		{
			int roleId = 0;
			string roleName = string.Empty;
			string description = string.Empty;
			int? localPolicyId = null;
			int isExtinct = 0;
            DateTime timeStamp= VeldeBex.AppContext.CurrentDate;

			foreach (DataRow row in dtblRole.Rows)
			{
				roleId = DBValueToCLRConverter.ToInt(row["RoleId"]);
				roleName = DBValueToCLRConverter.ToString(row["RoleName"]);
				description = DBValueToCLRConverter.ToString(row["Description"]);
				localPolicyId = DBValueToCLRConverter.ToNullableInt(row["LocalPolicyId"]);
				isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"]);

				// The table's total row count is logged once for every row. Three roles give three
				// lines, each reading Records = 3, and the insert methods below behave the same
				// way.
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: Inserting role. Records = {0}..."
			, dtblRole.Rows.Count), true);
				_DAL.InsertRole(roleId, roleName, description, localPolicyId, isExtinct);
			}
		}

		/// <summary>
		/// Only RoleMenuId, RoleId and MDMenuId are passed for each row. The other locals are not
		/// sent.
		/// </summary>
		private void InsertRoleMenu(DataTable dtblRoleMenu)
		{
			int roleMenuId = 0;
			int roleId = 0;
			int mdMenuId = 0;
			DateTime lastModified=VeldeBex.AppContext.CurrentDate;
			DateTime firstTransmissionDate=lastModified;
			DateTime lastTransmissionDate=lastModified;
			string updSiteCode=string.Empty;
			
			foreach (DataRow row in dtblRoleMenu.Rows)
			{
				roleMenuId = DBValueToCLRConverter.ToInt(row["RoleMenuId"]);
				roleId = DBValueToCLRConverter.ToInt(row["RoleId"]);
				mdMenuId = DBValueToCLRConverter.ToInt(row["MDMenuId"]);
				
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: Inserting role menu. Records = {0}..."
			, dtblRoleMenu.Rows.Count), true);
				_DAL.InsertRoleMenu(roleMenuId, roleId, mdMenuId);
			}
		}

		/// <summary>
		/// Refers to RoleMenuId values from the event, so it runs after InsertRoleMenu has stored
		/// them.
		/// </summary>
		private void InsertRoleMenuAppOperation(DataTable dtblRoleMenuAppOperation)
		{
			int roleMenuId = 0;
			int mdAppOperationtId = 0;
			
			foreach (DataRow row in dtblRoleMenuAppOperation.Rows)
			{
				roleMenuId = DBValueToCLRConverter.ToInt(row["RoleMenuId"]);
				mdAppOperationtId = DBValueToCLRConverter.ToInt(row["MDAppOperationId"]);
				
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: Inserting role menu operation. Records = {0}..."
			, dtblRoleMenuAppOperation.Rows.Count), true);
				_DAL.InsertRoleMenuAppOperation(roleMenuId, mdAppOperationtId);
			}
		}

		/// <summary>
		/// Inserts each LocalPolicy row with the sender's ID, name and remarks. Policy details and
		/// roles inserted afterwards can then refer to that ID.
		/// </summary>
		private void InsertPolicy(DataTable policy)
		{
			int pid = 0;
			string PolicyName = string.Empty;
			string remarks = string.Empty;
			int counterID = 0;
			DateTime timeStamp = DateTime.Now;
			int sync = 0;
			DateTime synchDate = DateTime.Now;

			foreach (DataRow row in policy.Rows)
			{
				pid = DBValueToCLRConverter.ToInt(row["LocalPolicyID"]);
				PolicyName = DBValueToCLRConverter.ToString(row["LocalPolicyName"]);
				remarks = DBValueToCLRConverter.ToString(row["Remarks"]);

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: Inserting policy. Records = {0}..."
			, policy.Rows.Count), true);
				_DAL.InsertLocalPolicy(pid, PolicyName, remarks);
			}
		}

		private void InsertPolicyDetails(DataTable policyDetail)
		{
			int pdid = 0;
			int pid = 0;
			string PolicySetting = string.Empty;
			string value = string.Empty;

			foreach (DataRow row in policyDetail.Rows)
			{
				pdid = DBValueToCLRConverter.ToInt(row["LocalPolicyDetailID"]);
				// Column names are read in upper case here. DataRow lookup by name falls back to a
				// case-insensitive match, so LOCALPOLICYID still finds a LocalPolicyId column.
				pid = DBValueToCLRConverter.ToInt(row["LOCALPOLICYID"]);
				PolicySetting = DBValueToCLRConverter.ToString(row["POLICYSETTINGCODE"]);
				value = DBValueToCLRConverter.ToString(row["VALUE"]);

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXUserSecurityHandler: Inserting policy details. Records = {0}..."
			, policyDetail.Rows.Count), true);
				_DAL.InsertLocalPolicyDetails(pdid, pid, PolicySetting, value);
			}
		}

	}

}
