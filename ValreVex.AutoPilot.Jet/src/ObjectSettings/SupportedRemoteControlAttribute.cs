using System;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// The target systems (Jet itself, unit macros) on which an object of these settings can run;
    /// the designer offers the object only for those.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class SupportedRemoteControlAttribute : Attribute
    {
        public SupportedRemoteControlAttribute(TargetSystems remoteControl)
        {
            RemoteControl = remoteControl;
        }

        public TargetSystems RemoteControl { get; private set; }
    }
}
