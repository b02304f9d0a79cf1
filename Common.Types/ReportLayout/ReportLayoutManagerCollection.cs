/*
 * Defines a typed DataSet with a single ReportLayout table whose columns are all created in the
 * constructor, so a new instance can be filled or bound at once with no schema loading.
 */
using System;
using System.Data;

namespace Common.Types.ReportLayout
{
    /// <summary>
    /// Typed data set of the report layouts.
    /// </summary>
    public class ReportLayoutManagerCollection : DataSet
    {
        /// <summary>
        /// Held in a field so the ReportLayout property returns the very table placed in Tables.
        /// </summary>
        private ReportLayoutDataTable _reportLayout;

        public ReportLayoutManagerCollection()
        {
            DataSetName = "ReportLayoutManagerCollection";
            // Created and added here, so Tables[0] and ReportLayout are the same object from
            // construction on.
            _reportLayout = new ReportLayoutDataTable();
            Tables.Add(_reportLayout);
        }

        public ReportLayoutDataTable ReportLayout
        {
            get { return _reportLayout; }
        }

        /// <summary>
        /// Rows of v_ReportLayout.
        /// </summary>
        public class ReportLayoutDataTable : DataTable
        {
            public ReportLayoutDataTable()
                : base("ReportLayout")
            {
                Columns.Add("LayoutId", typeof(int));
                Columns.Add("LayoutName", typeof(string));
                Columns.Add("Category", typeof(string));
                Columns.Add("LayoutOwner", typeof(string));
                Columns.Add("PrintingMode", typeof(string));
                Columns.Add("PrintingVersion", typeof(string));
                Columns.Add("TextReportDLLName", typeof(string));
                Columns.Add("TextReportClassName", typeof(string));
                // A plain int column; rows with no page break hold DBNull, which ReportLayoutInfo
                // reads back as a null int.
                Columns.Add("TextReportPageBreakAt", typeof(int));
                // The layout content travels inside the row as bytes, the same type as
                // IReportLayout.LayoutData.
                Columns.Add("LayoutData", typeof(byte[]));
                Columns.Add("Extinct", typeof(int));
                // A long, the same type IReportLayoutDataAccess.Save takes as dataVersion.
                Columns.Add("DataVersion", typeof(long));
                // Creator and last modifier are each kept both as a user id and as a display name.
                Columns.Add("CreatedById", typeof(int));
                Columns.Add("CreatedBy", typeof(string));
                Columns.Add("CreatedOn", typeof(DateTime));
                Columns.Add("LastModifiedById", typeof(int));
                Columns.Add("LastModifiedBy", typeof(string));
                Columns.Add("LastModifiedOn", typeof(DateTime));
            }
        }
    }
}
