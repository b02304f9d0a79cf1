namespace VeldeBex.CrystalReports13.Infrastructure
{
    /// <summary>
    /// The file types ReportManager.Export writes.
    /// </summary>
    public enum ExportFormats
    {
        PDF,
        Excel,
        Word,
        /// <summary>
        /// Continuous text for roll-fed thermal printers.
        /// </summary>
        TextForThermal,
        /// <summary>
        /// Text with a page break every 60 lines for dot matrix printers.
        /// </summary>
        TextForDotMatrix
    }

    /// <summary>
    /// How ReportManager.PrintAsText lays out the text it prints.
    /// </summary>
    public enum TextPrintFormats
    {
        NoPageBreak,
        /// <summary>
        /// Breaks the page every pageBreakAt lines.
        /// </summary>
        WithPageBreak,
        Default = NoPageBreak,
        NPMFormat = WithPageBreak
    }
}
