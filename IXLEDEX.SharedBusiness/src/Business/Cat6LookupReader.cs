/*
 * Supplies the Category6 pick-list. When IsRunningAtParent() returns false, it takes the distinct
 * Cat6 values from the item data, sorted by Cat6. When it returns true, it loads the CAT6 category
 * list and hides that list's CCODE6 column. A "Selected" check column is put first when requested.
 * The Cat6 column is then captioned Category6, made visible, and given 100 percent of the width.
 */
using System.Linq;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using System.Data;
using VeldeBex.Core;
using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Security;
using Microsoft.Practices.Unity;

namespace IXLEDEX.SharedBusiness.Business
{
    public class Cat6LookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        private IParentChildDetectionService _parentChildDetector;

        public Cat6LookupReader()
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
            get { return "Category6 Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet resultSet = new DataSet();

            // The detector is consulted each time GetData runs, so the same reader can take either
            // branch on different calls.
            if (!_parentChildDetector.IsRunningAtParent())
                resultSet = _DAL.GetCategory(new ColumnList("Distinct Cat6"), null, new SortOrder("Cat6"));
            else
            {
                resultSet = _DAL.GetCategory("CAT6");
                Utilities.AddColumnProperty(resultSet.Tables[0], "CCODE6", ExtendedColumnProperties.Visible, false);
            }

            if (withSelection)
            {
                //Add a column ("Selected") with default value false as the first column(ordinal) of the result table
                DataColumn chkCol = new DataColumn("Selected", typeof(bool));
                chkCol.DefaultValue = 0;
                // The check column is appended and then set to ordinal 0, so it comes before Cat6
                // in the first table.
                resultSet.Tables[0].Columns.Add(chkCol);
                resultSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // All three property calls refer to a column named Cat6 in the table from either
            // branch.
            Utilities.AddColumnProperty(resultSet.Tables[0], "Cat6", ExtendedColumnProperties.Caption, "Category6");
            Utilities.AddColumnProperty(resultSet.Tables[0], "Cat6", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(resultSet.Tables[0], "Cat6", ExtendedColumnProperties.WidthInPercentage, 100);
            
            return resultSet;
        }
    }
}
