using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

using ValreVex.AutoPilot.Logging;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Represents a managed device that can be shown on a network map.
    /// </summary>
    [CategorizedToolboxItem("Network Management", CategorizedToolboxItemAttribute.AllowedProduct.AutoPilot)]
    [HidePropertyAttribute("BackColor")]
    [HidePropertyAttribute("SizeMode")]
    [HidePropertyAttribute("Size")]
    [HidePropertyAttribute("Image")]
    [HidePropertyAttribute("BorderStyle")]
    [ToolboxBitmap(typeof(NetworkDevice), "ToolboxIcons.NetworkDevice.ico")]
    [ToolboxName("Network Device")]
    public class NetworkDevice : Picture, ISupportsPingAdaptor
    {
        /// <summary>
        /// Gets or sets the current state of the device to which the control is attached.
        /// </summary>
        /// <seealso cref="PingDeviceState"/>
        /// <seealso cref="OnColor"/>
        /// <seealso cref="OfflineColor"/>
        /// <seealso cref="MissingResponseColor"/>
        /// <seealso cref="ResponseTooLongColor"/>
        [Category("Network Device"),
         Description("The current state of the device to which the control is attached.")]
        public PingDeviceState Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                // In the designer the resolve check is skipped, so the chosen state colors show
                // even with no adaptor and nothing resolved.
                if (!DesignMode)
                {
                    // Outside the designer the state colors apply only once an adaptor is attached
                    // and resolved; until then the control shows the neutral system color,
                    // whatever state was stored.
                    if (m_adaptor == null || !m_adaptor.IsResolved)
                    {
                        BackColor = SystemColors.Control;
                        return;
                    }
                }

                // Switches on the property, which by now equals the stored field. A state not
                // listed here leaves BackColor as it was.
                switch (Value)
                {
                    case PingDeviceState.On:
                        BackColor = OnColor;
                        break;

                    case PingDeviceState.Offline:
                        BackColor = OfflineColor;
                        break;

                    case PingDeviceState.MissingResponse:
                        BackColor = MissingResponseColor;
                        break;

                    case PingDeviceState.ResponseTooLong:
                        BackColor = ResponseTooLongColor;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the default <see cref="PictureBoxSizeMode"/> for the icon representing the device.
        /// </summary>
        public override PictureBoxSizeMode GetDefaultSizeMode()
        {
            return PictureBoxSizeMode.AutoSize;
        }

        /// <summary>
        /// Gets the default <see cref="CVBorderStyle"/> for the icon representing the device.
        /// </summary>
        public override CVBorderStyle GetDefaultBorderStyle()
        {
            return CVBorderStyle.None;
        }

        /// <summary>
        /// Gets the default size for devices.
        /// </summary>
        protected override Size DefaultSize
        {
            // This 32 x 32 size is kept fixed, because OnResize does nothing and Size is hidden
            // from the designer.
            get { return new Size(32, 32); }
        }

        /// <summary>
        /// Gets the default background color for devices.
        /// </summary>
        public override Color GetDefaultBackColor()
        {
            // The idle background matches the online color, so a new control looks online in the
            // designer.
            return GetDefaultOnColor();
        }

        /// <summary>
        /// Gets or sets the type of network device attached to the control.
        /// </summary>
        /// <seealso cref="NetworkDeviceType"/>
        /// <seealso cref="GetDefaultDeviceType"/>
        /// <seealso cref="ResetDeviceType"/>
        /// <seealso cref="ShouldSerializeDeviceType"/>
        [Category("Network Device"),
         Description("The type of network device attached to the control."),
         DisplayName("Device Type")]
        public NetworkDeviceType DeviceType
        {
            get { return m_deviceType; }
            set
            {
                m_deviceType = value;

                string fileName = "";
                switch (m_deviceType)
                {
                    case NetworkDeviceType.Bridge:
                        fileName = "NetworkDeviceIcons.Bridge.ico";
                        break;

                    case NetworkDeviceType.Cloud:
                        fileName = "NetworkDeviceIcons.Cloud.ico";
                        break;

                    case NetworkDeviceType.Firewall:
                        fileName = "NetworkDeviceIcons.Firewall.ico";
                        break;

                    case NetworkDeviceType.Printer:
                        fileName = "NetworkDeviceIcons.Printer.ico";
                        break;

                    case NetworkDeviceType.Router:
                        fileName = "NetworkDeviceIcons.Router.ico";
                        break;

                    case NetworkDeviceType.Server:
                        fileName = "NetworkDeviceIcons.Server.ico";
                        break;

                    case NetworkDeviceType.Switch:
                        fileName = "NetworkDeviceIcons.Switch.ico";
                        break;

                    case NetworkDeviceType.WirelessAccessPoint:
                        fileName = "NetworkDeviceIcons.WirelessAccessPoint.ico";
                        break;

                    case NetworkDeviceType.ArcPlus:
                        fileName = "NetworkDeviceIcons.ArcPlus.ico";
                        break;

                    // Any type not listed, including Workstation, uses the workstation icon.
                    default:
                        fileName = "NetworkDeviceIcons.Workstation.ico";
                        break;
                }

                // This test always passes, because every branch, including the default, sets a
                // file name.
                if (fileName.Length > 0)
                {
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    // The icon is loaded from a manifest resource named relative to the runtime
                    // type's namespace. A subclass in another namespace would look up a different
                    // resource name.
                    Image = Image.FromStream(assembly.GetManifestResourceStream(GetType(), fileName));
                    // Zoom is set after the image so the icon scales into the fixed control size
                    // rather than keeping its native size.
                    SizeMode = PictureBoxSizeMode.Zoom;
                }

                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default network device type for the control.
        /// </summary>
        /// <seealso cref="DeviceType"/>
        public virtual NetworkDeviceType GetDefaultDeviceType()
        {
            return NetworkDeviceType.Workstation;
        }

        /// <summary>
        /// Resets the <see cref="DeviceType"/> property to its default value.
        /// </summary>
        /// <seealso cref="DeviceType"/>
        public virtual void ResetDeviceType()
        {
            DeviceType = GetDefaultDeviceType();
        }

        /// <summary>
        /// Determines if the network device should be persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeDeviceType()
        {
            return DeviceType != GetDefaultDeviceType();
        }

        /// <summary>
        /// Gets or sets the background color for the device when it is online.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultOnColor"/>
        /// <seealso cref="ResetOnColor"/>
        /// <seealso cref="ShouldSerializeOnColor"/>
        [Category("Appearance"),
         Description("The background color when the device is online."),
         DisplayName("On Color")]
        public Color OnColor
        {
            get { return m_onColor; }
            set
            {
                m_onColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default background color for the device when it is online.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="OnColor"/>
        public virtual Color GetDefaultOnColor()
        {
            return Color.Lime;
        }

        /// <summary>
        /// Resets the <see cref="OnColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="OnColor"/>
        public virtual void ResetOnColor()
        {
            OnColor = GetDefaultOnColor();
        }

        /// <summary>
        /// Determines if the background color when the device is online should be persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeOnColor()
        {
            return OnColor != GetDefaultOnColor();
        }

        /// <summary>
        /// Gets or sets the background color for the device when it is offline.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultOfflineColor"/>
        /// <seealso cref="ResetOfflineColor"/>
        /// <seealso cref="ShouldSerializeOfflineColor"/>
        [Category("Appearance"),
         Description("The background color when the device is offline."),
         DisplayName("Offline Color")]
        public Color OfflineColor
        {
            get { return m_offlineColor; }
            set
            {
                m_offlineColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default background color for the device when it is offline.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="OfflineColor"/>
        public virtual Color GetDefaultOfflineColor()
        {
            return Color.Red;
        }

        /// <summary>
        /// Resets the <see cref="OfflineColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="OfflineColor"/>
        public virtual void ResetOfflineColor()
        {
            OfflineColor = GetDefaultOfflineColor();
        }

        /// <summary>
        /// Determines if the background color when the device is offline should be persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeOfflineColor()
        {
            return OfflineColor != GetDefaultOfflineColor();
        }

        /// <summary>
        /// Gets or sets the background color for when the ping response time for the device exceeds the maximum.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultResponseTooLongColor"/>
        /// <seealso cref="ResetResponseTooLongColor"/>
        /// <seealso cref="ShouldSerializeResponseTooLongColor"/>
        [Category("Appearance"),
         Description("The background color when the ping response time for the device exceeds the maximum."),
         DisplayName("Response Too Long Color")]
        public Color ResponseTooLongColor
        {
            get { return m_responseTooLongColor; }
            set
            {
                m_responseTooLongColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default background color for the device for when the ping response time for the device exceeds the
        /// maximum.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="ResponseTooLongColor"/>
        public virtual Color GetDefaultResponseTooLongColor()
        {
            return Color.Yellow;
        }

        /// <summary>
        /// Resets the <see cref="ResponseTooLongColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="ResponseTooLongColor"/>
        public virtual void ResetResponseTooLongColor()
        {
            ResponseTooLongColor = GetDefaultResponseTooLongColor();
        }

        /// <summary>
        /// Determines if the background color when the ping response time for the device exceeds the maximum should be
        /// persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeResponseTooLongColor()
        {
            return ResponseTooLongColor != GetDefaultResponseTooLongColor();
        }

        /// <summary>
        /// Gets or sets the background color for when the device has failed to respond to some but not all recent pings.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultMissingResponseColor"/>
        /// <seealso cref="ResetMissingResponseColor"/>
        /// <seealso cref="ShouldSerializeMissingResponseColor"/>
        [Category("Appearance"),
         Description("The background color when the device has failed to respond to some but not all recent pings."),
         DisplayName("Missing Response Color")]
        public Color MissingResponseColor
        {
            get { return m_missingResponseColor; }
            set
            {
                m_missingResponseColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default background color for the device when for when the device has failed to respond to some but
        /// not all recent pings.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="MissingResponseColor"/>
        public virtual Color GetDefaultMissingResponseColor()
        {
            return Color.Orange;
        }

        /// <summary>
        /// Resets the <see cref="MissingResponseColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="MissingResponseColor"/>
        public virtual void ResetMissingResponseColor()
        {
            MissingResponseColor = GetDefaultMissingResponseColor();
        }

        /// <summary>
        /// Determines if the background color when the device has failed to respond to some but not all recent pings
        /// should be persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeMissingResponseColor()
        {
            return MissingResponseColor != GetDefaultMissingResponseColor();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkDevice"/> class.
        /// </summary>
        public NetworkDevice()
        {
            // The device type is reset first so the icon is loaded before the color defaults are
            // applied.
            ResetDeviceType();
            ResetOnColor();
            ResetOfflineColor();
            ResetMissingResponseColor();
            ResetResponseTooLongColor();
        }

        /// <summary>
        /// Prevents the control from being resized.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
        }

        /// <summary>
        /// Gets a value indicating child controls should be scaled with the parent.
        /// </summary>
        protected override bool ScaleChildren
        {
            get { return true; }
        }

        /// <summary>
        /// Cleans the resources used by this instance.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The control owns its adaptor and disposes it. Setting the property to null
            // afterwards also unhooks the event handlers through the setter.
            base.Dispose(disposing);
            if (ChannelAdaptor != null)
            {
                ChannelAdaptor.Dispose();
                ChannelAdaptor = null;
            }
        }

        /// <summary>
        /// Gets or sets a specific network device to assign to this control.
        /// </summary>
        /// <seealso cref="PingAdaptor"/>
        [Category("Network Device"),
         Description("Assigns a specific network device to this control."),
         DisplayName("Channel Adaptor"),
         DefaultValue(null)]
        public virtual PingAdaptor ChannelAdaptor
        {
            get { return m_adaptor; }
            set
            {
                // Handlers are detached from the old adaptor first, so a replaced adaptor cannot
                // keep driving this control or keep it reachable.
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged -= m_adaptor_BindingChanged;
                    m_adaptor.DataChanged -= m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged -= m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged -= m_adaptor_SourceAppearanceChanged;
                }

                m_adaptor = value;

                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += m_adaptor_BindingChanged;
                    m_adaptor.DataChanged += m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged += m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged += m_adaptor_SourceAppearanceChanged;
                }

                // Resolving after the swap makes the colors reflect the new adaptor at once. A
                // null adaptor falls back to the neutral color outside the designer.
                ResolveAdaptor();

                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets or sets the maximum response time (in ms) for a ping to be considered normal.
        /// </summary>
        /// <seealso cref="ChannelAdaptor"/>
        [Category("Network Device"),
         Description("The maximum response time (in ms) for a ping to be considered normal."),
         DisplayName("Maximum Ping Response Time"),
         DefaultValue(PingAdaptor.DefaultMaxResponseTime)]
        public virtual int MaxPingResponseTime
        {
            get
            {
                // With no adaptor, the getter reports 500, which matches the DefaultValue
                // attribute, so an unbound control is not serialized.
                if (ChannelAdaptor != null)
                    return ChannelAdaptor.MaxResponseTime;
                return PingAdaptor.DefaultMaxResponseTime;
            }
            set
            {
                // Setting a limit with no adaptor creates one. So assigning this property, even in
                // the designer, attaches a default adaptor to the control.
                if (ChannelAdaptor == null)
                    ChannelAdaptor = new PingAdaptor();
                ChannelAdaptor.MaxResponseTime = value;
            }
        }

        /// <summary>
        /// Resolves again once designer loading ends, because resolves attempted during
        /// initialization were skipped.
        /// </summary>
        protected override void OnEndInit()
        {
            base.OnEndInit();
            ResolveAdaptor();
        }

        #region Private

        /// <summary>
        /// Resolves the adaptor against this control, then reapplies the state colors for the
        /// current Value.
        /// </summary>
        private void ResolveAdaptor()
        {
            // Resolving waits while the control is still initializing, because bound properties
            // may not be loaded yet. OnEndInit calls this method again once loading ends.
            if (m_adaptor != null && !IsInitializing)
            {
                m_adaptor.Resolve(this);
            }

            // Assigning Value to itself is deliberate. It reruns the setter so the back color
            // follows the adaptor's new resolved state, even when the state did not change.
            Value = Value;
        }

        /// <summary>
        /// Copies the adaptor's state into Value and repaints when a handle exists. Runs on the UI
        /// thread only.
        /// </summary>
        private void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            // Data events can arrive after disposal has begun. Touching the control then,
            // including BeginInvoke, must be avoided.
            if (IsDisposed || Disposing)
            {
                return;
            }

            // Adaptor events may come from a background thread. The handler reposts itself to the
            // UI thread, so every later step runs there.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(m_adaptor_DataChanged), sender, e);
            }
            else
            {
                // With no window handle yet, or no form that has one, only the field is updated
                // and no colors are set. The next Value assignment, such as from ResolveAdaptor,
                // then applies the stored state.
                if (IsHandleCreated == false || FindForm() == null || FindForm().IsHandleCreated == false)
                {
                    if (m_adaptor != null)
                    {
                        m_value = m_adaptor.Value;
                    }
                    return;
                }

                if (m_adaptor != null)
                {
                    Value = m_adaptor.Value;
                }
            }
        }

        private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            OnConnectionStateChanged();
        }

        private void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveAdaptor();
        }

        private void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
        {
            // Reapplies automatic properties when the adaptor's source appearance changes. The
            // flag comes from the adaptor, so it needs a non-null adaptor.
            SetAutomaticProperties(m_adaptor.AutoSetProperties);
        }

        #endregion

        #region Fields

        private NetworkDeviceType m_deviceType;

        private Color m_onColor;

        private Color m_offlineColor;

        private Color m_responseTooLongColor;

        private Color m_missingResponseColor;

        private PingDeviceState m_value;

        private PingAdaptor m_adaptor;

        #endregion
    }

    /// <summary>
    /// Plain settings holder that mirrors the NetworkDeviceLabel properties. It contains no logic.
    /// </summary>
    public class NetworkDeviceLabelData : LabelData
    {
        public PingDeviceState Value { get; set; }

        public Color OnBackColor { get; set; }

        public Color OfflineBackColor { get; set; }

        public Color ResponseTooLongBackColor { get; set; }

        public Color MissingResponseBackColor { get; set; }

        public Color OnForeColor { get; set; }

        public Color OfflineForeColor { get; set; }

        public Color ResponseTooLongForeColor { get; set; }

        public Color MissingResponseForeColor { get; set; }

        public virtual PingAdaptor ChannelAdaptor { get; set; }

        /// <summary>
        /// This is an auto-property, so it has no 500 fallback and starts at 0, unlike the control.
        /// </summary>
        public virtual int MaxPingResponseTime { get; set; }
    };

    /// <summary>
    /// Represents a managed device that can be shown on a network map.
    /// </summary>
    [CategorizedToolboxItem("Network Management", CategorizedToolboxItemAttribute.AllowedProduct.AutoPilot)]
    [HidePropertyAttribute("ForeColor")]
    [HidePropertyAttribute("BackColor")]
    [ToolboxBitmap(typeof(NetworkDeviceLabel), "ToolboxIcons.NetworkDeviceLabel.ico")]
    [ToolboxName("Network Device Label")]
    public class NetworkDeviceLabel : Label, ISupportsPingAdaptor
    {
        /// <summary>
        /// Gets or sets the current state of the device to which the control is attached.
        /// </summary>
        /// <seealso cref="PingDeviceState"/>
        /// <seealso cref="OnBackColor"/>
        /// <seealso cref="OfflineBackColor"/>
        /// <seealso cref="MissingResponseBackColor"/>
        /// <seealso cref="ResponseTooLongBackColor"/>
        [Category("Network Device"),
         Description("The current state of the device to which the control is attached.")]
        public PingDeviceState Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                if (!DesignMode)
                {
                    // The unresolved fallback resets only BackColor. ForeColor keeps whatever the
                    // last state assigned.
                    if (m_adaptor == null || !m_adaptor.IsResolved)
                    {
                        BackColor = SystemColors.Control;
                        return;
                    }
                }

                // Back and fore colors change in pairs. A state not listed keeps both colors as
                // they are.
                switch (Value)
                {
                    case PingDeviceState.On:
                        BackColor = OnBackColor;
                        ForeColor = OnForeColor;
                        break;

                    case PingDeviceState.Offline:
                        BackColor = OfflineBackColor;
                        ForeColor = OfflineForeColor;
                        break;

                    case PingDeviceState.MissingResponse:
                        BackColor = MissingResponseBackColor;
                        ForeColor = MissingResponseForeColor;
                        break;

                    case PingDeviceState.ResponseTooLong:
                        BackColor = ResponseTooLongBackColor;
                        ForeColor = ResponseTooLongForeColor;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the default background color for for the control.
        /// </summary>
        public override Color GetDefaultBackColor()
        {
            return GetDefaultOnBackColor();
        }

        /// <summary>
        /// Gets the default foreground color for for the control.
        /// </summary>
        public override Color GetDefaultForeColor()
        {
            return GetDefaultOnForeColor();
        }

        /// <summary>
        /// Gets or sets the background color for the device when it is online.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultOnBackColor"/>
        /// <seealso cref="ResetOnBackColor"/>
        /// <seealso cref="ShouldSerializeOnBackColor"/>
        [Category("Appearance"),
         Description("The background color when the device is online."),
         DisplayName("On Background Color")]
        public Color OnBackColor
        {
            get { return m_onBackColor; }
            set
            {
                m_onBackColor = value;
                InvalidateEx();
            }
        }


        /// <summary>
        /// Gets the default background color for the device when it is online.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="OnBackColor"/>
        public virtual Color GetDefaultOnBackColor()
        {
            return Color.Lime;
        }

        /// <summary>
        /// Resets the <see cref="OnBackColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="OnBackColor"/>
        public virtual void ResetOnBackColor()
        {
            OnBackColor = GetDefaultOnBackColor();
        }

        /// <summary>
        /// Determines if the background color when the device is online should be persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeOnBackColor()
        {
            return OnBackColor != GetDefaultOnBackColor();
        }

        /// <summary>
        /// Gets or sets the background color for the device when it is offline.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultOfflineBackColor"/>
        /// <seealso cref="ResetOfflineBackColor"/>
        /// <seealso cref="ShouldSerializeOfflineBackColor"/>
        [Category("Appearance"),
         Description("The background color when the device is offline."),
         DisplayName("Offline Background Color")]
        public Color OfflineBackColor
        {
            get { return m_offlineBackColor; }
            set
            {
                m_offlineBackColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default background color for the device when it is offline.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="OfflineBackColor"/>
        public virtual Color GetDefaultOfflineBackColor()
        {
            return Color.Red;
        }

        /// <summary>
        /// Resets the <see cref="OfflineBackColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="OfflineBackColor"/>
        public virtual void ResetOfflineBackColor()
        {
            OfflineBackColor = GetDefaultOfflineBackColor();
        }

        /// <summary>
        /// Determines if the background color when the device is offline should be persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeOfflineBackColor()
        {
            return OfflineBackColor != GetDefaultOfflineBackColor();
        }

        /// <summary>
        /// Gets or sets the background color for for when the ping response time for the device exceeds the maximum.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultResponseTooLongBackColor"/>
        /// <seealso cref="ResetResponseTooLongBackColor"/>
        /// <seealso cref="ShouldSerializeResponseTooLongBackColor"/>
        [Category("Appearance"),
         Description("The background color when the ping response time for the device exceeds the maximum."),
         DisplayName("Response Too Long Background Color")]
        public Color ResponseTooLongBackColor
        {
            get { return m_responseTooLongBackColor; }
            set
            {
                m_responseTooLongBackColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default background color for the device for when the ping response time for the device exceeds the
        /// maximum.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="ResponseTooLongBackColor"/>
        public virtual Color GetDefaultResponseTooLongBackColor()
        {
            return Color.Yellow;
        }

        /// <summary>
        /// Resets the <see cref="ResponseTooLongBackColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="ResponseTooLongBackColor"/>
        public virtual void ResetResponseTooLongBackColor()
        {
            ResponseTooLongBackColor = GetDefaultResponseTooLongBackColor();
        }

        /// <summary>
        /// Determines if the background color when the ping response time for the device exceeds the maximum should be
        /// persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeResponseTooLongBackColor()
        {
            return ResponseTooLongBackColor != GetDefaultResponseTooLongBackColor();
        }

        /// <summary>
        /// Gets or sets the background color for when the device has failed to respond to some but not all recent pings.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultMissingResponseBackColor"/>
        /// <seealso cref="ResetMissingResponseBackColor"/>
        /// <seealso cref="ShouldSerializeMissingResponseBackColor"/>
        [Category("Appearance"),
         Description("The background color when the device has failed to respond to some but not all recent pings."),
         DisplayName("Missing Response Background Color")]
        public Color MissingResponseBackColor
        {
            get { return m_missingResponseBackColor; }
            set
            {
                m_missingResponseBackColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default background color for the device when for when the device has failed to respond to some but
        /// not all recent pings.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="MissingResponseBackColor"/>
        public virtual Color GetDefaultMissingResponseBackColor()
        {
            return Color.Orange;
        }

        /// <summary>
        /// Resets the <see cref="MissingResponseBackColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="MissingResponseBackColor"/>
        public virtual void ResetMissingResponseBackColor()
        {
            MissingResponseBackColor = GetDefaultMissingResponseBackColor();
        }

        /// <summary>
        /// Determines if the background color when the device has failed to respond to some but not all recent pings
        /// should be persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeMissingResponseBackColor()
        {
            return MissingResponseBackColor != GetDefaultMissingResponseBackColor();
        }

        /// <summary>
        /// Gets or sets the caption color for the device when it is online.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultOnForeColor"/>
        /// <seealso cref="ResetOnForeColor"/>
        /// <seealso cref="ShouldSerializeOnForeColor"/>
        [Category("Appearance"),
         Description("The caption color when the device is online."),
         DisplayName("On Foreground Color")]
        public Color OnForeColor
        {
            get { return m_onForeColor; }
            set
            {
                m_onForeColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default caption color for the device when it is online.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="OnForeColor"/>
        public virtual Color GetDefaultOnForeColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Resets the <see cref="OnForeColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="OnForeColor"/>
        public virtual void ResetOnForeColor()
        {
            OnForeColor = GetDefaultOnForeColor();
        }

        /// <summary>
        /// Determines if the caption color when the device is online should be persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeOnForeColor()
        {
            return OnForeColor != GetDefaultOnForeColor();
        }

        /// <summary>
        /// Gets or sets the caption color for the device when it is offline.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultOfflineForeColor"/>
        /// <seealso cref="ResetOfflineForeColor"/>
        /// <seealso cref="ShouldSerializeOfflineForeColor"/>
        [Category("Appearance"),
         Description("The caption color when the device is offline."),
         DisplayName("Offline Foreground Color")]
        public Color OfflineForeColor
        {
            get { return m_offlineForeColor; }
            set
            {
                m_offlineForeColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default caption color for the device when it is offline.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="OfflineForeColor"/>
        public virtual Color GetDefaultOfflineForeColor()
        {
            return Color.White;
        }

        /// <summary>
        /// Resets the <see cref="OfflineForeColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="OfflineForeColor"/>
        public virtual void ResetOfflineForeColor()
        {
            OfflineForeColor = GetDefaultOfflineForeColor();
        }

        /// <summary>
        /// Determines if the caption color when the device is offline should be persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeOfflineForeColor()
        {
            return OfflineForeColor != GetDefaultOfflineForeColor();
        }

        /// <summary>
        /// Gets or sets the caption color for when the ping response time for the device exceeds the maximum.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultResponseTooLongForeColor"/>
        /// <seealso cref="ResetResponseTooLongForeColor"/>
        /// <seealso cref="ShouldSerializeResponseTooLongForeColor"/>
        [Category("Appearance"),
         Description("The caption color when the ping response time for the device exceeds the maximum."),
         DisplayName("Response Too Long Foreground Color")]
        public Color ResponseTooLongForeColor
        {
            get { return m_responseTooLongForeColor; }
            set
            {
                m_responseTooLongForeColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default caption color for the device for when the ping response time for the device exceeds the
        /// maximum.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="ResponseTooLongForeColor"/>
        public virtual Color GetDefaultResponseTooLongForeColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Resets the <see cref="ResponseTooLongForeColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="ResponseTooLongForeColor"/>
        public virtual void ResetResponseTooLongForeColor()
        {
            ResponseTooLongForeColor = GetDefaultResponseTooLongForeColor();
        }

        /// <summary>
        /// Determines if the caption color when the ping response time for the device exceeds the maximum should be
        /// persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeResponseTooLongForeColor()
        {
            return ResponseTooLongForeColor != GetDefaultResponseTooLongForeColor();
        }

        /// <summary>
        /// Gets or sets the caption color for when the device has failed to respond to some but not all recent pings.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="GetDefaultMissingResponseForeColor"/>
        /// <seealso cref="ResetMissingResponseForeColor"/>
        /// <seealso cref="ShouldSerializeMissingResponseForeColor"/>
        [Category("Appearance"),
         Description("The caption color when the device has failed to respond to some but not all recent pings."),
         DisplayName("Missing Response Foreground Color")]
        public Color MissingResponseForeColor
        {
            get { return m_missingResponseForeColor; }
            set
            {
                m_missingResponseForeColor = value;
                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets the default caption color for the device when for when the device has failed to respond to some but
        /// not all recent pings.
        /// </summary>
        /// <seealso cref="Color"/>
        /// <seealso cref="MissingResponseForeColor"/>
        public virtual Color GetDefaultMissingResponseForeColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Resets the <see cref="MissingResponseForeColor"/> property to its default value.
        /// </summary>
        /// <seealso cref="MissingResponseForeColor"/>
        public virtual void ResetMissingResponseForeColor()
        {
            MissingResponseForeColor = GetDefaultMissingResponseForeColor();
        }

        /// <summary>
        /// Determines if the caption color when the device has failed to respond to some but not all recent pings
        /// should be persisted to disk.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value of the property is different from the default value; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool ShouldSerializeMissingResponseForeColor()
        {
            return MissingResponseForeColor != GetDefaultMissingResponseForeColor();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkDeviceLabel"/> class.
        /// </summary>
        public NetworkDeviceLabel()
        {            
            // Back colors are reset first, then fore colors. Every reset only stores a value and
            // repaints, so their order does not matter.
            ResetOnBackColor();
            ResetOfflineBackColor();
            ResetMissingResponseBackColor();
            ResetResponseTooLongBackColor();
            
            ResetOnForeColor();
            ResetOfflineForeColor();
            ResetMissingResponseForeColor();
            ResetResponseTooLongForeColor();
        }

        /// <summary>
        /// Sets the text property to the name of the unit measured by the device.
        /// </summary>
        /// <param name="b">
        /// <value>true</value> to cause the properties to be set to the values of the related properties of the
        /// <see cref="ISupportsPingAdaptor.ChannelAdaptor"/>; <value>false</value> to prevent the changing of the
        /// affected properties.
        /// </param>
        protected override void SetAutomaticProperties(bool b)
        {
            // The caption follows the adaptor's unit name, and a null adaptor passes null. The
            // argument b is ignored; AutomaticallySetRelatedProperties is read instead.
            if (ChannelAdaptor != null)
                SetAutomaticProperty(nameof(Caption), ChannelAdaptor.UnitName, AutomaticallySetRelatedProperties);
            else
                SetAutomaticProperty(nameof(Caption), null, AutomaticallySetRelatedProperties);
        }

        /// <summary>
        /// Cleans the resources used by this instance.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Disposes the adaptor this label owns. Clearing it through the setter unhooks its
            // handlers.
            if (ChannelAdaptor != null)
            {
                ChannelAdaptor.Dispose();
                ChannelAdaptor = null;
            }
        }

        /// <summary>
        /// Gets or sets a specific network device to assign to this control.
        /// </summary>
        /// <seealso cref="PingAdaptor"/>
        [Category("Network Device"),
         Description("Assigns a specific network device to this control."),
         DisplayName("Channel Adaptor"),
         DefaultValue(null)]
        public virtual PingAdaptor ChannelAdaptor
        {
            get { return m_adaptor; }
            set
            {
                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged -= m_adaptor_BindingChanged;
                    m_adaptor.DataChanged -= m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged -= m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged -= m_adaptor_SourceAppearanceChanged;
                }

                m_adaptor = value;

                if (m_adaptor != null)
                {
                    m_adaptor.BindingChanged += m_adaptor_BindingChanged;
                    m_adaptor.DataChanged += m_adaptor_DataChanged;
                    m_adaptor.ConnectionStateChanged += m_adaptor_ConnectionStateChanged;
                    m_adaptor.SourceAppearanceChanged += m_adaptor_SourceAppearanceChanged;
                }

                ResolveAdaptor();

                InvalidateEx();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the label should automatically adjust its properties with the changes made
        /// to the associated <see cref="ChannelAdaptor"/>.
        /// </summary>
        /// <value>
        /// true if the control should automatically change its properties to track changes to the associated
        /// <see cref="ChannelAdaptor"/>; otherwise, false.  The default is <value>false</value>.
        /// </value>
        /// <seealso cref="PingAdaptor"/>
        [Category("Network Device"),
         Description("Set to true to automatically assign parameters from the channel adaptor to the related properties."),
         DisplayName("Automatically Set Related Properties"),
         DefaultValue(false)]
        public bool AutomaticallySetRelatedProperties
        {
            // This returns false whenever no adaptor is attached.
            get { return m_adaptor != null && m_adaptor.AutoSetProperties; }
            set
            {
                // Setting the flag with no adaptor attached does nothing and is lost, so attach an
                // adaptor first.
                if (m_adaptor != null)
                {
                    m_adaptor.AutoSetProperties = value;
                    ResolveAdaptor();
                    InvalidateEx();
                }
            }
        }

        /// <summary>
        /// Has the same fallback and auto-creation as the device control. The value is stored on
        /// the adaptor, not on the label.
        /// </summary>
        [Category("Network Device"),
         Description("The maximum response time (in ms) for a ping to be considered normal."),
         DefaultValue(PingAdaptor.DefaultMaxResponseTime)]
        public virtual int MaxPingResponseTime
        {
            get
            {
                if (ChannelAdaptor != null)
                    return ChannelAdaptor.MaxResponseTime;
                return PingAdaptor.DefaultMaxResponseTime;
            }
            set
            {
                if (ChannelAdaptor == null)
                    ChannelAdaptor = new PingAdaptor();
                ChannelAdaptor.MaxResponseTime = value;
            }
        }

        protected override void OnEndInit()
        {
            base.OnEndInit();
            ResolveAdaptor();
        }

        #region Private

        private void ResolveAdaptor()
        {
            if (m_adaptor != null && !IsInitializing)
            {
                m_adaptor.Resolve(this);
                // The label also reapplies its automatic caption after each resolve. The device
                // control does not do this.
                SetAutomaticProperties(m_adaptor.AutoSetProperties);
            }
            else if (!IsInitializing)
                SetAutomaticProperties(false);

            Value = Value;
        }

        private void m_adaptor_DataChanged(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(m_adaptor_DataChanged), sender, e);
            }
            else
            {
                // Before the handle exists, only the field is stored. The colors are applied
                // later, when ResolveAdaptor reassigns Value.
                if (IsHandleCreated == false || FindForm() == null || FindForm().IsHandleCreated == false)
                {
                    if (m_adaptor != null)
                    {
                        m_value = m_adaptor.Value;
                    }
                    return;
                }

                if (m_adaptor != null)
                {
                    Value = m_adaptor.Value;
                }
            }
        }

        private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
        {
            OnConnectionStateChanged();
        }

        private void m_adaptor_BindingChanged(object sender, EventArgs e)
        {
            ResolveAdaptor();
        }

        private void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
        {
            SetAutomaticProperties(m_adaptor.AutoSetProperties);
        }

        #endregion

        #region Fields

        private Color m_onBackColor;

        private Color m_offlineBackColor;

        private Color m_responseTooLongBackColor;

        private Color m_missingResponseBackColor;

        private Color m_onForeColor;

        private Color m_offlineForeColor;

        private Color m_responseTooLongForeColor;

        private Color m_missingResponseForeColor;

        private PingDeviceState m_value;

        private PingAdaptor m_adaptor;

        #endregion
    }
}
