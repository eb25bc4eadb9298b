/*
 * Writes leveled, timestamped messages to the trace output and to one log file per process under
 * the user's local application data. The file name is fixed by the first message that passes the
 * level filter and is reused afterwards. A header with version, OS and bitness is written whenever
 * that file does not exist yet. Every failure while logging is swallowed, so callers never see an
 * exception from here.
 */
using System;
using System.IO;
using System.Reflection;

namespace Portals.Static
{
    public static class Log
    {
        public static string logFileLocation =
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Portals\logs";

        /// <summary>
        /// Null until the first logged message, then it holds the session file name for the rest of
        /// the process.
        /// </summary>
        public static string logFileName = null;

        /// <summary>
        /// Threshold compared by the enum's integer values, so messages whose level number is below
        /// this one's are dropped entirely.
        /// </summary>
        public static LogLevel Level = LogLevel.DEBUG;

        public static void Error(string message)
        {
            log(message, LogLevel.ERROR);
        }

        public static void Warning(string message)
        {
            log(message, LogLevel.WARNING);
        }

        public static void Info(string message)
        {
            log(message, LogLevel.INFO);
        }

        public static void Debug(string message)
        {
            log(message, LogLevel.DEBUG);
        }

        public static void Verbose(string message)
        {
            log(message, LogLevel.VERBOSE);
        }

        private static void log(string message, LogLevel logLevel)
        {
            try
            {
                // A filtered message reaches neither the trace output nor the file.
                if ((int) logLevel >= (int) Level)
                {
                    string timestamp = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss:fff");
                    string logMessage = timestamp + "\t" + logLevel.ToString() + "\t" + message;
                    System.Diagnostics.Trace.WriteLine(logMessage);

                    //create log folder and file if they don't exist
                    Directory.CreateDirectory(logFileLocation);

                    // The name comes from the time of the first message that passes the filter, in
                    // the form portals-session-log-yyyyMMdd_HHmmss.log, so two processes started
                    // within the same second share a file.
                    if (logFileName == null)
                    {
                        string fileTimestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        logFileName = "portals-session-log-" + fileTimestamp + ".log";
                    }

                    // The header is written only when the file is missing, so if the file is
                    // deleted mid-session a fresh header appears before the next line.
                    if (!File.Exists(logFileLocation + @"\" + logFileName))
                    {
                        File.AppendAllText(logFileLocation + @"\" + logFileName, "Portals Session Log");
                        File.AppendAllText(logFileLocation + @"\" + logFileName, "\nVERSION=" + Assembly.GetExecutingAssembly().GetName().Version);
                        File.AppendAllText(logFileLocation + @"\" + logFileName, "\nOS=" + Environment.OSVersion);
                        File.AppendAllText(logFileLocation + @"\" + logFileName, "\n64 Bit OS=" + Environment.Is64BitOperatingSystem.ToString());
                        File.AppendAllText(logFileLocation + @"\" + logFileName, "\n");
                    }

                    //write log message
                    File.AppendAllText(logFileLocation + @"\" + logFileName, "\n" + logMessage);
                }
            }
            catch
            {
                //do nothing
            }
        }
    }
}
