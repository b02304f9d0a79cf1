using System;
using System.Data;
using VeldeBex;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using VeldeBex.Core;



namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// Business logic for fetching data and display lookup for Category7
    /// </summary>
    public class Cat7LookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;

        /// <summary>
        /// Constructor for the Business Logic
        /// </summary>
        public Cat7LookupReader()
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
                return "Category7 Lookup";
            }
        }

        /// <summary>
        /// Gets the Category7 data and returns it
        /// </summary>
        /// <returns></returns>
        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Gets the Category7 data and return with Selection option.
        /// </summary>
        /// <param name="withSelection">true to show the Selection Checkbox otherwise false</param>
        /// <returns></returns>
        public DataSet GetData(bool withSelection)
        {
            DataSet dst = new DataSet();
                        
            // The "Distinct" prefix makes the query return each Cat7 value once, so the lookup
            // never lists a category twice.
            ColumnList cols = new ColumnList("Distinct Cat7");
            // Only the first table of the returned set is used below, so the category query is
            // expected to produce at least one table even when it finds no rows.
            dst = _DAL.GetCategory(cols, null, new SortOrder("Cat7"));

            if (withSelection)
            {
                // The checkbox column is added after the query, so it exists only in memory and is
                // never sent back to the database.
                DataColumn selectCol = new DataColumn("Selected", typeof(Boolean));
                // The default of 0 becomes false in the Boolean column, so every row starts
                // unselected.
                selectCol.DefaultValue = 0;
                dst.Tables[0].Columns.Add(selectCol);
                // Moving Selected to ordinal 0 puts the checkbox first in the grid, ahead of Cat7.
                dst.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // These properties are attached to the table's columns, so they must be set after the
            // Selected column is added and before the table is returned.
            Utilities.AddColumnProperty(dst.Tables[0], "Cat7", ExtendedColumnProperties.Caption, "Category7");
            Utilities.AddColumnProperty(dst.Tables[0], "Cat7", ExtendedColumnProperties.Visible, true);
            //style width
            Utilities.AddColumnProperty(dst.Tables[0], "Cat7", ExtendedColumnProperties.WidthInPercentage, 100);

            return dst;

        }
    }
}
