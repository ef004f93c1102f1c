/*
 * Runs OperationProvider.Sync in a loop on a thread-pool thread, waiting on a shared lock for up
 * to ten minutes after each sync. Start queues that loop. Stop clears the run flag and pulses the
 * lock, so a waiting thread wakes at once, sees the flag false and exits without syncing again.
 */
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Clients.Providers;
using ValdaLor.Services.Public;
using System;
using System.Threading;

using Newtonsoft.Json;


namespace ValdaLor.Clients.Providers
{
    public class SyncManager
    {
        private static object locker = new object();
        private static bool IsServiceThreadWork { get; set; }

        public static void ServiceThread(Object state)
        {
            while (IsServiceThreadWork)
            {
                OperationProvider.Sync();

                TimeSpan timeout = TimeSpan.Parse("00:10:00");
                lock (locker)
                {
                    // a Stop made during Sync has already pulsed: no wait then
                    if (IsServiceThreadWork)
                        Monitor.Wait(locker, timeout);
                }
            }
        }
        public  static void Start()
        {
            IsServiceThreadWork = true;
            ThreadPool.QueueUserWorkItem(new WaitCallback(ServiceThread));
        }

        public static void Stop()
        {
            IsServiceThreadWork = false;
            lock (locker)
            {
                Monitor.PulseAll(locker);
            }
        }
    }
}
