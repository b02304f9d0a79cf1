/*
 * Supplies every division, with id and name sorted by name, for a lookup form, without filtering.
 * GetData can put a Selected check column first and tags the columns with captions, visibility and
 * percentage widths. The form size and title are fixed values.
 */
namespace IXLEDEX.SharedBusiness.Business
{
    #region USING

    using System;
    using System.Data;
    using System.Linq;
    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Types;
    using VeldeBex.Types.Lookup;
    using IXLEDEX.SharedBusiness.DataAccess.SQL;

    #endregion

    public class DivisionLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;

        public DivisionLookupReader()
        {
            _DAL = new SharedDataAccess();
        }
        public int LookupFormHeight
        {
            get
            {
                return 400;
            }
        }
        public int LookupFormWidth
        {
            get
            {
                return 550;
            }
        }
        public string DisplayName
        {
            get
            {
                return "Division Lookup";
            }
        }
        public DataSet GetData()
        {
            return GetData(false);
        }
        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();

            // A null filter is passed, so the whole division list is requested.
            ds = _DAL.GetDivisions(
                        new ColumnList(new string[] { "DivisionId", "DivisionName" }),
                        null,
                        new SortOrder(new string[] { "DivisionName" }));


            if (withSelection)
            {
                // With withSelection, a Boolean Selected column is added and moved to position 0,
                // ahead of the id and name.
                DataColumn column = new DataColumn("Selected", typeof(System.Boolean));
                column.DefaultValue = 0;
                ds.Tables[0].Columns.Add(column);
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // The id column is hidden. The name column is visible and gets 70 of the 100 percent
            // width.
            Utilities.AddColumnProperty(ds.Tables[0], "DivisionId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ds.Tables[0], "DivisionName", ExtendedColumnProperties.Caption, "Name");


            Utilities.AddColumnProperty(ds.Tables[0], "DivisionId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "DivisionName", ExtendedColumnProperties.Visible, true);



            Utilities.AddColumnProperty(ds.Tables[0], "DivisionId", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(ds.Tables[0], "DivisionName", ExtendedColumnProperties.WidthInPercentage, 70);
            return ds;
        }
    }
}
