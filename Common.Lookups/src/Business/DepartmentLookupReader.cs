/*
 * Builds the department list for a lookup form, optionally narrowed to one division, one section,
 * or both. GetData turns the two names given at construction into a filter string and asks the
 * data access service for department id and name, sorted by name. It can then add a check-box
 * column at the front. Finally it tags each column with caption, visibility and width metadata for
 * the form. The parameterless GetData makes the same call without the selection column.
 */
using System;
using System.Collections.Generic;

using VeldeBex.Types.Lookup;
using VeldeBex;
using VeldeBex.Core;
using System.Data;
using Common.Types.Lookups;
using Microsoft.Practices.Unity;


namespace Common.Lookups.Business
{
    /// <summary>
    /// Reader for department lookup.
    /// </summary>
    public class DepartmentLookupReader : ILookupReader
    {
        ILookupDataAccess _DAL;
      
        private string _divisionName;
        private string _sectionName;


        
        public DepartmentLookupReader(string DivisionName, string SectionName)
        {
            // The data access service is resolved from the container when the reader is built, so
            // ILookupDataAccess must be registered before construction.
            _DAL=Unity.Instance.Resolve<ILookupDataAccess>();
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

        /// <summary>
        /// Gets departments (id,name).
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Gets departments (id,name).
        /// </summary>
        /// <param name="withSelection">True if selection is required.</param>
        public DataSet GetData(bool withSelection)
        {
            // Get query
            DataSet data = new DataSet();
           
            // Each non-empty name adds a clause ending in " AND ". Embedded single quotes are
            // doubled so that a name like O'Neil stays inside its quoted literal.
            string strfilter = string.Empty;
            if (!string.IsNullOrEmpty(_divisionName))
                strfilter = strfilter + "DivisionName = '" + _divisionName.Replace("'", "''") + " ' AND ";

           
            if (!string.IsNullOrEmpty(_sectionName))
                strfilter = strfilter + "SectionName = '" + _sectionName.Replace("'", "''") + " ' AND ";

            // Cutting from the last "AND" drops the trailing conjunction. The appended " AND "
            // always follows the name value, so the last match is that conjunction even if a name
            // itself contains "AND".
            if (!string.IsNullOrEmpty(strfilter))
                strfilter = strfilter.Remove(strfilter.LastIndexOf("AND"));
                // With neither name set, the service gets a null filter and returns every
                // department.
                if (string.IsNullOrEmpty(_divisionName) && string.IsNullOrEmpty(_sectionName))
                data = _DAL.GetDepartments(new ColumnList(new string[] { "DepartmentId", "DepartmentName" }), null, new SortOrder(new string[] { "DepartmentName" }));
            else
                data = _DAL.GetDepartments(new ColumnList(new string[] { "DepartmentId", "DepartmentName" }), new FilterCriteria(strfilter), new SortOrder(new string[] { "DepartmentName" }));
            // The selection column is moved to position 0 so it shows as the first column of the
            // grid.
            if(withSelection)
            {
                DataColumn Selected = new DataColumn("Selected", typeof(bool));
                Selected.DefaultValue = 0;
                data.Tables[0].Columns.Add(Selected);
                data.Tables[0].Columns["Selected"].SetOrdinal(0);
            }
            // These properties expect the first table to hold DepartmentId and DepartmentName. The
            // id is hidden, and the widths 30 and 70 add up to 100 percent.
            Utilities.AddColumnProperty(data.Tables[0],"DepartmentId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(data.Tables[0], "DepartmentName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(data.Tables[0], "DepartmentId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(data.Tables[0], "DepartmentName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(data.Tables[0],"DepartmentId",ExtendedColumnProperties.WidthInPercentage,30);
            Utilities.AddColumnProperty(data.Tables[0],"DepartmentName",ExtendedColumnProperties.WidthInPercentage,70);
            return data;
        }

        #endregion
    }
}
