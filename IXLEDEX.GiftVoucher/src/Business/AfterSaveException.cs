/*
 * Declares a custom exception deriving from Exception, holding one private message string.
 */
using System;

namespace IXLEDEX.GiftVoucher.Business
{
    public class AfterSaveException : Exception
    {
        string _message;
        
    }
}
