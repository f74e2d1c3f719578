// Stand-in for UnityEngine.Debug: the log, one line per call on the console and to Host.Logged.
namespace UnityEngine
{
    public sealed class Debug
    {
        /// <summary>False unless the host sets Host.IsDebugBuild.</summary>
        public static bool isDebugBuild
        {
            get { return Host.IsDebugBuild; }
        }

        public static void Log(object message)
        {
            Host.WriteLog(Text(message));
        }

        public static void LogWarning(object message)
        {
            Host.WriteLog("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Host.WriteLog("Error: " + Text(message));
        }

        private static string Text(object message)
        {
            return message != null ? message.ToString() : "Null";
        }
    }
}
