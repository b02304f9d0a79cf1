/*
 * Builds the item lookup grid's data: it fetches items from the item master data access and
 * attaches display properties to each column. The data access is resolved from the Unity container
 * once, in the constructor, and reused by every GetData call. GetData() delegates to
 * GetData(false). The returned DataSet carries each column's caption, visibility and width
 * percentage for the lookup form to display.
 */
using System.Data;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using NPOS.Types.ItemMaster;


namespace IXLEDEX.GoodReturn.Business
{
    public class GRTItemLookupReader : ILookupReader
    {
        /// <summary>
        /// Resolved in the constructor and used by every GetData call.
        /// </summary>
        IItemMasterDataAccess _DAL;

        public GRTItemLookupReader()
        {
            this._DAL = Unity.Instance.Resolve<IItemMasterDataAccess>();
        }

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
            get { return "Item Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            // The "0 as Selected" expression adds a constant zero column to every row, which
            // serves as the selection column. The "LRP > 0" filter leaves out items whose LRP is
            // zero or negative. Rows come back ordered by item name.
            DataSet dsItems = new DataSet();

            //remove 0 as Selected from below query if you do not wanna have the selection logic
            dsItems = _DAL.GetItems(new ColumnList("0 as Selected", "ItemId", "Barcode", "ItemName", "LRP"),
                                    new FilterCriteria("LRP > 0"), new SortOrder("ItemName"));

            // Captions are attached to the first table of the query result. ItemId is shown as
            // "Id" and ItemName as "Name"; the other columns keep their own names.
            Utilities.AddColumnProperty(dsItems.Tables[0], "Selected", ExtendedColumnProperties.Caption, "Selected");
            Utilities.AddColumnProperty(dsItems.Tables[0], "ItemId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(dsItems.Tables[0], "Barcode", ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(dsItems.Tables[0], "ItemName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(dsItems.Tables[0], "LRP", ExtendedColumnProperties.Caption, "LRP");

            // ItemId is hidden but still stays in every row of the table.
            Utilities.AddColumnProperty(dsItems.Tables[0], "Selected", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsItems.Tables[0], "ItemId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dsItems.Tables[0], "Barcode", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsItems.Tables[0], "ItemName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsItems.Tables[0], "LRP", ExtendedColumnProperties.Visible, true);

            // Widths of the visible columns add up to 100 (10 + 20 + 50 + 20). The hidden ItemId
            // column gets no width.
            Utilities.AddColumnProperty(dsItems.Tables[0], "Selected", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(dsItems.Tables[0], "Barcode", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(dsItems.Tables[0], "ItemName", ExtendedColumnProperties.WidthInPercentage, 50);
            Utilities.AddColumnProperty(dsItems.Tables[0], "LRP", ExtendedColumnProperties.WidthInPercentage, 20);

            return dsItems;
        }
    }
}
