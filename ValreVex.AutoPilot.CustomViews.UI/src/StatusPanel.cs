using System.ComponentModel;
using System.Drawing;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Provides a way to display a status condition as an LED style panel.
    /// </summary>
    [ HideProperty(nameof(AntiAliased)), HideProperty(nameof(BorderStyle)), 
       HideProperty(nameof(Font)), HideProperty(nameof(ForeColor)), 
       HideProperty(nameof(CommandAction)), HideProperty(nameof(CommandAdaptor)), 
       HideProperty(nameof(RequireCtrlClick)), HideProperty(nameof(VerificationMessage)),
       HideProperty(nameof(BackColor)),
       ToolboxBitmap(typeof(StatusPanel), "ToolboxIcons.StatusPanel.ico"), ToolboxName("Status Panel")]
    public class StatusPanel : LedBase,
        ValreVex.AutoPilot.CustomViews.UI.ISupportsStatusChannelAdaptor
    {
        /// <summary>
        /// Gets the default size of the control.
        /// </summary>
        protected override Size DefaultSize => new Size(200, 200);

        /// <summary>
        /// Gets the default value for the OnColor property.
        /// </summary>
        /// <returns></returns>
        public override Color GetDefaultOnColor()
        {
            // The panel defaults to system colours instead of the line's lime and red.
            return SystemColors.Control;
        }


        /// <summary>
        /// Gets the default value for the OffColor property.
        /// </summary>
        /// <returns>The default off color</returns>
        public override Color GetDefaultOffColor()
        {
            return SystemColors.ControlDark;
        }

        /// <summary>
        /// Gets a value indicating that the Auto Off Color feature should be disabled by default.
        /// </summary>
        /// <returns>The default auto off color value</returns>
        public override bool GetDefaultAutoOffColor()
        {
            // Auto off colour is off by default, so OffColor stays independent of OnColor.
            return false;
        }

        /// <summary>
        /// Gets a value indicating that the Anti-alias feature is disabled by default
        /// </summary>
        /// <returns></returns>
        public override bool GetDefaultAntiAliased()
        {
            return false;
        }


        /// <summary>
        /// Gets or sets the color used when the panel is drawn in the On state.
        /// </summary>
        [Category("Appearance"), DisplayName("On Color"), Description("The color used to fill the panel when the value is True (On).")]
        public override Color OnColor
        {
            get => base.OnColor;
            set => base.OnColor = value;
        }

        /// <summary>
        /// Gets or sets the color used when the panel is drawn in the Off state.
        /// </summary>
        [Category("Appearance"), DisplayName("Off Color"), Description("The color used to fill the panel when the value is False (Off).")]
        public override Color OffColor
        {
            get => base.OffColor;
            set => base.OffColor = value;
        }
        
        /// <summary>
        /// Gets or sets whether the OffColor property should be automatically calculated as a dim shade of the OnColor property.
        /// </summary>
        [Category("Appearance"), DisplayName("Auto Off Color"), Description("Automatically sets the off color to a dim shade of the on color.")]
        public override bool AutoOffColor
        {
            get => base.AutoOffColor; 
            set => base.AutoOffColor = value;
        }

        /// <summary>
        /// Gets or sets the value of the panel.
        /// </summary>
        [Category("Status"), Description("The current value of the status condition to which this control is attached.")]
        public override bool Value
        {
            get => base.Value; 
            // Visibility is applied again after the base setter, so the panel hides itself by
            // state.
            set {  base.Value = value;  HandleVisibility(); }
        }


        /// <summary>
        /// Gets or sets the status channel adaptor assigned to this control.
        /// </summary>
        [Category("Status"), Description("Assigns a specific status condition to this control."), DisplayName("Channel Adaptor")]
        public override StatusChannelAdaptor ChannelAdaptor
        {
            get => base.ChannelAdaptor; 
            set => base.ChannelAdaptor = value;
        }

        /// <summary>
        /// Gets or sets whether the status panel should rely on the channel adaptor for appearance properties.
        /// </summary>
        [Category("Status"), Description("Set to true to automatically assign parameters from the channel adaptor to the related properties."),
         DisplayName("Automatically Set Related Properties"), DefaultValue(false)]
        public override bool AutomaticallySetRelatedProperties
        {
            get => base.AutomaticallySetRelatedProperties;
            set => base.AutomaticallySetRelatedProperties = value;

        }

        /// <summary>
        /// Gets whether the control is connected.
        /// </summary>
        public override bool IsConnected => (this.ChannelAdaptor != null) && (this.ChannelAdaptor.IsConnected);

        /// <summary>
        /// Gets whether the control is muted.
        /// </summary>
        public override bool IsMuted => (this.ChannelAdaptor != null) && (this.ChannelAdaptor.IsMuted);

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        public StatusPanel()
        {
        }

        /// <summary>
        /// Draws the panel.
        /// </summary>
        /// <param name="e">The graphics events args.</param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Base painting runs first, then the whole client area is covered with the state
            // colour.
            base.OnPaint(e);
            // The colour is picked from Value at paint time, so any change to Value, OnColor or
            // OffColor shows after the next repaint.
            Color pntcolor = ((Value == true) ? OnColor : OffColor);
            // The brush is disposed after each paint; AdjustColor is applied on top of the getter.
            using (SolidBrush b = new SolidBrush(AdjustColor(pntcolor)))
            {
                //Draw in this color
                e.Graphics.FillRectangle(b, 0, 0, Width, Height);
            }
        }
    }
}
