/*
 * Writes this assembly's trace, warning, error and usage messages through one module logger,
 * obtained once from the internal logging library under the assembly's name. Each method checks
 * that the logger exists and that its level is enabled before building any text. Before the first
 * info, debug or error entry, a banner naming the entry assembly, its version and the operating
 * system is written once, guarded by a shared flag. When the module logger is missing or error
 * level is off, the error methods fall back to the static Logger.
 */
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;

namespace Zentevik.GALNENIA.SpeechExec
{
    /// <summary>
    /// Basic SpeechExec logging interface plus extensions to log additional items.
    /// </summary>
    /// <remarks>
    /// For more details please see ILog, which this class is basically a wrapper around.
    /// </remarks>
    internal class Trace
    {
        // Logger
        static private Internal.Logging.ILog ModuleLogger = null;
        /// <summary>
        /// Stays empty when there is no entry assembly or building the banner throws; the banner is
        /// then written as an empty message.
        /// </summary>
        static private string m_sStartupInfo = "";

        /// <summary>
        /// Runs once before the first use of Trace, so every method sees ModuleLogger already
        /// assigned, possibly to null.
        /// </summary>
        static Trace()
        {
            System.Reflection.Assembly assembly = typeof(Trace).Assembly;

            System.Reflection.AssemblyName assemblyName = assembly.GetName();

            // Get the logger for this assembly
            ModuleLogger = Internal.Logging.Logger.GetLogger(assemblyName.Name);

            // build the startup message
            try
            {
                System.Reflection.Assembly assemblyStartup = System.Reflection.Assembly.GetEntryAssembly();
                // GetEntryAssembly returns null when the process was not started from a managed
                // entry point, and the banner is then skipped.
                if (assemblyStartup != null)
                {
                    System.Reflection.AssemblyName name = assemblyStartup.GetName();
                    m_sStartupInfo =
                        "\n" +
                        "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n" +
                        "Entry assembly: " + name.Name + "\n" +
                        "File version  : " + name.Version.ToString() + "\n" +
                        "OS            : " + System.Environment.OSVersion.ToString() + "\n" +
                        "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
                }
            }
            catch { }
        }

        /// <summary>
        /// Post common/standard log entry.
        /// </summary>
        /// <param name="message">Message to log</param>
        internal static void Log(string message)
        {
            // Info level gates this method, and the banner goes out first so that it comes before
            // the first message.
            if (ModuleLogger != null && ModuleLogger.IsInfoEnabled)
            {
                innerLogStartupInfo();
                innerLogInfo(message);
            }
        }

        static private void innerLogStartupInfo()
        {
            // The flag is read and set through a static member outside this class, so once any
            // caller has set it, no Trace call writes the banner again.
            if (Internal.SELogging.StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
                return;

            // The flag is set before writing, so a failing write is not retried.
            Internal.SELogging.StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;

            if (ModuleLogger != null)
            {
                // The banner is written at Fatal level, whatever level triggered it.
                ModuleLogger.Fatal(m_sStartupInfo);
            }
        }

        static private void innerLogInfo(string message)
        {
            if (ModuleLogger != null)
            {
                ModuleLogger.Info(message);
            }

        }

        internal static void LogUsage(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsUsageLogEnabled)
            {
                ModuleLogger.UsageLog(message);
            }
        }
 
        /// <summary>
        /// Reports the same condition that Log checks, so callers can skip building costly
        /// messages.
        /// </summary>
        internal static bool IsLogEnabled()
        {
            if (ModuleLogger == null || !ModuleLogger.IsInfoEnabled)
                return false;
            return true;
        }

        internal static void LogWarning(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsWarnEnabled)
            {
                ModuleLogger.Warn(message);
            }
        }

        internal static void LogError(string message, System.Exception exception)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
                ModuleLogger.Error(Internal.ExceptionManagement.ExceptionManager.ExceptionString(exception));
            }
            else
            {
                // In the fallback path the message and the exception go to the static Logger as
                // two separate calls, without the banner.
                Logger.LogError(message);
                Logger.LogError(exception);
            }
         }

        internal static void LogError(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
            }
            else
                Logger.LogError(message);
        }

        internal static bool IsLogErrorEnabled()
        {
            if (ModuleLogger == null || !ModuleLogger.IsErrorEnabled)
                return false;
            return true;
        }

        internal static void LogError(System.Exception ex)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(Internal.ExceptionManagement.ExceptionManager.ExceptionString(ex));
            }
            else
                Logger.LogError(ex);
        }

        /// <summary>
        /// Writes "Class.method(args)" at debug level; for example, Tool's constructor with id X
        /// and text "Save" writes "Tool.Tool(X, Save)".
        /// </summary>
        internal static void LogEnter(
            string ClassName,
            string functionName,
            string argumentFormat,
            params object[] args)
        {

            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                // A format that does not match its arguments makes string.Format throw; the
                // exception is swallowed so that tracing never breaks the constructor or method
                // being traced.
                try
                {
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
                }
                catch { }
            }
        }

        internal static void LogEnter(string ClassName, string functionName)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(ClassName + "." + functionName + "()");
            }
        }

        /// <summary>
        /// Produces text of the same shape as LogEnter, so in the log a return is told apart from
        /// an entry only by its position.
        /// </summary>
        internal static void LogReturn(
            string ClassName,
            string functionName,
            string argumentFormat,
            params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                try
                {
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
                }
                catch { }
            }
        }

        internal static void LogDebug(string format, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                // With no arguments the text is written as is, so braces in it are not read as
                // format placeholders.
                if (args.Length > 0)
                    ModuleLogger.Debug(string.Format(format, args));
                else
                    ModuleLogger.Debug(format);
            }
        }

        internal static void LogDebug(System.Exception ex)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(Internal.ExceptionManagement.ExceptionManager.ExceptionString(ex));
            }
        }

        /// <summary>
        /// Hands the exception straight to the exception manager, without checking any log level or
        /// writing the banner.
        /// </summary>
        internal static void PublishException(
            System.Exception exception)
        {
            Internal.ExceptionManagement.ExceptionManager.Publish(exception);
        }
    }
}
