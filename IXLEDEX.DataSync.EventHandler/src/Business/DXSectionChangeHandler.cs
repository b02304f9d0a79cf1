/*
 * Applies a data-exchange event that carries division and section records by upserting every row
 * of its Division table and then every row of its Section table, through the data-access object
 * resolved from the Unity container. HandleEvent is the only entry point. It raises the log indent
 * while it works and lowers it again in a finally block, so later log lines stay aligned even when
 * an upsert throws.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System;
using System.Data;
using System.Transactions;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    class DXSectionChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Resolved once per handler instance when it is constructed, and shared by both update
        /// methods.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();

        public DXSectionChangeHandler()
        {
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Paired with the decrement in finally; without that pairing, a failed upsert
                // would leave every later log line one level deeper.
                Logger.IndentLevel += 1;

                DataSet data = dxEvent.Data;

                // The event must contain both tables: a missing table makes the Tables lookup
                // return null, and the Rows access throws before anything is written.
                Logger.Log(LogLevel.VERBOSE, string.Format("DXSectionChangeHandler: Updating Division. Records = {0}...", data.Tables["Division"].Rows.Count), true);
                // Divisions are written first so that the DIVISIONID each section carries can name
                // a division written by this same event.
                UpdateDivision(data.Tables["Division"]);

                Logger.Log(LogLevel.VERBOSE, string.Format("DXSectionChangeHandler: Updating Section. Records = {0}...", data.Tables["Section"].Rows.Count), true);
                UpdateSection(data.Tables["Section"]);

            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        private void UpdateDivision(DataTable division)
        {
            string divisionId = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            int order = 0;

            DateTime now = AppContext.CurrentDate;

            // Each row becomes one upsert call, so an empty table writes nothing; database nulls
            // are passed on as empty strings, and a null display order as 0.
            foreach (DataRow row in division.Rows)
            {
                divisionId = DBValueToCLRConverter.ToString(row["DIVISIONID"], "");
                name = DBValueToCLRConverter.ToString(row["NAME"], "");
                alias = DBValueToCLRConverter.ToString(row["ALIAS"], "");
                order = DBValueToCLRConverter.ToInt(row["DISPLAYORDER"], 0);

                _DAL.UpsertDivision(divisionId, name, alias, order);
            }
        }

        private void UpdateSection(DataTable section)
        {
            string sectionId = string.Empty;
            string name = string.Empty;
            string alias = string.Empty;
            string divisionId = string.Empty;
            int order = 0;

            DateTime now = AppContext.CurrentDate;

            foreach (DataRow row in section.Rows)
            {
                sectionId = DBValueToCLRConverter.ToString(row["SECTIONID"], "");
                name = DBValueToCLRConverter.ToString(row["NAME"], "");
                alias = DBValueToCLRConverter.ToString(row["ALIAS"], "");
                // The parent division id is passed on as read from the row, with no lookup here to
                // check that it exists.
                divisionId = DBValueToCLRConverter.ToString(row["DIVISIONID"], "");
                order = DBValueToCLRConverter.ToInt(row["DISPLAYORDER"], 0);

                _DAL.UpsertSection(sectionId, name, alias, divisionId, order);
            }
        }
    }
}
