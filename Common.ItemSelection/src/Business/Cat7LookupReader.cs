/*
 * Supplies the Category7 lookup list as a DataSet of distinct Cat7 values sorted by Cat7. Unlike
 * the other category readers it has no parent/child detection, so one query runs in every case.
 * GetData can put a Selected check column first, then marks Cat7 visible with the caption
 * Category7 at full width.
 */
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using Common.Types.ItemSelection;

namespace Common.ItemSelection.Business
{
    public class Cat7LookupReader : ILookupReader
    {
        private IItemSelectionDataAccess _DAL = null;

        public Cat7LookupReader()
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
            get { return "Category7 Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet result = new DataSet();
            DataColumn newCol;
            // The code after this addresses Tables[0] and a Cat7 column, so the result must
            // contain at least one table with that column.
            result = _DAL.GetCategory(new ColumnList("Distinct Cat7"), null, new SortOrder("Cat7"));
                            
            if (withSelection)
            {
                newCol = new DataColumn("Selected", typeof(bool));
                newCol.DefaultValue = 0;
                // Existing rows take the column default, and SetOrdinal(0) places the column
                // before Cat7.
                result.Tables[0].Columns.Add(newCol);
                result.Tables[0].Columns["Selected"].SetOrdinal(0);
            }
            
            Utilities.AddColumnProperty(result.Tables[0], "Cat7", ExtendedColumnProperties.Caption, "Category7");
            Utilities.AddColumnProperty(result.Tables[0], "Cat7", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(result.Tables[0], "Cat7", ExtendedColumnProperties.WidthInPercentage, 100);

            return result;
        }

        #endregion
    }
}
