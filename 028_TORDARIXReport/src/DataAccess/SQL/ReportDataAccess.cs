namespace TORDARIX.Report.DataAccess.SQL
{
    /// <summary>
    /// Report data access for SQL Server; the report document creates it when the database type
    /// is not Oracle.
    /// </summary>
    public class ReportDataAccess
    {
    }
}
