/*
 * Declares the local VAT model: a savable, disposable root object that holds the VAT range rows
 * and answers whether ranges apply to a VAT id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.LocalVAT
{
    /// <summary>
    /// Implemented by LocalVATModel.
    /// </summary>
    public interface ILocalVAT : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        bool isRangeApplicable(string VATId);
        VATCollection.VATRangeDataTable LocalVATRange { get; }
    }
}
