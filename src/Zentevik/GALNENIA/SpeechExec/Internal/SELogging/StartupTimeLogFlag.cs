namespace Zentevik.GALNENIA.SpeechExec.Internal.SELogging
{
    /// <summary>
    /// Remembers, for the whole process, that the startup banner was written.
    /// </summary>
    internal static class StartupTimeLogFlag
    {
        /// <summary>
        /// Gets/sets if the startup banner has been written.
        /// </summary>
        internal static bool AssemblyInfoHasBeenLogged { get; set; }
    }
}
