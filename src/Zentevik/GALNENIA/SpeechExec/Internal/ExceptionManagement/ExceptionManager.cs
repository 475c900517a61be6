using Zentevik.GALNENIA.SpeechExec.Internal.Logging;

namespace Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement
{
    /// <summary>
    /// Formats and publishes exceptions.
    /// </summary>
    internal static class ExceptionManager
    {
        /// <summary>
        /// Gets the exception's whole text: type, message, stack trace and inner exceptions.
        /// </summary>
        internal static string ExceptionString(
            System.Exception exception)
        {
            return exception.ToString();
        }

        /// <summary>
        /// Writes the exception to standard error, whatever log level is set.
        /// </summary>
        internal static void Publish(
            System.Exception exception)
        {
            Logger.LogError(exception);
        }
    }
}
