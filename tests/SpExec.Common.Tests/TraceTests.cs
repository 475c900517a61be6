/*
 * Checks what the tool types and Trace write to log4net. Every event of the repository that holds
 * Tool is captured in a MemoryAppender, and Console.Error in a StringWriter. Before each test the
 * constructor resets that repository, attaches the appender and clears the banner flag. Dispose
 * restores standard error and resets the configuration, so levels set by one test do not carry
 * into the next.
 */
using System;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Repository.Hierarchy;
using SpExec.Common.Tools;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;
using Xunit;

namespace SpExec.Common.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the constructor and Dispose wrap every test.
    /// </summary>
    public class TraceTests : IDisposable
    {
        private readonly Hierarchy _repository = (Hierarchy)LogManager.GetRepository(typeof(Tool).Assembly);
        private readonly MemoryAppender _appender = new MemoryAppender();
        private readonly TextWriter _standardError = Console.Error;
        private readonly StringWriter _error = new StringWriter();

        public TraceTests()
        {
            _repository.ResetConfiguration();
            BasicConfigurator.Configure(_repository, _appender);
            // Cleared so the next logging call writes the single Fatal banner again.
            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = false;
            Console.SetError(_error);
        }

        public void Dispose()
        {
            Console.SetError(_standardError);
            _repository.ResetConfiguration();
        }

        /// <summary>
        /// Rendered messages of one level, in the order they were logged.
        /// </summary>
        private string[] Lines(Level level)
        {
            return _appender.GetEvents().Where(e => e.Level == level).Select(e => e.RenderedMessage).ToArray();
        }

        [Fact]
        public void EntryLines_AtDebugAfterOneBanner()
        {
            // Each tool writes a Tool line before its own, and the argument 7 appears in none of
            // them.
            new ButtonTool(new CommandTool(Functionality.Open, "_Open...", new RecordingCommand(), 7));
            new ToolContainer<ButtonTool>();

            Assert.Single(Lines(Level.Fatal));
            // The banner is the first event, ahead of every entry line.
            Assert.Equal(Level.Fatal, _appender.GetEvents()[0].Level);
            Assert.Equal(
                new[]
                {
                    "Tool.Tool(Open, _Open...)",
                    "CommandTool.CommandTool(Open, _Open...)",
                    "Tool.Tool(Open, _Open...)",
                    "ButtonTool.ButtonTool(_Open...)",
                    "ButtonTool.ButtonTool()",
                    "ToolContainer<ToolType>.ToolContainer()",
                },
                Lines(Level.Debug));
        }

        [Fact]
        public void NothingBelowTheConfiguredLevel()
        {
            // Raises the root to Warn, so Info and Debug calls are dropped.
            _repository.Root.Level = Level.Warn;
            new CommandTool(Functionality.Open, new RecordingCommand());
            Trace.Log("opened");
            Trace.LogDebug("step {0}", 1);
            Trace.LogWarning("slow");

            // LogWarning writes no banner, and the lines below Warn write nothing.
            Assert.Equal(new[] { "slow" }, _appender.GetEvents().Select(e => e.RenderedMessage));
        }

        [Fact]
        public void OtherCalls_WriteWhereTheirNamesSay()
        {
            ((Logger)_repository.GetLogger("SpExec.Common.Usage")).Level = Level.Off;
            // Written at Info; the Usage logger is off, so the next line writes nothing.
            Trace.Log("opened");
            Trace.LogUsage("hidden");
            ((Logger)_repository.GetLogger("SpExec.Common.Usage")).Level = Level.Info;
            Trace.LogUsage("dictation started");
            // Without arguments the braces are kept as written, not read as a format item.
            Trace.LogDebug("{braces}");
            // Writes two Error events: the message, then the exception text.
            Trace.LogError("failed", new InvalidOperationException("disk"));

            Assert.Equal(new[] { "opened", "dictation started" }, Lines(Level.Info));
            Assert.Equal("SpExec.Common.Usage", _appender.GetEvents().Single(e => e.RenderedMessage == "dictation started").LoggerName);
            Assert.Equal(new[] { "{braces}" }, Lines(Level.Debug));
            Assert.Equal("failed", Lines(Level.Error)[0]);
            Assert.Contains("System.InvalidOperationException: disk", Lines(Level.Error)[1]);
            // Error is enabled here, so nothing falls back to standard error.
            Assert.Empty(_error.ToString());
        }

        [Fact]
        public void Errors_FallBackToStandardErrorWhenErrorIsOff()
        {
            // Only Fatal passes, so the error calls below write to standard error instead.
            _repository.Root.Level = Level.Fatal;
            Trace.LogError("failed");
            Trace.LogError(new InvalidOperationException("disk"));
            // The inner exception's text reaches standard error as well.
            Trace.PublishException(new ArgumentException("bad", new IOException("inner")));

            Assert.Empty(Lines(Level.Error));
            string error = _error.ToString();
            Assert.Contains("failed", error);
            Assert.Contains("System.InvalidOperationException: disk", error);
            Assert.Contains("System.IO.IOException: inner", error);
        }
    }
}
