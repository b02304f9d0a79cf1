/*
 * Feeds a lookup form with every gift voucher leaf whose IsIssued is 0 or null, sorted by category
 * name and then voucher number. GetData pulls the leaves through IGVBillDataAccess, resolved from
 * the Unity container, and can add a leading Selected column set to 0. It then marks the first
 * table's columns with visibility, captions and percentage widths. Both overloads run the same
 * filter and sort; the parameterless one leaves out the Selected column.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using NPOS.Types.GiftVoucher;
using System.Linq;
using Microsoft.Practices.Unity;
using System.Data;

namespace IXLEDEX.GiftVoucher.Business
{
    public class GVLeavesLookupReader : ILookupReader
    {

        #region Class level variables

        private IGVBillDataAccess _DAL;

        #endregion

        #region Constructor

        public GVLeavesLookupReader()
        {
            // Resolved once per reader, so the container must already map IGVBillDataAccess.
            this._DAL =  Unity.Instance.Resolve<IGVBillDataAccess>();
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
            get { return "Gift Voucher Lookup"; }
        }

        public DataSet GetData()
        {
            return this.GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();
            if (withSelection)
            {
                // Selected is first in the column list, so it becomes the first grid column
                // without any reordering.
                ds = _DAL.GetGiftVouchers(new ColumnList("0 as Selected", "GVLeavesId", "GVCategoryName", "GVNo", "GVNoUDF", "Seq", "GVBookletNo", "Value"),
                                                        new FilterCriteria("ISNULL(IsIssued, 0) = 0"),
                                                        new SortOrder("GVCategoryName", "GVNo"));
            }
            else
            {
                ds = _DAL.GetGiftVouchers(new ColumnList("GVLeavesId", "GVCategoryName", "GVNo", "GVNoUDF", "Seq", "GVBookletNo", "Value"),
                                                         new FilterCriteria("ISNULL(IsIssued, 0) = 0"),
                                                         new SortOrder("GVCategoryName", "GVNo"));
            }

            // GVLeavesId and Seq stay in the table but are hidden from the grid; Seq still gets a
            // caption below.
            Utilities.AddColumnProperty(ds.Tables[0], "GVLeavesId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "Seq", ExtendedColumnProperties.Visible, false);
           
            
            Utilities.AddColumnProperty(ds.Tables[0], "Selected", ExtendedColumnProperties.Caption, "Selection");
            Utilities.AddColumnProperty(ds.Tables[0], "GVCategoryName", ExtendedColumnProperties.Caption, "Category Name");
            Utilities.AddColumnProperty(ds.Tables[0], "GVNo", ExtendedColumnProperties.Caption, "GV Number");            
            Utilities.AddColumnProperty(ds.Tables[0], "Seq", ExtendedColumnProperties.Caption, "Sequence");
            Utilities.AddColumnProperty(ds.Tables[0], "GVBookletNo", ExtendedColumnProperties.Caption, "Booklet No.");
            Utilities.AddColumnProperty(ds.Tables[0], "Value", ExtendedColumnProperties.Caption, "Value");

            // With selection, the five shown captioned columns sum to 100 (10+30+30+20+10).
            // Without it Selected is absent and the rest cover 90. GVNoUDF gets neither a caption
            // nor a width.
            Utilities.AddColumnProperty(ds.Tables[0], "Selected", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(ds.Tables[0], "GVCategoryName", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(ds.Tables[0], "GVNo", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(ds.Tables[0], "GVBookletNo", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(ds.Tables[0], "Value", ExtendedColumnProperties.WidthInPercentage, 10);
            return ds;
        }

        #endregion

    }
}
