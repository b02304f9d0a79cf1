/*
 * Supplies the Category4 pick-list. Outside the parent site, the distinct Cat4 values come from
 * the item data, sorted by Cat4. At the parent the CAT4 category list is loaded and its CCODE4
 * column is hidden. When a selection is requested, a "Selected" check column is placed first. The
 * Cat4 column then receives the caption Category4, visibility, and a 100 percent width.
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
    public class Cat4LookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        private IParentChildDetectionService _parentChildDetector;

        public Cat4LookupReader()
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
            get { return "Category4 Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet resultSet = new DataSet();

            // The parent check is made on each call, not once at construction, so each call
            // follows the detector's answer at that moment.
            if (!_parentChildDetector.IsRunningAtParent())
                resultSet = _DAL.GetCategory(new ColumnList("Distinct Cat4"), null, new SortOrder("Cat4"));
            else
            {
                resultSet = _DAL.GetCategory("CAT4");
                Utilities.AddColumnProperty(resultSet.Tables[0], "CCODE4", ExtendedColumnProperties.Visible, false);
            }


            if (withSelection)
            {
                //Add a column ("Selected") with default value false as the first column(ordinal) of the result table
                DataColumn chkCol = new DataColumn("Selected", typeof(bool));
                chkCol.DefaultValue = 0;
                // The column goes to the end of the first table and is then moved to ordinal 0, in
                // front of Cat4.
                resultSet.Tables[0].Columns.Add(chkCol);
                resultSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // The column properties are looked up by the name Cat4, whichever of the two queries
            // filled the table.
            Utilities.AddColumnProperty(resultSet.Tables[0], "Cat4", ExtendedColumnProperties.Caption, "Category4");
            Utilities.AddColumnProperty(resultSet.Tables[0], "Cat4", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(resultSet.Tables[0], "Cat4", ExtendedColumnProperties.WidthInPercentage, 100);

            return resultSet;
        }
    }
}
