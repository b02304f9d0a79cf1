/*
 * Lists divisions for a lookup form as DivisionId and DivisionName, sorted by name, with no
 * filter. GetData can insert a leading Selected column, then hides the Id and shows the name with
 * the caption Name.
 */
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using Common.Types.ItemSelection;

namespace Common.ItemSelection.Business
{
    public class DivisionLookupReader : ILookupReader
    {
        IItemSelectionDataAccess _DAL = null;

        public DivisionLookupReader()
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
            get { return "Division Lookup"; }
        }

        /// <summary>
        /// Equivalent to GetData(false), which leaves out the Selected column.
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet result = new DataSet();
            DataColumn newCol;
            // Tables[0] is read below, so the data access must return at least one table holding
            // both requested columns.
            result = _DAL.GetDivisions(new ColumnList("DivisionId", "DivisionName"), null, new SortOrder("DivisionName"));

            if (withSelection)
            {
                // The column is added last, then moved to ordinal 0, and rows already present take
                // its default value.
                newCol = new DataColumn("Selected", typeof(bool));
                newCol.DefaultValue = 0;
                result.Tables[0].Columns.Add(newCol);
                result.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            Utilities.AddColumnProperty(result.Tables[0], "DivisionId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(result.Tables[0], "DivisionName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(result.Tables[0], "DivisionId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(result.Tables[0], "DivisionName", ExtendedColumnProperties.Visible, true);
            // The widths 30 and 70 sum to 100 percent across the two data columns.
            Utilities.AddColumnProperty(result.Tables[0], "DivisionId", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(result.Tables[0], "DivisionName", ExtendedColumnProperties.WidthInPercentage, 70);    
                
            return result;
        }

        #endregion
    }
}
