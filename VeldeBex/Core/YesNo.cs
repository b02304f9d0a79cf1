namespace VeldeBex.Core
{
    /// <summary>
    /// A flag as stored in the database: 0 for no, 1 for yes.
    /// </summary>
    public enum YesNo
    {
        No = 0,
        Yes = 1
    }
}
