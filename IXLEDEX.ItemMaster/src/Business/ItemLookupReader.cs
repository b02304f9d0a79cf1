/*
 * Builds the data for an item lookup form. It fetches ten item columns sorted by ItemName through
 * the item-master data access resolved from the Unity container, and can put an int "Selected"
 * column in front. It then tags the first table's columns with caption, visibility, width and
 * number-format properties for display, while the form's size and title come from fixed
 * properties.
 */
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using NPOS.Types.ItemMaster;

namespace IXLEDEX.ItemMaster.Business
{
    public class ItemLookupReader : ILookupReader
    {
        /// <summary>
        /// Set only in the constructor, so every GetData call on an instance uses the same resolved
        /// data access.
        /// </summary>
        IItemMasterDataAccess _DAL;
        public ItemLookupReader()
        {
            _DAL = Unity.Instance.Resolve<IItemMasterDataAccess>();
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

        /// <summary>
        /// Same as GetData(false): no "Selected" column is added.
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet data = new DataSet();
            // The column list passed here limits which columns the property calls below can find;
            // only Tables[0] of the returned DataSet is read or changed.
            data = _DAL.GetItems(new ColumnList(new[] { "ItemId", "BarCode", "ItemName", "Division", "Section", "Department", "Article", "LRP", "MRP", "RSP" }), null, new SortOrder(new[] { "ItemName" }));
            if (withSelection)
            {
                // The new column has no values in existing rows, so each row starts with DBNull in
                // "Selected".
                DataColumn dataColumn = data.Tables[0].Columns.Add("Selected", typeof(int));
                // SetOrdinal(0) moves the column to the front, so with the ten fetched columns
                // "Selected" becomes index 0 and ItemId moves from 0 to 1.
                dataColumn.SetOrdinal(0);
            }

            Utilities.AddColumnProperty(data.Tables[0], "ItemId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(data.Tables[0], "ItemName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(data.Tables[0], "BarCode", ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(data.Tables[0], "LRP", ExtendedColumnProperties.Caption, "LRP");
            Utilities.AddColumnProperty(data.Tables[0], "MRP", ExtendedColumnProperties.Caption, "MRP");
            Utilities.AddColumnProperty(data.Tables[0], "RSP", ExtendedColumnProperties.Caption, "RSP");
            // ItemId gets a caption but is marked not visible, so it stays in each row while the
            // other captioned columns are shown.
            Utilities.AddColumnProperty(data.Tables[0], "ItemId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(data.Tables[0], "ItemName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "BarCode", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "LRP", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "MRP", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "RSP", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0], "LRP", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(data.Tables[0], "MRP", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(data.Tables[0], "RSP", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(data.Tables[0], "Barcode", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(data.Tables[0], "ItemName", ExtendedColumnProperties.WidthInPercentage, 70);
            // Division, Section, Department and Article get only a width here, with no caption or
            // visibility set.
            Utilities.AddColumnProperty(data.Tables[0], "Division", ExtendedColumnProperties.WidthInPercentage, 25);
            Utilities.AddColumnProperty(data.Tables[0], "Section", ExtendedColumnProperties.WidthInPercentage, 25);
            Utilities.AddColumnProperty(data.Tables[0], "Department", ExtendedColumnProperties.WidthInPercentage, 25);
            Utilities.AddColumnProperty(data.Tables[0], "Article", ExtendedColumnProperties.WidthInPercentage, 25);
            // As a .NET custom numeric format, the '#' placeholders show at most two decimals and
            // drop zeros that carry no value: 12.50 shows as 12.5, 12.345 as 12.35, and 0 as an
            // empty string.
            Utilities.AddColumnProperty(data.Tables[0], "LRP", ExtendedColumnProperties.Format, "########.##");
            Utilities.AddColumnProperty(data.Tables[0], "MRP", ExtendedColumnProperties.Format, "########.##");
            Utilities.AddColumnProperty(data.Tables[0], "RSP", ExtendedColumnProperties.Format, "########.##");
            return data;
        }
    }
}
