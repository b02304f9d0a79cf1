/*
 * Supplies a role lookup form with a fixed size, a title and a DataSet of the roles whose
 * IsExtinct is 0, sorted by role name. The role data-access service is resolved from the Unity
 * container once, in the constructor. GetData can add a Selected column for pick-lists, then tags
 * each column with a caption, a width and a visibility flag for the form to use.
 */
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;

namespace VeldeBex.Security.Business
{
    public class RoleLookupReader : ILookupReader
    {
        ISecurityRoleDataAccess _DAL;

        public RoleLookupReader()
        {
            // Resolved once per reader, so each GetData call on the same instance uses this same
            // data-access object.
            _DAL = (ISecurityRoleDataAccess)VeldeBex.Unity.Instance.Resolve(typeof(ISecurityRoleDataAccess));
        }

        #region ILookup Members

        public int LookupFormHeight
        {
            get {
                return 400;
            }
        }

        public int LookupFormWidth
        {
            get {
                return 450;
            }
        }

        public string DisplayName
        {
            get {
                return "Role Lookup";
            } 
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet ds;

            // The "0 as Selected" expression gives every returned row an unchecked selection
            // column, which the plain branch below leaves out.
            if (withSelection)
                ds = _DAL.GetRoles(new ColumnList("0 as Selected, RoleId, RoleName","LocalPolicyName"), new FilterCriteria("IsExtinct = 0"), new SortOrder("RoleName"));
            else
                ds = _DAL.GetRoles(new ColumnList("RoleId, RoleName", "LocalPolicyName"), new FilterCriteria("IsExtinct = 0"), new SortOrder("RoleName"));
           
            ds.Tables[0].AddColumnProperty("RoleId", ExtendedColumnProperties.Caption, "Id");
            ds.Tables[0].AddColumnProperty("RoleName", ExtendedColumnProperties.Caption, "Role Name");
            ds.Tables[0].AddColumnProperty("LocalPolicyName", ExtendedColumnProperties.Caption, "Local Policy Name");

            // The two visible columns share the grid width equally, 50 percent each.
            ds.Tables[0].AddColumnProperty("RoleName", ExtendedColumnProperties.WidthInPercentage, 50);
            ds.Tables[0].AddColumnProperty("LocalPolicyName", ExtendedColumnProperties.WidthInPercentage, 50);

            // RoleId is hidden from display but stays in each row, so the lookup still carries the
            // role's id.
            ds.Tables[0].AddColumnProperty("RoleId", ExtendedColumnProperties.Visible, false);
            ds.Tables[0].AddColumnProperty("RoleName", ExtendedColumnProperties.Visible, true);
            ds.Tables[0].AddColumnProperty("LocalPolicyName", ExtendedColumnProperties.Visible, true);

            return ds;
        }

        #endregion
    }
}
