using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;


namespace ValreVex.AutoPilot.Jet.Design
{
  /// <summary>
  /// List item for an object type that can be added to a flowchart
  /// </summary>
  internal class ObjectTypeListItem
  {
    public ObjectTypeListItem(FlowchartSettingsTypeAttribute attr, Type type)
    {
      Description = attr.Description;
      Type = type;
      SettingsType = attr.SettingsType;
      SupportedTargets = ReadSupportedTargets(type);
    }

    /// <summary>
    /// Gets the supported target monitor/controller
    /// </summary>
    private TargetSystems ReadSupportedTargets(Type type)
    {
      // Default to supporting all targets
      TargetSystems supportedTargets = TargetSystems.ArcPlusMonitor | TargetSystems.ArcPlusController
        | TargetSystems.ArcSoloMonitor | TargetSystems.ArcSoloController;

      // Get the supported target monitor/controller for this object type
      object[] attrs = type.GetCustomAttributes(typeof(SupportedRemoteControlAttribute), false);
      // Inherited attributes are not read, so a derived type without its own attribute supports
      // all targets. Only the first attribute is used.
      if (attrs.Length > 0)
      {
        // The attribute's flags replace the all-targets default rather than being combined with
        // it.
        supportedTargets = ((SupportedRemoteControlAttribute)attrs[0]).RemoteControl;
      }

      return supportedTargets;
    }

    /// <summary>
    /// Gets the description of the item
    /// </summary>
    public string Description
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the type of object represented by this list item
    /// </summary>
    public Type Type
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the settings type of the flowchart object
    /// </summary>
    public FlowchartSettingsObjectType SettingsType
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the targets that this object can be assigned to (that is, the types of Jet remotes
    /// that support this operation)
    /// </summary>
    public TargetSystems SupportedTargets
    {
      get;
      private set;
    }

    /// <summary>
    /// Converts the item to a string
    /// </summary>
    public override string ToString()
    {
      // Windows Forms list controls show this text for each item.
      return Description;
    }

    /// <summary>
    /// Create a new instance of the associated settings object
    /// </summary>
    public IFlowchartObjectSettings CreateSettings(ActiveFlowchart flowchart)
    {
      Type[] parameterTypes = new Type[1] { typeof(ActiveFlowchart) };
      // The type must declare a public constructor taking exactly one ActiveFlowchart;
      // GetConstructor returns null otherwise, and the Invoke below then fails.
      System.Reflection.ConstructorInfo ci = Type.GetConstructor(parameterTypes);
      Object[] parameters = new Object[1] { flowchart };

      // The cast throws InvalidCastException unless the type implements IFlowchartObjectSettings.
      // Each call builds a new settings object bound to the given flowchart.
      return (IFlowchartObjectSettings)ci.Invoke(parameters);
    }
  }
}
