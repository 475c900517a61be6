/*
 * Runs the tool types once, end to end, on the console, with log4net also writing to the console.
 * Each numbered step prints a heading, then builds or changes tools. One shared handler prints
 * every property change, so the order of the output lines shows which assignments raised events.
 * Later steps reuse earlier objects: the Open tool feeds a button, the group and the container,
 * and the Save button's command tool is bound to a Document.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Repository;
using SpExec.Common.Tools;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace Example
{
    enum Functionality { Open, Save }

    /// <summary>
    /// Always executable and never raises CanExecuteChanged, so the empty accessors simply drop
    /// subscribers.
    /// </summary>
    class PrintCommand : ICommand
    {
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) { return true; }
        public void Execute(object parameter) { Console.WriteLine("   command executed with " + parameter); }
    }

    class FileGroup : Group
    {
        public FileGroup() : base("File") { }
    }

    class Document : ObservableObject
    {
        private static readonly PropertyChangedEventArgs _IsSavingChangedArgs = CreateArgs<Document>(d => d.IsSaving);
        private bool _isSaving;

        public bool IsSaving
        {
            get { return _isSaving; }
            // Raises on every set, through args built once, even when the value is unchanged.
            set { _isSaving = value; RaisePropertyChanged(_IsSavingChangedArgs); }
        }
    }

    static class Program
    {
        static void Main()
        {
            // 7. The host turns logging on; every call below writes its entry line after one banner.
            ILoggerRepository repository = LogManager.GetRepository(typeof(Tool).Assembly);
            BasicConfigurator.Configure(repository);
            // One handler serves the tool, the button and the group, so each line names only the
            // property, not the sender.
            PropertyChangedEventHandler print = (s, e) => Console.WriteLine("   changed: " + e.PropertyName);

            Console.WriteLine("1. Tool text and tooltips");
            // "report.doc" becomes the CommandParameter; the tooltip prints as "Open", the text
            // without the underscore and the dots.
            CommandTool open = new CommandTool(Functionality.Open, "_Open...", new PrintCommand(), "report.doc");
            Console.WriteLine("   text '" + open.Text + "', tooltip '" + open.ToolTipText + "'");
            open.PropertyChanged += print;
            // Same text as the constructor gave, so nothing prints; the next line prints "changed:
            // Text".
            open.Text = "_Open...";
            open.Text = "_Load...";

            Console.WriteLine("2. Command tool");
            open.Command.Execute(open.CommandParameter);
            // The first assignment raises IsGoingOn once; the repeat raises nothing.
            open.IsGoingOn = true;
            open.IsGoingOn = true;

            Console.WriteLine("3. Button tool");
            // Takes the ID and text of open; the Save button below gets its own text instead.
            ButtonTool openButton = new ButtonTool(open);
            ButtonTool saveButton = new ButtonTool(new CommandTool(Functionality.Save, "_Save", new PrintCommand()), "Save _as...");
            Console.WriteLine("   " + openButton.ID + " '" + openButton.Text + "', " + saveButton.ID + " '" + saveButton.Text + "'");
            openButton.PropertyChanged += print;
            // As with IsGoingOn, only the first true prints a change.
            openButton.IsVisible = true;
            openButton.IsVisible = true;

            Console.WriteLine("4. Busy state that follows a property");
            Document document = new Document();
            // Returns the same command tool, so save is saveButton.CommandTool; it prints busy
            // False, then True once IsSaving is set.
            CommandTool save = saveButton.CommandTool.AttachIsGoingOnToProperty(document, d => d.IsSaving, d => d.IsSaving);
            Console.WriteLine("   busy " + save.IsGoingOn);
            document.IsSaving = true;
            Console.WriteLine("   busy " + save.IsGoingOn);

            Console.WriteLine("5. Groups of buttons");
            FileGroup group = new FileGroup();
            group.PropertyChanged += print;
            // Each add prints Tools, IsVisible and HasNotVisibleItems; with open visible and save
            // hidden, the line reads 2 tools, visible True, has hidden True.
            group.AddTool(openButton);
            group.AddTool(saveButton);
            Console.WriteLine("   " + group.Tools.Count + " tools, visible " + group.IsVisible + ", has hidden " + group.HasNotVisibleItems);
            saveButton.IsVisible = true;
            group.RemoveTool(saveButton);
            group.Text = "_File";

            Console.WriteLine("6. Tool container");
            ToolContainer<CommandTool> container = new ToolContainer<CommandTool>();
            container.Add(open);
            Console.WriteLine("   found '" + container[Functionality.Open].Text + "'");
            try
            {
                // Same ID as open, so Add throws ArgumentException.
                container.Add(new CommandTool(Functionality.Open, "_Open again", new PrintCommand()));
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("   refused: " + e.Message);
            }

            Console.WriteLine("7. With the level at Info, no entry lines follow");
            // Entry lines are written at Debug, below Info, so the constructor below writes
            // nothing.
            repository.Threshold = Level.Info;
            new ToolContainer<ButtonTool>();
        }
    }
}
