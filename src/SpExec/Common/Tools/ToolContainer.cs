using System.Collections.Generic;
using System;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Common.Tools
{
    /// <summary>
    /// Specifies the <see cref="Dictionary{TKey,TValue}"/> that is used to store instances of the <see cref="System.Windows.Input.ICommand"/>
    /// implementations
    /// </summary>
    /// <typeparam name="ToolType">The type of the instance.</typeparam>
    public class ToolContainer<ToolType> : Dictionary<Enum, ToolType> where ToolType : Tool
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolContainer{ToolType}"/> class.
        /// </summary>
        public ToolContainer()
        {
            Trace.LogEnter("ToolContainer<ToolType>", "ToolContainer");
        }

        /// <summary>
        /// Stores a specific instance of the <see cref="Tool"/> type.
        /// </summary>
        /// <param name="tool">The tool to store.</param>
        public void Add(ToolType tool)
        {
            Trace.LogEnter("ToolContainer<ToolType>", nameof(Add));

            // The key is the tool's ID; adding a second tool with the same ID throws
            // ArgumentException, and a null ID throws ArgumentNullException.
            base.Add(tool.ID, tool);
        }
    }
}
