/*
 * Unit tests for the tool types, each driving a tool, button, group or container and recording the
 * names of the property changes it raises. Record subscribes a list before the changes under test,
 * so each asserted array gives both which notifications fire and their order. An assignment of an
 * unchanged value shows up as a missing entry. Document and RecordingCommand give the tools a
 * property source and a command whose calls can be checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using SpExec.Common.Tools;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Xunit;

// Trace's logger and level are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpExec.Common.Tests
{
    public enum Functionality { Open, Save }

    /// <summary>
    /// Keeps every parameter passed to Execute, in call order, so a test can compare the whole
    /// list.
    /// </summary>
    public class RecordingCommand : ICommand
    {
        public List<object> Executed = new List<object>();
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) { return true; }
        public void Execute(object parameter) { Executed.Add(parameter); }
    }

    public class FileGroup : Group
    {
        public FileGroup() : base("File") { }
    }

    /// <summary>
    /// IsSaving raises on every set; Title never raises on its own, only through RaiseTitle.
    /// </summary>
    public class Document : ObservableObject
    {
        private bool _isSaving;
        public string Title { get; set; }
        public bool IsSaving
        {
            get { return _isSaving; }
            set { _isSaving = value; RaisePropertyChanged(new PropertyChangedEventArgs(nameof(IsSaving))); }
        }
        /// <summary>
        /// Raises a name the bound tool does not follow, without changing IsSaving.
        /// </summary>
        public void RaiseTitle() { RaisePropertyChanged(new PropertyChangedEventArgs(nameof(Title))); }
    }

    public class ToolTests
    {
        /// <summary>
        /// The handler is never removed and the list fills as events arrive, so callers read it
        /// after the calls under test.
        /// </summary>
        private static List<string> Record(INotifyPropertyChanged source)
        {
            List<string> names = new List<string>();
            source.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            return names;
        }

        [Fact]
        public void Text_StripsTooltipAndNotifiesOnlyARealChange()
        {
            CommandTool tool = new CommandTool(Functionality.Open, "_Open...", new RecordingCommand());
            Assert.Equal("_Open...", tool.Text);
            // "_Open..." gives the tooltip "Open", with the underscore and trailing dots gone, and
            // a button built on the tool shows the same tooltip.
            Assert.Equal("Open", tool.BaseToolTipText);
            Assert.Equal("Open", tool.ToolTipText);
            Assert.Equal("Open", new ButtonTool(tool).ToolTipText);

            List<string> changes = Record(tool);
            // Same value as the constructor set, so no event.
            tool.Text = "_Open...";
            Assert.Empty(changes);
            tool.Text = "_Load";
            Assert.Equal(new[] { "Text" }, changes);
        }

        [Fact]
        public void CommandTool_ReachesCallersCommandWithItsParameter()
        {
            RecordingCommand command = new RecordingCommand();
            CommandTool tool = new CommandTool(Functionality.Save, "_Save", command, "report.doc");
            Assert.Equal(Functionality.Save, tool.ID);
            // Executes with the tool's own parameter, so the command receives "report.doc".
            tool.Command.Execute(tool.CommandParameter);
            Assert.Equal(new object[] { "report.doc" }, command.Executed);

            // Without a text argument the text is empty, not null.
            CommandTool bare = new CommandTool(Functionality.Open, command);
            Assert.Equal(string.Empty, bare.Text);
            Assert.Same(command, bare.Command);
            Assert.Null(new CommandTool(Functionality.Open, "_Open", command).CommandParameter);

            List<string> changes = Record(tool);
            // IsGoingOn starts false, so this raises nothing; only the first true is recorded.
            tool.IsGoingOn = false;
            tool.IsGoingOn = true;
            tool.IsGoingOn = true;
            Assert.Equal(new[] { "IsGoingOn" }, changes);
        }

        [Fact]
        public void ButtonTool_TakesCommandToolsIdAndTextOrItsOwn()
        {
            CommandTool command = new CommandTool(Functionality.Save, "_Save", new RecordingCommand());
            ButtonTool button = new ButtonTool(command);
            Assert.Equal(Functionality.Save, button.ID);
            Assert.Equal("_Save", button.Text);
            Assert.Same(command, button.CommandTool);
            // An explicit text wins over the command tool's.
            Assert.Equal("Save _as...", new ButtonTool(command, "Save _as...").Text);

            List<string> changes = Record(button);
            // Same pattern as IsGoingOn: the default is false, so only one change is recorded.
            button.IsVisible = false;
            button.IsVisible = true;
            button.IsVisible = true;
            Assert.Equal(new[] { "IsVisible" }, changes);
        }

        [Fact]
        public void AttachIsGoingOnToProperty_FollowsOnlyTheObservedProperty()
        {
            // Already saving before the binding, so AttachIsGoingOnToProperty must read the
            // current value rather than wait for an event.
            Document document = new Document { IsSaving = true };
            CommandTool tool = new CommandTool(Functionality.Save, "_Save", new RecordingCommand());

            Assert.Same(tool, tool.AttachIsGoingOnToProperty(document, d => d.IsSaving, d => d.IsSaving));
            Assert.True(tool.IsGoingOn);

            document.IsSaving = false;
            Assert.False(tool.IsGoingOn);

            // Set by hand while IsSaving is false; if the Title event made the tool re-read the
            // property, this would turn back to false.
            tool.IsGoingOn = true;
            document.RaiseTitle();
            Assert.True(tool.IsGoingOn);
        }

        [Fact]
        public void Group_KeepsToolsAndVisibilityInStep()
        {
            FileGroup group = new FileGroup();
            Assert.False(group.IsVisible);
            Assert.False(group.HasNotVisibleItems);

            List<string> changes = Record(group);
            // Both buttons share one command tool, yet the group still lists them as two items.
            CommandTool command = new CommandTool(Functionality.Open, "_Open", new RecordingCommand());
            ButtonTool open = new ButtonTool(command);
            ButtonTool save = new ButtonTool(command, "_Save");
            group.AddTool(open);
            group.AddTool(save);
            // Each AddTool raises Tools, IsVisible and HasNotVisibleItems in that order, even when
            // a visibility value stays the same.
            Assert.Equal(new[] { "Tools", "IsVisible", "HasNotVisibleItems", "Tools", "IsVisible", "HasNotVisibleItems" }, changes);
            Assert.Same(group, open.Group);
            Assert.Equal(new[] { open, save }, group.Tools);
            Assert.False(group.IsVisible);
            Assert.True(group.HasNotVisibleItems);

            changes.Clear();
            // One visible tool makes the group visible, while save still counts as hidden.
            open.IsVisible = true;
            Assert.Equal(new[] { "IsVisible", "HasNotVisibleItems" }, changes);
            Assert.True(group.IsVisible);
            Assert.True(group.HasNotVisibleItems);

            save.IsVisible = true;
            Assert.False(group.HasNotVisibleItems);

            // Removal clears the tool's Group as well as taking it out of the list.
            group.RemoveTool(save);
            Assert.Null(save.Group);
            Assert.Equal(new[] { open }, group.Tools);

            // Removing the only visible tool, and adding a visible tool to an empty group,
            // change the group's visibility and raise it.
            group.RemoveTool(open);
            changes.Clear();
            group.AddTool(save);
            Assert.True(group.IsVisible);
            Assert.Equal(new[] { "Tools", "IsVisible", "HasNotVisibleItems" }, changes);
            changes.Clear();
            group.RemoveTool(save);
            Assert.False(group.IsVisible);
            Assert.Equal(new[] { "Tools", "IsVisible", "HasNotVisibleItems" }, changes);

            changes.Clear();
            // Name and Text each raise their own name.
            group.Name = "Edit";
            group.Text = "_Edit";
            Assert.Equal(new[] { "Name", "Text" }, changes);
        }

        [Fact]
        public void ToolContainer_FindsToolByIdAndRefusesASecondWithTheSameId()
        {
            ToolContainer<CommandTool> container = new ToolContainer<CommandTool>();
            CommandTool open = new CommandTool(Functionality.Open, "_Open", new RecordingCommand());
            container.Add(open);
            Assert.Same(open, container[Functionality.Open]);

            // A second tool with the same ID is refused even though its text differs.
            Assert.Throws<ArgumentException>(
                () => container.Add(new CommandTool(Functionality.Open, "_Load", new RecordingCommand())));
        }
    }
}
