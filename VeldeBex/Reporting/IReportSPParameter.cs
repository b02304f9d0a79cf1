using System.Collections.Generic;

namespace VeldeBex.Reporting
{
    /// <summary>
    /// A report parameter that a stored procedure report takes: its input parameters by name.
    /// </summary>
    public interface IReportSPParameter : IReportParameter
    {
        Dictionary<string, object> GetInputParameters();
    }
}
