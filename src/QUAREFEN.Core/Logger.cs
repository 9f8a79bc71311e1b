namespace QUAREFEN.Core
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Writes time-stamped entries to a log file next to the program and/or to the console.
    /// </summary>
    public static class Logger
    {
        private static readonly object sync = new object();

        /// <summary>
        /// The log file; by default "&lt;entry assembly name&gt;.log" in the program folder.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory,
            (Assembly.GetEntryAssembly()?.GetName().Name ?? "QUAREFEN") + ".log");

        public static void Info(string message)
        {
            Write("INFO", message, LogTarget.All);
        }

        /// <summary>
        /// Logs the message (when given) and the exception with its stack trace.
        /// </summary>
        public static void Error(Exception exception, string message, LogTarget target = LogTarget.All)
        {
            Write("ERROR", message == null ? exception.ToString() : message + Environment.NewLine + exception, target);
        }

        private static void Write(string level, string message, LogTarget target)
        {
            string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {level} {message}";

            lock (sync)
            {
                if (target.HasFlag(LogTarget.Console))
                {
                    Console.WriteLine(line);
                }

                if (target.HasFlag(LogTarget.File))
                {
                    File.AppendAllText(FilePath, line + Environment.NewLine);
                }
            }
        }
    }
}
