using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Names the kind of unit a unit class stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class KnownUnitAttribute : Attribute
    {
        public KnownUnitAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
