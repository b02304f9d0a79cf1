/*
 * Feeds a lookup form with booklet numbers taken from rows whose IsIssued is 0 or null. GetData
 * asks IGVBillDataAccess for distinct non-null GVBOOKLETNO values under that filter. The data
 * access is resolved from the Unity container when the reader is built. GetData then tags the
 * first table's columns with captions and percentage widths for display. The form size and title
 * are fixed values.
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
    public class GVBookletLookupReader : ILookupReader
    {

        #region Class level variables

        private IGVBillDataAccess _DAL;

        #endregion

        #region Constructor

        public GVBookletLookupReader()
        {
            // Resolved per instance, so the container must have IGVBillDataAccess registered
            // before a reader is created.
            this._DAL = Unity.Instance.Resolve<IGVBillDataAccess>();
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
            get { return "Booklet Lookup"; }
        }

        public DataSet GetData()
        {
            return this.GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();
            // On the selection path each row also carries a Selected column that starts at 0 for
            // every row.
            if (withSelection)
            {
                ds = _DAL.GetBooklets(new ColumnList("Distinct GVBOOKLETNO, 0 as Selected"), new FilterCriteria("GVBOOKLETNO is not null and ISNULL(IsIssued, 0) = 0"),null);
            }
            else
            {               
                ds = _DAL.GetBooklets(new ColumnList("Distinct GVBOOKLETNO"), new FilterCriteria("GVBOOKLETNO is not null and ISNULL(IsIssued, 0) = 0"), null);
            }
            
            Utilities.AddColumnProperty(ds.Tables[0], "Selected", ExtendedColumnProperties.Caption, "Selection");
            Utilities.AddColumnProperty(ds.Tables[0], "GVBOOKLETNO", ExtendedColumnProperties.Caption, "Booklet Number");

            // The widths add up to 100: 10 for Selected and 90 for the booklet number.
            Utilities.AddColumnProperty(ds.Tables[0], "Selected", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(ds.Tables[0], "GVBOOKLETNO", ExtendedColumnProperties.WidthInPercentage, 90);

            // Moves the selection column to the front. Only the withSelection path has it,
            // because without it the table has no "Selected" column and the indexer returns null.
            if (withSelection)
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
           
            return ds;
        }

        #endregion

    }
}
