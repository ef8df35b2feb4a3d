/*
 * Binds a meter display to either a channel on a remote unit or a virtual channel, chosen by
 * MeterSourceType, and keeps Value and the online state current. Resolve finds the source and
 * subscribes to its events, the handlers copy each reading into Value and raise OnDataChanged or
 * OnConnectionStateChanged, and Dispose removes the same subscriptions. The meter settings read
 * from the resolved Meter and fall back to fixed defaults without one. MeterChannelAdaptorEditor
 * edits the binding in a modal dialog and returns a newly built adaptor on OK.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.AutoPilot.Jet;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.Jet.ObjectModel;
using Newtonsoft.Json;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Property grids edit this type through MeterChannelAdaptorEditor, which replaces the whole
    /// adaptor instead of editing its fields.
    /// </summary>
    [Editor(typeof(MeterChannelAdaptorEditor), typeof(UITypeEditor))]
    public class MeterChannelAdaptor : ChannelAdaptor
    {

        #region variables
        /// <summary>
        /// Decides whether Resolve, ToString and Dispose take the remote unit branch or the virtual
        /// channel branch.
        /// </summary>
        private MeterSourceType m_meterSourceType;
        #endregion

        #region constructors

        public MeterChannelAdaptor()
            : base()
        {
        }

        public MeterChannelAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties)
            : base(networkName, unitNumber, channelNumber, autoSetProperties)
        {
        }


        public MeterChannelAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties, MeterSourceType meterSourceType)
            : base(networkName, unitNumber, channelNumber, autoSetProperties)
        {
            // Assigned before FixPath because FixPath branches on it; the setter raises
            // OnBindingChanged while NetworkName still holds the path as passed in.
            this.MeterSourceType = meterSourceType;
            FixPath();
        }
        #endregion

        /// <summary>
        /// Rebases a virtual channel path onto the current user's virtual channels folder: a path
        /// that does not already start with that folder but contains AutoPilot\Jet\Virtual Channels
        /// keeps only what follows that marker. For example X\AutoPilot\Jet\Virtual
        /// Channels\Tanks\Level becomes the user folder followed by \Tanks\Level. Paths without the
        /// marker, and real channels, are left unchanged.
        /// </summary>
        private void FixPath()
        {
            switch (this.MeterSourceType)
            {
                case MeterSourceType.VirtualChannel:
                    if (!NetworkName.StartsWith(Framework.APPaths.UserFolders[AutoPilotUserFolder.VirtualChannels]))
                        if (NetworkName.Contains(@"AutoPilot\Jet\Virtual Channels"))
                        {
                            //get rid of everything before the virtual channels directory
                            int idx = NetworkName.IndexOf(@"AutoPilot\Jet\Virtual Channels");
                            idx += @"AutoPilot\Jet\Virtual Channels".Length;
                            NetworkName = Framework.APPaths.UserFolders[AutoPilotUserFolder.VirtualChannels] + NetworkName.Substring(idx);

                        }
                    break;
                case MeterSourceType.RealChannel:

                    break;
            }
        }
        #region properties

        /// <summary>
        /// Raises OnBindingChanged on every assignment, even with an unchanged value; it does not
        /// run FixPath or Resolve again.
        /// </summary>
        public MeterSourceType MeterSourceType
        {
            get
            {
                return m_meterSourceType;
            }

            set
            {
                m_meterSourceType = value;
                OnBindingChanged();
            }
        }


        /// <summary>
        /// Set by Resolve for real channels only, so for virtual channels it stays null and every
        /// meter setting below returns its fallback.
        /// </summary>
        [JsonIgnore]
        public IMeterChannel Meter { get; set; }


        /// <summary>
        /// Looked up from NetworkName by Resolve and again on each file add or remove; null while
        /// no channel with that name exists.
        /// </summary>
        [JsonIgnore]
        public IVirtualChannel VirtualChannel { get; set; }

        /// <summary>
        /// Last reading, cast to float from either source; written only by Resolve and the event
        /// handlers.
        /// </summary>
        [JsonIgnore]
        public float Value { get; private set; }
        #endregion

        #region IValueChannel

        [JsonIgnore]
        public string MeterName
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.Label;
                else if (this.VirtualChannel != null)
                    return this.VirtualChannel.Name;
                else return "";

            }
        }

        public string UnitsLabel
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.Units;
                else return "";
            }
        }

        public int DecimalPlaces
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.DecimalPlaces;
                else return 1;
            }
        }

        /// <summary>
        /// Without a Meter the colours form a red, yellow, green, yellow, red scale from ColorLow2
        /// to ColorHigh2.
        /// </summary>
        public Color ColorLow2
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.ColorLow2;
                else return Color.Red;
            }
        }

        public Color ColorLow1
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.ColorLow1;
                else return Color.Yellow;
            }
        }

        public Color ColorNormal
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.ColorNormal;
                else return Color.Green;
            }
        }

        public Color ColorHigh1
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.ColorHigh1;
                else return Color.Yellow;
            }
        }

        public Color ColorHigh2
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.ColorHigh2;
                else return Color.Red;
            }
        }

        /// <summary>
        /// Without a Meter both lower limits are -9999 and both upper limits 9999, far outside the
        /// default 0 to 100 scale.
        /// </summary>
        public float Value2L
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.Value2L;
                else return -9999.0f;
            }
        }

        public float Value1L
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.Value1L;
                else return -9999.0f;
            }
        }

        public float Value1U
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.Value1U;
                else
                    return 9999.0f;
            }
        }

        public float Value2U
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.Value2U;
                else
                    return 9999.0f;
            }
        }

        public float MinimumValue
        {
            get
            {
                if (this.Meter != null)
                    return this.Meter.MinimumValue;
                else
                    return 0.0f;
            }
        }

        public float MaximumValue
        {
            get
            {

                if (this.Meter != null)
                    return this.Meter.MaximumValue;
                else
                    return 100.0f;
            }
        }

        #endregion

        #region IResolve
        /// <summary>
        /// For RealChannel it gets the unit from GetUnit, takes the meter at ChannelNumber, seeds
        /// Value, subscribes to meter, unit and site events and turns on real-time updates. For
        /// VirtualChannel it looks NetworkName up in the engine and subscribes to engine-wide
        /// events only if found. IsResolved is set even when nothing is found, but any exception
        /// skips the remaining steps, IsResolved included.
        /// </summary>
        public override void Resolve(IComponent component)
        {
            try
            {
                Component = component;
                if (this.MeterSourceType == MeterSourceType.RealChannel)
                {
                    IUnit unit = GetUnit();
                    if (unit != null)
                    {
                        // ChannelNumber is zero-based here; ToString shows it plus one.
                        Meter = unit.MeterChannels[ChannelNumber];

                        Value = Meter.Value;

                        Meter.NewValue += new EventHandler<NewValueEventArgs>(m_channel_NewValue);
                        Meter.MyUnit.MySite.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(MySite_BasicConnectionStateChanged);
                        Meter.MyUnit.UnitLinkStatusChanged += new EventHandler(MyUnit_UnitLinkStatusChanged);
                        // Seeds the connection state from the site; later changes come through the
                        // handlers subscribed here.
                        OnConnectionStateChanged(unit.MySite.SiteConnectionState);

                        Meter.MyUnit.MySite.ConfigurationChanged += new EventHandler(MySite_ConfigurationChanged);
                        IRealTime t = Meter as IRealTime;
                        // Dispose sets this back to false.
                        if (t != null) t.UpdatesEnabled = true;
                        ISupportsBasicMuting m = Meter as ISupportsBasicMuting;
                        if (m != null) IsMuted = m.IsMuted;

                        IsOnline= Meter.Online;
                        // Data is announced here only while connected; otherwise the first
                        // OnDataChanged comes from a handler.
                        if (IsConnected)
                            OnDataChanged();

                    }
                }
                else
                {
                    VirtualChannel = VirtualChannelEngine.Instance.FindComponent(NetworkName);

                    if (VirtualChannel != null)
                    {
                        IsOnline = VirtualChannel.State == VirtualChannelState.Good;
                        Value = (float)VirtualChannel.ToDouble();

                        // These engine events fire for every virtual channel, which is why
                        // Instance_ValueChanged filters by reference.
                        VirtualChannelEngine.Instance.ValueChanged += new EventHandler<VirtualChannelEventArgs>(Instance_ValueChanged);
                        VirtualChannelEngine.Instance.FileAdded += new EventHandler<FileProcessorEventArgs<IVirtualChannel>>(Instance_FileAddedOrRemoved);
                        VirtualChannelEngine.Instance.FileRemoved += new EventHandler<FileProcessorEventArgs<IVirtualChannel>>(Instance_FileAddedOrRemoved);
                        OnConnectionStateChanged(IsOnline);

                        OnDataChanged();
                    }
                }
                IsResolved = true;

            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// A real channel reads as channel on unit: with ChannelNumber 0, UnitNumber 3 and no unit
        /// found it gives Ch 1 on site #3; a found unit and channel replace both parts with their
        /// own names. A virtual channel shows its name, or the raw NetworkName before it is found.
        /// </summary>
        public override string ToString()
        {
            if (this.MeterSourceType == MeterSourceType.RealChannel)
            {
                string channelName = "Ch " + (ChannelNumber + 1);
                string unitName = "site #" + UnitNumber;
                IUnit unit = GetUnit();
                if (unit != null)
                {
                    unitName = unit.UnitName;
                    // Checked first so an unknown channel keeps the Ch n text instead of reaching
                    // the indexer.
                    if (unit.MeterChannels.Contains(ChannelNumber))
                        channelName = unit.MeterChannels[ChannelNumber].Label;
                }
                return channelName + " on " + unitName;
            }
            else
            {
                if (VirtualChannel != null)
                    return VirtualChannel.Name;
                else
                    return NetworkName;
            }
        }


        /// <summary>
        /// Removing a new delegate instance works because delegates with the same target and method
        /// compare equal. The branch follows Meter, so an unresolved real channel has nothing to
        /// remove; removing an engine handler that was never added has no effect.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.Meter != null)
                {
                    this.Meter.NewValue -= new EventHandler<NewValueEventArgs>(m_channel_NewValue);
                    this.Meter.MyUnit.MySite.ConnectionStateChanged -= new EventHandler<ConnectionStateChangedEventArgs>(MySite_BasicConnectionStateChanged);
                    this.Meter.MyUnit.UnitLinkStatusChanged -= new EventHandler(MyUnit_UnitLinkStatusChanged);
                    Meter.MyUnit.MySite.ConfigurationChanged -= new EventHandler(MySite_ConfigurationChanged);
                    IRealTime t = Meter as IRealTime;
                    if (t != null) t.UpdatesEnabled = false;
                }
                else if (this.MeterSourceType == MeterSourceType.VirtualChannel)
                {
                    VirtualChannelEngine.Instance.ValueChanged -= new EventHandler<VirtualChannelEventArgs>(Instance_ValueChanged);
                    VirtualChannelEngine.Instance.FileAdded -= new EventHandler<FileProcessorEventArgs<IVirtualChannel>>(Instance_FileAddedOrRemoved);
                    VirtualChannelEngine.Instance.FileRemoved -= new EventHandler<FileProcessorEventArgs<IVirtualChannel>>(Instance_FileAddedOrRemoved);
                }

            }
            base.Dispose(disposing);
        }

        #region event handlers
        /// <summary>
        /// Every reading replaces Value and the mute state and raises OnDataChanged; the connection
        /// state is raised only when the online flag flips.
        /// </summary>
        private void m_channel_NewValue(object sender, NewValueEventArgs e)
        {
            Value = e.Value;
            IsMuted = e.IsMuted;
            if (IsOnline != e.Online)
            {
                IsOnline = e.Online;
                OnConnectionStateChanged(Meter.MyUnit.MySite.SiteConnectionState);
            }

            OnDataChanged();
        }


        /// <summary>
        /// Only the channel this adaptor resolved, compared by reference, is handled; a change in
        /// whether its State is Good raises OnConnectionStateChanged once. Exceptions are written
        /// to the application log.
        /// </summary>
        private void Instance_ValueChanged(object sender, VirtualChannelEventArgs e)
        {
            try
            {
                if (MeterSourceType == MeterSourceType.VirtualChannel && e.VirtualChannel == VirtualChannel)
                {

                    this.Value = (float)e.VirtualChannel.ToDouble();
                    bool online = e.VirtualChannel.State == VirtualChannelState.Good;
                    if (IsOnline != online)
                    {
                        IsOnline = online;
                        OnConnectionStateChanged(online);

                    }
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        //we were resolved before, but file moved or deleted.    
        private void Instance_FileAddedOrRemoved(object sender, FileProcessorEventArgs<IVirtualChannel> e)
        {
            //try to find it again
            VirtualChannel = VirtualChannelEngine.Instance.FindComponent(NetworkName);

            // When the file is gone VirtualChannel becomes null, so Instance_ValueChanged stops
            // matching and Value and IsOnline keep their last values.
            if (VirtualChannel != null)
            {
                IsOnline = VirtualChannel.State == VirtualChannelState.Good;
                Value = (float)VirtualChannel.ToDouble();
                OnConnectionStateChanged(IsOnline);
                OnDataChanged();
            }

            IsResolved = true;

        }

        private void MySite_ConfigurationChanged(object sender, EventArgs e)
        {
            OnSourceAppearanceChanged();
        }

        /// <summary>
        /// Passes the unit link state, where the site handler passes the site connection state.
        /// </summary>
        private void MyUnit_UnitLinkStatusChanged(object sender, EventArgs e)
        {
            OnConnectionStateChanged(this.Meter.MyUnit.IsUnitConnected());
        }

        /// <summary>
        /// Value is refreshed only while the site is getting channel data; the connection state is
        /// raised either way.
        /// </summary>
        private void MySite_BasicConnectionStateChanged(object sender, EventArgs e)
        {
            if (Meter.MyUnit.MySite.IsSiteGettingChannelData())
            {
                Value = Meter.Value;
                OnDataChanged();
            }
            OnConnectionStateChanged(Meter.MyUnit.MySite.SiteConnectionState);

        }

        #endregion

    }

    public class MeterChannelAdaptorEditor : UITypeEditor
    {

        /// <summary>
        /// Static, so shared by every editor: the last choices confirmed with OK seed a new adaptor
        /// when the property has no value yet.
        /// </summary>
        static string previousNetwork;
        static int previousUnit = 0;
        static int previousChannel = 0;
        static bool previousAuto = false;

        #region UITypeEditorImplementation
        /// <summary>
        /// A seeded adaptor uses the four-argument constructor and the OK path the parameterless
        /// one, so neither runs FixPath and the seeded one keeps the default source type. On OK the
        /// new adaptor takes network, unit, channel and auto-set flag from the dialog's editor and
        /// its source type from the dialog.
        /// </summary>
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            MeterChannelAdaptor adaptor = null;

            if (value != null)
                adaptor = (MeterChannelAdaptor)value;
            else
                adaptor = new MeterChannelAdaptor(previousNetwork, previousUnit, previousChannel, previousAuto);

            using ( MeterAdaptorDialog dlg = new MeterAdaptorDialog(context, adaptor.MeterSourceType))
            {
                dlg.Editor.SetSource(adaptor);

                // On OK a new adaptor is built instead of changing the one passed in. On cancel
                // the passed value is returned as it was, null included.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    adaptor = new MeterChannelAdaptor();
                    if (dlg.Editor != null)
                    {
                        adaptor.NetworkName = dlg.Editor.Network;
                        adaptor.UnitNumber = dlg.Editor.Unit;
                        adaptor.ChannelNumber = dlg.Editor.Channel;
                        adaptor.AutoSetProperties = dlg.Editor.AutoSetProperties;

                        // Saved only on OK, so cancelling keeps the earlier choices.
                        previousNetwork = dlg.Editor.Network;
                        previousUnit = dlg.Editor.Unit;
                        previousChannel = dlg.Editor.Channel;
                        previousAuto = dlg.Editor.AutoSetProperties;
                    }

                    adaptor.MeterSourceType = dlg.MeterSourceType;
                    adaptor.OnBindingChanged();
                }
                else
                    adaptor = (MeterChannelAdaptor)value;
            }

            return adaptor;
        }

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show a button that opens the dialog in EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        #endregion
    }
}
