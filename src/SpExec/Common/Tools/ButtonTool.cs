using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Common.Tools
{
    /// <summary>
    /// Encapsulates properties and methods that are specific to a button.
    /// </summary>
    public class ButtonTool : Tool
    {
        private bool _IsVisible;
        private Group _Group;
        private static readonly System.ComponentModel.PropertyChangedEventArgs _GroupChangedArgs
            = CreateArgs<ButtonTool>(o => o.Group);
        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsVisibleChangedArgs
            = CreateArgs<ButtonTool>(o => o.IsVisible);
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonTool"/> class.
        /// </summary>
        /// <param name="commandTool">A command encapsulating all the command functionality.</param>
        public ButtonTool(
            CommandTool commandTool)
            : this(commandTool, commandTool.Text)
        {
            Trace.LogEnter(nameof(ButtonTool), nameof(ButtonTool));
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonTool"/> class.
        /// </summary>
        /// <param name="commandTool">A command encapsulating all the command functionality.</param>
        /// <param name="text">The text for tool's UI.</param>
        public ButtonTool(
            CommandTool commandTool,
            string text)
            : base(commandTool.ID, text)
        {
            Trace.LogEnter(nameof(ButtonTool), nameof(ButtonTool), "{0}", text);

            this.CommandTool = commandTool;
        }

        /// <summary>
        /// Gets the command that encapsulates the basic command functionality.
        /// </summary>
        [NotNotifyProperty]
        public CommandTool CommandTool { get; private set; }
        
        /// <summary>
        /// Gets/sets if the tool should be visible in UI.
        /// </summary>
        public virtual bool IsVisible
        {
            get { return _IsVisible; }
            set 
            {
                // Notifies only on a real change; Group listens for this to refresh its own
                // visibility properties.
                if (_IsVisible != value)
                {
                    _IsVisible = value;
                    RaisePropertyChanged(_IsVisibleChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets/sets a container that owns the tool.
        /// </summary>
        public Group Group 
        {
            get { return _Group; }
            // Only Group.AddTool and RemoveTool set this, keeping it matched to the group's
            // collection.
            internal set
            {
                // Reference comparison, so a Group overriding Equals cannot suppress the change
                // notification.
                if (!ReferenceEquals(_Group, value))
                {
                    _Group = value;
                    RaisePropertyChanged(_GroupChangedArgs);
                }
            }
        }
    }

    /// <summary>
    /// Extension methods of <see cref="ButtonTool"/>.
    /// </summary>
    public static class ButtonToolExtensions
    {
        /// <summary>
        /// Subscribes event hanlers for <see cref="ButtonTool"/>'s edits.
        /// </summary>
        /// <typeparam name="ObservedType">The type of the object whose properties to observe.</typeparam>
        /// <typeparam name="PropertyType">The type of the property to observe.</typeparam>
        /// <typeparam name="ToolType">The type of the command tool.</typeparam>
        /// <param name="commandTool">The instance of the tool that will control event handling.</param>
        /// <param name="observedObject">The object whose properties to observe.</param>
        /// <param name="propertyExpression">Expression referencing given observed object's properties.</param>
        /// <param name="isGoingOn">Method used to determine if the observed property state.</param>
        public static ToolType AttachIsGoingOnToProperty<ObservedType, PropertyType, ToolType>(
            this ToolType commandTool,
            ObservedType observedObject,
            System.Linq.Expressions.Expression<System.Func<ObservedType, PropertyType>> propertyExpression,
            System.Predicate<ObservedType> isGoingOn)
            where ObservedType : System.ComponentModel.INotifyPropertyChanged
            where ToolType : CommandTool
        {
            // Resolved once up front so the handler compares names without evaluating the
            // expression again.
            System.String propertyName = propertyExpression.GetPropertyName<ObservedType, PropertyType>();

            // The handler is never removed, so the observed object keeps the command tool alive
            // for as long as it lives.
            observedObject.PropertyChanged += 
                delegate (object sender, System.ComponentModel.PropertyChangedEventArgs e)
                    {
                        if (e.PropertyName == propertyName)
                        {
                            // The predicate gets the captured observedObject, not the event
                            // sender.
                            commandTool.IsGoingOn = isGoingOn(observedObject);
                        }
                    };

            // Sets the initial state at once, since no change event may come before the UI first
            // reads IsGoingOn.
            commandTool.IsGoingOn = isGoingOn(observedObject);

            // Returned as the caller's own type so calls can be chained.
            return commandTool;
        }
    }
}
