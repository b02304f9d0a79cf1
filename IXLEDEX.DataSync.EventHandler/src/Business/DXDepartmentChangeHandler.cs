/*
 * Applies a department-change event by writing three levels of the event's DataSet in order:
 * Division, then Section, then Department. It works row by row through the data-access object
 * resolved from the Unity container. Sections refer to a DIVISIONID and departments to a
 * SECTIONID, so each level is written before the rows that name it. The log indent is raised for
 * the event and restored in finally.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    internal class DXDepartmentChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Shared by the three update methods and set only in the constructor.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;
        public DXDepartmentChangeHandler()
        {
            // Resolved once per handler instance, so every event this instance handles goes
            // through the same data-access object.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dxdata;
            try
            {
                // The indent applies to all three steps' log lines. It is lowered in finally, so
                // an exception partway through does not leave it raised.
                Logger.IndentLevel = Logger.IndentLevel + 1;
                dxdata = dxEvent.Data;

                // Each table is looked up by name, and Tables returns null for an unknown name. A
                // missing Division table throws before any write; a missing Section or Department
                // table throws after the earlier levels have been written.
                Logger.Log(LogLevel.Debug, string.Format("DXDepartmentChangeHandler: Updating Division. Records = {0}...", dxdata.Tables["Division"].Rows.Count), true);
                UpdateDivision(dxdata.Tables["Division"]);

                Logger.Log(LogLevel.Debug, string.Format("DXDepartmentChangeHandler: Updating Section. Records = {0}...", dxdata.Tables["Section"].Rows.Count), true);
                UpdateSection(dxdata.Tables["Section"]);

                Logger.Log(LogLevel.Debug, string.Format("DXDepartmentChangeHandler: Updating Department. Records = {0}...", dxdata.Tables["Department"].Rows.Count), true);
                UpdateDepartment(dxdata.Tables["Department"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }
        /// <summary>
        /// Makes one UpsertDivision call per row, passing DIVISIONID, NAME, ALIAS and DISPLAYORDER.
        /// For 2 rows it makes 2 calls, and for none it makes none.
        /// </summary>
        private void UpdateDivision(System.Data.DataTable division)
        {
            //reset the object
            var tempdivisionID = string.Empty;
            var tempdivisionName = string.Empty;
            var tempaddressAlias = string.Empty;
            var tempdisplayOrder = 0;
            var tempServerDateTime = AppContext.CurrentDate;

            // Every local is overwritten on each pass, so one row's values never reach the next
            // row's call.
            foreach (DataRow rowdivision in division.Rows)
            {
                //populate the object for each row
                tempdivisionID = DBValueToCLRConverter.ToString(rowdivision["DIVISIONID"], "");
                tempdivisionName = DBValueToCLRConverter.ToString(rowdivision["NAME"], "");
                tempaddressAlias = DBValueToCLRConverter.ToString(rowdivision["ALIAS"], "");
                tempdisplayOrder = DBValueToCLRConverter.ToInt(rowdivision["DISPLAYORDER"], 0);

                _DAL.UpsertDivision(tempdivisionID, tempdivisionName, tempaddressAlias, tempdisplayOrder);
            }
        }

        /// <summary>
        /// Each section row passes its own DIVISIONID, which links it to a division written in the
        /// step before.
        /// </summary>
        private void UpdateSection(System.Data.DataTable section)
        {
            //reset the object
            var tempsectionID = string.Empty;
            var tempsectionName = string.Empty;
            var tempAlias = string.Empty;
            var tempdivisionID = string.Empty;
            var tempdisplayOrder = 0;
            var tempServerDateTime = AppContext.CurrentDate;

            foreach (DataRow rowsection in section.Rows)
            {
                //populate the object for each row
                tempsectionID = DBValueToCLRConverter.ToString(rowsection["SECTIONID"], "");
                tempsectionName = DBValueToCLRConverter.ToString(rowsection["NAME"], "");
                tempAlias = DBValueToCLRConverter.ToString(rowsection["ALIAS"], "");
                tempdivisionID = DBValueToCLRConverter.ToString(rowsection["DIVISIONID"], "");
                tempdisplayOrder = DBValueToCLRConverter.ToInt(rowsection["DISPLAYORDER"], 0);

                _DAL.UpsertSection(tempsectionID, tempsectionName, tempAlias, tempdivisionID, tempdisplayOrder);
            }
        }

        /// <summary>
        /// Each department row passes its SECTIONID as the parent link. IMG_CONVENTION is read last
        /// and goes as the final UpsertDepartment argument.
        /// </summary>
        private void UpdateDepartment(System.Data.DataTable department)
        {
            //reset the object
            var tempdepartmentID = string.Empty;
            var tempdepartmentName = string.Empty;
            var tempconvention = string.Empty;
            var tempAlias = string.Empty;
            var tempsectionID = string.Empty;
            var tempdisplayOrder = 0;
            var tempServerDateTime = AppContext.CurrentDate;

            foreach (DataRow rowdepartment in department.Rows)
            {
                //populate the object for each row
                tempdepartmentID = DBValueToCLRConverter.ToString(rowdepartment["DEPARTMENTID"], "");
                tempdepartmentName = DBValueToCLRConverter.ToString(rowdepartment["NAME"], "");
                tempAlias = DBValueToCLRConverter.ToString(rowdepartment["ALIAS"], "");
                tempsectionID = DBValueToCLRConverter.ToString(rowdepartment["SECTIONID"], "");
                tempdisplayOrder = DBValueToCLRConverter.ToInt(rowdepartment["DISPLAYORDER"], 0);
                tempconvention = DBValueToCLRConverter.ToString(rowdepartment["IMG_CONVENTION"], "");

                _DAL.UpsertDepartment(tempdepartmentID, tempdepartmentName, tempAlias, tempsectionID, tempdisplayOrder, tempconvention);
            }
        }
    }
}
