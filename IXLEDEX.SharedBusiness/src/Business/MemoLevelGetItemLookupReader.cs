/*
 * Supplies the items of one assortment for a benefit value lookup, attaching captions, visibility,
 * alignment and widths to the columns the data layer returns. Only barcode, name and benefit value
 * are shown; the id, category and assortment columns get captions but stay hidden.
 */
using System.Data;
using System.Linq;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;

namespace IXLEDEX.SharedBusiness.Business
{
    public class MemoLevelGetItemLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        private string _assortmentId;

        #region Constructors

        public MemoLevelGetItemLookupReader(string assortmentId) 
        {
            // The assortment id is stored unchanged and passed to the data layer on every GetData
            // call.
            _DAL = new SharedDataAccess();
            _assortmentId = assortmentId;
        }

        #endregion

        #region ILookupReader Members

        /// <summary>
        /// The lookup form is 700 wide by 400 high.
        /// </summary>
        public int LookupFormHeight
        {
            get { return 400; }
        }

        public int LookupFormWidth
        {
            get { return 700; }
        }

        public string DisplayName
        {
            get { return "Benefit Value Item Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// withSelection is accepted for the interface but changes nothing here; no Selected column
        /// is added in either case.
        /// </summary>
        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();

            // The empty DataSet created above is replaced by the data layer's result, and all
            // formatting below applies to its first table.
            ds =  _DAL.GetBarcodeAssortedItemList(_assortmentId);

            Utilities.AddColumnProperty(ds.Tables[0], "ItemId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ds.Tables[0], "Barcode", ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(ds.Tables[0], "ItemName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(ds.Tables[0], "ItemRewardValue", ExtendedColumnProperties.Caption, "Benefit Value");
            // Right alignment is set only on the benefit value column.
            Utilities.AddColumnProperty(ds.Tables[0], "ItemRewardValue", ExtendedColumnProperties.TextAlign, "Right");
            Utilities.AddColumnProperty(ds.Tables[0], "Cat1", ExtendedColumnProperties.Caption, "Cat1");
            Utilities.AddColumnProperty(ds.Tables[0], "Cat2", ExtendedColumnProperties.Caption, "Cat2");
            Utilities.AddColumnProperty(ds.Tables[0], "Cat3", ExtendedColumnProperties.Caption, "Cat3");
            Utilities.AddColumnProperty(ds.Tables[0], "Cat4", ExtendedColumnProperties.Caption, "Cat4");
            Utilities.AddColumnProperty(ds.Tables[0], "Cat5", ExtendedColumnProperties.Caption, "Cat5");
            Utilities.AddColumnProperty(ds.Tables[0], "Cat6", ExtendedColumnProperties.Caption, "Cat6");
            Utilities.AddColumnProperty(ds.Tables[0], "AssortmentId", ExtendedColumnProperties.Caption, "AssortmentId");

            // ItemId is hidden, leaving barcode, name and benefit value as the visible columns.
            Utilities.AddColumnProperty(ds.Tables[0], "ItemId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "Barcode", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "ItemName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "ItemRewardValue", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "Cat1", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "Cat2", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "Cat3", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "Cat4", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "Cat5", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "Cat6", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "AssortmentId", ExtendedColumnProperties.Visible, false);

            // Widths are given only for the three visible columns and total 100 percent: 25 plus
            // 60 plus 15.
            Utilities.AddColumnProperty(ds.Tables[0], "Barcode", ExtendedColumnProperties.WidthInPercentage, 25);
            Utilities.AddColumnProperty(ds.Tables[0], "ItemName", ExtendedColumnProperties.WidthInPercentage, 60);
            Utilities.AddColumnProperty(ds.Tables[0], "ItemRewardValue", ExtendedColumnProperties.WidthInPercentage, 15);

            return ds;
        }

        #endregion
    }
}
