/*
 * Loads one security role by id through a data-access service resolved from the Unity container.
 * The constructor is private, so instances come only from Get. Get returns an instance without
 * values when the id is not positive or no row matches.
 */
using VeldeBex.Core;
using VeldeBex.Types;
using Microsoft.Practices.Unity;
using System.Data;

namespace VeldeBex.Types.Security
{
    public class SecurityRoleInfo : InfoObjectBase
    {
        
        private int _roleId;
        private string _roleName;

        // Constructor
        private SecurityRoleInfo()
        {
        }

        /////////////////////////////
        // public Class properties
        /////////////////////////////
        public int RoleId
        {
            get { return _roleId; }
            private set { _roleId = value; }
        }

        public string RoleName
        {
            get { return _roleName; }
            private set { _roleName = value; }
        }

        // override Reset_Values from base class
        protected override void Reset_Values()
        {
             _roleId = 0;
             _roleName = "";
        }


        public static SecurityRoleInfo Get(int roleId)
        {
            var info = new SecurityRoleInfo();

            // Zero or negative ids skip the database and return the instance unfilled.
            if (roleId <= 0)
                return info;

            ISecurityRoleDataAccess dataAccess = Unity.Instance.Resolve<ISecurityRoleDataAccess>();

            // The filter is built as text, so roleId 5 gives "RoleId = 5"; the other GetRoles
            // arguments are passed as null.
            DataSet ds = dataAccess.GetRoles(null, new FilterCriteria("RoleId = " + roleId), null);
            
            // Only the first row is read, and HasValue is set only here.
            if (ds.Tables[0].Rows.Count > 0)
            { 
                // The cell is converted to a string and parsed, with 0 as the fallback.
                info.RoleId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["RoleId"].ToString(), 0);
                info.RoleName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["RoleName"], "");
                info.HasValue = true;
            }
            return info;
        }
    }
}
