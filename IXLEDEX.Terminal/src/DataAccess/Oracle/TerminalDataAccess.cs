namespace IXLEDEX.Terminal.DataAccess.Oracle
{
    /// <summary>
    /// The class implements TerminalDataAccess IXLEDEX Sql Access layer.
    /// </summary>
    public class TerminalDataAccess : VeldeBex.Core.DataAccessBaseSQL
    {
       /// <summary>
      /// The class constructor.
      /// </summary>
        public TerminalDataAccess()
        {
        }
    }
}
