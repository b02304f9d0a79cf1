using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace Common.Types.ReportLayout
{
    /// <summary>
    /// Read-only view of one report layout (a row of v_ReportLayout). HasValue is false when no
    /// layout is assigned or the id is not found.
    /// </summary>
    public class ReportLayoutInfo : InfoObjectBase
    {
        int _layoutId;
        string _layoutName;
        string _reportType;
        string _printingMode;
        string _printingVersion;
        string _textReportDLLName;
        string _textReportClassName;
        int? _textReportPagebreakAt;

        private ReportLayoutInfo()
        {
        }

        public int LayoutId { get { return _layoutId; } }

        public string LayoutName { get { return _layoutName; } }

        /// <summary>"RPT" for a report file, another value for the other report format.</summary>
        public string ReportType { get { return _reportType; } }

        /// <summary>"T" for text printing, "G" for graphics printing.</summary>
        public string PrintingMode { get { return _printingMode; } }

        public string PrintingVersion { get { return _printingVersion; } }

        public string TextReportDLLName { get { return _textReportDLLName; } }

        public string TextReportClassName { get { return _textReportClassName; } }

        /// <summary>Lines after which a text report breaks the page; null when not set.</summary>
        public int? TextReportPagebreakAt { get { return _textReportPagebreakAt; } }

        /// <summary>
        /// Reads the layout with the given id; a layout id of 0 or less gives an empty info.
        /// </summary>
        public static ReportLayoutInfo Get(int layoutId)
        {
            ReportLayoutInfo info = new ReportLayoutInfo();
            if (layoutId <= 0)
                return info;

            IReportLayoutDataAccess dal = Unity.Instance.Resolve<IReportLayoutDataAccess>();
            DataSet ds = dal.GetLayout(null, new FilterCriteria("LayoutId = " + layoutId.ToString()), null);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            DataColumnCollection columns = ds.Tables[0].Columns;
            info._layoutId = DBValueToCLRConverter.ToInt(row["LayoutId"], 0);
            info._layoutName = DBValueToCLRConverter.ToString(row["LayoutName"], "");
            info._printingMode = DBValueToCLRConverter.ToString(row["PrintingMode"], "");
            info._printingVersion = DBValueToCLRConverter.ToString(row["PrintingVersion"], "1.0");
            if (columns.Contains("ReportType"))
                info._reportType = DBValueToCLRConverter.ToString(row["ReportType"], "");
            if (columns.Contains("TextReportDLLName"))
                info._textReportDLLName = DBValueToCLRConverter.ToString(row["TextReportDLLName"], "");
            if (columns.Contains("TextReportClassName"))
                info._textReportClassName = DBValueToCLRConverter.ToString(row["TextReportClassName"], "");
            if (columns.Contains("TextReportPageBreakAt"))
                info._textReportPagebreakAt = DBValueToCLRConverter.ToNullableInt(row["TextReportPageBreakAt"]);
            info.HasValue = true;
            return info;
        }

        protected override void Reset_Values()
        {
            _layoutId = 0;
            _layoutName = "";
            _reportType = "";
            _printingMode = "";
            _printingVersion = "";
            _textReportDLLName = "";
            _textReportClassName = "";
            _textReportPagebreakAt = null;
        }
    }
}
