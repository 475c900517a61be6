using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Common.Tools
{
    /// <summary>
    /// Represents a basic tool.
    /// </summary>
    public abstract class Tool : ObservableObject
    {
        private string _text;
        /// <summary>
        /// Cached once per type so raising the change does not rebuild the event args on each set.
        /// </summary>
        private static readonly System.ComponentModel.PropertyChangedEventArgs _TextChangedArgs
            = CreateArgs<Tool>(o => o.Text);
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Tool"/> class.
        /// </summary>
        /// <param name="id">The tool's identifier.</param>
        public Tool(
            System.Enum id)
        {
            // This constructor leaves Text, BaseToolTipText and ToolTipText null.
            Trace.LogEnter(nameof(Tool), nameof(Tool), "{0}", id);

            ID = id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tool"/> class.
        /// </summary>
        /// <param name="id">The tool's identifier.</param>
        /// <param name="text">The text for tool's UI.</param>
        public Tool(
            System.Enum id,
            string text)
        {
            Trace.LogEnter(nameof(Tool), nameof(Tool), "{0}, {1}", id, text);

            ID = id;
            Text = text;
            // Strips access-key underscores and trailing ellipses, e.g. "_Open..." gives a tooltip
            // of "Open". A null text throws here.
            BaseToolTipText = text.Replace("_", string.Empty)
                                  .Replace("...", string.Empty);
            // Starts equal to BaseToolTipText so a later edit to ToolTipText still leaves the base
            // text to restore from.
            ToolTipText = text.Replace("_", string.Empty)
                              .Replace("...", string.Empty);
        }

        /// <summary>
        /// Gets the identifier of the tool.
        /// </summary>
        [NotNotifyProperty]
        public virtual System.Enum ID { get; private set; }

        /// <summary>
        /// Gets/sets the basic text of the tool's tooltip.
        /// </summary>
        [NotNotifyProperty]
        public virtual string BaseToolTipText { get; set; }

        /// <summary>
        /// Gets/sets the tool's tooltip text.
        /// </summary>
        [NotNotifyProperty]
        public virtual string ToolTipText { get; set; }

        /// <summary>
        /// Gets the tool's UI text.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                // Setting the same string raises no notification.
                if (_text != value)
                {
                    _text = value;
                    RaisePropertyChanged(_TextChangedArgs);
                }
            }
        }
    }
}
