namespace IXLEDEX.Types.RegionNames
{
    /// <summary>
    /// Regions of the POS billing screen. The names are the region names the main form
    /// registers (the same values as NPOS.Types.RegionNames.POSRegions).
    /// </summary>
    public static class POSRegions
    {
        public const string TaskPad = "POSRegions.TaskPad";
    }
}
