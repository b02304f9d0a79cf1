using System;
using System.Data;

namespace CustomTypeRegistrar.Data
{
    /// <summary>
    /// Typed data set holding the CUSTOMTYPE registrations shown and edited by the registrar.
    /// </summary>
    public class CustomDBType : DataSet
    {
        public CustomDBType()
        {
            DataSetName = "CustomDBType";
            Tables.Add(new CUSTOMTYPEDataTable());
        }

        public CUSTOMTYPEDataTable CUSTOMTYPE
        {
            get { return (CUSTOMTYPEDataTable)Tables["CUSTOMTYPE"]; }
        }

        /// <summary>
        /// The columns of the CUSTOMTYPE table (ID keys the rows under SQL Server, CODE under
        /// Oracle).
        /// </summary>
        public class CUSTOMTYPEDataTable : DataTable
        {
            public CUSTOMTYPEDataTable()
                : base("CUSTOMTYPE")
            {
                Columns.Add("CUSTOMERNAME", typeof(string));
                Columns.Add("ID", typeof(int));
                Columns.Add("CODE", typeof(int));
                Columns.Add("CATEGORY", typeof(string));
                Columns.Add("INTERFACETYPE", typeof(string));
                Columns.Add("INTERFACEASSEMBLY", typeof(string));
                Columns.Add("CONCRETETYPE", typeof(string));
                Columns.Add("CONCRETEASSEMBLY", typeof(string));
                Columns.Add("REGISTEREDNAME", typeof(string));
                Columns.Add("LIFETIMEMANAGER", typeof(string));
                Columns.Add("THROWONFAILURE", typeof(int));
                Columns.Add("ACTIVE", typeof(int));
                Columns.Add("REGISTRATIONORDER", typeof(int));
                Columns.Add("APPLICATIONS", typeof(string));
                Columns.Add("EXCEPTIONS", typeof(string));
            }
        }
    }
}
