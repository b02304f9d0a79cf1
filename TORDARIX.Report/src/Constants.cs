/*
 * Defines the option sets for report export formats, Excel sheet merge layout, text print paging
 * and the supported database types.
 */
namespace TORDARIX.Report
{
    public enum ExportFormats
    {
        PDF,
        Excel,
        Word,
        TextForThermal,
        TextForDotMatrix
    }

    public enum ExcelSheetMergeMethod
    {
        SeperateSheets,
        SingleSheetTopToBottom,
        SingleSheetSideBySide
    }

    public enum TextPrintFormats
    {
        NoPageBreak,
        WithPageBreak
    }

    public enum DBTypes
    {
        SQLServer,
        Oracle
    }
}
