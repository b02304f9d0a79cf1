/*
 * Supplies the department list for a lookup form, optionally narrowed to the division and section
 * given to the constructor. GetData asks SharedDataAccess for the id and name sorted by name, and
 * can put a Selected check column first. It then tags the columns with caption, visibility and
 * width properties. The form height, width and title are fixed values.
 */
namespace IXLEDEX.SharedBusiness.Business
{
    #region USING

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Types;
    using VeldeBex.Types.Lookup;
    using IXLEDEX.SharedBusiness.DataAccess.SQL;

    #endregion

    public class DepartmentLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        string _divisionName = string.Empty;
        string _sectionName = string.Empty;

        /// <summary>
        /// An empty or null name means no filter on that column. The values are kept as given and
        /// only escaped when GetData builds the filter.
        /// </summary>
        public DepartmentLookupReader(string DivisionName,string SectionName)
                
        {
            _DAL = new SharedDataAccess();
            _divisionName = DivisionName;
            _sectionName = SectionName;
        }
        public int LookupFormHeight
        {
            get
            {
                return 400;
            }
        }
        public int LookupFormWidth
        {
            get
            {
                return 550;
            }
        }
        public string DisplayName
        {
            get
            {
                return "Department Lookup";
            }
        }
        public DataSet GetData()
        {
            return GetData(false);
        }
        public DataSet GetData(bool withSelection)
        {
            DataSet ds = new DataSet();
            String str = String.Empty;

            // Each present name adds an equality term with single quotes doubled and a trailing
            // AND, and the last AND is then cut off. With only a division name, the text ends just
            // before that AND. With both names, the two terms stay joined by the first AND.
            if (!string.IsNullOrEmpty(_divisionName)) str = str + "DivisionName = '" + _divisionName.Replace("'", "''") + " ' AND ";

            if (!string.IsNullOrEmpty(_sectionName)) str = str + "SectionName = '" + _sectionName.Replace("'", "''") + " ' AND ";

            if (!string.IsNullOrEmpty(str)) str = str.Remove(str.LastIndexOf("AND"));

            // With neither name, no filter is passed at all, so every department is requested.
            if (string.IsNullOrEmpty(_divisionName) && string.IsNullOrEmpty(_sectionName))
                ds = _DAL.GetDepartments(
                            new ColumnList(new string[] { "DepartmentId", "DepartmentName" }),
                            null,
                            new SortOrder(new string[] { "DepartmentName" }));
            else
                ds = _DAL.GetDepartments(
                            new ColumnList(new string[] { "DepartmentId", "DepartmentName" }),
                            new FilterCriteria(str),
                            new SortOrder(new string[] { "DepartmentName" }));


            if (withSelection)
            {
                // With withSelection, a Boolean Selected column is added and moved to position 0,
                // ahead of the id and name.
                DataColumn column = new DataColumn("Selected", typeof(System.Boolean));
                column.DefaultValue = 0;
                ds.Tables[0].Columns.Add(column);
                ds.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // The id column is hidden and captioned "Id". The name column is visible as "Name".
            // The widths split 30 and 70 percent.
            Utilities.AddColumnProperty(ds.Tables[0], "DepartmentId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ds.Tables[0], "DepartmentName", ExtendedColumnProperties.Caption, "Name");


            Utilities.AddColumnProperty(ds.Tables[0], "DepartmentId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "DepartmentName", ExtendedColumnProperties.Visible, true);


            Utilities.AddColumnProperty(ds.Tables[0], "DepartmentId", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(ds.Tables[0], "DepartmentName", ExtendedColumnProperties.WidthInPercentage, 70);
            return ds;
        }
    }
}
