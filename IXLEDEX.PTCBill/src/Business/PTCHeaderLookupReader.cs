/*
 * Feeds a lookup form with petty cash heads. Its fixed size and title sit beside a query of heads
 * that are not extinct, sorted by name. The query result is tagged with display properties:
 * captions, hidden and visible columns, and width shares. When a selection list is wanted, a
 * boolean Selected column is added first.
 */
using System;
using System.Linq;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;

using NPOS.Types.PettyCash;

namespace IXLEDEX.PTCBill.Business
{
    public class PTCHeaderLookupReader : ILookupReader
    {
        private IPTCBillDataAccess _DAL;

        public PTCHeaderLookupReader()
        {
            // The data access layer is resolved once, here, and every GetData call reuses it.
            _DAL = VeldeBex.Unity.Instance.Resolve<IPTCBillDataAccess>();
        }

        public Int32 LookupFormHeight
        {
            get
            {
                return 400;
            }
        }

        public Int32 LookupFormWidth
        {
            get
            {
                return 550;
            }
        }

        public String DisplayName
        {
            get
            {
                return "Petty Cash Head Lookup";
            }
        }

        /// <summary>
        /// The plain form returns the list without the selection column.
        /// </summary>
        public DataSet GetData()
        {
            return this.GetData(false);
        }

        /// <summary>
        /// The query returns only the id, name, mode, mode display and description columns, for
        /// heads whose IsExtinct is 0.
        /// </summary>
        public DataSet GetData(bool withSelection)
        {
            DataSet _dst = new DataSet();
            _dst = this._DAL.GetPTCHead(
                new ColumnList(new string[] { "PTCHeadId", "PTCHeadName", "PTCHeadMode", "PTCHeadModeDisplay", "Description" }),
                new FilterCriteria("IsExtinct = 0"),
                new SortOrder(new string[] {"PTCHeadName"})
                );                

            // The Selected column defaults to false and is moved to ordinal 0, so the checkbox
            // comes first.
            if (withSelection)
            {
                System.Data.DataColumn colSelected = new System.Data.DataColumn("Selected", typeof(System.Boolean));
                colSelected.DefaultValue = false;

                _dst.Tables[0].Columns.Add(colSelected);
                _dst.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // now set the presentation properties
            Utilities.AddColumnProperty(_dst.Tables[0], "PTCHeadName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(_dst.Tables[0], "PTCHeadMode", ExtendedColumnProperties.Caption, "Mode");
            Utilities.AddColumnProperty(_dst.Tables[0], "PTCHeadId", ExtendedColumnProperties.Visible, false);
            
            Utilities.AddColumnProperty(_dst.Tables[0], "PTCHeadName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_dst.Tables[0], "PTCHeadMode", ExtendedColumnProperties.Visible, true);

            // Width shares of 70 and 30 add up to 100 across the two visible columns.
            Utilities.AddColumnProperty(_dst.Tables[0], "PTCHeadName", ExtendedColumnProperties.WidthInPercentage, 70);
            Utilities.AddColumnProperty(_dst.Tables[0], "PTCHeadMode", ExtendedColumnProperties.WidthInPercentage, 30);

            return _dst;
        }
    }
}
