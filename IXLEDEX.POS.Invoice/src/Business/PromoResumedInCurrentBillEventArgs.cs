/*
 * EventArgs subclass that adds no data, so handlers learn only that the event was raised.
 */
using System;

namespace IXLEDEX.POS.Invoice.Business
{
    public class PromoResumedInCurrentBillEventArgs : EventArgs
    {
    }
}
