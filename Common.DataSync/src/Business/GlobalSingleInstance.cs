/*
 * Gives one process at a time, across all sessions on the machine, exclusive use through a named
 * system mutex: constructing acquires it and disposing releases it, so a using block fits.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace Common.DataSync.Business
{
    class GlobalSingleInstance : IDisposable
    {
        private Mutex mutex;
        public bool hasHandle = false;
        public GlobalSingleInstance(int timeOut)
        {
            this.InitializeMutex();
            try
            {
                // A timeout of zero or less becomes a one-second wait; failing to acquire throws
                // TimeoutException from the constructor.
                if (timeOut <= 0)
                    hasHandle = mutex.WaitOne(1000, false);
                else
                    hasHandle = mutex.WaitOne(timeOut, false);

                if (hasHandle == false)
                   throw new TimeoutException("Timeout occured while waiting for exclusive access on GlobalSingleInstance.");
            }
            catch (AbandonedMutexException)
            {
                // A mutex abandoned by a process that exited while holding it is still acquired by
                // this wait, so it counts as owned.
                hasHandle = true;
            }
        }
        private void InitializeMutex()
        {
            string mutexId = "Global\\" + "DataSync";
            mutex = new Mutex(false, mutexId);
            // Grants full control to Everyone so processes under other accounts can open and wait
            // on the same mutex.
            var allowEveryoneRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                                                        MutexRights.FullControl, AccessControlType.Allow);
            var securitySettings = new MutexSecurity();
            securitySettings.AddAccessRule(allowEveryoneRule);
            mutex.SetAccessControl(securitySettings);
        }
        public void Dispose()
        {
            if (mutex != null)
            {
                if (hasHandle)
                    mutex.ReleaseMutex();
                mutex.Close();
            }
        }
    }

}
