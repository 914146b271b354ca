using System;
using System.IO;
using VelviVia.Properties;

namespace VelviVia
{
    /// <summary>
    /// Appends lines to VelviVia.log in the temp folder while the LogDebug setting is on.
    /// </summary>
    internal static class DebugLog
    {
        private static string LogFile => Path.Combine(Path.GetTempPath(), "VelviVia.log");

        public static void Log(string message)
        {
            Log("VelviVia", message);
        }

        public static void Log(string source, string message)
        {
            if (!Settings.Default.LogDebug)
                return;
            try
            {
                File.AppendAllText(LogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, source, message, Environment.NewLine));
            }
            catch (IOException)
            {
            }
        }
    }
}
