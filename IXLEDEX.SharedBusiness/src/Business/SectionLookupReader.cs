/*
 * Implements ILookupReader with a fixed form size and title. GetData fetches four section columns
 * through SharedDataAccess, may put a Selected column first, then attaches caption, visibility and
 * width properties so that SectionName is the only data column marked visible.
 */
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;

namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// Section pick-list, narrowed to one division when a division name is given, sorted by name.
    /// </summary>
    public class SectionLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        private string _divisionName;

        /// <summary>
        /// The division name is stored as given and is read only when GetData builds the filter.
        /// </summary>
        public SectionLookupReader(string divisionName)
        {
            _DAL = new SharedDataAccess();
            _divisionName = divisionName;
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
            get { return "Section Lookup"; }
        }

        /// <summary>
        /// Delegates to GetData(false), so the result has no Selected column.
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            ColumnList columns = new ColumnList(new string[] { "DivisionId", "DivisionName", "SectionId", "SectionName" });
            FilterCriteria criteria = null;
            // A null or empty division name leaves criteria null. Otherwise single quotes are
            // doubled, so Men's becomes DivisionName = 'Men''s'.
            if (!string.IsNullOrEmpty(_divisionName))
                criteria = new FilterCriteria("DivisionName = '" + _divisionName.Replace("'", "''") + "'");
            DataSet ds = _DAL.GetSections(columns, criteria, new SortOrder(new string[] { "SectionName" }));

            if (withSelection)
            {
                // The check column is moved to ordinal 0 so it comes before the section columns.
                DataColumn column = new DataColumn("Selected", typeof(bool));
                column.DefaultValue = 0;
                ds.Tables[0].Columns.Add(column);
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Properties are attached after the optional Selected column, which gets no caption or
            // width of its own.
            Utilities.AddColumnProperty(ds.Tables[0], "SectionId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ds.Tables[0], "SectionName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(ds.Tables[0], "DivisionId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "DivisionName", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "SectionId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "SectionName", ExtendedColumnProperties.Visible, true);
            // The widths 30 and 70 add up to 100 percent.
            Utilities.AddColumnProperty(ds.Tables[0], "SectionId", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(ds.Tables[0], "SectionName", ExtendedColumnProperties.WidthInPercentage, 70);
            return ds;
        }
    }
}
