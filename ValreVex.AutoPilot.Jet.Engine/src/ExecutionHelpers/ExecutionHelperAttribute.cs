/*
 * Class attribute that tags an execution helper with the flowchart object type it handles, and
 * exposes that type as DictionaryKey through IDefinesConstructorDictionaryKey.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;
using ValreVex.Core;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecutionHelperAttribute : Attribute, IDefinesConstructorDictionaryKey<FlowchartSettingsObjectType>
    {
        public ExecutionHelperAttribute(FlowchartSettingsObjectType dictionaryKey)
        {
            DictionaryKey = dictionaryKey;
        }

        public FlowchartSettingsObjectType DictionaryKey { get; private set; }
    }
}
