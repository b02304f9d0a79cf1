using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.DocNumbering;
using NPOS.Types.Security;
using NPOS.Types.Terminal;

namespace NPOS.Types.PayInPayOut
{
    /// <summary>
    /// Implemented by PayInPayOutPOS.
    /// </summary>
    public interface IPayInPayOutPOS : IPayInPayOut
    {

    }
}
