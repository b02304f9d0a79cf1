/*
 * Supplies a lookup list of tax names for a lookup form of fixed size. The names are the tax
 * descriptions in ascending order, with an extra Non Taxable entry added. The data-access object
 * comes from the Unity container at construction. GetData can add a leading selection column, and
 * it sets the Description column's caption, visibility and width properties.
 */
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex.Types.Lookup;
using Common.Types.ItemSelection;
using VeldeBex;
using VeldeBex.Core;

namespace Common.ItemSelection.Business
{
    public class TaxNameLookupReader : ILookupReader
    {
        IItemSelectionDataAccess _DAL;
        public TaxNameLookupReader()
        {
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
            get { return "Tax Name Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet dataSet = new DataSet();
            // Only Description is fetched, with no filter, so the table has one column until the
            // optional selection column is added.
            dataSet = _DAL.GetTaxName(new ColumnList("Description"), null, new SortOrder("Description"));
            // The Non Taxable row is appended after the sorted rows, so it comes last in row order
            // whatever its text.
            DataRow noAssignRow = dataSet.Tables[0].NewRow();
            noAssignRow["Description"] = "Non Taxable";
            dataSet.Tables[0].Rows.Add(noAssignRow);

            if (withSelection)
            {
                DataColumn selectedColumn = new DataColumn("Selected", typeof(bool));
                selectedColumn.DefaultValue = 0;
                dataSet.Tables[0].Columns.Add(selectedColumn);
                // Ordinal 0 makes the selection column lead the table once it has been added after
                // the data columns.
                dataSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }
            Utilities.AddColumnProperty(dataSet.Tables[0], "Description", ExtendedColumnProperties.Caption, "Tax Name");
            Utilities.AddColumnProperty(dataSet.Tables[0], "Description", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dataSet.Tables[0], "Description", ExtendedColumnProperties.WidthInPercentage, 100);
            return dataSet;
        }

        #endregion
    }
}
