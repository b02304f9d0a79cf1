/*
 * Supplies the units of measurement for a lookup form as a DataSet of distinct UOM values sorted
 * by UOM. GetData can put a Selected check column first and then gives UOM the caption Unit Of
 * Measurement, visible at full width.
 */
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using Common.Types.ItemSelection;

namespace Common.ItemSelection.Business
{
    public class UnitOfMeasurementLookupReader : ILookupReader
    {
        private IItemSelectionDataAccess _DAL = null;

        public UnitOfMeasurementLookupReader()
        {
            _DAL = Unity.Instance.Resolve<IItemSelectionDataAccess>();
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
            get { return "Unit Of Measurement Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet result = new DataSet();
            DataColumn newCol;

            // The properties below address Tables[0] and a column named UOM, so the query result
            // must provide both.
            result = _DAL.GetUOM(new ColumnList("Distinct UOM"), null, new SortOrder("UOM"));        
                    
            if (withSelection)
            {
                // Rows already returned take the column default, and SetOrdinal(0) places the
                // check column ahead of UOM.
                newCol = new DataColumn("Selected", typeof(bool));
                newCol.DefaultValue = 0;
                result.Tables[0].Columns.Add(newCol);
                result.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // UOM is the only data column, so it gets all 100 percent of the width.
            Utilities.AddColumnProperty(result.Tables[0], "UOM", ExtendedColumnProperties.Caption, "Unit Of Measurement");
            Utilities.AddColumnProperty(result.Tables[0], "UOM", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(result.Tables[0], "UOM", ExtendedColumnProperties.WidthInPercentage, 100);

            return result;
        }

        #endregion
    }
}
