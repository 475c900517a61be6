using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;

namespace Zentevik.GALNENIA.SpeechExec.Internal.Logging
{
    /// <summary>
    /// Hands a module's entries to log4net, configured by the host program.
    /// </summary>
    internal class Logger : ILog
    {
        private readonly log4net.ILog _log;
        private readonly log4net.ILog _usageLog;

        private Logger(
            string name)
        {
            System.Reflection.Assembly assembly = typeof(Logger).Assembly;

            _log = log4net.LogManager.GetLogger(assembly, name);
            // The usage log is a logger of its own, so the host turns it on or off apart from the module's.
            _usageLog = log4net.LogManager.GetLogger(assembly, name + ".Usage");
        }

        /// <summary>
        /// Gets the logger of the given name in the repository of this assembly.
        /// </summary>
        /// <param name="name">The name of the logger, usually the module's.</param>
        internal static ILog GetLogger(
            string name)
        {
            return new Logger(name);
        }

        /// <summary>
        /// Writes a message to standard error, for when no logger takes it.
        /// </summary>
        internal static void LogError(
            string message)
        {
            System.Console.Error.WriteLine(message);
        }

        /// <summary>
        /// Writes an exception to standard error, for when no logger takes it.
        /// </summary>
        internal static void LogError(
            System.Exception exception)
        {
            LogError(ExceptionManager.ExceptionString(exception));
        }

        public bool IsDebugEnabled { get { return _log.IsDebugEnabled; } }

        public bool IsInfoEnabled { get { return _log.IsInfoEnabled; } }

        public bool IsWarnEnabled { get { return _log.IsWarnEnabled; } }

        public bool IsErrorEnabled { get { return _log.IsErrorEnabled; } }

        public bool IsUsageLogEnabled { get { return _usageLog.IsInfoEnabled; } }

        public void Debug(string message) { _log.Debug(message); }

        public void Info(string message) { _log.Info(message); }

        public void Warn(string message) { _log.Warn(message); }

        public void Error(string message) { _log.Error(message); }

        public void Fatal(string message) { _log.Fatal(message); }

        public void UsageLog(string message) { _usageLog.Info(message); }
    }
}
