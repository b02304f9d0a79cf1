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
    /// Lookup reader that lists Cat5 values, and whose data source depends on whether the code runs
    /// at the parent.
    /// </summary>
    public class Cat5LookupReader : ILookupReader
    {
        private IItemSelectionDataAccess _DAL;
        private IParentChildDetectionService _parentChildDetector;

        /// <summary>
        /// Initialize the instances 
        /// </summary>
        public Cat5LookupReader()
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
            get { return "Category5 Lookup"; }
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
            // At the parent the category master with its CCODE5 column is read. Elsewhere only the
            // distinct Cat5 values are read from the category data.
            bool isStoreServer = _parentChildDetector.IsRunningAtParent();

            if (!isStoreServer)
            {
                // Distinct in the column list makes each Cat5 value appear once, sorted by Cat5.
                dsCategory = _DAL.GetCategory(new ColumnList("Distinct Cat5"), null, new SortOrder("Cat5"));
            }
            else
            {
                dsCategory = _DAL.GetCategory("CAT5");

                // Hide the CCODE5 softlink column
                Utilities.AddColumnProperty(dsCategory.Tables[0], "CCODE5", ExtendedColumnProperties.Visible, false);
            }

            // The checkbox column is added only on request and placed at ordinal 0. The bool
            // column is given the default 0 as it stands.
            if (withSelection)
            {
                selectionColumn = new DataColumn("Selected", typeof(bool));
                selectionColumn.DefaultValue = 0;
                dsCategory.Tables[0].Columns.Add(selectionColumn);
                dsCategory.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Set the caption, visible and width properties of the columns
            Utilities.AddColumnProperty(dsCategory.Tables[0], "Cat5", ExtendedColumnProperties.Caption, "Category5");
            Utilities.AddColumnProperty(dsCategory.Tables[0], "Cat5", ExtendedColumnProperties.Visible, true);
            // Cat5 is the only visible caption column here, so it takes 100 percent.
            Utilities.AddColumnProperty(dsCategory.Tables[0], "Cat5", ExtendedColumnProperties.WidthInPercentage, 100);

            return dsCategory;
        }
        #endregion
    }
}
