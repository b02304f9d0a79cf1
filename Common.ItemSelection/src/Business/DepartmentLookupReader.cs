/*
 * Lists departments for a lookup form, optionally narrowed by the division and section names
 * passed to the constructor. GetData builds a filter from whichever of the two names are
 * non-empty, queries DepartmentId and DepartmentName sorted by name, and can add a leading
 * Selected column. EscapeLiteral doubles single quotes so each name stays inside its quoted filter
 * literal. The Id column is hidden and the name shown.
 */
using System;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using Common.Types.ItemSelection;

namespace Common.ItemSelection.Business
{
    public class DepartmentLookupReader : ILookupReader
    {
        private IItemSelectionDataAccess _DAL = null;
        private string _divisionName = null;
        private string _sectionName = null;

        /// <summary>
        /// Null and empty names are treated alike in GetData: either one means no filter on that
        /// field.
        /// </summary>
        public DepartmentLookupReader(string DivisionName, string SectionName)
        {
            _DAL = Unity.Instance.Resolve<IItemSelectionDataAccess>();
            _divisionName = DivisionName;
            _sectionName = SectionName;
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
            get { return "Department Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataSet result = new DataSet();
            DataColumn newCol;

            // The four branches cover every mix of empty and non-empty names: neither, division
            // only, section only, or both joined with AND. For example, division Food and section
            // Dry give SectionName = 'Dry' AND DivisionName = 'Food'.
            if (string.IsNullOrEmpty(_divisionName) && string.IsNullOrEmpty(_sectionName))
            {
                result = _DAL.GetDepartments(new ColumnList("DepartmentId", "DepartmentName"), null, new SortOrder("DepartmentName"));
            }
            else if (!string.IsNullOrEmpty(_divisionName) && string.IsNullOrEmpty(_sectionName))
            {
                result = _DAL.GetDepartments(new ColumnList("DepartmentId", "DepartmentName"), new FilterCriteria("DivisionName = '" + EscapeLiteral(_divisionName) + "'"), new SortOrder("DepartmentName"));
            }
            else if (!string.IsNullOrEmpty(_sectionName) && string.IsNullOrEmpty(_divisionName))
            {
                result = _DAL.GetDepartments(new ColumnList("DepartmentId", "DepartmentName"), new FilterCriteria("SectionName = '" + EscapeLiteral(_sectionName) + "'"), new SortOrder("DepartmentName"));
            }
            else if (!string.IsNullOrEmpty(_divisionName) && !string.IsNullOrEmpty(_divisionName))
            {
                result = _DAL.GetDepartments(new ColumnList("DepartmentId", "DepartmentName"), new FilterCriteria("SectionName = '" + EscapeLiteral(_sectionName) + "' AND DivisionName = '" + EscapeLiteral(_divisionName) + "'"), new SortOrder("DepartmentName"));
            }

            // Rows already loaded take the default of the new Selected column, which SetOrdinal(0)
            // moves ahead of DepartmentId.
            if (withSelection)
            {
                newCol = new DataColumn("Selected", typeof(bool));
                newCol.DefaultValue = 0;
                result.Tables[0].Columns.Add(newCol);
                result.Tables[0].Columns["Selected"].SetOrdinal(0);
            }   

            // DepartmentId stays in the table but is hidden, and the widths 30 and 70 add up to
            // 100 percent across the two columns.
            Utilities.AddColumnProperty(result.Tables[0], "DepartmentId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(result.Tables[0], "DepartmentName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(result.Tables[0], "DepartmentId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(result.Tables[0], "DepartmentName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(result.Tables[0], "DepartmentId", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(result.Tables[0], "DepartmentName", ExtendedColumnProperties.WidthInPercentage, 70);    

            return result;
        }

        #endregion

        /// <summary>
        /// Doubles each single quote, the quoting rule of SQL-style string literals, so A'B becomes
        /// A''B; null comes back as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
