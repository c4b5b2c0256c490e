// Stand-in for the host application's SDK (UC.Common.Logging); not the host's own code.
// The host writes its own log files; the stand-in writes to System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace UC.Common.Logging
{
    /// <summary>Marks the method that describes an object in one line for the logs.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class VerboseDescriptionAttribute : Attribute
    {
    }

    public static class Logger
    {
        static void Write(string level, string message, string source) =>
            System.Diagnostics.Trace.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {level} {source} {message}");

        public static void Trace(string message = null, string source = null, string member = null, int line = 0) => Write("TRACE", message, source);

        public static void Debug(string message, string source = null, string member = null, int line = 0) => Write("DEBUG", message, source);

        public static void Warning(string message, string source = null, string member = null, int line = 0) => Write("WARN", message, source);

        public static void Error(string message, string source = null, string member = null, int line = 0) => Write("ERROR", message, source);

        public static void Exception(Exception ex, string source = null, string member = null, int line = 0) => Write("ERROR", ex?.ToString(), source);
    }

    public enum DataDirection
    {
        In,
        Out,
        Incoming = In,
        Outgoing = Out
    }

    /// <summary>The host's log of the data its plug-ins exchange with servers.</summary>
    public static class DataLogger
    {
        public static void Log(string tag, DataDirection direction, string data) =>
            System.Diagnostics.Trace.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {tag} {direction}{Environment.NewLine}{data}");

        public static void Log(string tag, DataDirection direction, byte[] data, System.Text.Encoding encoding) => Log(tag, direction, encoding.GetString(data));
    }
}
