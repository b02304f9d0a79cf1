/*
 * Builds the lookup grid data for picking a document numbering scheme that belongs to one menu
 * name, which is fixed when the reader is constructed. Each call resolves nothing new: the data
 * access object is taken from the Unity container once in the constructor and reused. GetData
 * queries schemes for that menu that are not extinct and not one of three fixed ids, sorted by
 * name. It can put a boolean "Selected" column first, then attaches caption, visibility and width
 * properties that the lookup form reads.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using NPOS.Types.DocNumberingScheme;

namespace IXLEDEX.DocNumberingScheme.Business
{
    public class DocNumberingSchemeLookupReader : ILookupReader
    {
        private IDocNumberingSchemeDataAccess _DAL;
        private string _menuName;

        public DocNumberingSchemeLookupReader(string menuName)
        {
            _DAL = Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();
            _menuName = menuName;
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
            get { return "Document Scheme Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();
            // Single quotes are doubled because the name is spliced into the filter text, so
            // "Tom's" becomes "Tom''s". A null menu name becomes "", which only matches rows whose
            // MenuName is empty.
            string menuName = (_menuName ?? "").Replace("'", "''");
            ds = _DAL.GetDocSchemes(new ColumnList("DocSchemeId", "DocSchemeName", "SampleNo", "MenuName"), new FilterCriteria("MenuName ='" + menuName + "' and IsExtinct = 0 AND DocSchemeId NOT IN (1000000,1000001,1000002)"), new SortOrder("DocSchemeName"));
            if (withSelection)
            {
                // The selection column is added after the query, so it exists only in memory; new
                // rows get it from the default of 0.
                DataColumn newColumn = new DataColumn("Selected", typeof(System.Boolean));
                newColumn.DefaultValue = 0;
                ds.Tables[0].Columns.Add(newColumn);
                // Moving it to ordinal 0 makes the check box the leftmost grid column.
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }
            Utilities.AddColumnProperty(ds.Tables[0], "DocSchemeId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ds.Tables[0], "DocSchemeName", ExtendedColumnProperties.Caption, "Document Scheme Name");
            Utilities.AddColumnProperty(ds.Tables[0], "SampleNo", ExtendedColumnProperties.Caption, "Sample Number");

            // The id stays in the table for the caller to read back, but the grid does not show
            // it.
            Utilities.AddColumnProperty(ds.Tables[0], "DocSchemeId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "DocSchemeName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "SampleNo", ExtendedColumnProperties.Visible, true);

            // The two visible columns split the width 70/30, which adds up to 100 percent.
            Utilities.AddColumnProperty(ds.Tables[0], "DocSchemeName", ExtendedColumnProperties.WidthInPercentage, 70);
            Utilities.AddColumnProperty(ds.Tables[0], "SampleNo", ExtendedColumnProperties.WidthInPercentage, 30);
            return ds;
        }

        #endregion
    }
}
