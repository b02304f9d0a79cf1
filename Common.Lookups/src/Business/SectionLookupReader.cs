/*
 * Builds the section list for a lookup form, optionally limited to one division. GetData queries
 * sections together with their division id and name, sorted by section name. It applies an
 * equality filter on DivisionName only when a division name was given. It can then add a leading
 * check-box column, and it marks column captions, visibility and widths. Only the section name is
 * left visible, while the division columns stay in each row.
 */
using System;
using System.Data;

using VeldeBex.Types.Lookup;
using VeldeBex;
using VeldeBex.Core;

using Common.Types.Lookups;
using Microsoft.Practices.Unity;


namespace Common.Lookups.Business
{
    /// <summary>
    /// Reader for section lookup.
    /// </summary>
    public class SectionLookupReader : ILookupReader
    {
        ILookupDataAccess _DAL;
        private string _divisionName;

        public SectionLookupReader(string DivisionName)
        {
            // The service is resolved from the container when the reader is created, so
            // ILookupDataAccess must already be registered.
            _DAL = Unity.Instance.Resolve<ILookupDataAccess>();
            _divisionName= DivisionName;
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
            get { return "Section Lookup"; }
        }

        /// <summary>
        /// Gets sections (id,name).
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Gets sections (id,name).
        /// </summary>
        /// <param name="withSelection">True if selection is required.</param>
        public DataSet GetData(bool withSelection)
        {
            DataSet data = new DataSet();
            // The division name is quoted with embedded single quotes doubled, so North's becomes
            // 'North''s'. With no name, the filter is null and every section is returned.
            if (!string.IsNullOrEmpty(_divisionName))
                data = _DAL.GetSections(new ColumnList(new string[] { "DivisionId", "DivisionName", "SectionId", "SectionName" }), new FilterCriteria("DivisionName = '" + _divisionName.Replace("'", "''") + "'"), new SortOrder(new string[] { "SectionName" }));
            else
                data = _DAL.GetSections(new ColumnList(new string[] { "DivisionId", "DivisionName", "SectionId", "SectionName" }), null, new SortOrder(new string[] { "SectionName" }));
            // The Selected column is moved to index 0 so that it becomes the grid's first column.
            if(withSelection)
            {
                DataColumn Selected = new DataColumn("Selected", typeof(bool));
                Selected.DefaultValue = 0;
                data.Tables[0].Columns.Add(Selected);
                data.Tables[0].Columns["Selected"].SetOrdinal(0);
            }
            Utilities.AddColumnProperty(data.Tables[0], "SectionId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(data.Tables[0], "SectionName", ExtendedColumnProperties.Caption, "Name");
            // DivisionId, DivisionName and SectionId are hidden, leaving SectionName as the only
            // visible column. The widths of 30 and 70 apply to the section id and name.
            Utilities.AddColumnProperty(data.Tables[0], "DivisionId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(data.Tables[0], "DivisionName", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(data.Tables[0], "SectionId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(data.Tables[0], "SectionName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0],"SectionId",ExtendedColumnProperties.WidthInPercentage,30);
            Utilities.AddColumnProperty(data.Tables[0],"SectionName",ExtendedColumnProperties.WidthInPercentage,70);
            return data;
        }

        #endregion
    }
}
