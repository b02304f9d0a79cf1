/*
 * Handles a division-removal event. It deletes, one call per row, each DIVISIONID listed in the
 * event's DivisionRemove table, using the data-access object resolved from the Unity container.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    internal class DXDivisionRemoveHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;
        public DXDivisionRemoveHandler()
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

                // A DataSet without a DivisionRemove table makes Tables return null, so this
                // throws before any delete.
                Logger.Log(LogLevel.Debug, string.Format("DXDivisionRemoveHandler: Removing Division. Records = {0}...", dxdata.Tables["DivisionRemove"].Rows.Count), true);
                DeleteDivision(dxdata.Tables["DivisionRemove"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }
        /// <summary>
        /// Makes one DeleteDivision call per row, in row order. Three rows give three deletes, and
        /// an empty table gives none.
        /// </summary>
        private void DeleteDivision(System.Data.DataTable division)
        {
            //reset the object
            var divisionID = string.Empty;

            foreach (DataRow Row in division.Rows)
            {
                //populate the object for each row
                divisionID = DBValueToCLRConverter.ToString(Row["DIVISIONID"], "");
                _DAL.DeleteDivision(divisionID);
            }
        }
    }
}
