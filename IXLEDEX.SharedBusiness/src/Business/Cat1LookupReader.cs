/*
 * Supplies the Category1 pick-list. When _parentChildDetector.IsRunningAtParent() is false, it
 * reads the distinct Cat1 values from the item data, sorted by Cat1. Otherwise it reads the CAT1
 * category list and hides that list's CCODE1 column. In both cases GetData(true) adds a leading
 * "Selected" check column, and the column named Cat1 gets the caption Category1, is made visible,
 * and takes the full width.
 */
using System.Linq;
using VeldeBex.Types.Lookup;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Types;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using VeldeBex;
using VeldeBex.Security;
using Microsoft.Practices.Unity;

namespace IXLEDEX.SharedBusiness.Business
{
    public class Cat1LookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        private IParentChildDetectionService _parentChildDetector;

        public Cat1LookupReader()
        {
            _DAL = new SharedDataAccess();
            _parentChildDetector = Unity.Instance.Resolve<IParentChildDetectionService>();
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
            get { return "Category1 Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet resultSet = new DataSet();

            // The detector is asked again on every GetData call, so the branch follows its current
            // answer rather than one fixed at construction.
            if (!_parentChildDetector.IsRunningAtParent())
                resultSet = _DAL.GetCategory(new ColumnList("Distinct Cat1"), null, new SortOrder("Cat1"));
            else
            {
                resultSet = _DAL.GetCategory("CAT1");
                Utilities.AddColumnProperty(resultSet.Tables[0], "CCODE1", ExtendedColumnProperties.Visible, false);
            }

            if (withSelection)
            {
                //Add a column ("Selected") with default value false as the first column(ordinal) of the result table
                DataColumn chkCol = new DataColumn("Selected", typeof(bool));
                // The new column is moved to ordinal 0 after it is added, so Cat1 and any code
                // column move one place to the right.
                chkCol.DefaultValue = 0;
                resultSet.Tables[0].Columns.Add(chkCol);
                resultSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // The caption, visibility and width calls all look up a column named Cat1, whichever
            // branch produced the table.
            Utilities.AddColumnProperty(resultSet.Tables[0], "Cat1", ExtendedColumnProperties.Caption, "Category1");
            Utilities.AddColumnProperty(resultSet.Tables[0], "Cat1", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(resultSet.Tables[0], "Cat1", ExtendedColumnProperties.WidthInPercentage, 100);

            return resultSet;
        }
    }
}
