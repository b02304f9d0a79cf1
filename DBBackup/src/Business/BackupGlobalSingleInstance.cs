using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace DBBackup.Business
{
    /// <summary>
    /// Helps to restrict single instance of backup.exe globally in system.
    /// </summary>
    public class BackupGlobalSingleInstance : IDisposable
    {
        private Mutex mutex;

        public bool hasHandle = false;

        /// <summary>
        /// Initializes a new instance of BackupGlobalSingleInstance
        /// </summary>
        /// <param name="timeOut">Timeout period in milliseconds.</param>
        public BackupGlobalSingleInstance(int timeOut)
        {
            InitializeMutex();

            try
            {
                if (timeOut > 0)
                    hasHandle = mutex.WaitOne(timeOut, false);
                else
                    hasHandle = mutex.WaitOne(1000, false);

                if (!hasHandle)
                    throw new TimeoutException("Timeout occured while waiting for exclusive access on BackupGlobalSingleInstance.");
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex is still acquired by this thread, so ownership is taken as
                // held.
                hasHandle = true;
            }
        }

        private void InitializeMutex()
        {
            // Passing false asks for no initial ownership; the "Global\" prefix makes the name shared
            // across all sessions on the machine.
            mutex = new Mutex(false, "Global\\DBBackup");

            //security for mutex
            MutexAccessRule mutexRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
            MutexSecurity mutextSecurity = new MutexSecurity();
            mutextSecurity.AddAccessRule(mutexRule);

            // Mono does not support access control on a mutex.
            if (Type.GetType("Mono.Runtime") == null)
                mutex.SetAccessControl(mutextSecurity);
        }

        public void Dispose()
        {
            if (mutex != null)
            {
                // ReleaseMutex throws if this thread does not own the mutex, so it is called only
                // when the wait succeeded.
                if (hasHandle)
                    mutex.ReleaseMutex();

                mutex.Close();
            }
        }
    }
}
