/*
 * Implements ILookupReader over SharedDataAccess.GetState with a fixed 400 by 400 form and a
 * title. GetData returns the code, name and abbreviation columns with captions and widths, and may
 * put a Selected check column first.
 */
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;

namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// Pick-list of the GST states in use (not extinct), sorted by name; the caller reads
    /// GSTStateCode.
    /// </summary>
    public class StateLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;

        /// <summary>
        /// Each reader creates its own SharedDataAccess instance.
        /// </summary>
        public StateLookupReader()
        {
            _DAL = new SharedDataAccess();
        }

        public int LookupFormHeight
        {
            get { return 400; }
        }

        public int LookupFormWidth
        {
            get { return 400; }
        }

        public string DisplayName
        {
            get { return "State Lookup"; }
        }

        /// <summary>
        /// Delegates to GetData(false), so no Selected column is added.
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            // IsExtinct is used only in the filter and is not among the requested columns.
            DataSet ds = _DAL.GetState(new ColumnList(new string[] { "GSTStateCode", "Name", "Abbreviation" }),
                new FilterCriteria("IsExtinct = 0"), new SortOrder(new string[] { "Name" }));

            if (withSelection)
            {
                // The Selected column is moved to ordinal 0 so it comes before the state columns.
                DataColumn column = new DataColumn("Selected", typeof(bool));
                column.DefaultValue = 0;
                ds.Tables[0].Columns.Add(column);
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Unlike the section lookup, no Visible properties are set here. The widths 20, 60 and
            // 20 add up to 100 percent.
            Utilities.AddColumnProperty(ds.Tables[0], "GSTStateCode", ExtendedColumnProperties.Caption, "Code");
            Utilities.AddColumnProperty(ds.Tables[0], "Name", ExtendedColumnProperties.Caption, "State");
            Utilities.AddColumnProperty(ds.Tables[0], "Abbreviation", ExtendedColumnProperties.Caption, "Abbreviation");
            Utilities.AddColumnProperty(ds.Tables[0], "GSTStateCode", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(ds.Tables[0], "Name", ExtendedColumnProperties.WidthInPercentage, 60);
            Utilities.AddColumnProperty(ds.Tables[0], "Abbreviation", ExtendedColumnProperties.WidthInPercentage, 20);
            return ds;
        }
    }
}
