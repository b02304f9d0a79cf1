/*
 * Supplies the data for a Category3 picker, switching source on the parent check. Away from the
 * parent, GetData reads distinct Cat3 values from the item data, sorted by Cat3. At the parent,
 * GetCategory("CAT3") reads the whole V_PSITE_CAT3 view, and its CCODE3 column is hidden. Both
 * paths then share the optional leading Selected column and the caption, visibility and 100
 * percent width for Cat3.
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
    public class Cat3LookupReader : ILookupReader
    {
        /// <summary>
        /// Both services are resolved once from the VeldeBex.Unity container and used on every
        /// GetData call.
        /// </summary>
        ILookupDataAccess _DAL;
        IParentChildDetectionService _parentChildDetector;
        public Cat3LookupReader()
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
            get { return "Category3 Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet categoryDataSet = new DataSet();

            // The column text "Distinct Cat3" is sent with no filter, sorted by Cat3, so only that
            // column's values come back.
            if (!_parentChildDetector.IsRunningAtParent())
                categoryDataSet = _DAL.GetCategory(new ColumnList("Distinct Cat3"),
                                             null, new SortOrder("Cat3"));
            else
            {
                 // GetCategory(string) reads a view only for CAT1 to CAT6, compared upper-cased.
                 // CCODE3 stays in the table but is hidden.
                 categoryDataSet = _DAL.GetCategory("CAT3");
                Utilities.AddColumnProperty(categoryDataSet.Tables[0], "CCODE3", ExtendedColumnProperties.Visible, false);
            }


            if (withSelection)
            {
                DataColumn dcolSelected = new DataColumn("Selected", typeof(bool));
                dcolSelected.DefaultValue = 0;

                categoryDataSet.Tables[0].Columns.Add(dcolSelected);
                // Ordinal 0 places Selected ahead of Cat3.
                categoryDataSet.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Setting Extended property to the column
            Utilities.AddColumnProperty(categoryDataSet.Tables[0], "Cat3", ExtendedColumnProperties.Caption, "Category3");
            Utilities.AddColumnProperty(categoryDataSet.Tables[0], "Cat3", ExtendedColumnProperties.Visible, true);
            // Cat3 is the only column given a width, so it spans 100 percent.
            Utilities.AddColumnProperty(categoryDataSet.Tables[0], "Cat3", ExtendedColumnProperties.WidthInPercentage, 100);
            return categoryDataSet;
        }
    }
}
