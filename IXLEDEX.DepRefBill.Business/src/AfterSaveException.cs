/*
 * Declares an exception type that adds only a parameterless constructor to Exception.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;

namespace IXLEDEX.DepRefBill.Business
{
    public class AfterSaveException : Exception
    {
        private string _message;

        public AfterSaveException()
        {
        }
    }
}
