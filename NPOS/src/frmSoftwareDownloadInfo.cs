namespace NPOSMain
{
    /// <summary>
    /// Shown when the .NET Framework 4.5 or later is not found in the registry.
    /// </summary>
    public class frmSoftwareDownloadInfo : InfoDialog
    {
        public frmSoftwareDownloadInfo()
            : base("TORDARIX POS - Required software",
                "TORDARIX POS requires Microsoft .NET Framework 4.5 or later, which was not found on this machine.\n\n" +
                "Please download and install the .NET Framework from Microsoft and then start TORDARIX POS again.")
        {
        }
    }
}
