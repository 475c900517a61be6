namespace Zentevik.GALNENIA.SpeechExec.Internal.Logging
{
    /// <summary>
    /// A module's logger, with its usage log beside it.
    /// </summary>
    internal interface ILog
    {
        /// <summary>
        /// Gets if Debug entries are written.
        /// </summary>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// Gets if Info entries are written.
        /// </summary>
        bool IsInfoEnabled { get; }

        /// <summary>
        /// Gets if Warn entries are written.
        /// </summary>
        bool IsWarnEnabled { get; }

        /// <summary>
        /// Gets if Error entries are written.
        /// </summary>
        bool IsErrorEnabled { get; }

        /// <summary>
        /// Gets if usage entries are written.
        /// </summary>
        bool IsUsageLogEnabled { get; }

        /// <summary>
        /// Writes a Debug entry.
        /// </summary>
        void Debug(string message);

        /// <summary>
        /// Writes an Info entry.
        /// </summary>
        void Info(string message);

        /// <summary>
        /// Writes a Warn entry.
        /// </summary>
        void Warn(string message);

        /// <summary>
        /// Writes an Error entry.
        /// </summary>
        void Error(string message);

        /// <summary>
        /// Writes a Fatal entry.
        /// </summary>
        void Fatal(string message);

        /// <summary>
        /// Writes a usage entry.
        /// </summary>
        void UsageLog(string message);
    }
}
