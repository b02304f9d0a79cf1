/*
 * Declares what a gift voucher revert model offers beyond saving: a lock check that returns a
 * message, and validation that can throw and takes an optional sequence range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace NPOS.Types.GVRevert
{
    /// <summary>
    /// Implemented by GVRevertModel.
    /// </summary>
    public interface IGVRevertModel : ISavableBusinessObject
    {
        bool IsLocked(out string message);
        ValidationResults Validate(bool throwOnError, bool throwOnWarning, int? seqFrom, int? seqTo);
    }
}
