using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using NPOS.Types;
using NPOS.Types.GVRevert;
using System;
using System.Data;

namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// Business logic for fetching data and display lookup for Gift Vouchers
    /// </summary>
    public class GiftVoucherLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        /// <summary>
        /// The table is supplied by the caller and changed in place; this reader never queries the
        /// database for vouchers.
        /// </summary>
        private GVRevertCollection.GVRevertDataTable _lookupTable;

        /// <summary>
        /// Constructor for the Business Logic
        /// </summary>
        public GiftVoucherLookupReader(GVRevertCollection.GVRevertDataTable lookupTable)
        {
            _DAL = new SharedDataAccess();
            _lookupTable = lookupTable;
        }

        /// <summary>
        /// Returns the DataPanel height
        /// </summary>
        public int LookupFormHeight
        {
            get
            {
                return 400;
            }
        }

        /// <summary>
        /// Returns the DataPanel width
        /// </summary>
        public int LookupFormWidth
        {
            get
            {
                return 400;
            }
        }

        /// <summary>
        /// Returns the window title
        /// </summary>
        public string DisplayName
        {
            get
            {
                return "Gift Voucher Lookup";
            }
        }

        /// <summary>
        /// Gets the gift voucher data and returns it
        /// </summary>
        /// <returns></returns>
        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Gets the gift voucher data and return with Selection option.
        /// </summary>
        /// <param name="withSelection">true to show the Selection Checkbox otherwise false</param>
        /// <returns></returns>
        public DataSet GetData(bool withSelection)
        {
            DataSet lookupset;
            // Columns.Add throws a DuplicateNameException if Selected already exists, so the column
            // is added only when the table does not have it yet.
            if (withSelection && !_lookupTable.Columns.Contains("Selected"))
            {
                DataColumn selectCol = new DataColumn("Selected", typeof(Boolean));
                selectCol.DefaultValue = 0;
                _lookupTable.Columns.Add(selectCol);
                _lookupTable.Columns["Selected"].SetOrdinal(0);
            }

            Utilities.AddColumnProperty(_lookupTable, "GVLeavesId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_lookupTable, "Seq", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_lookupTable, "IsIssued", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_lookupTable, "GVSelection", ExtendedColumnProperties.Visible, false);

            // When GetData is called without selection, the Selected settings apply to a column
            // that does not exist.
            Utilities.AddColumnProperty(_lookupTable, "Selected", ExtendedColumnProperties.Caption, "Selection");
            Utilities.AddColumnProperty(_lookupTable, "GVCategoryName", ExtendedColumnProperties.Caption, "Category Name");
            Utilities.AddColumnProperty(_lookupTable, "GVNo", ExtendedColumnProperties.Caption, "GV Number");
            Utilities.AddColumnProperty(_lookupTable, "GVBookletNo", ExtendedColumnProperties.Caption, "Booklet No.");
            Utilities.AddColumnProperty(_lookupTable, "Value", ExtendedColumnProperties.Caption, "Value");

            // The visible widths add up to 10 + 30 + 30 + 20 + 10 = 100 percent.
            Utilities.AddColumnProperty(_lookupTable, "Selected", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(_lookupTable, "GVCategoryName", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(_lookupTable, "GVNo", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(_lookupTable, "GVBookletNo", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(_lookupTable, "Value", ExtendedColumnProperties.WidthInPercentage, 10);
                        
            lookupset = new DataSet();
            // A copy is added: Tables.Add throws if the table already belongs to a DataSet (the
            // caller's collection, or the set of an earlier call).
            lookupset.Tables.Add(_lookupTable.Copy());
            return lookupset;
        }
    }
}
