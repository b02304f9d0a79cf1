namespace VeldeBex.Core
{
    /// <summary>
    /// How a BLLException's message is to be shown to the user.
    /// </summary>
    public enum InformationType
    {
        Information,
        Warning,
        Error,
        Critical,
        Validation,
        Confirm
    }
}
