// Stand-in for Crystal Reports (CrystalDecisions.Shared): ExportFormatType,
// ExportDestinationType, PaperSize, PaperOrientation, PaperSource, ExportOptions,
// DiskFileDestinationOptions, TextFormatOptions and RequestContext.
namespace CrystalDecisions.Shared
{
    /// <summary>Format of an export; the stand-in writes every format as the plain text report.</summary>
    public enum ExportFormatType
    {
        NoFormat,
        CrystalReport,
        RichText,
        WordForWindows,
        Excel,
        PortableDocFormat,
        HTML32,
        HTML40,
        ExcelRecord,
        Text,
        CharacterSeparatedValues,
        TabSeperatedText,
        EditableRTF,
        Xml,
        RPTR,
        ExcelWorkbook
    }

    public enum ExportDestinationType
    {
        NoDestination,
        DiskFile,
        ExchangeFolder,
        MicrosoftMail
    }

    /// <summary>Paper size; values are the printer's raw paper kinds (System.Drawing.Printing.PaperKind).</summary>
    public enum PaperSize
    {
        DefaultPaperSize = 0,
        PaperLetter = 1,
        PaperLetterSmall = 2,
        PaperTabloid = 3,
        PaperLedger = 4,
        PaperLegal = 5,
        PaperStatement = 6,
        PaperExecutive = 7,
        PaperA3 = 8,
        PaperA4 = 9,
        PaperA4Small = 10,
        PaperA5 = 11,
        PaperB4 = 12,
        PaperB5 = 13,
        PaperFolio = 14,
        PaperQuarto = 15,
        Paper10x14 = 16,
        Paper11x17 = 17,
        PaperNote = 18,
        PaperEnvelope9 = 19,
        PaperEnvelope10 = 20,
        PaperEnvelope11 = 21,
        PaperEnvelope12 = 22,
        PaperEnvelope14 = 23,
        PaperCsheet = 24,
        PaperDsheet = 25,
        PaperEsheet = 26,
        PaperEnvelopeDL = 27,
        PaperEnvelopeC5 = 28,
        PaperEnvelopeC3 = 29,
        PaperEnvelopeC4 = 30,
        PaperEnvelopeC6 = 31,
        PaperEnvelopeC65 = 32,
        PaperEnvelopeB4 = 33,
        PaperEnvelopeB5 = 34,
        PaperEnvelopeB6 = 35,
        PaperEnvelopeItaly = 36,
        PaperEnvelopeMonarch = 37,
        PaperEnvelopePersonal = 38,
        PaperFanfoldUS = 39,
        PaperFanfoldStdGerman = 40,
        PaperFanfoldLegalGerman = 41
    }

    public enum PaperOrientation
    {
        DefaultPaperOrientation = 0,
        Portrait = 1,
        Landscape = 2
    }

    /// <summary>Paper tray; values are the printer's raw paper sources (System.Drawing.Printing.PaperSourceKind).</summary>
    public enum PaperSource
    {
        Upper = 1,
        Lower = 2,
        Middle = 3,
        Manual = 4,
        Envelope = 5,
        EnvManual = 6,
        Auto = 7,
        Tractor = 8,
        SmallFormat = 9,
        LargeFormat = 10,
        LargeCapacity = 11,
        Cassette = 14,
        FormSource = 15
    }

    /// <summary>What, how and where to export.</summary>
    public class ExportOptions
    {
        public ExportFormatType ExportFormatType { get; set; }

        public ExportDestinationType ExportDestinationType { get; set; }

        /// <summary>Format settings, e.g. TextFormatOptions.</summary>
        public object ExportFormatOptions { get; set; }

        /// <summary>Destination settings, e.g. DiskFileDestinationOptions.</summary>
        public object ExportDestinationOptions { get; set; }
    }

    /// <summary>Export to a file on disk.</summary>
    public class DiskFileDestinationOptions
    {
        public string DiskFileName { get; set; }
    }

    /// <summary>Settings of a text export.</summary>
    public class TextFormatOptions
    {
        public float CharactersPerInch { get; set; }

        /// <summary>Lines per page; 0 writes one page with no page breaks.</summary>
        public int LinesPerPage { get; set; }
    }

    /// <summary>A request made to a cached report.</summary>
    public class RequestContext
    {
    }
}
