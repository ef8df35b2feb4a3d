using ValreVex.AutoPilot.Framework;
using System.IO;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// JetNative only. The description shows the custom view file name without its folder or
    /// extension.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.CloseCustomView, "Close Custom View")]
    [SupportedRemoteControl(TargetSystems.JetNative)]
    public class CloseCustomViewWindowSettings : CustomViewSettingsBase
    {
        public CloseCustomViewWindowSettings(ActiveFlowchart myFlowchart) : base(myFlowchart) { }

        public override string GetDescription()
        {
            // A null or empty CustomViewFile gives an empty name, so the description reads just
            // "Close ".
            return string.Format("Close {0}", Path.GetFileNameWithoutExtension(CustomViewFile));
        }
    }
}
