/*
 * Builds a named data set of eleven single-column tables: five integer lists for item, division,
 * section, department and article IDs, and six string category lists. Each table is created, added
 * to the set and stored in its read-only property in one step, so every property refers to a table
 * held in this set.
 */
using System;
using System.Data;

namespace IXLEDEX.Report.DataAccess.SQL
{
    /// <summary>
    /// The item hierarchy lists passed to the analysis report procedures as table-valued
    /// parameters, one single-column table each.
    /// </summary>
    [Serializable]
    public class DSDBarcodeData : DataSet
    {
        public DSDBarcodeData()
        {
            DataSetName = "DSDBarcodeData";
            // Table names must differ within the set, because Tables.Add throws a
            // DuplicateNameException when a name is reused.
            _dbo_ItemIdTable = AddTable("ItemIdTable", "ItemId", typeof(int));
            _dbo_DivisionTable = AddTable("DivisionTable", "DivisionId", typeof(int));
            _dbo_SectionTable = AddTable("SectionTable", "SectionId", typeof(int));
            _dbo_DepartmentTable = AddTable("DepartmentTable", "DepartmentId", typeof(int));
            _dbo_ArtTable = AddTable("ArtTable", "ArticleId", typeof(int));
            _dbo_Cat1Table_ = AddTable("Cat1Table", "Category1", typeof(string));
            _dbo_Cat2Table_ = AddTable("Cat2Table", "Category2", typeof(string));
            _dbo_Cat3Table_ = AddTable("Cat3Table", "Category3", typeof(string));
            _dbo_Cat4Table_ = AddTable("Cat4Table", "Category4", typeof(string));
            _dbo_Cat5Table_ = AddTable("Cat5Table", "Category5", typeof(string));
            _dbo_Cat6Table_ = AddTable("Cat6Table", "Category6", typeof(string));
        }

        public DataTable _dbo_ItemIdTable { get; private set; }
        public DataTable _dbo_DivisionTable { get; private set; }
        public DataTable _dbo_SectionTable { get; private set; }
        public DataTable _dbo_DepartmentTable { get; private set; }
        public DataTable _dbo_ArtTable { get; private set; }
        public DataTable _dbo_Cat1Table_ { get; private set; }
        public DataTable _dbo_Cat2Table_ { get; private set; }
        public DataTable _dbo_Cat3Table_ { get; private set; }
        public DataTable _dbo_Cat4Table_ { get; private set; }
        public DataTable _dbo_Cat5Table_ { get; private set; }
        public DataTable _dbo_Cat6Table_ { get; private set; }

        /// <summary>
        /// Creates the table with one column of the given type, adds it to this set and returns it.
        /// The table then belongs to this set and cannot be added to a second one.
        /// </summary>
        private DataTable AddTable(string tableName, string columnName, Type columnType)
        {
            DataTable table = new DataTable(tableName);
            table.Columns.Add(columnName, columnType);
            Tables.Add(table);
            return table;
        }
    }
}
