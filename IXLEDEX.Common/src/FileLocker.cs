/*
 * Gives mutual exclusion across processes by holding a file open with no sharing. AcquireLock
 * opens or creates the file and keeps its stream in a static map until ReleaseLock disposes it.
 * Callers must pass the same path string to both calls, because the map matches keys exactly.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace IXLEDEX.Common
{
    public static class FileLocker
    {
        private static readonly ConcurrentDictionary<string, FileStream> heldLocks = new ConcurrentDictionary<string, FileStream>();
        public static void AcquireLock(string filePath, long? retryCount = null, int? retryIntervalInMiliSecons = null)
        {
            int currentAttempt = 1;
            // By default there are 50 attempts 100 ms apart, and null or non-positive arguments
            // keep those defaults. With the defaults, a file held elsewhere causes a throw after
            // 50 failed opens and about 5 seconds of sleeping.
            long maxAttempts = 50;
            int retryInterval = 100;

            if (retryCount != null && retryCount > 0) { maxAttempts = retryCount.Value; }
            if (retryIntervalInMiliSecons != null && retryIntervalInMiliSecons > 0) { retryInterval = retryIntervalInMiliSecons.Value; }

            do
            {
                try
                {
                    // A second AcquireLock on a path this process already holds also fails to open
                    // here and waits out every retry.
                    FileStream inputStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                    heldLocks[filePath] = inputStream;
                    break;
                }
                catch (IOException)
                {
                    Thread.Sleep(retryInterval);
                    currentAttempt++;
                    if (currentAttempt > maxAttempts)
                    {
                        throw new Exception("System is currently processing other requests and is unable to immediately fulfill your request. Please wait a moment and try again, or try again later. We apologize for the inconvenience.");
                    }

                }
            } while (true);
        }

        public static void ReleaseLock(string filePath)
        {
            FileStream heldStream;
            if (heldLocks.TryRemove(filePath, out heldStream))
            {
                heldStream.Dispose();
                return;
            }
            // When the path is not in the map, this opens the existing file exclusively and closes
            // it at once. That throws if the file is missing or still held elsewhere.
            using (FileStream inputStream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {

            };
        }

    }
}
