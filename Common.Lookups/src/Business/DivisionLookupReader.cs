/*
 * Supplies the full division list for a lookup form. GetData asks the data access service for
 * division id and name, sorted by name and with no filter. It can add a leading check-box column,
 * and it marks column captions, visibility and widths for display.
 */
using System.Data;

using VeldeBex.Types.Lookup;
using VeldeBex;
using VeldeBex.Core;

using Common.Types.Lookups;
using Microsoft.Practices.Unity;

namespace Common.Lookups.Business
{
    /// <summary>
    /// Reader for division lookup.
    /// </summary>
    public class DivisionLookupReader : ILookupReader
    {
        ILookupDataAccess _DAL;

        public DivisionLookupReader()
        {
            // The service is resolved from the container for each new reader, so ILookupDataAccess
            // must be registered first.
            _DAL = Unity.Instance.Resolve<ILookupDataAccess>();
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
        /// Gets divisions (id,name).
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Gets divisions (id,name).
        /// </summary>
        /// <param name="withSelection">True if selection is required.</param>
        public DataSet GetData(bool withSelection)
        {
            DataSet data = new DataSet();
           // A null filter returns all divisions, ordered by DivisionName.
           data = _DAL.GetDivisions(new ColumnList(new string[] { "DivisionId", "DivisionName" }), null, new SortOrder(new string[] { "DivisionName" }));
                
            // SetOrdinal(0) places the Selected column ahead of the id and name columns.
            if(withSelection)
            {
                DataColumn Selected = new DataColumn("Selected", typeof(bool));
                Selected.DefaultValue = 0;
                data.Tables[0].Columns.Add(Selected);
                data.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Only the name is visible. The hidden id keeps a 30 percent width and the name 70,
            // together 100.
            Utilities.AddColumnProperty(data.Tables[0], "DivisionId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(data.Tables[0], "DivisionName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(data.Tables[0], "DivisionId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(data.Tables[0], "DivisionName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0],"DivisionId",ExtendedColumnProperties.WidthInPercentage,30);
            Utilities.AddColumnProperty(data.Tables[0],"DivisionName",ExtendedColumnProperties.WidthInPercentage,70);
            return data;
        }

        #endregion
    }
}
