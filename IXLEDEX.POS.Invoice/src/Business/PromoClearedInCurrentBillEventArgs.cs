/*
 * EventArgs subclass for a promo-cleared event, carrying only a private held-bill id field with no
 * accessor.
 */
using System;

namespace IXLEDEX.POS.Invoice.Business
{
    public class PromoClearedInCurrentBillEventArgs : EventArgs
    {
        private int _heldBillId;
    }
}
