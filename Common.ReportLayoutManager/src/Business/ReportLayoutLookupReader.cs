/*
 * Builds the lookup grid data for report layouts, leaving out rows whose Extinct flag is set and
 * optionally keeping only one category. The constructor resolves the layout data access from the
 * Unity container and stores the category. GetData then fetches layout id, name and printing mode
 * sorted by name, can put a boolean Selected column in front, and tags each column with caption,
 * visibility and width properties through Utilities.AddColumnProperty. The form size and display
 * name are fixed values.
 */
using System;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using VeldeBex;
using Common.Types.ReportLayout;
using Microsoft.Practices.Unity;

namespace Common.ReportLayoutManager.Business
{
    public class ReportLayoutLookupReader : ILookupReader
    {
        /// <summary>
        /// Set once in the constructor; GetData relies on it without checking it again.
        /// </summary>
        private IReportLayoutDataAccess _DAL;
        /// <summary>
        /// A null or empty value means the list is not filtered by category.
        /// </summary>
        private string _reportCategory;
        
        public ReportLayoutLookupReader(string reportCategory)
        {
            // Resolving here means IReportLayoutDataAccess must already be registered in the
            // container before any reader is constructed.
            _DAL = Unity.Instance.Resolve<IReportLayoutDataAccess>(); 
            this._reportCategory = reportCategory;
        }

        #region ILookupReader Members

        /// <summary>
        /// Fixed size, no matter how many rows GetData returns.
        /// </summary>
        public int LookupFormHeight
        {
            get { return 400; }
        }

        public int LookupFormWidth
        {
            get { return 550; }
        }

        public string DisplayName
        {
            get { return "Report Layout Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// withSelection only adds the Selected column; the rows fetched are the same either way.
        /// </summary>
        public DataSet GetData(bool withSelection)
        {
            // This empty DataSet is replaced in both branches below.
            DataSet ReportLayout = new DataSet();
            DataColumn col;

            // Both null and "" take this branch, which returns every layout where Extinct = 0.
            if (String.IsNullOrEmpty(this._reportCategory))
            {
                ReportLayout = this._DAL.GetLayoutList(new ColumnList("LayoutId", "LayoutName","PrintingModeDisplay"),
                                                       new FilterCriteria("Extinct = 0"),
                                                       new SortOrder("LayoutName"));
            }
            else
            {
                
                // The category is upper-cased here and compared against UPPER(Category), so the match
                // ignores case; single quotes are doubled so the value
                // stays inside the SQL literal.
                ReportLayout = this._DAL.GetLayoutList(new ColumnList("LayoutId", "LayoutName","PrintingModeDisplay"),
                                                       new FilterCriteria("Extinct = 0 AND UPPER(Category) = '" + this._reportCategory.ToUpperInvariant().Replace("'", "''") + "'"),
                                                       new SortOrder("LayoutName"));
            }

            // The new column starts as false in every existing row, and SetOrdinal(0) moves it
            // ahead of LayoutId.
            if (withSelection)
            {
                col = new DataColumn("Selected", typeof(Boolean));
                col.DefaultValue = false;
                // Only the first table of the returned DataSet is extended and labelled.
                ReportLayout.Tables[0].Columns.Add(col);
                ReportLayout.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            //add property to column
            Utilities.AddColumnProperty(ReportLayout.Tables[0], "LayoutId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ReportLayout.Tables[0], "LayoutName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(ReportLayout.Tables[0], "PrintingModeDisplay", ExtendedColumnProperties.Caption, "Printing Mode");


            // LayoutId is hidden but stays in each row, so callers can still read the key of the
            // chosen layout.
            Utilities.AddColumnProperty(ReportLayout.Tables[0], "LayoutId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ReportLayout.Tables[0], "LayoutName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ReportLayout.Tables[0], "PrintingModeDisplay", ExtendedColumnProperties.Visible, true);

            // Widths are set only for the two visible columns, and they add up to 100 (70 + 30).
            Utilities.AddColumnProperty(ReportLayout.Tables[0], "LayoutName", ExtendedColumnProperties.WidthInPercentage, 70);
            Utilities.AddColumnProperty(ReportLayout.Tables[0], "PrintingModeDisplay", ExtendedColumnProperties.WidthInPercentage, 30);
            return ReportLayout;
        }

        #endregion
    }
}
