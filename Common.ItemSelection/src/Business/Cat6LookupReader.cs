/*
 * Returns the Category6 values shown in a lookup form, as a DataSet whose first table is tagged
 * with caption, visibility and width for Cat6. The parent/child detection service, resolved from
 * Unity along with the data access service, decides the query on each call. A non-parent run
 * selects distinct Cat6 ordered by Cat6; a parent run loads the CAT6 category table and hides
 * CCODE6.
 */
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using Common.Types.ItemSelection;

namespace Common.ItemSelection.Business
{
    public class Cat6LookupReader : ILookupReader
    {
        private IItemSelectionDataAccess _DAL = null;
        private IParentChildDetectionService _parentChildDetector = null;

        public Cat6LookupReader()
        {
            _DAL = Unity.Instance.Resolve<IItemSelectionDataAccess>();
            _parentChildDetector = Unity.Instance.Resolve<IParentChildDetectionService>();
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
            get { return "Category6 Lookup"; }
        }

        /// <summary>
        /// Same as GetData(false): the table comes back without a Selected column.
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet result = new DataSet();
            DataColumn newCol;

            if (!_parentChildDetector.IsRunningAtParent())
            {
            result = _DAL.GetCategory(new ColumnList("Distinct Cat6"), null, new SortOrder("Cat6"));
            }
            else
            {
                result = _DAL.GetCategory("CAT6");
                Utilities.AddColumnProperty(result.Tables[0], "CCODE6", ExtendedColumnProperties.Visible, false);
            }

            if (withSelection)
            {
                // The boolean column is appended and then moved to position 0, and rows already in
                // the table take its default value.
                newCol = new DataColumn("Selected", typeof(bool));
                newCol.DefaultValue = 0;
                result.Tables[0].Columns.Add(newCol);
                result.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // With Cat6 the only visible data column, its width is set to 100 percent.
            Utilities.AddColumnProperty(result.Tables[0], "Cat6", ExtendedColumnProperties.Caption, "Category6");
            Utilities.AddColumnProperty(result.Tables[0], "Cat6", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(result.Tables[0], "Cat6", ExtendedColumnProperties.WidthInPercentage, 100);

            return result;
        }

        #endregion
    }
}
