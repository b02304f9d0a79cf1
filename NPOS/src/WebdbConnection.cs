namespace NPOSMain
{
    /// <summary>
    /// Shows the web database connection read from the configuration file.
    /// </summary>
    public class WebdbConnection : InfoDialog
    {
        public WebdbConnection(string connectionInfo)
            : base("Web Database Connection", connectionInfo)
        {
        }
    }
}
