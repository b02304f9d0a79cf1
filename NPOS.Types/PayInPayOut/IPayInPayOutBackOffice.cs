using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.DocNumbering;
using NPOS.Types.Security;

namespace NPOS.Types.PayInPayOut
{
    /// <summary>
    /// Implemented by PayInPayOutBackOffice.
    /// </summary>
    public interface IPayInPayOutBackOffice : IPayInPayOut
    {

    }
}
