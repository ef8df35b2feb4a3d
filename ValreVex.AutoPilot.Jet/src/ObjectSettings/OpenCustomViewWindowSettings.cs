using System.IO;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Opens a custom view file either in a window or in the AutoPilot view.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.OpenCustomView, "Open Custom View")]
    [SupportedRemoteControl(TargetSystems.JetNative)]
    public class OpenCustomViewWindowSettings : CustomViewSettingsBase
    {
        private const int DEFAULT_TOP = 100;
        private const int DEFAULT_LEFT = 100;
        private const int DEFAULT_WIDTH = 300;
        private const int DEFAULT_HEIGHT = 200;
        private const CustomViewWindowState DEFAULT_WINDOW_STATE = CustomViewWindowState.Normal;

        [FlowchartObjectProperty(1, "Window State", FlowchartObjectPropertyType.WindowState)]
        public CustomViewWindowState WindowState { get; set; }

        /// <summary>
        /// Left and Top may be negative, while Width and Height must be zero or more.
        /// </summary>
        [FlowchartObjectProperty(2, "Left", FlowchartObjectPropertyType.Integer, int.MinValue, int.MaxValue, "px")]
        public int Left { get; set; }

        [FlowchartObjectProperty(3, "Top", FlowchartObjectPropertyType.Integer, int.MinValue, int.MaxValue, "px")]
        public int Top { get; set; }

        [FlowchartObjectProperty(4, "Width", FlowchartObjectPropertyType.Integer, 0, int.MaxValue, "px")]
        public int Width { get; set; }

        [FlowchartObjectProperty(5, "Height", FlowchartObjectPropertyType.Integer, 0, int.MaxValue, "px")]
        public int Height { get; set; }

        [FlowchartObjectProperty(6, "", FlowchartObjectPropertyType.ShowCustomView)]
        public bool ShowCustomView { get; set; }

        /// <summary>
        /// Defaults give a normal window at (100,100) that is 300 by 200 pixels.
        /// </summary>
        public OpenCustomViewWindowSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
            WindowState = DEFAULT_WINDOW_STATE;

            Top = DEFAULT_TOP;
            Left = DEFAULT_LEFT;
            Width = DEFAULT_WIDTH;
            Height = DEFAULT_HEIGHT;
        }

        public override string GetDescription()
        {
            switch(WindowState)
            {
                case CustomViewWindowState.Minimized:
                case CustomViewWindowState.Maximized:
                    // The enum name, such as "Minimized", is placed directly into the text.
                    return string.Format("Open {0} {1}", Path.GetFileNameWithoutExtension(this.CustomViewFile), this.WindowState.ToString());

                case CustomViewWindowState.AutoPilotView:
                    return string.Format("Open {0} in the AutoPilot View", Path.GetFileNameWithoutExtension(this.CustomViewFile));

                case CustomViewWindowState.Normal:
                default:
                    // The text lists Top before Left, then Width and Height as the second pair,
                    // which are sizes rather than an end corner.
                    return string.Format("Open {0} in a window at ({1},{2}) to ({3},{4})", Path.GetFileNameWithoutExtension(this.CustomViewFile), this.Top, this.Left, this.Width, this.Height);
            }
        }
    }
}
