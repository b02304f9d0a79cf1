namespace LogManager
{
    /// <summary>
    /// The actions of the log manager's menu, by menu code.
    /// </summary>
    public enum ActionMenu
    {
        ViewLog = 1,
        SendMail = 2,
        Zip = 3,
        PurgeFile = 4,
        MoveFile = 5,
        FindInFiles = 6
    }
}
