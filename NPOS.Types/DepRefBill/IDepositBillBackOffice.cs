using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Security;
using NPOS.Types.Terminal;

namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// A deposit bill taken in the Back Office (DepositBillBackOffice).
    /// </summary>
    public interface IDepositBillBackOffice : IDepRefBillBase
    {
        bool CanExecuteOperation(string appOperations);
    }
}
