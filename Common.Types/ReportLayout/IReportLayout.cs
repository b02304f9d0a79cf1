using System;
using System.Data;
using System.Drawing;
using VeldeBex.Core;

namespace Common.Types.ReportLayout
{
    /// <summary>
    /// Data access of the report layouts (v_ReportLayout).
    /// </summary>
    public interface IReportLayoutDataAccess
    {
        DataSet GetLayout(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        byte[] GetLayoutData(int layoutId);
        DataSet GetLayoutList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        void DeleteLayout(int layoutId);
        byte[] ExportAllocatedLayouts(string path, DataRow drowAllocatedLayouts);
        DataSet GetAllocatedReportLayouts();

        /// <summary>
        /// Inserts (layoutId of 0 or less) or updates a layout without its data; returns its id.
        /// </summary>
        int Save(int layoutId, string Category, string layoutName, string printingMode, string dllName, string className,
            string owner, string printingVersion, int extinct, int? pageBreakAt, int createdBy, DateTime createdOn,
            int modifiedBy, DateTime modifiedOn, long dataVersion);

        void SaveLayoutData(int layoutId, byte[] layoutData);
    }

    /// <summary>
    /// A report layout: a printed or text report design with its settings.
    /// </summary>
    public interface IReportLayout : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        int Id { get; }
        string LayoutName { get; set; }
        string Category { get; }
        string PrintingMode { get; }
        string LayoutOwner { get; }
        byte[] LayoutData { get; }
        int Extinct { get; set; }
        Image Preview { get; }
        string DllName { get; }
        string ClassName { get; }
        string PrintingVersion { get; }
        int? PageBreakAt { get; }
        bool IsLayoutNameUnique(string layoutName, int layoutId);
        void SetReportLayoutProperties(byte[] layoutData);
        byte[] ExportAllocatedLayouts(string path, DataRow drowAllocatedLayouts);
        DataSet GetAllocatedReportLayouts();
        DataSet GetLayout(int layoutId);
    }
}
