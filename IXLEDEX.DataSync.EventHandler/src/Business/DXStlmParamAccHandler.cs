/*
 * Applies a day-settlement accounting-parameter data exchange event. HandleEvent reads the
 * DayStlmParamACC table from the event's DataSet, logs its row count and passes it to
 * UpdateACCParameter, which upserts each row through the data access object resolved in the
 * constructor. The log indent is raised for the work and restored in a finally block, so it is put
 * back even when a write throws.
 */
using System;
using Common.DataSync.Business;
using Common.Types.DataSync;
using NPOS.Types.DataSync;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXStlmParamAccHandler : DXEventHandlerBase
    {
        /// <summary>
        ///  Data access layer.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXStlmParamAccHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>() as IDataSyncEventHandlerDataAccess;
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {

            try
            {
                Logger.IndentLevel++;

                DataSet data = dxEvent.Data;

                // A DataSet without a DayStlmParamACC table makes the name indexer return null, so
                // this line throws before any write.
                Logger.Log(5, string.Format("DXStlmParamAccHandler: Updating Accounting Parameters. Records = {0}...", data.Tables["DayStlmParamACC"].Rows.Count), true);

                UpdateACCParameter(data.Tables["DayStlmParamACC"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        private void UpdateACCParameter(DataTable acctParamter)
        {
            int _DayStlmParamAccId = 0;
            string _Name = string.Empty;
            string _Sign = string.Empty;
            int _DisplayOrder = 0;
            int _Auto = 0;
            int _IsMandatory = 0;
            int _IsExtinct = 0;
            // Taken once before the loop, so every parameter written by one event shares the same
            // creation date.
            DateTime _CreationDate = AppContext.CurrentDate;


            foreach (DataRow row in acctParamter.Rows)
            {
                _DayStlmParamAccId = DBValueToCLRConverter.ToInt(row["DAYSTLMPARAMACCID"], 0);
                _Name = DBValueToCLRConverter.ToString(row["NAME"], "");
                _Sign = DBValueToCLRConverter.ToString(row["SIGN"], "");
                _DisplayOrder = DBValueToCLRConverter.ToInt(row["DISPLAYORDER"], 0);
                _Auto = DBValueToCLRConverter.ToInt(row["AUTO"], 0);
                _IsMandatory = DBValueToCLRConverter.ToInt(row["ISMANDATORY"], 0);
                // Every integer column, including the AUTO, ISMANDATORY and IsExtinct flags, is
                // read with a fallback of 0.
                _IsExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);

                // One upsert per row in table order, with the parameter id as the first value; an
                // empty table writes nothing.
                _DAL.UpsertAcctParameter(_DayStlmParamAccId, _Name, _Sign, _DisplayOrder,
                                         _Auto, _IsMandatory, _IsExtinct, _CreationDate);

            }
        }


    }
}
