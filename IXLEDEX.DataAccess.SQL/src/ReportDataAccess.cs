/*
 * Declares a class that joins DataAccessBaseSQL with IReportDataAccess and adds no members.
 */
using VeldeBex.Core;
using NPOS.Types.DataAccess.DataSets;

namespace IXLEDEX.DataAccess.SQL
{
    public class ReportDataAccess : DataAccessBaseSQL, NPOS.Types.DataAccess.IReportDataAccess
    {
        
    }
}
