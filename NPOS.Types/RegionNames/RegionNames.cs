namespace NPOS.Types.RegionNames
{
    /// <summary>
    /// Regions of the main form.
    /// </summary>
    public static class BaseRegions
    {
        public const string Left = "BaseRegions.Left";
        public const string Main = "BaseRegions.Main";
        public const string Bottom = "BaseRegions.Bottom";
    }

    /// <summary>
    /// Regions of the Administration area.
    /// </summary>
    public static class AdminRegions
    {
        public const string Navigation = "AdminRegions.Navigation";
        public const string Main = "AdminRegions.Main";
    }

    /// <summary>
    /// Regions of the Back Office area.
    /// </summary>
    public static class BackOfficeRegions
    {
        public const string Navigation = "BackOfficeRegions.Navigation";
        public const string Menu = "BackOfficeRegions.Menu";
        public const string Main = "BackOfficeRegions.Main";
    }

    /// <summary>
    /// Regions of the POS billing screen.
    /// </summary>
    public static class POSRegions
    {
        public const string TaskPad = "POSRegions.TaskPad";
    }
}
