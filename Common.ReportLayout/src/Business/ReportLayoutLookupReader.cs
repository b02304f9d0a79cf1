/*
 * Supplies the data for a report layout lookup. Each instance resolves the layout data access from
 * the Unity container and keeps an optional category. GetData asks that data access for
 * non-extinct layouts sorted by name, narrowed to the category when one was given. It can then add
 * a Selected column and tags each column with caption, visibility and width-percentage properties.
 * The fixed size and title properties give the lookup form's dimensions and caption.
 */
using System;
using System.Data;
using VeldeBex;
using Microsoft.Practices.Unity;
using VeldeBex.Types.Lookup;
using Common.Types.ReportLayout;
using VeldeBex.Core;


namespace Common.ReportLayout.Business
{
    /// <summary>
    /// This Class provides methods to implement ILookupReader interface to get ReportLayout Lookup data.
    /// </summary>
    public class ReportLayoutLookupReader : ILookupReader
    {
        private IReportLayoutDataAccess _DAL;
        private string _reportCategory;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportCategory">The value of the report category for filtering.</param>
        public ReportLayoutLookupReader(string reportCategory)
        {
            // The data access is resolved once per instance, so the container must have
            // IReportLayoutDataAccess registered before this constructor runs.
            _DAL = Unity.Instance.Resolve<IReportLayoutDataAccess>();
            _reportCategory = reportCategory;
        }

        /// <summary>
        /// LookupFormHeight
        /// </summary>
        public int LookupFormHeight
        {
            get { return 400; }
        }

        /// <summary>
        /// LookupFormWidth
        /// </summary>
        public int LookupFormWidth
        {
            get { return 550; }
        }

        /// <summary>
        /// DisplayName
        /// </summary>
        public string DisplayName
        {
            get { return "Report Layout Lookup"; }
        }

        /// <summary>
        /// GetData
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetData()
        {
            // The parameterless overload returns the list without the Selected column.
            return GetData(false);
        }
        /// <summary>
        /// GetData
        /// </summary>
        /// <param name="withSelection"></param>
        /// <returns></returns>
        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();

            // A null or empty category lists all non-extinct layouts; otherwise single quotes are
            // doubled so the value stays inside the SQL literal, for example a'b becomes a''b.
            if (string.IsNullOrEmpty(_reportCategory))
                ds = _DAL.GetLayoutList(new ColumnList("LayoutId", "LayoutName", "PrintingModeDisplay")
                , new FilterCriteria("Extinct = 0")
                , new SortOrder("LayoutName"));
            else ds = _DAL.GetLayoutList(new ColumnList("LayoutId", "LayoutName", "PrintingModeDisplay")
                , new FilterCriteria("Extinct = 0 AND UPPER(Category) = '" + _reportCategory.Replace("'", "''") + "'")
                , new SortOrder("LayoutName"));

            if (withSelection)
            {
                DataColumn colSelected = new DataColumn("Selected", Type.GetType("System.Boolean"));
                colSelected.DefaultValue = 0;
                ds.Tables[0].Columns.Add(colSelected);
                // The Selected column is moved to position 0 so it comes before LayoutId and the
                // other fetched columns.
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            Utilities.AddColumnProperty(ds.Tables[0], "LayoutId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ds.Tables[0], "LayoutName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(ds.Tables[0], "PrintingModeDisplay", ExtendedColumnProperties.Caption, "Printing Mode");

            // LayoutId is hidden but stays in the table, so a chosen row still carries its id.
            Utilities.AddColumnProperty(ds.Tables[0], "LayoutId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "LayoutName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "PrintingModeDisplay", ExtendedColumnProperties.Visible, true);

            // Widths are given only for the two visible columns and add up to 100.
            Utilities.AddColumnProperty(ds.Tables[0], "LayoutName", ExtendedColumnProperties.WidthInPercentage, 70);
            Utilities.AddColumnProperty(ds.Tables[0], "PrintingModeDisplay", ExtendedColumnProperties.WidthInPercentage, 30);
            return ds;
        }
    }
}
