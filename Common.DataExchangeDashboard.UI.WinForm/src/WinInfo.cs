namespace Common.DataExchangeDashboard.UI.WinForm
{
    /// <summary>
    /// Names used by the dashboard's WinForms views.
    /// </summary>
    internal static class WinInfo
    {
        /// <summary>The exception policy for user interface errors.</summary>
        public const string WinFormUIPolicy = "WinFormUIPolicy";
    }
}
