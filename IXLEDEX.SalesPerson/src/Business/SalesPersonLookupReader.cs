/*
 * Supplies the sales person lookup list. GetData asks the data-access layer, resolved in the
 * constructor, for active rows and can add a tick-box column. It then tags each column with
 * caption, visibility and width properties for the form that shows it, whose size and title come
 * from the fixed-value properties.
 */
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using IXLEDEX.Globalization;
using Types = NPOS.Types;

namespace IXLEDEX.SalesPerson.Business
{
    public class SalesPersonLookupReader : ILookupReader
    {
        #region Private variables

        /// <summary>
        /// Data-access layer, resolved once per reader in the constructor; GetData relies on it
        /// being set.
        /// </summary>
        Types.SalesPerson.ISalesPersonDataAccess _DAL;

        #endregion

        #region Con(De)structors

        public SalesPersonLookupReader()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<Types.SalesPerson.ISalesPersonDataAccess>();

        }

        #endregion

        #region ILookupReader Members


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
            get { return "Sales Person Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet _SalesPersonsLoaded;

            _SalesPersonsLoaded = new DataSet();

            // Only rows with IsExtinct = 0 are returned, limited to the four listed columns and
            // sorted by SalesPersonName.
            _SalesPersonsLoaded = _DAL.GetSalesPersons(
                new ColumnList(new string[] { "SalesPersonId", "SPNo", "SalesPersonName" , "Mobile" }),
                new FilterCriteria("IsExtinct = 0"),
                new SortOrder(new string[] { "SalesPersonName" }));

            //To Add selection column.
            if (withSelection)
            {
                // The Selected column defaults to false so every row starts unticked, and
                // SetOrdinal(0) moves it from the end of the table to the first position.
                DataColumn _SelectionColumn = new DataColumn("Selected", typeof(bool));
                _SelectionColumn.DefaultValue = false;
                _SalesPersonsLoaded.Tables[0].Columns.Add(_SelectionColumn);
                _SalesPersonsLoaded.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            //To Add extendedPropertyColumns
            _SalesPersonsLoaded.Tables[0].AddColumnProperty("SPNo", VeldeBex.ExtendedColumnProperties.Caption, "Sales Person No.");
            _SalesPersonsLoaded.Tables[0].AddColumnProperty("SalesPersonName", VeldeBex.ExtendedColumnProperties.Caption, "Name");
            _SalesPersonsLoaded.Tables[0].AddColumnProperty("Mobile", VeldeBex.ExtendedColumnProperties.Caption, "Mobile");

            // SalesPersonId is fetched but marked hidden, so each row keeps its key while only
            // number, name and mobile are shown; the Selected column gets no extended properties
            // here.
            _SalesPersonsLoaded.Tables[0].AddColumnProperty("SalesPersonId", VeldeBex.ExtendedColumnProperties.Visible, false);
            _SalesPersonsLoaded.Tables[0].AddColumnProperty("SPNo", VeldeBex.ExtendedColumnProperties.Visible, true);
            _SalesPersonsLoaded.Tables[0].AddColumnProperty("SalesPersonName", VeldeBex.ExtendedColumnProperties.Visible, true);
            _SalesPersonsLoaded.Tables[0].AddColumnProperty("Mobile", VeldeBex.ExtendedColumnProperties.Visible, true);

            // Widths are percentages and add up to 30 + 50 + 20 = 100 across the three visible
            // columns.
            _SalesPersonsLoaded.Tables[0].AddColumnProperty("SPNo", VeldeBex.ExtendedColumnProperties.WidthInPercentage, 30);
            _SalesPersonsLoaded.Tables[0].AddColumnProperty("SalesPersonName", VeldeBex.ExtendedColumnProperties.WidthInPercentage, 50);
            _SalesPersonsLoaded.Tables[0].AddColumnProperty("Mobile", VeldeBex.ExtendedColumnProperties.WidthInPercentage, 20);

            return _SalesPersonsLoaded;
        }
        #endregion
    }
}
