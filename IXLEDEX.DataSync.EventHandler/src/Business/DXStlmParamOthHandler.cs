/*
 * Applies a day-settlement other-parameter data exchange event. HandleEvent reads the
 * DayStlmParamOTH table, logs its row count and passes it to UpdateOthrParameter, which upserts
 * one row at a time through the data access object resolved in the constructor. The finally block
 * lowers the log indent raised at the start, so the indent is restored even if a lookup or write
 * throws.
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
    public class DXStlmParamOthHandler : DXEventHandlerBase
    {
        /// <summary>
        ///  Data access layer.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXStlmParamOthHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>() as IDataSyncEventHandlerDataAccess;
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {

            try
            {
                Logger.IndentLevel++;

                DataSet data = dxEvent.Data;

                // Throws before any write if the DataSet has no DayStlmParamOTH table, because the
                // name indexer then returns null.
                Logger.Log(5, string.Format("DXStlmParamOthHandler: Updating Other Parameters. Records = {0}...", data.Tables["DayStlmParamOTH"].Rows.Count), true);

                UpdateOthrParameter(data.Tables["DayStlmParamOTH"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        private void UpdateOthrParameter(DataTable othParamter)
        {
            int _DayStlmParamOthId = 0;
            string _Name = string.Empty;
            string _Type = string.Empty;
            int _Length = 0;
            int _Precision = 0;
            int _IsMandatory = 0;
            int _IsExtinct = 0;
            string _ListValues = string.Empty;
            int _ValidateList = 0;
            // Captured once before the loop, so all rows of one event share this creation date.
            DateTime _CreationDate = AppContext.CurrentDate;


            foreach (DataRow row in othParamter.Rows)
            {
                _DayStlmParamOthId = DBValueToCLRConverter.ToInt(row["DAYSTLMPARAMOTHID"], 0);
                _Name = DBValueToCLRConverter.ToString(row["NAME"], "");
                _Type = DBValueToCLRConverter.ToString(row["TYPE"], "");
                _Length = DBValueToCLRConverter.ToInt(row["LENGTH"], 0);
                _Precision = DBValueToCLRConverter.ToInt(row["PRECISION"], 0);
                _IsMandatory = DBValueToCLRConverter.ToInt(row["ISMANDATORY"], 0);
                _IsExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);
                // ListVALUES is read as text with an empty-string fallback, while VALIDATELIST is
                // a separate integer flag with a fallback of 0.
                _ListValues = DBValueToCLRConverter.ToString(row["ListVALUES"], "");
                _ValidateList = DBValueToCLRConverter.ToInt(row["VALIDATELIST"], 0);

                // One upsert per row in table order with ten positional values; an empty table
                // writes nothing.
                _DAL.UpsertOTHRParameter(_DayStlmParamOthId, _Name, _Type, _Length,
                                         _Precision, _IsMandatory, _IsExtinct, _ListValues, _ValidateList, _CreationDate);

            }
        }


    }
}
