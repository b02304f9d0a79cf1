using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using System.Data;
using Common.Types.ItemSelection;
using Microsoft.Practices.Unity;
using VeldeBex.Security;

namespace Common.ItemSelection.Business
{
    /// <summary>
    /// Lookup reader that lists Cat4 values, and whose data source depends on whether the code runs
    /// at the parent.
    /// </summary>
    public class Cat4LookupReader : ILookupReader
    {
        private IItemSelectionDataAccess _DAL;
        private IParentChildDetectionService _parentChildDetector;

        /// <summary>
        /// Initialize the instances 
        /// </summary>
        public Cat4LookupReader()
        {
            _DAL = Unity.Instance.Resolve<IItemSelectionDataAccess>();
            _parentChildDetector = Unity.Instance.Resolve<IParentChildDetectionService>();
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
            get { return "Category4 Lookup"; }
        }

        /// <summary>
        /// Lookup reader interface method to get the list of categories from the DAL
        /// </summary>
        /// <returns>list of categories</returns>
        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet dsCategory = new DataSet();
            DataColumn selectionColumn;
            // At the parent the category master is read, which carries a CCODE4 column. Elsewhere
            // only the distinct Cat4 values are read from the category data.
            bool isStoreServer = _parentChildDetector.IsRunningAtParent();

            if (!isStoreServer)
            {
                // Distinct is passed inside the column list, so a Cat4 value repeated across rows
                // appears once, sorted by Cat4.
                dsCategory = _DAL.GetCategory(new ColumnList("Distinct Cat4"), null, new SortOrder("Cat4"));
            }
            else
            {
                dsCategory = _DAL.GetCategory("CAT4");
                // Hide the CCODE4 softlink column
                Utilities.AddColumnProperty(dsCategory.Tables[0], "CCODE4", ExtendedColumnProperties.Visible, false);
            }

            // The checkbox column is added only on request and moved to ordinal 0 so it shows
            // first. The bool column is given the default 0 as it stands.
            if (withSelection)
            {
                selectionColumn = new DataColumn("Selected", typeof(bool));
                selectionColumn.DefaultValue = 0;
                dsCategory.Tables[0].Columns.Add(selectionColumn);
                dsCategory.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Set the caption, visible and width properties of the columns
            Utilities.AddColumnProperty(dsCategory.Tables[0], "Cat4", ExtendedColumnProperties.Caption, "Category4");
            Utilities.AddColumnProperty(dsCategory.Tables[0], "Cat4", ExtendedColumnProperties.Visible, true);
            // Cat4 is the only visible caption column here, so it takes the full width.
            Utilities.AddColumnProperty(dsCategory.Tables[0], "Cat4", ExtendedColumnProperties.WidthInPercentage, 100);

            return dsCategory;
        }
        #endregion
    }
}
