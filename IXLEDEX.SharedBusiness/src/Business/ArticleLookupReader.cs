/*
 * Builds the rows for an article pick-list. The division, section and department names given at
 * construction become a filter, and SharedDataAccess.GetArticles returns ArticleId and ArticleName
 * sorted by name. Both columns are then tagged with a caption, visibility and width for the lookup
 * form. GetData() is the same as GetData(false); passing true also puts a "Selected" check column
 * in front.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;

namespace IXLEDEX.SharedBusiness.Business
{
    public class ArticleLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;

        private string _division;
        private string _section;
        private string _department;

        /// <summary>
        /// Null or empty names add no condition, so new ArticleLookupReader(null, null, null) lists
        /// every article.
        /// </summary>
        public ArticleLookupReader(string DivisionName, string SectionName, string DepartmentName)
        {
            _DAL = new SharedDataAccess();
            _division = DivisionName;
            _section = SectionName;
            _department = DepartmentName;
        }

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
            get { return "Article Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet resultSet = new DataSet();
            
            ColumnList columnsToFetch = new ColumnList("ArticleId", "ArticleName");
            FilterCriteria criteria = null;
            SortOrder sortOrder = new SortOrder("ArticleName");

            //Filter
            string filter = string.Empty;

            // Single quotes in the value are doubled before it goes inside the quoted SQL literal,
            // and each clause ends in " AND " so another clause can follow it.
            if (!string.IsNullOrEmpty(_division))
                filter += "DivisionName = '" + _division.Replace("'", "''") + "' AND ";

            if (!string.IsNullOrEmpty(_section))
                filter += "SectionName = '" + _section.Replace("'", "''") + "' AND ";

            if (!string.IsNullOrEmpty(_department))
                filter += "DepartmentName = '" + _department.Replace("'", "''") + "' AND ";

            // Cuts from the last AND onward. For division North and department Shoes,
            // "DivisionName = 'North' AND DepartmentName = 'Shoes' AND " becomes "DivisionName =
            // 'North' AND DepartmentName = 'Shoes' ".
            if (!string.IsNullOrEmpty(filter))
                filter = filter.Remove(filter.LastIndexOf("AND"));

            // When no name was given the filter is empty, so null criteria is passed and the
            // articles are not filtered.
            if (string.IsNullOrEmpty(_division) && string.IsNullOrEmpty(_section) && string.IsNullOrEmpty(_department))
                resultSet = _DAL.GetArticles(columnsToFetch, criteria, sortOrder);
            else
                resultSet = _DAL.GetArticles(columnsToFetch, new FilterCriteria(filter), sortOrder);


            if (withSelection)
            {
                //Add a column ("Selected") with default value false as the first column(ordinal) of the result table
                DataColumn chkCol = new DataColumn("Selected", typeof(bool));
                chkCol.DefaultValue = 0;
                // The column is appended and then moved to ordinal 0, which shifts ArticleId and
                // ArticleName one place to the right; this step and the property calls below all
                // work on Tables[0].
                resultSet.Tables[0].Columns.Add(chkCol);
                resultSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            //Set Caption
            Utilities.AddColumnProperty(resultSet.Tables[0], "ArticleId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(resultSet.Tables[0], "ArticleName", ExtendedColumnProperties.Caption, "Name");

            //Set Visible to true
            Utilities.AddColumnProperty(resultSet.Tables[0], "ArticleId", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(resultSet.Tables[0], "ArticleName", ExtendedColumnProperties.Visible, true);

            //Set Width
            Utilities.AddColumnProperty(resultSet.Tables[0], "ArticleId", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(resultSet.Tables[0], "ArticleName", ExtendedColumnProperties.WidthInPercentage, 70);

            return resultSet;
        }
    }
}
