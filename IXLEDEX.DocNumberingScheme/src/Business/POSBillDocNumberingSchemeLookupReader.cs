/*
 * Builds the lookup grid for the numbering schemes of the fixed menu "POS Bill", listing only
 * schemes that are not extinct and sorting them by name. The data access object is resolved from
 * Unity in the constructor. When selection is wanted, the "Selected" column comes from the query
 * itself as the constant expression "0 as Selected", not from a column added afterwards. It then
 * sets captions, visibility and widths for the form.
 */
using System.Data;
using System.Linq;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using NPOS.Types.DocNumberingScheme;

namespace IXLEDEX.DocNumberingScheme.Business
{
    public class POSBillDocNumberingSchemeLookupReader : ILookupReader
    {
        private IDocNumberingSchemeDataAccess _DAL;

        public POSBillDocNumberingSchemeLookupReader()
        {
            _DAL = Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();            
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
            get { return "Doc Scheme Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet ds;
            // The selection flag is a SQL expression at the head of the column list, so it arrives
            // first in the table and its type is whatever the query returns.
            if (withSelection)
                ds = _DAL.GetDocSchemes(new ColumnList("0 as Selected", "DocSchemeId", "DocSchemeName", "MenuName"), new FilterCriteria("MenuName = 'POS Bill' and IsExtinct=0"), new SortOrder("DocSchemeName"));
            else
                ds = _DAL.GetDocSchemes(new ColumnList("DocSchemeId", "DocSchemeName", "MenuName"), new FilterCriteria("MenuName = 'POS Bill' and IsExtinct=0"), new SortOrder("DocSchemeName"));

            // MenuName is shown here with its raw name as caption, and the visible columns split
            // the width 50/50.
            Utilities.AddColumnProperty(ds.Tables[0], "DocSchemeId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ds.Tables[0], "DocSchemeName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(ds.Tables[0], "MenuName", ExtendedColumnProperties.Caption, "MenuName");
            // The id is returned for the caller but hidden from the grid.
            Utilities.AddColumnProperty(ds.Tables[0], "DocSchemeId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "DocSchemeName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "MenuName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "DocSchemeName", ExtendedColumnProperties.WidthInPercentage, 50);
            Utilities.AddColumnProperty(ds.Tables[0], "MenuName", ExtendedColumnProperties.WidthInPercentage, 50);
            return ds;
        }

        #endregion
    }
}
