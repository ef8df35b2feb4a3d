/*
 * Marks a method as the click handler for the toolbar tool with the given key; one method may
 * carry several.
 */
using System;

namespace ValreVex.Core.UI.Toolbars
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ToolBarHandlerAttribute : Attribute
    {
        public String Key { get; private set; }

        public ToolBarHandlerAttribute(String key) { Key = key; }
    }
}
