/*
 * Holds a security role's access in an in-memory DataSet of three tables. Menus lists menus with
 * an indent level and an IsAuthorizable flag, MenuOperations lists operations against a MenuID,
 * and Roles lists roles with the local policy each is tied to. In both menu tables an integer
 * Selected column marks the rows that apply to the role. The two menu tables share a MenuID
 * column, but no DataRelation joins them, so an operation is matched to its menu only by comparing
 * MenuID values. Each table declares its columns by name, and its row class reads them back
 * through the same names.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace VeldeBex.Types.Security
{
    /// <summary>
    /// Typed data set of a security role: its menus and menu operations (with a Selected flag) and the roles of a policy.
    /// </summary>
    public class RoleCollections : DataSet
    {
        /// <summary>
        /// Adds Menus, MenuOperations and Roles in that order. No keys, constraints or relations
        /// are declared between them, so they can be filled in any order.
        /// </summary>
        public RoleCollections()
        {
            // DataSetName is the root element name used when the set is read from or written to
            // XML.
            DataSetName = "RoleCollections";
            Tables.Add(new Menus());
            Tables.Add(new MenuOperations());
            Tables.Add(new RolesDataTable());
        }

        /// <summary>
        /// Only Roles has a typed property on the set. The two menu tables are reached by name
        /// through Tables, as Tables["Menus"] and Tables["MenuOperations"], and cast to their
        /// classes.
        /// </summary>
        public RolesDataTable Roles
        {
            get { return (RolesDataTable)Tables["Roles"]; }
        }

        /// <summary>
        /// All menus (v_MDMenu), Selected set on those given to the role.
        /// </summary>
        public class Menus : TypedDataTable<MenusRow>
        {
            /// <summary>
            /// Selected is an int column while IsAuthorizable is a bool column. MenusRow reads each
            /// with Get of the matching type, so a change of type here must be made in the row
            /// class as well.
            /// </summary>
            public Menus() : base("Menus")
            {
                AddColumn("Selected", typeof(int));
                // MenuID is the only link to MenuOperations, whose rows repeat it; with no
                // relation declared, nothing checks that an operation's MenuID exists here.
                AddColumn("MenuID", typeof(int));
                AddColumn("MenuName", typeof(string));
                AddColumn("IndentLevel", typeof(int));
                AddColumn("IsAuthorizable", typeof(bool));
            }

            /// <summary>
            /// Each Column property looks the column up by name on each call and returns null if no
            /// column of that name exists.
            /// </summary>
            public DataColumn SelectedColumn { get { return Columns["Selected"]; } }
            public DataColumn MenuIDColumn { get { return Columns["MenuID"]; } }
            public DataColumn MenuNameColumn { get { return Columns["MenuName"]; } }
            public DataColumn IndentLevelColumn { get { return Columns["IndentLevel"]; } }
            public DataColumn IsAuthorizableColumn { get { return Columns["IsAuthorizable"]; } }

            /// <summary>
            /// NewMenusRow creates the row, AddMenusRow puts it in the table and RemoveMenusRow
            /// takes it out, each through the generic base class.
            /// </summary>
            public MenusRow NewMenusRow() { return NewTypedRow(); }
            public void AddMenusRow(MenusRow row) { AddTypedRow(row); }
            public void RemoveMenusRow(MenusRow row) { RemoveTypedRow(row); }
        }

        /// <summary>
        /// Typed view of one Menus row. Its constructor is internal and needs a DataRowBuilder, so
        /// rows come from NewMenusRow.
        /// </summary>
        public class MenusRow : TypedDataRow
        {
            internal MenusRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Selected, MenuID and IndentLevel return int, which has no null, so check the
            /// matching Is…Null method first where a column may hold no value.
            /// </summary>
            public int Selected { get { return Get<int>("Selected"); } set { Set("Selected", value); } }
            public int MenuID { get { return Get<int>("MenuID"); } set { Set("MenuID", value); } }
            public string MenuName { get { return Get<string>("MenuName"); } set { Set("MenuName", value); } }
            public int IndentLevel { get { return Get<int>("IndentLevel"); } set { Set("IndentLevel", value); } }
            public bool IsAuthorizable { get { return Get<bool>("IsAuthorizable"); } set { Set("IsAuthorizable", value); } }

            public bool IsSelectedNull() { return IsNull("Selected"); }
            public void SetSelectedNull() { SetNull("Selected"); }
            public bool IsMenuIDNull() { return IsNull("MenuID"); }
            public void SetMenuIDNull() { SetNull("MenuID"); }
            public bool IsMenuNameNull() { return IsNull("MenuName"); }
            public void SetMenuNameNull() { SetNull("MenuName"); }
            public bool IsIndentLevelNull() { return IsNull("IndentLevel"); }
            public void SetIndentLevelNull() { SetNull("IndentLevel"); }
            public bool IsIsAuthorizableNull() { return IsNull("IsAuthorizable"); }
            public void SetIsAuthorizableNull() { SetNull("IsAuthorizable"); }
        }

        /// <summary>
        /// All menu operations (v_MDMenuAppOperation), Selected set on those given to the role.
        /// </summary>
        public class MenuOperations : TypedDataTable<MenuOperationsRow>
        {
            /// <summary>
            /// Each row pairs a MenuID with one operation's ID and name, and uses the same int
            /// Selected column as Menus. No key is declared, so the table accepts duplicate pairs.
            /// </summary>
            public MenuOperations() : base("MenuOperations")
            {
                AddColumn("Selected", typeof(int));
                AddColumn("MenuID", typeof(int));
                AddColumn("AppOperationID", typeof(int));
                AddColumn("AppOperationName", typeof(string));
            }

            public DataColumn SelectedColumn { get { return Columns["Selected"]; } }
            public DataColumn MenuIDColumn { get { return Columns["MenuID"]; } }
            public DataColumn AppOperationIDColumn { get { return Columns["AppOperationID"]; } }
            public DataColumn AppOperationNameColumn { get { return Columns["AppOperationName"]; } }

            public MenuOperationsRow NewMenuOperationsRow() { return NewTypedRow(); }
            public void AddMenuOperationsRow(MenuOperationsRow row) { AddTypedRow(row); }
            public void RemoveMenuOperationsRow(MenuOperationsRow row) { RemoveTypedRow(row); }
        }

        /// <summary>
        /// Typed view of one MenuOperations row, created through NewMenuOperationsRow because its
        /// constructor is internal.
        /// </summary>
        public class MenuOperationsRow : TypedDataRow
        {
            internal MenuOperationsRow(DataRowBuilder builder) : base(builder) { }

            public int Selected { get { return Get<int>("Selected"); } set { Set("Selected", value); } }
            public int MenuID { get { return Get<int>("MenuID"); } set { Set("MenuID", value); } }
            public int AppOperationID { get { return Get<int>("AppOperationID"); } set { Set("AppOperationID", value); } }
            public string AppOperationName { get { return Get<string>("AppOperationName"); } set { Set("AppOperationName", value); } }

            public bool IsSelectedNull() { return IsNull("Selected"); }
            public void SetSelectedNull() { SetNull("Selected"); }
            public bool IsMenuIDNull() { return IsNull("MenuID"); }
            public void SetMenuIDNull() { SetNull("MenuID"); }
            public bool IsAppOperationIDNull() { return IsNull("AppOperationID"); }
            public void SetAppOperationIDNull() { SetNull("AppOperationID"); }
            public bool IsAppOperationNameNull() { return IsNull("AppOperationName"); }
            public void SetAppOperationNameNull() { SetNull("AppOperationName"); }
        }

        /// <summary>
        /// Roles (v_Role).
        /// </summary>
        public class RolesDataTable : TypedDataTable<RolesRow>
        {
            /// <summary>
            /// LocalPolicyId and LocalPolicyName name the policy each role is tied to. IsExtinct is
            /// a bool column, unlike the int Selected columns of the menu tables.
            /// </summary>
            public RolesDataTable() : base("Roles")
            {
                AddColumn("RoleId", typeof(int));
                AddColumn("RoleName", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("LocalPolicyId", typeof(int));
                AddColumn("LocalPolicyName", typeof(string));
                AddColumn("IsExtinct", typeof(bool));
            }

            public DataColumn RoleIdColumn { get { return Columns["RoleId"]; } }
            public DataColumn RoleNameColumn { get { return Columns["RoleName"]; } }
            public DataColumn DescriptionColumn { get { return Columns["Description"]; } }
            public DataColumn LocalPolicyIdColumn { get { return Columns["LocalPolicyId"]; } }
            public DataColumn LocalPolicyNameColumn { get { return Columns["LocalPolicyName"]; } }
            public DataColumn IsExtinctColumn { get { return Columns["IsExtinct"]; } }

            public RolesRow NewRolesRow() { return NewTypedRow(); }
            public void AddRolesRow(RolesRow row) { AddTypedRow(row); }
            public void RemoveRolesRow(RolesRow row) { RemoveTypedRow(row); }
        }

        /// <summary>
        /// Typed view of one Roles row, created through NewRolesRow because its constructor is
        /// internal.
        /// </summary>
        public class RolesRow : TypedDataRow
        {
            internal RolesRow(DataRowBuilder builder) : base(builder) { }

            public int RoleId { get { return Get<int>("RoleId"); } set { Set("RoleId", value); } }
            public string RoleName { get { return Get<string>("RoleName"); } set { Set("RoleName", value); } }
            public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
            public int LocalPolicyId { get { return Get<int>("LocalPolicyId"); } set { Set("LocalPolicyId", value); } }
            public string LocalPolicyName { get { return Get<string>("LocalPolicyName"); } set { Set("LocalPolicyName", value); } }
            public bool IsExtinct { get { return Get<bool>("IsExtinct"); } set { Set("IsExtinct", value); } }

            /// <summary>
            /// RoleId, LocalPolicyId and IsExtinct return value types, so their Is…Null methods are
            /// the way to tell a missing value from a real one before the property is read.
            /// </summary>
            public bool IsRoleIdNull() { return IsNull("RoleId"); }
            public void SetRoleIdNull() { SetNull("RoleId"); }
            public bool IsRoleNameNull() { return IsNull("RoleName"); }
            public void SetRoleNameNull() { SetNull("RoleName"); }
            public bool IsDescriptionNull() { return IsNull("Description"); }
            public void SetDescriptionNull() { SetNull("Description"); }
            public bool IsLocalPolicyIdNull() { return IsNull("LocalPolicyId"); }
            public void SetLocalPolicyIdNull() { SetNull("LocalPolicyId"); }
            public bool IsLocalPolicyNameNull() { return IsNull("LocalPolicyName"); }
            public void SetLocalPolicyNameNull() { SetNull("LocalPolicyName"); }
            public bool IsIsExtinctNull() { return IsNull("IsExtinct"); }
            public void SetIsExtinctNull() { SetNull("IsExtinct"); }
        }
    }
}
