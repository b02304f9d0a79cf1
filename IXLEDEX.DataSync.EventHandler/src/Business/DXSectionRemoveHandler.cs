/*
 * Applies a section-removal event by reading the SectionRemove table and asking the data-access
 * object resolved from the Unity container to delete each listed section id, one call per row. The
 * log indent is raised for the work and restored in a finally block even if a deletion throws.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System;
using System.Data;
using System.Transactions;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    class DXSectionRemoveHandler: DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();

        public DXSectionRemoveHandler()
        {
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel += 1;

                DataSet data = dxEvent.Data;

                Logger.Log(LogLevel.VERBOSE, string.Format("DXSectionRemoveHandler: Removing Section. Records = {0}...", data.Tables["SectionRemove"].Rows.Count), true);
                DeleteSection(data.Tables["SectionRemove"]);
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        private void DeleteSection(DataTable section)
        {
            string sectionId = string.Empty;

            foreach (DataRow row in section.Rows)
            {
                // A null id becomes an empty string and is still passed to the delete call.
                sectionId = DBValueToCLRConverter.ToString(row["SECTIONID"], "");

                _DAL.DeleteSection(sectionId);
            }
        }
    }
}
