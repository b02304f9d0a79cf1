/*
 * Supplies a lookup list of the distinct Cat8 values in the item data, sorted by Cat8, for a
 * lookup form of fixed size. The data-access object is resolved from the Unity container when the
 * reader is built. GetData then shapes the returned table: it can add a leading selection column,
 * and it sets the Cat8 column's caption, visibility and width properties.
 */
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex.Types.Lookup;
using Common.Types.ItemSelection;
using VeldeBex;
using VeldeBex.Core;

namespace Common.ItemSelection.Business
{
    public class Cat8LookupReader : ILookupReader
    {
        IItemSelectionDataAccess _DAL;
        public Cat8LookupReader()
        {
            // The concrete class is whatever the container has registered for
            // IItemSelectionDataAccess, so this reader does not know which database it reads.
            _DAL = VeldeBex.Unity.Instance.Resolve<IItemSelectionDataAccess>();
        }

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
            get { return "Category8 Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet dataSet = new DataSet();
            // The column list asks for Distinct Cat8 with no filter, so each category value
            // appears once, in ascending order.
            dataSet = _DAL.GetCategory(new ColumnList("Distinct Cat8"), null, new SortOrder("Cat8"));
            if (withSelection)
            {
                DataColumn selectedColumn = new DataColumn("Selected", typeof(bool));
                selectedColumn.DefaultValue = 0;
                dataSet.Tables[0].Columns.Add(selectedColumn);
                // Ordinal 0 moves the new selection column to the front of the table's columns.
                dataSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }
            Utilities.AddColumnProperty(dataSet.Tables[0], "Cat8", ExtendedColumnProperties.Caption, "Category8");
            Utilities.AddColumnProperty(dataSet.Tables[0], "Cat8", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dataSet.Tables[0], "Cat8", ExtendedColumnProperties.WidthInPercentage, 100);
            return dataSet;
        }

        #endregion
    }
}
