/*
 * Declares a business-object contract whose own member answers whether the report with a given
 * name may be run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Security;

namespace NPOS.Types.Reporting
{
    /// <summary>
    /// Implemented by ReportingModel.
    /// </summary>
    public interface IReportingModel : IBusinessObject
    {
        bool CanRunReport(string reportName);
    }
}
