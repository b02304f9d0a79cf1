using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VeldeBex.Reporting
{
    /// <summary>
    /// The parameters of one report run; the report data service recognises them by type.
    /// </summary>
    public interface IReportParameter
    {
    }

    /// <summary>
    /// Serves the data, data structure and layout file of a report (registered in Unity under the
    /// report's name).
    /// </summary>
    public interface IReportDataService
    {
        Dictionary<string, Type> GetSupportedParameters();
        DataSet GetReportData(IReportParameter reportParameter);
        DataSet GetReportDataStructure();
        string GetReportFilePath(IReportParameter reportParameter, params object[] contextInfo);
    }

    /// <summary>
    /// A report data service that knows how many copies of the document were printed before.
    /// </summary>
    public interface IReprintTracking
    {
        int GetPrintedCopiesCount();
    }

    /// <summary>
    /// A report data service that adds tables of its own to the report data.
    /// </summary>
    public interface ICustomDataLoader
    {
        void LoadCustomDataTables(IReportParameter reportParameter, DataSet reportData);
        void LoadCustomDataTableStructures(DataSet reportDataStructure);
    }

    /// <summary>
    /// The print settings the reports read: table PrintCount with the copy being printed.
    /// </summary>
    [Serializable]
    public class PrintSettings : DataSet
    {
        public PrintSettings()
        {
            DataSetName = "PrintSettings";
            Tables.Add(new PrintCountDataTable());
        }

        public PrintCountDataTable PrintCount
        {
            get { return (PrintCountDataTable)Tables["PrintCount"]; }
        }

        /// <summary>
        /// One row: CurrentCopy (1, 2, ...), CurrentCopyLiteral ("First", ...) and
        /// CurrentCopyLiteralOrgDup ("Original" or "Duplicate").
        /// </summary>
        [Serializable]
        public class PrintCountDataTable : DataTable
        {
            public PrintCountDataTable()
                : base("PrintCount")
            {
                Columns.Add("CurrentCopy", typeof(int));
                Columns.Add("CurrentCopyLiteral", typeof(string));
                Columns.Add("CurrentCopyLiteralOrgDup", typeof(string));
            }

            public PrintCountRow NewPrintCountRow()
            {
                return (PrintCountRow)NewRow();
            }

            public void AddPrintCountRow(PrintCountRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(PrintCountRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PrintCountRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new PrintCountDataTable();
            }
        }

        public class PrintCountRow : DataRow
        {
            protected internal PrintCountRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int CurrentCopy
            {
                get { return DBValueToCLRConverter.ToInt(this["CurrentCopy"], 0); }
                set { this["CurrentCopy"] = value; }
            }

            public string CurrentCopyLiteral
            {
                get { return DBValueToCLRConverter.ToString(this["CurrentCopyLiteral"], string.Empty); }
                set { this["CurrentCopyLiteral"] = value; }
            }

            public string CurrentCopyLiteralOrgDup
            {
                get { return DBValueToCLRConverter.ToString(this["CurrentCopyLiteralOrgDup"], string.Empty); }
                set { this["CurrentCopyLiteralOrgDup"] = value; }
            }
        }
    }

    /// <summary>
    /// Base of the report data services: each public method calls its Get_ counterpart (with
    /// trace lines when the "ReportTrace" app setting is present); the data and its structure
    /// get the PrintCount table and, for an ICustomDataLoader, the service's own tables.
    /// </summary>
    public abstract class ReportDataServiceBase : IReportDataService
    {
        private readonly bool _reportTrace;

        protected ReportDataServiceBase()
        {
            _reportTrace = AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.ReportTrace);
        }

        protected abstract Dictionary<string, Type> Get_SupportedParameters();

        protected abstract DataSet Get_ReportData(IReportParameter reportParameter);

        protected abstract DataSet Get_ReportDataStructure();

        protected abstract string Get_ReportFilePath(IReportParameter reportParameter, params object[] contextInfo);

        public Dictionary<string, Type> GetSupportedParameters()
        {
            Trace("Calling Get_SupportedParameters()...");
            return Get_SupportedParameters();
        }

        public DataSet GetReportData(IReportParameter reportParameter)
        {
            Trace("Calling Get_ReportData(reportParameter)...");
            DataSet data = Get_ReportData(reportParameter);
            Trace(string.Format("DataSet {0}: {1} tables.", data.DataSetName, data.Tables.Count));
            data.Tables.Add(new PrintSettings.PrintCountDataTable());
            ICustomDataLoader loader = this as ICustomDataLoader;
            if (loader != null)
            {
                Trace("Loading custom data tables...");
                loader.LoadCustomDataTables(reportParameter, data);
            }
            return data;
        }

        public string GetReportFilePath(IReportParameter reportParameter, params object[] contextInfo)
        {
            string path = Get_ReportFilePath(reportParameter, contextInfo);
            Trace("ReportFilePath = " + path);
            return path;
        }

        public DataSet GetReportDataStructure()
        {
            Trace("Calling Get_ReportDataStructure()...");
            DataSet structure = Get_ReportDataStructure();
            structure.Tables.Add(new PrintSettings.PrintCountDataTable());
            ICustomDataLoader loader = this as ICustomDataLoader;
            if (loader != null)
            {
                Trace("Loading custom data table structures...");
                loader.LoadCustomDataTableStructures(structure);
            }
            return structure;
        }

        protected void Trace(string text)
        {
            if (_reportTrace)
                Logger.LogToFile("REPORT TRACE (ReportDataServiceBase): " + text);
        }
    }

    /// <summary>
    /// Base of the report data services of documents whose reprints are counted.
    /// </summary>
    public abstract class ReprintableReportDataServiceBase : ReportDataServiceBase, IReprintTracking
    {
        public int GetPrintedCopiesCount()
        {
            return Get_PrintedCopiesCount();
        }

        protected abstract int Get_PrintedCopiesCount();
    }
}
