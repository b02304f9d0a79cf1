using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Security;

namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// Implemented by RefundBillBackOffice.
    /// </summary>
    public interface IRefundBillBackOffice
    {
        bool CanExecuteOperation(string appOperations);
    }
}
