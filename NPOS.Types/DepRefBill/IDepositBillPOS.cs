using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Security;
using NPOS.Types.Terminal;

namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// Implemented by DepositBillPOS.
    /// </summary>
    public interface IDepositBillPOS
    {

    }
}
