/*
 * Builds the data set a lookup form shows for picking charges. It reads charges at one operation
 * level through the resolved charge data access, can add a leading Selected column, and tags the
 * columns with captions, visibility and width shares. The constructor fixes the level and the
 * interstate flag, and each GetData call derives its filter from them before querying. The form
 * size and title are fixed values.
 */
using NPOS.Types.Charge;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using System.Data;
using Microsoft.Practices.Unity;

namespace IXLEDEX.Charge.Business
{
    public class ChargeLookupReader : ILookupReader
    {
        /// <summary>
        /// Resolved from the Unity container when the reader is built, so an IChargeDataAccess
        /// registration must already exist.
        /// </summary>
        private IChargeDataAccess _DAL;
        /// <summary>
        /// Recomputed at the start of every GetData call from _interState. It appears only in the
        /// filter of the interstate-0 branch.
        /// </summary>
        private int _isTax;
        private string _level;
        private int _interState;

        public ChargeLookupReader(int interState, string level)
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IChargeDataAccess>();
            _interState = interState;
            _level = level;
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
            get { return "Charge Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            // Interstate 1 gives 1 and any other value gives 0. The branch that uses this runs
            // only when interstate is 0, so its filter always ends in IsTax=0.
            if (_interState == 1)
                _isTax = 1;
            else
                _isTax = 0;
            
            // Stays an empty data set with no tables when _level is neither "H" nor "L". In that
            // case the Tables[0] accesses below throw.
            DataSet dsCharge = new DataSet();

            if (_interState == 0)
            {
                if (_level == "H")
                {
                    // Example: level "H" with interstate 0 queries with the filter "IsExtinct = 0
                    // and OperationLevel='H' and IsTax=0", sorted by ChargeName.
                    dsCharge = _DAL.GetCharges(new ColumnList("ChargeId", "ChargeName", "BasisDisplay", "Factor", "Sign"), new FilterCriteria("IsExtinct = 0 and OperationLevel='H' and IsTax=" + _isTax ), new SortOrder("ChargeName"));
                }
                if (_level == "L")
                {
                    dsCharge = _DAL.GetCharges(new ColumnList("ChargeId", "ChargeName", "BasisDisplay", "Factor", "Sign"), new FilterCriteria("IsExtinct = 0 and OperationLevel='L' and IsTax=" + _isTax ), new SortOrder("ChargeName"));
                }
                if (withSelection)
                {
                    // Added only when the caller asks for selection. SetOrdinal(0) moves the new
                    // column ahead of ChargeId so it becomes the first column.
                    DataColumn NewColumn;
                    NewColumn = new DataColumn("Selected", typeof(bool));
                    NewColumn.DefaultValue = 0;
                    dsCharge.Tables[0].Columns.Add(NewColumn);
                    dsCharge.Tables[0].Columns["Selected"].SetOrdinal(0);
                }
            }
            else
            {
                
                // For any non-zero interstate the IsTax condition is dropped, so tax and non-tax
                // charges both appear.
                if (_level == "H")
                {
                    dsCharge = _DAL.GetCharges(new ColumnList("ChargeId", "ChargeName", "BasisDisplay", "Factor", "Sign"), new FilterCriteria("IsExtinct = 0 and OperationLevel='H'"), new SortOrder("ChargeName"));
                }
                if (_level == "L")
                {
                    dsCharge = _DAL.GetCharges(new ColumnList("ChargeId", "ChargeName", "BasisDisplay", "Factor", "Sign"), new FilterCriteria("IsExtinct = 0 and OperationLevel='L'"), new SortOrder("ChargeName"));
                }
                if (withSelection)
                {
                    DataColumn NewColumn;
                    NewColumn = new DataColumn("Selected", typeof(bool));
                    NewColumn.DefaultValue = 0;
                    dsCharge.Tables[0].Columns.Add(NewColumn);
                    dsCharge.Tables[0].Columns["Selected"].SetOrdinal(0);
                }
            }
            // These extended column properties set captions, visibility and widths. ChargeId stays
            // in the table but is hidden, and the four visible columns split the width 40+20+20+20
            // = 100 percent.
            Utilities.AddColumnProperty(dsCharge.Tables[0], "ChargeId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(dsCharge.Tables[0], "ChargeName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(dsCharge.Tables[0], "BasisDisplay", ExtendedColumnProperties.Caption, "Basis");
            Utilities.AddColumnProperty(dsCharge.Tables[0], "Factor", ExtendedColumnProperties.Caption, "Factor");
            Utilities.AddColumnProperty(dsCharge.Tables[0], "Sign", ExtendedColumnProperties.Caption, "Sign");
            Utilities.AddColumnProperty(dsCharge.Tables[0], "ChargeId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dsCharge.Tables[0], "ChargeName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsCharge.Tables[0], "BasisDisplay", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsCharge.Tables[0], "Factor", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsCharge.Tables[0], "Sign", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsCharge.Tables[0], "ChargeName", ExtendedColumnProperties.WidthInPercentage, 40);
            Utilities.AddColumnProperty(dsCharge.Tables[0], "BasisDisplay", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(dsCharge.Tables[0], "Factor", ExtendedColumnProperties.WidthInPercentage, 20);
            Utilities.AddColumnProperty(dsCharge.Tables[0], "Sign", ExtendedColumnProperties.WidthInPercentage, 20);
            return dsCharge;
        }
    }
}
