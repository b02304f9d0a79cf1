/*
 * Exception subclass with no members of its own; its three constructors forward message and inner
 * exception to Exception.
 */
using System;

namespace Common.DataSync.Business
{
    public class ZipCorruptedException : Exception
    {
        public ZipCorruptedException()
            : base()
        { }
        public ZipCorruptedException(string message)
            : base(message)
        { }
        public ZipCorruptedException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
