using System;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// The SettingsType key registers the class in the constructor dictionary, so each key must be
    /// used by only one class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FlowchartSettingsTypeAttribute : Attribute, IDefinesConstructorDictionaryKey<FlowchartSettingsObjectType>
    {
        public FlowchartObjectType ObjectType { get; private set; }

        public FlowchartSettingsObjectType SettingsType { get; private set; }

        public string Description { get; private set; }

        public FlowchartSettingsTypeAttribute(FlowchartObjectType objectType, FlowchartSettingsObjectType settingsType, string description)
        {
            ObjectType = objectType;
            SettingsType = settingsType;
            Description = description;
        }

        public FlowchartSettingsObjectType DictionaryKey
        {
            get { return this.SettingsType; }
        }
    }
}
