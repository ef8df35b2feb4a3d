using System;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Names a property that the custom view editor leaves out of a component's property grid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class HidePropertyAttribute : Attribute
    {
        public HidePropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
