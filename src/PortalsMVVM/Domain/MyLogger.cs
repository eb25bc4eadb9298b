/*
 * Writes timestamped log lines to the trace output and, in debug mode, to one log file per process
 * run. It also writes each crash report to a file of its own. Log builds its file name lazily on
 * its first call and keeps it in LogFileName, so every later line of the run goes to the same
 * file; CrashLog builds a fresh name on each call. Both create their folder under the local
 * application data directory when it is missing.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.IO;

namespace PortalsMVVM.Domain
{
    //Static Log class
    internal class MyLogger
    {
        /// <summary>
        /// Null until the first Log call sets it; a name assigned before that is used as is.
        /// </summary>
        public static string LogFileName = null;

        //Logging
        static public string LogFileDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Portals\\logs\\";

        static public void Log(object logObject)
        {
            // A null object is passed on as a null message, which string concatenation prints as
            // empty.
            Log(logObject?.ToString());
        }

        static public void Log(string message) {
            if (!Directory.Exists(LogFileDir))
            {
                Directory.CreateDirectory(LogFileDir);
            }
            if (LogFileName == null)
            {
                DateTime timestamp = DateTime.Now;
                string year = timestamp.ToString("yyyy");
                string month = timestamp.ToString("MM");
                string day = timestamp.ToString("dd");
                string hour = timestamp.ToString("HH");
                string minute = timestamp.ToString("mm");
                string second = timestamp.ToString("ss");
                string millisecond = timestamp.ToString("fffffff");
                // The seven-digit fraction of the second keeps apart the names of runs started
                // within the same second.
                LogFileName = "portals_log_" + year + "-" + month + "-" + day + "_" + hour + "-" + minute + "-" + second + "_" + millisecond + ".log";
            }
            if (GlobalSettings.DebugMode)
            {
                try
                {
                    // Each entry starts with a newline, so the file begins with an empty line and
                    // doesn't end with one.
                    File.AppendAllText(LogFileDir + LogFileName, "\n" + DateTime.Now.ToString("HH:mm:ss:ff") + " => " + message);
                }
                catch (Exception)
                {
                    Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss:ff") + " => Tried to write to log file: " + LogFileName + " but failed...");
                }
            }
            // The trace line is written whether the file write was skipped, succeeded or failed.
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss:ff") + " => " + message);
        }

        static public string CrashLogDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Portals\\crashlogs\\";
        static public string CrashLog(string message)
        {
            if (!Directory.Exists(CrashLogDir))
            {
                Directory.CreateDirectory(CrashLogDir);
            }
            DateTime timestamp = DateTime.Now;
            string year = timestamp.ToString("yyyy");
            string month = timestamp.ToString("MM");
            string day = timestamp.ToString("dd");
            string hour = timestamp.ToString("HH");
            string minute = timestamp.ToString("mm");
            string second = timestamp.ToString("ss");
            string millisecond = timestamp.ToString("fffffff");
            string fileName = "portals_crashlog_" + year + "-" + month + "-" + day + "_" + hour + "-" + minute + "-" + second + "_" + millisecond + ".log";
            try
            {
                File.AppendAllText(CrashLogDir + fileName, message);
                // Returns the full path so the caller can show it; null means the write failed.
                return CrashLogDir + fileName;
            } catch
            {
                return null;
            }
        }
    }
}
