/*
 * Builds a DataSet of five typed tables: pivot report layouts, layout fields, chart options, item
 * criteria and item criteria detail. Each table is defined by the column list that its own
 * constructor adds. Every table pairs an indexer and a New...Row method with a row class made in
 * NewRowFromBuilder, so rows from NewRow or Rows can be cast to that table's row type. Typed row
 * properties cover only some columns; the rest are reached through the DataRow indexer by name. No
 * table here declares a primary key and no relations are set between tables, so values such as
 * ItemCriteriaId are not checked across tables.
 */
using System;
using System.Data;

namespace Common.Types.Analytics
{
    /// <summary>
    /// Typed data set of the pivot report layouts, their fields, chart options and item criteria.
    /// </summary>
    public class PivotReportManagerCollection : DataSet
    {
        public PivotReportManagerCollection()
        {
            DataSetName = "PivotReportManagerCollection";
            // Each table gets its name in its own constructor, and the getters below look tables
            // up by those exact strings; if a name changed on one side only, the matching getter
            // would return null.
            Tables.Add(new PivotReportLayoutsDataTable());
            Tables.Add(new LayoutFieldsDataTable());
            Tables.Add(new ChartOptionsDataTable());
            Tables.Add(new PivotItemCriteriaDataTable());
            Tables.Add(new PivotItemCriteriaDetailDataTable());
        }

        public PivotReportLayoutsDataTable PivotReportLayouts
        {
            get { return (PivotReportLayoutsDataTable)Tables["PivotReportLayouts"]; }
        }

        public LayoutFieldsDataTable LayoutFields
        {
            get { return (LayoutFieldsDataTable)Tables["LayoutFields"]; }
        }

        public ChartOptionsDataTable ChartOptions
        {
            get { return (ChartOptionsDataTable)Tables["ChartOptions"]; }
        }

        public PivotItemCriteriaDataTable PivotItemCriteria
        {
            get { return (PivotItemCriteriaDataTable)Tables["PivotItemCriteria"]; }
        }

        public PivotItemCriteriaDetailDataTable PivotItemCriteriaDetail
        {
            get { return (PivotItemCriteriaDetailDataTable)Tables["PivotItemCriteriaDetail"]; }
        }

        /// <summary>
        /// Rows of PivotReportLayouts.
        /// </summary>
        public class PivotReportLayoutsDataTable : TypedTableBase<PivotReportLayoutsRow>
        {
            /// <summary>
            /// Seventeen columns define a layout row. LayoutData and ChartLayoutData are stored as
            /// plain strings, ShowGraph as bool and LastModifiedOn as DateTime; nothing here parses
            /// or checks the string contents.
            /// </summary>
            public PivotReportLayoutsDataTable()
            {
                TableName = "PivotReportLayouts";
                Columns.Add("PivotReportLayoutId", typeof(int));
                Columns.Add("ReportType", typeof(string));
                Columns.Add("LayoutName", typeof(string));
                Columns.Add("Category", typeof(string));
                Columns.Add("Subcategory", typeof(string));
                Columns.Add("SourceType", typeof(string));
                Columns.Add("SourceName", typeof(string));
                Columns.Add("DisplayName", typeof(string));
                Columns.Add("LayoutOwner", typeof(string));
                Columns.Add("PageOrientation", typeof(string));
                Columns.Add("PageSize", typeof(string));
                Columns.Add("LayoutData", typeof(string));
                Columns.Add("ShowGraph", typeof(bool));
                Columns.Add("ChartLayoutData", typeof(string));
                Columns.Add("LastModifiedById", typeof(int));
                Columns.Add("LastModifiedBy", typeof(string));
                Columns.Add("LastModifiedOn", typeof(DateTime));
            }

            /// <summary>
            /// Rows[index] throws IndexOutOfRangeException when index is outside 0 to Count minus
            /// 1; the cast holds because NewRowFromBuilder builds only PivotReportLayoutsRow.
            /// </summary>
            public PivotReportLayoutsRow this[int index]
            {
                get { return (PivotReportLayoutsRow)Rows[index]; }
            }

            /// <summary>
            /// The returned row is detached, with DBNull in every column; it joins Rows only when
            /// AddPivotReportLayoutsRow is called.
            /// </summary>
            public PivotReportLayoutsRow NewPivotReportLayoutsRow()
            {
                return (PivotReportLayoutsRow)NewRow();
            }

            /// <summary>
            /// Rows.Add throws ArgumentException if the row already belongs to this or another
            /// table; with no key, two rows with identical values are both kept.
            /// </summary>
            public void AddPivotReportLayoutsRow(PivotReportLayoutsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(PivotReportLayoutsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PivotReportLayoutsRow(builder);
            }

            /// <summary>
            /// Clone and Copy create the new table through CreateInstance, so a copied table keeps
            /// this class and its row type.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new PivotReportLayoutsDataTable();
            }
        }

        /// <summary>
        /// Has no typed properties; all seventeen columns are read and written through the DataRow
        /// indexer, e.g. row["LayoutName"].
        /// </summary>
        public class PivotReportLayoutsRow : DataRow
        {
            internal PivotReportLayoutsRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of LayoutFields.
        /// </summary>
        public class LayoutFieldsDataTable : TypedTableBase<LayoutFieldsRow>
        {
            /// <summary>
            /// Three columns and no key, so the same FieldName may appear in more than one row.
            /// </summary>
            public LayoutFieldsDataTable()
            {
                TableName = "LayoutFields";
                Columns.Add("FieldName", typeof(string));
                Columns.Add("DataType", typeof(string));
                Columns.Add("Selected", typeof(int));
            }

            public LayoutFieldsRow this[int index]
            {
                get { return (LayoutFieldsRow)Rows[index]; }
            }

            public LayoutFieldsRow NewLayoutFieldsRow()
            {
                return (LayoutFieldsRow)NewRow();
            }

            public void AddLayoutFieldsRow(LayoutFieldsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(LayoutFieldsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LayoutFieldsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new LayoutFieldsDataTable();
            }
        }

        public class LayoutFieldsRow : DataRow
        {
            internal LayoutFieldsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// Each accessor casts the stored value; on a new row the cast meets DBNull and throws
            /// InvalidCastException, so set FieldName, DataType and Selected before reading them.
            /// </summary>
            public string FieldName
            {
                get { return (string)this["FieldName"]; }
                set { this["FieldName"] = value; }
            }

            public string DataType
            {
                get { return (string)this["DataType"]; }
                set { this["DataType"] = value; }
            }

            public int Selected
            {
                get { return (int)this["Selected"]; }
                set { this["Selected"] = value; }
            }
        }

        /// <summary>
        /// Rows of ChartOptions.
        /// </summary>
        public class ChartOptionsDataTable : TypedTableBase<ChartOptionsRow>
        {
            /// <summary>
            /// No columns are added, so rows created from this table carry no values until columns
            /// are put on the table.
            /// </summary>
            public ChartOptionsDataTable()
            {
                TableName = "ChartOptions";
            }

            public ChartOptionsRow this[int index]
            {
                get { return (ChartOptionsRow)Rows[index]; }
            }

            public ChartOptionsRow NewChartOptionsRow()
            {
                return (ChartOptionsRow)NewRow();
            }

            public void AddChartOptionsRow(ChartOptionsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(ChartOptionsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ChartOptionsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new ChartOptionsDataTable();
            }
        }

        public class ChartOptionsRow : DataRow
        {
            internal ChartOptionsRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }

        /// <summary>
        /// Rows of PivotItemCriteria.
        /// </summary>
        public class PivotItemCriteriaDataTable : TypedTableBase<PivotItemCriteriaRow>
        {
            /// <summary>
            /// ItemCriteriaId is added here and again in PivotItemCriteriaDetail, but neither table
            /// makes it a key, so duplicate ids are accepted and the data set does not tie detail
            /// rows to criteria rows.
            /// </summary>
            public PivotItemCriteriaDataTable()
            {
                TableName = "PivotItemCriteria";
                Columns.Add("ItemCriteriaId", typeof(int));
                Columns.Add("Name", typeof(string));
                Columns.Add("Description", typeof(string));
            }

            public PivotItemCriteriaRow this[int index]
            {
                get { return (PivotItemCriteriaRow)Rows[index]; }
            }

            public PivotItemCriteriaRow NewPivotItemCriteriaRow()
            {
                return (PivotItemCriteriaRow)NewRow();
            }

            public void AddPivotItemCriteriaRow(PivotItemCriteriaRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(PivotItemCriteriaRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PivotItemCriteriaRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new PivotItemCriteriaDataTable();
            }
        }

        /// <summary>
        /// Typed access covers Name and Description only; ItemCriteriaId is read by name through
        /// the DataRow indexer.
        /// </summary>
        public class PivotItemCriteriaRow : DataRow
        {
            internal PivotItemCriteriaRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Name
            {
                get { return (string)this["Name"]; }
                set { this["Name"] = value; }
            }

            public string Description
            {
                get { return (string)this["Description"]; }
                set { this["Description"] = value; }
            }
        }

        /// <summary>
        /// Rows of PivotItemCriteriaDetail.
        /// </summary>
        public class PivotItemCriteriaDetailDataTable : TypedTableBase<PivotItemCriteriaDetailRow>
        {
            /// <summary>
            /// Seventeen columns per detail row: Selected, ItemCriteriaId, id and name pairs for
            /// division, section, department and article, six Cat columns and Barcode.
            /// </summary>
            public PivotItemCriteriaDetailDataTable()
            {
                TableName = "PivotItemCriteriaDetail";
                Columns.Add("Selected", typeof(int));
                Columns.Add("ItemCriteriaId", typeof(int));
                Columns.Add("DivisionId", typeof(int));
                Columns.Add("DivisionName", typeof(string));
                Columns.Add("SectionId", typeof(int));
                Columns.Add("SectionName", typeof(string));
                Columns.Add("DepartmentId", typeof(int));
                Columns.Add("DepartmentName", typeof(string));
                Columns.Add("ArticleId", typeof(int));
                Columns.Add("ArticleName", typeof(string));
                Columns.Add("Cat1", typeof(string));
                Columns.Add("Cat2", typeof(string));
                Columns.Add("Cat3", typeof(string));
                Columns.Add("Cat4", typeof(string));
                Columns.Add("Cat5", typeof(string));
                Columns.Add("Cat6", typeof(string));
                Columns.Add("Barcode", typeof(string));
            }

            public PivotItemCriteriaDetailRow this[int index]
            {
                get { return (PivotItemCriteriaDetailRow)Rows[index]; }
            }

            public PivotItemCriteriaDetailRow NewPivotItemCriteriaDetailRow()
            {
                return (PivotItemCriteriaDetailRow)NewRow();
            }

            /// <summary>
            /// Rows.Add rejects a row already attached to a table, but with no key, separate rows
            /// holding the same ids are all kept.
            /// </summary>
            public void AddPivotItemCriteriaDetailRow(PivotItemCriteriaDetailRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(PivotItemCriteriaDetailRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PivotItemCriteriaDetailRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new PivotItemCriteriaDetailDataTable();
            }
        }

        /// <summary>
        /// For the division, section, department and article ids, Cat1 to Cat6 and Barcode, a
        /// property reads or writes the value while IsXNull and SetXNull test or store DBNull.
        /// Selected has no such pair, and ItemCriteriaId and the name columns have no typed
        /// property at all.
        /// </summary>
        public class PivotItemCriteriaDetailRow : DataRow
        {
            internal PivotItemCriteriaDetailRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// Reading Selected on a row where it was never assigned throws InvalidCastException,
            /// and there is no IsSelectedNull to test first.
            /// </summary>
            public int Selected
            {
                get { return (int)this["Selected"]; }
                set { this["Selected"] = value; }
            }

            public int DivisionId
            {
                get { return (int)this["DivisionId"]; }
                set { this["DivisionId"] = value; }
            }

            /// <summary>
            /// On a new row IsDivisionIdNull returns true; after DivisionId = 12 it returns false
            /// and DivisionId gives 12; SetDivisionIdNull makes it true again, and reading
            /// DivisionId then throws InvalidCastException.
            /// </summary>
            public bool IsDivisionIdNull()
            {
                return IsNull("DivisionId");
            }

            public void SetDivisionIdNull()
            {
                this["DivisionId"] = DBNull.Value;
            }

            /// <summary>
            /// Same pattern as DivisionId: test IsSectionIdNull before reading, because the getter
            /// casts DBNull to int and throws.
            /// </summary>
            public int SectionId
            {
                get { return (int)this["SectionId"]; }
                set { this["SectionId"] = value; }
            }

            public bool IsSectionIdNull()
            {
                return IsNull("SectionId");
            }

            public void SetSectionIdNull()
            {
                this["SectionId"] = DBNull.Value;
            }

            /// <summary>
            /// The four id levels are independent columns; setting one to DBNull leaves the others
            /// untouched, so a row can hold any mix of set and null levels.
            /// </summary>
            public int DepartmentId
            {
                get { return (int)this["DepartmentId"]; }
                set { this["DepartmentId"] = value; }
            }

            public bool IsDepartmentIdNull()
            {
                return IsNull("DepartmentId");
            }

            public void SetDepartmentIdNull()
            {
                this["DepartmentId"] = DBNull.Value;
            }

            public int ArticleId
            {
                get { return (int)this["ArticleId"]; }
                set { this["ArticleId"] = value; }
            }

            public bool IsArticleIdNull()
            {
                return IsNull("ArticleId");
            }

            public void SetArticleIdNull()
            {
                this["ArticleId"] = DBNull.Value;
            }

            /// <summary>
            /// Cat1 to Cat6 follow the same scheme with string values. An empty string is a stored
            /// value and IsCat1Null returns false for it; only DBNull counts as null.
            /// </summary>
            public string Cat1
            {
                get { return (string)this["Cat1"]; }
                set { this["Cat1"] = value; }
            }

            public bool IsCat1Null()
            {
                return IsNull("Cat1");
            }

            public void SetCat1Null()
            {
                this["Cat1"] = DBNull.Value;
            }

            public string Cat2
            {
                get { return (string)this["Cat2"]; }
                set { this["Cat2"] = value; }
            }

            public bool IsCat2Null()
            {
                return IsNull("Cat2");
            }

            public void SetCat2Null()
            {
                this["Cat2"] = DBNull.Value;
            }

            public string Cat3
            {
                get { return (string)this["Cat3"]; }
                set { this["Cat3"] = value; }
            }

            public bool IsCat3Null()
            {
                return IsNull("Cat3");
            }

            public void SetCat3Null()
            {
                this["Cat3"] = DBNull.Value;
            }

            public string Cat4
            {
                get { return (string)this["Cat4"]; }
                set { this["Cat4"] = value; }
            }

            public bool IsCat4Null()
            {
                return IsNull("Cat4");
            }

            public void SetCat4Null()
            {
                this["Cat4"] = DBNull.Value;
            }

            public string Cat5
            {
                get { return (string)this["Cat5"]; }
                set { this["Cat5"] = value; }
            }

            public bool IsCat5Null()
            {
                return IsNull("Cat5");
            }

            public void SetCat5Null()
            {
                this["Cat5"] = DBNull.Value;
            }

            public string Cat6
            {
                get { return (string)this["Cat6"]; }
                set { this["Cat6"] = value; }
            }

            public bool IsCat6Null()
            {
                return IsNull("Cat6");
            }

            public void SetCat6Null()
            {
                this["Cat6"] = DBNull.Value;
            }

            /// <summary>
            /// Check IsBarcodeNull before reading, since casting DBNull to string throws
            /// InvalidCastException.
            /// </summary>
            public string Barcode
            {
                get { return (string)this["Barcode"]; }
                set { this["Barcode"] = value; }
            }

            public bool IsBarcodeNull()
            {
                return IsNull("Barcode");
            }

            public void SetBarcodeNull()
            {
                this["Barcode"] = DBNull.Value;
            }
        }
    }
}
