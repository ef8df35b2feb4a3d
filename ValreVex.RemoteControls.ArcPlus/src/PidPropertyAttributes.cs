using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Marks a property that reads and writes a PID of a unit: the PID parameter, its data length,
    /// the firmware versions that have it ("start" or "start-end", e.g. "5.0.2.4" or
    /// "3.0.2-3.999"; none means every version) and the value it takes by default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class PidPropertyAttribute : Attribute
    {
        public PidPropertyAttribute(PidParameter parameter)
            : this(parameter, 1)
        {
        }

        public PidPropertyAttribute(PidParameter parameter, int length)
            : this(parameter, length, (string[])null, null)
        {
        }

        public PidPropertyAttribute(PidParameter parameter, int length, string minimumVersion)
            : this(parameter, length, minimumVersion == null ? null : new string[] { minimumVersion }, null)
        {
        }

        public PidPropertyAttribute(PidParameter parameter, int length, string[] versions)
            : this(parameter, length, versions, null)
        {
        }

        public PidPropertyAttribute(PidParameter parameter, int length, string[] versions, object defaultValue)
        {
            Parameter = parameter;
            Length = length;
            Versions = versions;
            DefaultValue = defaultValue;
        }

        public PidParameter Parameter { get; private set; }

        public int Length { get; private set; }

        public string[] Versions { get; private set; }

        public object DefaultValue { get; private set; }
    }

    /// <summary>The PID of this property is registered even when not all PIDs are downloaded.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class RequiredPidPropertyAttribute : Attribute
    {
    }

    /// <summary>The PID of this property is read with a bulk get rather than on its own.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class BulkPidPropertyAttribute : Attribute
    {
    }

    /// <summary>The PID of this property is registered with its default value instead of being polled.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class AlwaysRegisterPidInitializedAttribute : Attribute
    {
    }

    /// <summary>The PID of this property is not registered for polling (it is only given defaults).</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class IgnorePidRegistrationAttribute : Attribute
    {
    }
}
