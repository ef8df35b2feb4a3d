using System;
using ValreVex.Core;

namespace ValreVex.AutoPilot.Jet.Design.Controls
{
    /// <summary>The kind of designer block a class draws; saved with the block to rebuild it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class FlowchartControlTypeAttribute : Attribute, IDefinesConstructorDictionaryKey<FlowchartControlType>
    {
        public FlowchartControlTypeAttribute(FlowchartControlType controlType)
        {
            DictionaryKey = controlType;
        }

        public FlowchartControlType DictionaryKey { get; private set; }
    }
}
