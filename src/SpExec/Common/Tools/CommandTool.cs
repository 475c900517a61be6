using System.Windows.Input;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Common.Tools
{
    /// <summary>
    /// Encapsulates properties and methods that are specific to the command functionality.
    /// </summary>
    public class CommandTool : Tool
    {
        private bool _IsGoingOn;
        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsGoingOnChangedArgs
            = CreateArgs<CommandTool>(o => o.IsGoingOn);
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandTool"/> class.
        /// </summary>
        /// <param name="functionality">A enumeration that encapsulates different types of commands.</param>
        /// <param name="command">The command that will be executed.</param>
        public CommandTool(
            System.Enum functionality,
            ICommand command)
            : this(functionality, string.Empty, command, null)
        {
            // Chained constructors log entry too, so one creation here writes several entry lines.
            Trace.LogEnter(nameof(CommandTool), nameof(CommandTool), "{0}", functionality);
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandTool"/> class.
        /// </summary>
        /// <param name="functionality">A enumeration that encapsulates different types of commands.</param>
        /// <param name="text">The text for tool's UI.</param>
        /// <param name="command">The command that will be executed.</param>
        public CommandTool(
            System.Enum functionality,
            string text,
            ICommand command)
            : this(functionality, text, command, null)
        {
            Trace.LogEnter(nameof(CommandTool), nameof(CommandTool), "{0}, {1}", functionality, text);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandTool"/> class.
        /// </summary>
        /// <param name="functionality">A enumeration that encapsulates different types of commands.</param>
        /// <param name="text">The text for tool's UI.</param>
        /// <param name="command">The command that will be executed.</param>
        /// <param name="commandParameter">The parameters needed by the command to perform its actions.</param>
        public CommandTool(
            System.Enum functionality,
            string text,
            ICommand command,
            object commandParameter)
            : base(functionality, text)
        {
            // Text and tooltips are set by the Tool base before Command is assigned.
            Trace.LogEnter(nameof(CommandTool), nameof(CommandTool), "{0}, {1}", functionality, text);

            Command = command;
            CommandParameter = commandParameter;
        }

        /// <summary>
        /// Gets the bound command.
        /// </summary>
        [NotNotifyProperty]
        public ICommand Command { get; private set; }

        /// <summary>
        /// Gets/sets the the parameters required by the command.
        /// </summary>
        [NotNotifyProperty]
        public object CommandParameter { get; set; }

        /// <summary>
        /// Gets/sets if the command functionality readiness.
        /// </summary>
        public virtual bool IsGoingOn
        {
            get { return _IsGoingOn; }
            set 
            {
                // Notifies only on a real change, so repeated predicate results from an attached
                // property do not flood listeners.
                if (_IsGoingOn != value)
                {
                    _IsGoingOn = value;
                    RaisePropertyChanged(_IsGoingOnChangedArgs);
                }
            }
        }
    }
}
