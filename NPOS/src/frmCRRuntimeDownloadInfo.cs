/*
 * Builds the message that names the Crystal Reports 13 runtime to install. It picks 32-bit only
 * when the architecture string is x86 and 64-bit for any other value. A null or empty value also
 * picks 64-bit and is shown as "unknown".
 */
namespace NPOSMain
{
    /// <summary>
    /// Shown when the Crystal Reports 13 runtime cannot be loaded; names the runtime that fits
    /// the processor architecture.
    /// </summary>
    public class frmCRRuntimeDownloadInfo : InfoDialog
    {
        public frmCRRuntimeDownloadInfo(string processorArchitecture)
            : base("TORDARIX POS - Required software",
                "TORDARIX POS requires the SAP Crystal Reports runtime for .NET Framework (version 13), which was not found on this machine.\n\n" +
                "Please install the " + (IsX86(processorArchitecture) ? "32-bit" : "64-bit") +
                " runtime (processor architecture: " + (string.IsNullOrEmpty(processorArchitecture) ? "unknown" : processorArchitecture) +
                ") and then start TORDARIX POS again. Reports cannot be printed until it is installed.")
        {
        }

        private static bool IsX86(string processorArchitecture)
        {
            // The comparison ignores case, so "X86" picks 32-bit, while a value such as "AMD64"
            // picks 64-bit.
            return string.Equals(processorArchitecture, "x86", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
