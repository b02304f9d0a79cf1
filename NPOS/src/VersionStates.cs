namespace NPOSMain
{
    /// <summary>
    /// Software version against the data version of the local database.
    /// </summary>
    public enum VersionStates
    {
        SoftwareAndDataSame,
        SoftwareLowerThanData,
        SoftwareHigherThanData
    }

    /// <summary>
    /// Data version of the local database against the version the head office enforces.
    /// </summary>
    public enum EnforcedVersionStates
    {
        EnforceVersionNotApplicable,
        DataVersionSameWithEnforcedVersion,
        DataVersionLowerThanEnforcedVersion,
        DataVersionHigherThanEnforcedVersion
    }
}
