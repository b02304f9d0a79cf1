/*
 * Supplies the data for an article picker. The constructor stores optional division, section and
 * department names and resolves an ILookupDataAccess from the VeldeBex.Unity container. GetData
 * turns the non-empty names into one AND-joined filter text and asks the data access for ArticleId
 * and ArticleName, sorted by name. It can put a boolean Selected column first, then tags both
 * columns with caption, visibility and width properties. The size and title properties are fixed
 * values for the form that hosts the lookup.
 */
using System;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;

using Microsoft.Practices.Unity;

using Common.Types.Lookups;
using Common.Lookups.Properties;

namespace Common.Lookups.Business
{
    /// <summary>
    /// class derived from ILookupReader
    /// </summary>
    public class ArticleLookupReader : ILookupReader
    {
        /// <summary>
        /// Resolved once in the constructor; every GetData call reads through it, and in the shown
        /// data-access classes GetArticles reads the v_psite_Article view.
        /// </summary>
        ILookupDataAccess _DAL;
        /// <summary>
        /// These three names are optional filters: a null or empty value adds no condition.
        /// </summary>
        string _division;
        string _section;
        string _department;

        public ArticleLookupReader(string DivisionName,string SectionName, string DepartmentName)
        {
            this._DAL = VeldeBex.Unity.Instance.Resolve<ILookupDataAccess>();
            this._division = DivisionName;
            this._section = SectionName;
            this._department = DepartmentName;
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
            // The plain call returns the list without a Selected column.
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet articleDataSet = new DataSet();
            // Each non-empty name adds one equality clause ending in " AND ". Single quotes are
            // doubled, so O'Neil becomes 'O''Neil' inside the literal.
            string filterBy = string.Empty;
            if (!string.IsNullOrEmpty(this._division))
                filterBy += "DivisionName = '" + _division.Replace("'", "''") + "' AND ";

            if (!string.IsNullOrEmpty(this._section))
                filterBy += "SectionName = '" + _section.Replace("'", "''") + "' AND ";

            if (!string.IsNullOrEmpty(this._department))
                filterBy += "DepartmentName = '" + _department.Replace("'", "''") + "' AND ";

            // Cuts from the last AND to the end, dropping the dangling connector. Example:
            // division O'Neil and department Toys give "DivisionName = 'O''Neil' AND
            // DepartmentName = 'Toys' ", with one trailing space kept.
            if (!string.IsNullOrEmpty(filterBy))
                filterBy = filterBy.Remove(filterBy.LastIndexOf("AND"));

            // With all three names empty, no criteria object is passed, so every article comes
            // back. Otherwise the built text is wrapped in a FilterCriteria.
            if (string.IsNullOrEmpty(this._division) && string.IsNullOrEmpty(this._section) && string.IsNullOrEmpty(this._department))
                articleDataSet = _DAL.GetArticles(new ColumnList("ArticleId", "ArticleName"),
                                             null, new SortOrder("ArticleName"));
            else
                articleDataSet = _DAL.GetArticles(new ColumnList("ArticleId", "ArticleName"), 
                                             new FilterCriteria(filterBy), new SortOrder("ArticleName"));

            if (withSelection)
            {
                DataColumn dcolSelected = new DataColumn("Selected", typeof(bool));
                dcolSelected.DefaultValue = 0;

                // Tables[0] is the query's result table; this line and the property calls below
                // depend on it being present.
                articleDataSet.Tables[0].Columns.Add(dcolSelected);
                // Ordinal 0 makes Selected the first column, ahead of ArticleId and ArticleName.
                articleDataSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Setting Extended property to the column
            Utilities.AddColumnProperty(articleDataSet.Tables[0], "ArticleId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(articleDataSet.Tables[0], "ArticleName", ExtendedColumnProperties.Caption, "Name");

            Utilities.AddColumnProperty(articleDataSet.Tables[0], "ArticleId", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(articleDataSet.Tables[0], "ArticleName", ExtendedColumnProperties.Visible, true);

            // The widths 15 and 85 add up to 100 percent, so the two visible columns share the
            // whole grid width.
            Utilities.AddColumnProperty(articleDataSet.Tables[0], "ArticleId", ExtendedColumnProperties.WidthInPercentage, 15);
            Utilities.AddColumnProperty(articleDataSet.Tables[0], "ArticleName", ExtendedColumnProperties.WidthInPercentage, 85);
         
            return articleDataSet;
        }
    }
}
