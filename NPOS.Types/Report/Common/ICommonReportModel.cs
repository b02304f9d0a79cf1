/*
 * Declares a business-object contract whose single method receives a target DataSet to be given
 * shared report data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Report;
using NPOS.Types.Currency;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;
using NPOS.Types.StockPoint;

namespace NPOS.Types.Report.Common
{
    /// <summary>
    /// Implemented by CommonReportModel.
    /// </summary>
    public interface ICommonReportModel : IBusinessObject
    {
        void InjectCommonReportData(DataSet dstTargetDataSet);
    }
}
