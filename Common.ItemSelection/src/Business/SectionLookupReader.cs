/*
 * Gives the section lookup form sections with their division, either all sections or only those of
 * one division name given at construction. GetData queries the data layer sorted by section name,
 * can add a leading Selected checkbox column, and sets which columns the grid shows and how wide
 * they are.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using System.Data;
using Common.Types.ItemSelection;
using Microsoft.Practices.Unity;

namespace Common.ItemSelection.Business
{
    public class SectionLookupReader : ILookupReader
    {
        private IItemSelectionDataAccess _DAL;
        /// <summary>
        /// Optional division filter; null or empty returns every section.
        /// </summary>
        private string _divisionName;

        /// <summary>
        /// Initialize the instances 
        /// </summary>
        public SectionLookupReader(string DivisionName)
        {
            _DAL = Unity.Instance.Resolve<IItemSelectionDataAccess>();
            _divisionName = DivisionName;
        }

        #region ILookupReader implementation
        /// <summary>
        /// Height of the lookup form
        /// </summary>
        public int LookupFormHeight
        { get { return 400; } }

        /// <summary>
        /// Width of the lookup form
        /// </summary>
        public int LookupFormWidth
        { get { return 550; } }

        /// <summary>
        /// Display name of the lookup form
        /// </summary>
        public string DisplayName
        {
            get { return "Section Lookup"; }
        }

        /// <summary>
        /// Lookup reader interface method to get the list of sections from the DAL
        /// </summary>
        /// <returns>list of sections</returns>
        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet dsSection = new DataSet();
            DataColumn selectionColumn;

            // Quotes in the division name are doubled so the value stays inside its quoted filter
            // literal. For example, Men's becomes 'Men''s'. Both branches request the same four
            // columns, so the column setup below applies to either result.
            if (!string.IsNullOrEmpty(_divisionName))
                dsSection = _DAL.GetSections( new ColumnList("DivisionId", "DivisionName", "SectionId", "SectionName"), new FilterCriteria("DivisionName = '" + _divisionName.Replace("'", "''") + "'"), new SortOrder("SectionName"));
            else
                dsSection = _DAL.GetSections(new ColumnList("DivisionId", "DivisionName", "SectionId", "SectionName"), null, new SortOrder("SectionName"));

            if (withSelection)
            {
                selectionColumn = new DataColumn("Selected", typeof(bool));
                selectionColumn.DefaultValue = 0;
                dsSection.Tables[0].Columns.Add(selectionColumn);
                // The checkbox column is built locally and moved to ordinal 0 so it shows first.
                dsSection.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Set the caption, visible and width properties of the columns
            Utilities.AddColumnProperty(dsSection.Tables[0], "SectionId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(dsSection.Tables[0], "SectionName", ExtendedColumnProperties.Caption, "Name");
            // Division and section ids and division name stay in the table for the caller but are
            // hidden, leaving SectionName as the only visible data column. SectionId still gets a
            // 30 percent width setting, and SectionName 70.
            Utilities.AddColumnProperty(dsSection.Tables[0], "DivisionId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dsSection.Tables[0], "DivisionName", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dsSection.Tables[0], "SectionId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dsSection.Tables[0], "SectionName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsSection.Tables[0], "SectionId", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(dsSection.Tables[0], "SectionName", ExtendedColumnProperties.WidthInPercentage, 70);

            return dsSection;
        }
        #endregion
    }
}
