/*
 * Holds type registrations in a DataSet with one table, v_MDType, of twelve columns. The columns
 * cover interface and concrete type names with their assemblies, a registered name, a lifetime
 * manager name, an int ThrowOnFailure flag and further text, int and bool columns. The row class
 * gives typed access to seven of the columns and null tests for three; the others are reached by
 * column name.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace VeldeBex.Types
{
    /// <summary>
    /// Typed data set of the type registrations (view v_MDType, custom rows merged in).
    /// </summary>
    public class TypeRegistration : DataSet
    {
        public TypeRegistration()
        {
            DataSetName = "TypeRegistration";
            Tables.Add(new v_MDTypeDataTable());
        }

        /// <summary>
        /// The property and the table share the name v_MDType, and the lookup returns null if the
        /// name given to the table's base constructor differs.
        /// </summary>
        public v_MDTypeDataTable v_MDType
        {
            get { return (v_MDTypeDataTable)Tables["v_MDType"]; }
        }

        public class v_MDTypeDataTable : TypedDataTable<v_MDTypeRow>
        {
            /// <summary>
            /// This table declares only its columns, with no column properties or row factory
            /// methods of its own; rows are created through the members it inherits.
            /// </summary>
            public v_MDTypeDataTable() : base("v_MDType")
            {
                AddColumn("Id", typeof(int));
                AddColumn("InterfaceType", typeof(string));
                AddColumn("InterfaceAssembly", typeof(string));
                AddColumn("ConcreteType", typeof(string));
                AddColumn("ConcreteAssembly", typeof(string));
                AddColumn("RegisteredName", typeof(string));
                AddColumn("LifeTimeManager", typeof(string));
                // ThrowOnFailure is an int column and Active a bool column, so the two flags are
                // read with different types.
                AddColumn("ThrowOnFailure", typeof(int));
                AddColumn("Applications", typeof(string));
                AddColumn("Exceptions", typeof(string));
                AddColumn("Active", typeof(bool));
                AddColumn("Remarks", typeof(string));
            }
        }

        public class v_MDTypeRow : TypedDataRow
        {
            internal v_MDTypeRow(DataRowBuilder builder) : base(builder) { }

            public string InterfaceType { get { return Get<string>("InterfaceType"); } set { Set("InterfaceType", value); } }
            public string InterfaceAssembly { get { return Get<string>("InterfaceAssembly"); } set { Set("InterfaceAssembly", value); } }
            public string ConcreteType { get { return Get<string>("ConcreteType"); } set { Set("ConcreteType", value); } }
            public string ConcreteAssembly { get { return Get<string>("ConcreteAssembly"); } set { Set("ConcreteAssembly", value); } }
            public string RegisteredName { get { return Get<string>("RegisteredName"); } set { Set("RegisteredName", value); } }
            public string LifeTimeManager { get { return Get<string>("LifeTimeManager"); } set { Set("LifeTimeManager", value); } }
            public int ThrowOnFailure { get { return Get<int>("ThrowOnFailure"); } set { Set("ThrowOnFailure", value); } }

            /// <summary>
            /// Only these three columns have null tests. The int ThrowOnFailure property has none
            /// and cannot return null.
            /// </summary>
            public bool IsInterfaceTypeNull() { return IsNull("InterfaceType"); }
            public bool IsInterfaceAssemblyNull() { return IsNull("InterfaceAssembly"); }
            public bool IsRegisteredNameNull() { return IsNull("RegisteredName"); }
        }
    }
}
