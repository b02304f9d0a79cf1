/*
 * Handles a department-removal event. It deletes, one call per row, each DEPARTMENTID listed in
 * the event's DepartmentRemove table, using the data-access object resolved from the Unity
 * container.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    internal class DXDepartmentRemoveHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;
        public DXDepartmentRemoveHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dxdata;
            try
            {
                Logger.IndentLevel = Logger.IndentLevel + 1;
                dxdata = dxEvent.Data;

                // If the DataSet has no DepartmentRemove table, Tables returns null and this line
                // throws before any delete.
                Logger.Log(LogLevel.Debug, string.Format("DXDepartmentRemoveHandler: Removing Department. Records = {0}...", dxdata.Tables["DepartmentRemove"].Rows.Count), true);
                DeleteDepartment(dxdata.Tables["DepartmentRemove"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }
        /// <summary>
        /// Issues one DeleteDepartment call per row, in row order. A table with 4 rows makes 4
        /// calls, and an empty table deletes nothing.
        /// </summary>
        private void DeleteDepartment(System.Data.DataTable department)
        {
            //reset the object
            var departmentID = string.Empty;

            foreach (DataRow Row in department.Rows)
            {
                //populate the object for each row
                departmentID = DBValueToCLRConverter.ToString(Row["DEPARTMENTID"], "");
                _DAL.DeleteDepartment(departmentID);

            }
        }
    }
}
