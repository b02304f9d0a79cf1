/*
 * Builds TransactionScope objects that always use ReadCommitted isolation; the three shorter
 * overloads fill in Required as the scope option and/or AppContext.AppTransactionTimeOut as the
 * timeout, then pass on to the two-argument overload. It also declares the contract for reading
 * the database server's clock.
 */
using System;
using System.Transactions;

namespace VeldeBex.Core
{
    /// <summary>
    /// Gives the current date and time of the database server.
    /// </summary>
    public interface IServerDateTimeProvider
    {
        DateTime GetServerDateTime();
    }

    /// <summary>
    /// Creates transaction scopes with the application's transaction timeout.
    /// </summary>
    public static class TransactionScopeFactory
    {
        public static TransactionScope CreateTransactionScope()
        {
            return CreateTransactionScope(TransactionScopeOption.Required, AppContext.AppTransactionTimeOut);
        }

        public static TransactionScope CreateTransactionScope(TransactionScopeOption option)
        {
            return CreateTransactionScope(option, AppContext.AppTransactionTimeOut);
        }

        public static TransactionScope CreateTransactionScope(TimeSpan timeout)
        {
            return CreateTransactionScope(TransactionScopeOption.Required, timeout);
        }

        /// <summary>
        /// Required joins an ambient transaction when one exists, RequiresNew always starts its
        /// own, and Suppress runs outside any.
        /// </summary>
        public static TransactionScope CreateTransactionScope(TransactionScopeOption option, TimeSpan timeout)
        {
            TransactionOptions options = new TransactionOptions();
            // Set explicitly because a fresh TransactionOptions defaults to Serializable.
            options.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
            options.Timeout = timeout;
            return new TransactionScope(option, options);
        }
    }
}
