using System;
using System.Data;
using VeldeBex;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using VeldeBex.Core;



namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// Business logic for fetching data and display lookup for Category8
    /// </summary>
    public class Cat8LookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;

        /// <summary>
        /// Constructor for the Business Logic
        /// </summary>
        public Cat8LookupReader()
        {
            _DAL = new SharedDataAccess();
        }

        /// <summary>
        /// Returns the DataPanel height
        /// </summary>
        public int LookupFormHeight
        {
            get 
            {
                return 400;
            }
        }

        /// <summary>
        /// Returns the DataPanel width
        /// </summary>
        public int LookupFormWidth
        {
            get 
            {
                return 550;
            }
        }

        /// <summary>
        /// Returns the window title
        /// </summary>
        public string DisplayName
        {
            get 
            {
                return "Category8 Lookup";
            }
        }

        /// <summary>
        /// Gets the Category8 data and returns it
        /// </summary>
        /// <returns></returns>
        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Gets the Category8 data and return with Selection option.
        /// </summary>
        /// <param name="withSelection">true to show the Selection Checkbox otherwise false</param>
        /// <returns></returns>
        public DataSet GetData(bool withSelection)
        {
            DataSet dst = new DataSet();
                        
            // The "Distinct" prefix makes the query return each Cat8 value once, so no category
            // appears twice in the lookup.
            ColumnList cols = new ColumnList("Distinct Cat8");
            dst = _DAL.GetCategory(cols, null, new SortOrder("Cat8"));



            if (withSelection)
            {
                // The checkbox column exists only in memory and is added after the query has run.
                DataColumn selectCol = new DataColumn("Selected", typeof(Boolean));
                // The default of 0 becomes false in the Boolean column, so every row starts
                // unselected.
                selectCol.DefaultValue = 0;
                dst.Tables[0].Columns.Add(selectCol);
                // Selected is moved to ordinal 0 so the checkbox is the first column in the grid.
                dst.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // The single visible column takes the full width, so the percentage is 100.
            Utilities.AddColumnProperty(dst.Tables[0], "Cat8", ExtendedColumnProperties.Caption, "Category8");
            Utilities.AddColumnProperty(dst.Tables[0], "Cat8", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dst.Tables[0], "Cat8", ExtendedColumnProperties.WidthInPercentage, 100);

            return dst;

        }
    }
}
