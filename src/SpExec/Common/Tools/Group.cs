using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Common.Tools
{
    /// <summary>
    /// A container to store <see cref="ButtonTool"/>s in a channged manner.
    /// </summary>
    public abstract class Group : ObservableObject
    {
        private string _name;
        private ObservableCollection<ButtonTool> _tools;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _NameChangedArgs
            = CreateArgs<Group>(o => o.Name);

        private static readonly System.ComponentModel.PropertyChangedEventArgs _ToolsChangedArgs
            = CreateArgs<Group>(o => o.Tools);

        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsGroupVisibleChangedArgs =
            CreateArgs<Group>(o => o.IsVisible);

        private static readonly System.ComponentModel.PropertyChangedEventArgs _HasNotVisibleItemsChangedArgs =
            CreateArgs<Group>(o => o.HasNotVisibleItems);

        private string _Text;
        private static readonly System.ComponentModel.PropertyChangedEventArgs _TextChangedArgs
            = CreateArgs<Group>(o => o.Text);

        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class.
        /// </summary>
        /// <param name="name">The name of the group.</param>
        public Group(
            string name)
        {
            Trace.LogEnter(nameof(Group), nameof(Group), "{0}", name);

            // The private list stays writable while Tools exposes a read-only view of the same
            // items, so changes go only through AddTool and RemoveTool.
            _tools = new ObservableCollection<ButtonTool>();
            this.Tools = new ReadOnlyObservableCollection<ButtonTool>(_tools);
            // Subscribed before any tool is added so every added tool gets its visibility handler.
            _tools.CollectionChanged += Tools_CollectionChanged;

            Name = name;
        }

        /// <summary>
        /// Adds the speceic <see cref="ButtonTool"/> to itself.
        /// </summary>
        /// <param name="tool">The <see cref="ButtonTool"/> to add to itself.</param>
        public void AddTool(
            ButtonTool tool)
        {
            Trace.LogEnter(nameof(Group), nameof(AddTool));
            
            // Added to the collection before Group is set, so CollectionChanged handlers see the
            // tool while its Group still holds the old value.
            _tools.Add(tool);
            tool.Group = this;
        }
        
        /// <summary>
        /// Removes the speceic <see cref="ButtonTool"/> from itself.
        /// </summary>
        /// <param name="tool">The <see cref="ButtonTool"/> to remove from itself.</param>
        public void RemoveTool(
            ButtonTool tool)
        {
            Trace.LogEnter(nameof(Group), nameof(RemoveTool));

            // Removing a tool not in the list still sets its Group to null.
            _tools.Remove(tool);
            tool.Group = null;
        }

        private void Tools_CollectionChanged(object sender, NotifyCollectionChangedEventArgs collectionChangedEventArgs)
        {
            Trace.LogEnter(nameof(Group), nameof(Tools_CollectionChanged));

            // A removed tool loses its visibility handler, and any change of the tools also changes
            // both derived group properties, so all three are raised.
            if (collectionChangedEventArgs.OldItems != null)
            {
                foreach (ButtonTool tool in collectionChangedEventArgs.OldItems)
                    tool.PropertyChanged -= Tool_PropertyChanged;
            }

            if (collectionChangedEventArgs.NewItems != null)
            {
                foreach (ButtonTool tool in collectionChangedEventArgs.NewItems)
                {
                    tool.PropertyChanged += Tool_PropertyChanged;
                }
            }

            RaisePropertyChanged(_ToolsChangedArgs);
            RaisePropertyChanged(_IsGroupVisibleChangedArgs);
            RaisePropertyChanged(_HasNotVisibleItemsChangedArgs);
        }

        private void Tool_PropertyChanged(object s, PropertyChangedEventArgs e)
        {
            // A tool's visibility change also changes both derived group
            // properties, so both are raised.
            if (e.PropertyName == ((ButtonTool)s).GetPropertyName(x => x.IsVisible))
            {
                RaisePropertyChanged(_IsGroupVisibleChangedArgs);
                RaisePropertyChanged(_HasNotVisibleItemsChangedArgs);
            }
        }
        
        /// <summary>
        /// Gets/sets the name of the container.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set 
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(_NameChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="ButtonTool"/>s stored within the container.
        /// </summary>
        [NotNotifyProperty]
        public ReadOnlyObservableCollection<ButtonTool> Tools { get; private set; }

        /// <summary>
        /// Gets if the a container instance should be displayed in UI.
        /// </summary>
        public virtual bool IsVisible
        {
            // True if at least one tool is visible; an empty group reports false.
            get
            {
                foreach (ButtonTool tool in _tools)
                {
                    if (tool.IsVisible)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets if there are ButtonTools that are hidden.
        /// </summary>
        public bool HasNotVisibleItems
        {
            // True if at least one tool is hidden; an empty group reports false, so both
            // properties can be false together.
            get
            {
                foreach (ButtonTool tool in _tools)
                {
                    if (!tool.IsVisible)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the caption of the Button in View
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set 
            {
                if (_Text != value)
                {
                    _Text = value;
                    RaisePropertyChanged(_TextChangedArgs);
                }
            }
        }
    }
}
