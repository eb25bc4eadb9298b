namespace Portals.Static {
    public static partial class Log {
        public static LogLevel Level = LogLevel.Debug;
        public static string logFileLocation;
        public static string logFileName;

        public static void Error(string message) {
            timedEntry(LogLevel.Error, "ERROR", message);
        }

        public static void Warning(string message) {
            timedEntry(LogLevel.Warning, "WARNING", message);
        }

        public static void Info(string message) {
            timedEntry(LogLevel.Info, "INFO", message);
        }

        public static void Debug(string message) {
#if DEBUG
            timedEntry(LogLevel.Debug, "DEBUG", message);
#endif
        }

        public static void Verbose(string message) {
#if DEBUG
            timedEntry(LogLevel.Verbose, "VERBOSE", message);
#endif
        }
    }
}
