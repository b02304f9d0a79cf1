using System;

namespace VeldeBex.Windows.Forms.Lookup
{
    /// <summary>Names under which the framework's lookup readers are registered in the Unity container.</summary>
    public static class VeldeBexLookups
    {
        public const string CityLookup = "CityLookup";
        public const string PolicyLookup = "PolicyLookup";
        public const string RoleLookup = "RoleLookup";
    }
}
