/*
 * Wraps a report's data provider so every caller gets the same extra steps around the subclass's
 * four abstract hooks. Each public method calls its protected Get_ counterpart and writes trace
 * lines when report tracing is on. The two DataSet methods then add a PrintCount table. If the
 * runtime object also implements ICustomDataLoader, they pass it that same DataSet so it can add
 * its own tables or table structures. ReportManager resolves these services by name and calls
 * GetSupportedParameters, GetReportData and GetReportFilePath in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Reporting;

namespace VeldeBex.CrystalReports.Infrastructure
{
    public abstract class ReportDataServiceBase : IReportDataService
    {
        private bool _reportTrace = false;
        private string _printSettingsDataSetName = "";

        /// <summary>
        /// Reading ReportManager.ReportTrace runs ReportManager's static constructor if nothing has
        /// touched that class yet. That constructor reads and removes the ReportTrace setting.
        /// </summary>
        public ReportDataServiceBase()
        {
            // Get the dataset name or PrintCount datatable
            PrintSettings settings = new PrintSettings();
            _printSettingsDataSetName = settings.DataSetName;

            // Copied once per instance, so each service traces or not according to the flag as it
            // stood when the service was built.
            _reportTrace = ReportManager.ReportTrace;
        }

        /// <summary>
        /// ReportManager looks up the parameter's short type name among these keys; the Type values
        /// are not consulted there.
        /// </summary>
        protected abstract Dictionary<string, Type> Get_SupportedParameters();

        protected abstract DataSet Get_ReportData(IReportParameter reportParameter);

        protected abstract DataSet Get_ReportDataStructure();
        
        protected abstract string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo);

        public Dictionary<string, Type> GetSupportedParameters()
        {
            Trace("Calling Get_SupportedParameters()...");
            Dictionary<string, Type> retVal = Get_SupportedParameters();
            Trace("Call ended successfully");
            return retVal;
        }

        public DataSet GetReportData(IReportParameter reportParameter)
        {
            Trace("Calling Get_ReportData(reportParameter)...");
            DataSet retVal = Get_ReportData(reportParameter);
            // Get_ReportData must not return null: DataSetName is read to build this text before
            // Trace checks the flag, so the read happens even with tracing off.
            Trace(String.Format("DataSet Name: {0}", retVal.DataSetName));
            Trace(String.Format("Tables count: {0}", retVal.Tables.Count));
            if (_reportTrace)
            { 
                Trace("Tables in report dataset:");
                Trace("---------------------------");
                foreach (DataTable t in retVal.Tables)
                    Trace(t.TableName);
                Trace("---------------------------");
            }
            Trace("Call ended successfully");

            Trace("Injecting PrintCount...");
            // Added before the custom loader runs, so the loader already sees PrintCount in the
            // DataSet. A subclass should not add a table of the same name itself, because
            // DataTableCollection.Add rejects a duplicate table name.
            retVal.Tables.Add(new PrintSettings.PrintCountDataTable());
            Trace("PrintCount injected.");

            Trace(String.Format("Checking if ReportDataService implements ICustomDataLoader..."));
            // Tested on the runtime type, so any subclass that also implements ICustomDataLoader
            // gets this hook without overriding anything here.
            if (typeof(ICustomDataLoader).IsAssignableFrom(this.GetType()))
            {
                Trace(String.Format("ReportDataService implements ICustomDataLoader. Loading custom data tables..."));
                ICustomDataLoader reportDataService = (ICustomDataLoader) this;
                reportDataService.LoadCustomDataTables(reportParameter, retVal);
                Trace(String.Format("Custom data tables loaded."));
            }

            return retVal;
        }


        public string GetReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            Trace("Calling Get_ReportFilePath(reportParameter, contextInfo)...");
            string retVal = Get_ReportFilePath(reportParameter, contextInfo);
            Trace(String.Format("ReportFilePath = {0}", retVal));
            Trace("Call ended successfully");
            return retVal;
        }

        /// <summary>
        /// Mirrors GetReportData for the schema only: the same PrintCount table is appended, and
        /// custom loaders add structures instead of data.
        /// </summary>
        public DataSet GetReportDataStructure()
        {
            Trace("Calling Get_ReportDataStructure()...");
            DataSet retVal = Get_ReportDataStructure();
            Trace("Call ended successfully");

            Trace("Adding PrintCount datatable...");
            retVal.Tables.Add(new PrintSettings.PrintCountDataTable());
            Trace("PrintCount datatable added.");

            Trace(String.Format("Checking if ReportDataService implements ICustomDataLoader..."));
            if (typeof(ICustomDataLoader).IsAssignableFrom(this.GetType()))
            {
                Trace(String.Format("ReportDataService implements ICustomDataLoader. Loading custom data tables structure..."));
                ICustomDataLoader reportDataService = (ICustomDataLoader) this;
                reportDataService.LoadCustomDataTableStructures(retVal);
                Trace(String.Format("Custom data tables structure loaded."));
            }

            return retVal;
        }

        /// <summary>
        /// Available to subclasses so their own steps land in the same trace log under the
        /// ReportDataServiceBase prefix.
        /// </summary>
        protected void Trace(string text)
        {
            if (!_reportTrace) return;

            Logger.LogToFile("REPORT TRACE (ReportDataServiceBase) " + DateTime.Now.ToString(AppContext.ShortDateTimeFormat) + ": " + text);
        }
    }
}
