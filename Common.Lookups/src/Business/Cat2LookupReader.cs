/*
 * Supplies the data for a Category2 picker. GetData first asks the resolved
 * IParentChildDetectionService whether it is running at the parent. If not, it reads distinct Cat2
 * values from the item data, sorted by Cat2. If so, GetCategory("CAT2") returns the whole
 * V_PSITE_CAT2 view and CCODE2 is hidden. An optional Selected column is then placed first, and
 * Cat2 is captioned, shown and given full width.
 */
using System.Data;


using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;

using Microsoft.Practices.Unity;

using Common.Types.Lookups;
using Common.Lookups.Properties;

namespace Common.Lookups.Business
{
    /// <summary>
    /// A class derived from ILookupReader
    /// </summary>
    public class Cat2LookupReader : ILookupReader
    {
        /// <summary>
        /// Resolved once from the VeldeBex.Unity container in the constructor and reused by every
        /// GetData call.
        /// </summary>
        ILookupDataAccess _DAL;
        IParentChildDetectionService _parentChildDetector;
        public Cat2LookupReader()
        {
            this._DAL = VeldeBex.Unity.Instance.Resolve<ILookupDataAccess>();
            this._parentChildDetector = VeldeBex.Unity.Instance.Resolve<IParentChildDetectionService>();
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
            get { return "Category2 Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet categoryDataSet = new DataSet();
            // Outside the parent, "Distinct Cat2" is passed as the column text with no filter, so
            // the result holds only Cat2 values.
            if (!_parentChildDetector.IsRunningAtParent())
                categoryDataSet = _DAL.GetCategory(new ColumnList("Distinct Cat2"),
                                             null, new SortOrder("Cat2"));
            else
            {
                 // "CAT2" must match a case handled in GetCategory(string), or no view is read.
                 // CCODE2 is kept but hidden.
                 categoryDataSet = _DAL.GetCategory("CAT2");
                Utilities.AddColumnProperty(categoryDataSet.Tables[0], "CCODE2", ExtendedColumnProperties.Visible, false);
            }

            if (withSelection)
            {
                DataColumn dcolSelected = new DataColumn("Selected", typeof(bool));
                dcolSelected.DefaultValue = 0;

                categoryDataSet.Tables[0].Columns.Add(dcolSelected);
                // Ordinal 0 places Selected ahead of Cat2.
                categoryDataSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Setting Extended property to the column
            Utilities.AddColumnProperty(categoryDataSet.Tables[0], "Cat2", ExtendedColumnProperties.Caption, "Category2");
            Utilities.AddColumnProperty(categoryDataSet.Tables[0], "Cat2", ExtendedColumnProperties.Visible, true);
            // Cat2 is the only sized column, so it takes 100 percent of the width.
            Utilities.AddColumnProperty(categoryDataSet.Tables[0], "Cat2", ExtendedColumnProperties.WidthInPercentage, 100);
            return categoryDataSet;
        }
    }
}
