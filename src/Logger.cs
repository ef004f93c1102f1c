/*
 * Appends each message as an "HH:mm:ss.fff message" line to that day's yyyy-MM-dd.log; any failure
 * is swallowed, so logging never throws to its caller.
 */
using System;
using System.IO;

namespace ValdaLor.Clients
{
    /// <summary>
    /// Журнал програми: один файл на день у UserContext.LoggerFolder
    /// </summary>
    public static class Logger
    {
        private static object locker = new object();

        public static void FileWrite(string message)
        {
            try
            {
                // LoggerFolder is prefixed as it is, so it needs its own trailing path separator.
                lock (locker)
                    File.AppendAllText(UserContext.LoggerFolder + DateTime.Now.ToString("yyyy-MM-dd") + ".log",
                        DateTime.Now.ToString("HH:mm:ss.fff") + " " + message + Environment.NewLine);
            }
            catch
            {
            }
        }
    }
}
