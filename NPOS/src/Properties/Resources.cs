namespace NPOSMain.Properties
{
    /// <summary>
    /// SQL scripts the client runs against the server's master database at start.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Creates sp_StartupHistory, which records each start of the database server in the
        /// table StartupHistory of master.
        /// </summary>
        internal static string sp_StartupHistory
        {
            get
            {
                return
@"CREATE PROCEDURE sp_StartupHistory
AS
BEGIN
    SET NOCOUNT ON;
    IF OBJECT_ID('dbo.StartupHistory', 'U') IS NULL
        CREATE TABLE dbo.StartupHistory (Id int IDENTITY(1,1) PRIMARY KEY, ServerName nvarchar(128) NULL, StartTime datetime NOT NULL);
    INSERT INTO dbo.StartupHistory (ServerName, StartTime) VALUES (@@SERVERNAME, GETDATE());
END";
            }
        }

        /// <summary>
        /// Marks sp_StartupHistory to run whenever the database server starts.
        /// </summary>
        internal static string sp_procoption
        {
            get
            {
                return "EXEC sp_procoption @ProcName = N'sp_StartupHistory', @OptionName = 'startup', @OptionValue = 'on'";
            }
        }
    }
}
