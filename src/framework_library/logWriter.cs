using System;
using System.IO;

namespace framework_library
{
    /// <summary>
    /// Appends to the log file named by the app setting "logFile" (default framework.log in the
    /// temp folder). Logging never throws.
    /// </summary>
    public static class logWriter
    {
        private static readonly object _lock = new object();

        public static void LogInfo(string message, string source, string extra)
        {
            try
            {
                string logFile = ConfigResolver.GetAppSetting("logFile");
                if (string.IsNullOrEmpty(logFile))
                    logFile = Path.Combine(Path.GetTempPath(), "framework.log");
                lock (_lock)
                {
                    File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + source + " " + extra + Environment.NewLine + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
