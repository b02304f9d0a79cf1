/*
 * Supplies an item-lookup dialog with a title, fixed height and width values, and a data set of
 * multi-price items read from the data access, sorted by ItemName. GetData() is GetData(false);
 * with selection, a boolean Selected column that defaults to false is added as the first column.
 * Caption, visibility and width properties are then attached to the item columns so the dialog can
 * lay out its grid.
 */
using VeldeBex.Types.Lookup;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types;
using VeldeBex.Types.Security;
using NPOS.Types.ItemPriceMgmt;
using System.Data;
using Microsoft.Practices.Unity;

namespace IXLEDEX.ItemPriceMgmt.Business
{
    public class MultiPriceItemLookupReader:ILookupReader
    {

        private IItemPriceMgmtDataAccess _DAL;
        public MultiPriceItemLookupReader()
        {
            // The data access is resolved once when the reader is built and reused for every
            // GetData call.
            _DAL = Unity.Instance.Resolve<IItemPriceMgmtDataAccess>();
        }
        #region ILookupReader Members

        public int LookupFormHeight
        {
            // Fixed height value reported to the lookup form.
            get { return 400; }
        }

        public int LookupFormWidth
        {
            // Fixed width value reported to the lookup form.
            get { return 700; }
        }

        public string DisplayName
        {
            get { return "Item Lookup"; }
        }

        public System.Data.DataSet GetData()
        {
            return GetData(false);
        }

        public System.Data.DataSet GetData(bool withSelection)
        {
            DataSet data = new DataSet();
            // Columns are passed as one comma-separated string; no filter is given, so all
            // multi-price items are returned, ordered by ItemName.
            data = _DAL.GetMultiPriceItems(new ColumnList("ItemId, Barcode, Division, Section, Department, Article, ItemName , Cat1 ,Cat2 , Cat3 ,Cat4 , Cat5, Cat6"), null, new SortOrder(new string[] { "ItemName" }));
            if (withSelection)
            {
                DataColumn selectedColumn = new DataColumn("Selected", typeof(bool));
                // Every row starts unselected.
                selectedColumn.DefaultValue = false;

                data.Tables[0].Columns.Add(selectedColumn);
                // Moves Selected to position 0 so it is the first column of the table.
                data.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            Utilities.AddColumnProperty(data.Tables[0],"Division", ExtendedColumnProperties.Caption, "Division");
            Utilities.AddColumnProperty(data.Tables[0], "Section", ExtendedColumnProperties.Caption, "Section");
            Utilities.AddColumnProperty(data.Tables[0],"Department", ExtendedColumnProperties.Caption, "Department");
            Utilities.AddColumnProperty(data.Tables[0],"Article", ExtendedColumnProperties.Caption, "Article");
            // ItemName is the only column captioned with a different text, "Name"; the rest show
            // their own names.
            Utilities.AddColumnProperty(data.Tables[0], "ItemName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(data.Tables[0], "Cat1", ExtendedColumnProperties.Caption, "Cat1");
            Utilities.AddColumnProperty(data.Tables[0],"Cat2", ExtendedColumnProperties.Caption, "Cat2");
            Utilities.AddColumnProperty(data.Tables[0],"Cat3", ExtendedColumnProperties.Caption, "Cat3");
            Utilities.AddColumnProperty(data.Tables[0],"Cat4", ExtendedColumnProperties.Caption, "Cat4");
            Utilities.AddColumnProperty(data.Tables[0],"Cat5", ExtendedColumnProperties.Caption, "Cat5");
            Utilities.AddColumnProperty(data.Tables[0],"Cat6", ExtendedColumnProperties.Caption, "Cat6");

            // hide Item Ids, show all other columns
            Utilities.AddColumnProperty(data.Tables[0],"Division", ExtendedColumnProperties.Visible, true);
            // ItemId stays in the table but is hidden; no display properties are set on the
            // Selected column here.
            Utilities.AddColumnProperty(data.Tables[0], "ItemId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(data.Tables[0], "Barcode", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "Section", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0],"Department", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0],"Article", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "ItemName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "Cat1", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "Cat2", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "Cat3", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0],"Cat4", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "Cat5", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "Cat6", ExtendedColumnProperties.Visible, true);

            // width in percentage(%)
            Utilities.AddColumnProperty(data.Tables[0],"Division", ExtendedColumnProperties.WidthInPercentage, 10);
            // Widths of the listed columns add up to 100: nine columns at 10 plus Cat5 and Cat6 at
            // 5 each; Barcode gets no width.
            Utilities.AddColumnProperty(data.Tables[0],"Section", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(data.Tables[0],"Department", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(data.Tables[0],"Article", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(data.Tables[0], "ItemName", ExtendedColumnProperties.WidthInPercentage, 10);
           Utilities.AddColumnProperty(data.Tables[0],"Cat1", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(data.Tables[0], "Cat2", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(data.Tables[0], "Cat3", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(data.Tables[0], "Cat4", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(data.Tables[0],"Cat5", ExtendedColumnProperties.WidthInPercentage, 5);
            Utilities.AddColumnProperty(data.Tables[0],"Cat6", ExtendedColumnProperties.WidthInPercentage, 5);

            // Returns the whole data set; the lookup rows are in its first table.
            return data;
        }

        #endregion
    }
}
