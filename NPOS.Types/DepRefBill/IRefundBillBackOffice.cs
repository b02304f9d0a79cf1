using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Security;

namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// A refund bill made in the Back Office (RefundBillBackOffice).
    /// </summary>
    public interface IRefundBillBackOffice : IDepRefBillBase
    {
        bool CanExecuteOperation(string appOperations);
    }
}
