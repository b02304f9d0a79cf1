/*
 * Gives the article lookup form a table of article ids and names, read through the item-selection
 * data layer taken from the Unity container. The constructor stores up to three optional filter
 * names. GetData turns the non-empty names into a filter and asks for articles sorted by name. It
 * can add a leading Selected checkbox column, then tags columns with caption, visibility and width
 * for the grid. Form size and title are fixed values.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using System.Data;
using Common.Types.ItemSelection;
using Microsoft.Practices.Unity;
using VeldeBex.Security;

namespace Common.ItemSelection.Business
{
    public class ArticleLookupReader : ILookupReader
    {
        private IItemSelectionDataAccess _DAL;
        /// <summary>
        /// Division, section and department names act as optional filters. Null and empty mean the
        /// same thing: no filter on that level.
        /// </summary>
        private string _division;
        private string _section;
        private string _department;

        /// <summary>
        /// Initialize the instances 
        /// </summary>
        public ArticleLookupReader(string DivisionName, string SectionName, string DepartmentName)
        {
            // The data access object is resolved once, at construction, so
            // IItemSelectionDataAccess must be registered in the container before a reader is
            // created.
            _DAL = Unity.Instance.Resolve<IItemSelectionDataAccess>();
            _division = DivisionName;
            _section = SectionName;
            _department = DepartmentName;
        }

        #region ILookupReader implementation
        /// <summary>
        /// Height of the lookup form
        /// </summary>
        public int LookupFormHeight
        { get { return 400; } }

        /// <summary>
        /// Width of the lookup form
        /// </summary>
        public int LookupFormWidth
        { get { return 550; } }

        /// <summary>
        /// Display name of the lookup form
        /// </summary>
        public string DisplayName
        {
            get { return "Article Lookup"; }
        }

        /// <summary>
        /// Lookup reader interface method to get the list of articles from the DAL
        /// </summary>
        /// <returns>list of articles</returns>
        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Builds the article table; GetData() calls this with withSelection false. Each call
        /// queries the data layer again, so nothing is cached between calls.
        /// </summary>
        public DataSet GetData(bool withSelection)
        {
            DataSet dsArticle = new DataSet();
            DataColumn selectionColumn;

            // The eight branches cover every mix of empty and non-empty division, section and
            // department, so exactly one runs. Each non-empty name becomes an equality clause,
            // joined with AND. Single quotes are doubled so the value stays inside its quoted
            // literal. For example, section Men's with division Apparel gives SectionName =
            // 'Men''s' AND DivisionName = 'Apparel'. With all three empty, no filter is passed and
            // every article is returned.
            if (string.IsNullOrEmpty(_division) && string.IsNullOrEmpty(_section) && string.IsNullOrEmpty(_department))
                dsArticle = _DAL.GetArticles(new ColumnList("ArticleId", "ArticleName"), null, new SortOrder("ArticleName"));
            else if (!string.IsNullOrEmpty(_division) && !string.IsNullOrEmpty(_section) && string.IsNullOrEmpty(_department))
                dsArticle = _DAL.GetArticles(new ColumnList("ArticleId", "ArticleName"), new FilterCriteria("SectionName = '" + _section.Replace("'", "''") + "' AND DivisionName = '" + _division.Replace("'", "''") + "'"), new SortOrder("ArticleName"));
            else if (string.IsNullOrEmpty(_division) && !string.IsNullOrEmpty(_section) && !string.IsNullOrEmpty(_department))
                dsArticle = _DAL.GetArticles(new ColumnList("ArticleId", "ArticleName"), new FilterCriteria("SectionName = '" + _section.Replace("'", "''") + "' AND DepartmentName = '" + _department.Replace("'", "''") + "'"), new SortOrder("ArticleName"));
            else if (!string.IsNullOrEmpty(_division) && string.IsNullOrEmpty(_section) && !string.IsNullOrEmpty(_department))
                dsArticle = _DAL.GetArticles(new ColumnList("ArticleId", "ArticleName"), new FilterCriteria("DivisionName = '" + _division.Replace("'", "''") + "' AND DepartmentName = '" + _department.Replace("'", "''") + "'"), new SortOrder("ArticleName"));
            else if (!string.IsNullOrEmpty(_division) && string.IsNullOrEmpty(_section) && string.IsNullOrEmpty(_department))
                dsArticle = _DAL.GetArticles(new ColumnList("ArticleId", "ArticleName"), new FilterCriteria("DivisionName = '" + _division.Replace("'", "''") + "'"), new SortOrder("ArticleName"));
            else if (string.IsNullOrEmpty(_division) && !string.IsNullOrEmpty(_section) && string.IsNullOrEmpty(_department))
                dsArticle = _DAL.GetArticles(new ColumnList("ArticleId", "ArticleName"), new FilterCriteria("SectionName = '" + _section.Replace("'", "''") + "'"), new SortOrder("ArticleName"));
            else if (string.IsNullOrEmpty(_division) && string.IsNullOrEmpty(_section) && !string.IsNullOrEmpty(_department))
                dsArticle = _DAL.GetArticles(new ColumnList("ArticleId", "ArticleName"), new FilterCriteria("DepartmentName = '" + _department.Replace("'", "''") + "'"), new SortOrder("ArticleName"));
            else if (!string.IsNullOrEmpty(_division) && !string.IsNullOrEmpty(_section) && !string.IsNullOrEmpty(_department))
                dsArticle = _DAL.GetArticles(new ColumnList("ArticleId", "ArticleName"), new FilterCriteria("SectionName = '" + _section.Replace("'", "''") + "' AND DivisionName = '" + _division.Replace("'", "''") + "' AND DepartmentName = '" + _department.Replace("'", "''") + "'"), new SortOrder("ArticleName"));

            // The Selected column is added after the query, not fetched. It is moved to position 0
            // so the checkbox shows as the first grid column.
            if (withSelection)
            {
                selectionColumn = new DataColumn("Selected", typeof(bool));
                selectionColumn.DefaultValue = 0;
                dsArticle.Tables[0].Columns.Add(selectionColumn);
                dsArticle.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Set the caption, visible and width properties of the columns
            Utilities.AddColumnProperty(dsArticle.Tables[0], "ArticleId", ExtendedColumnProperties.Caption, "Id");
            // Both columns are visible, sharing the grid width 30 to 70 percent between id and
            // name. These calls need the first table to hold ArticleId and ArticleName, which
            // every branch's column list requests.
            Utilities.AddColumnProperty(dsArticle.Tables[0], "ArticleName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(dsArticle.Tables[0], "ArticleId", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsArticle.Tables[0], "ArticleName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsArticle.Tables[0], "ArticleId", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(dsArticle.Tables[0], "ArticleName", ExtendedColumnProperties.WidthInPercentage, 70);

            return dsArticle;
        }
        #endregion
    }
}
