using System;
using System.IO;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.Core;
using ValreVex.Core.FastDirectory;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.VirtualChannels
{
    /// <summary>
    /// Keeps the virtual channels of the user's virtual channels folder (*.vc, subfolders too)
    /// loaded and evaluated, and is the logging target of their values. MainForm starts it.
    /// </summary>
    public sealed class VirtualChannelEngine : EngineBase<IVirtualChannel>, ILoggable
    {
        private static readonly VirtualChannelEngine s_instance = new VirtualChannelEngine();

        private VirtualChannelEngine()
        {
            Components = new VirtualChannelDictionary();
            UtcOffset = (int)TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes;
        }

        public static VirtualChannelEngine Instance
        {
            get { return s_instance; }
        }

        /// <summary>Raised when a channel's value or state changes.</summary>
        public event EventHandler<VirtualChannelEventArgs> ValueChanged;

        internal void OnValueChanged(IVirtualChannel channel)
        {
            var handler = ValueChanged;
            if (handler != null)
            {
                handler(this, new VirtualChannelEventArgs(channel));
            }
        }

        protected override int SyncRate
        {
            get { return 1000; }
        }

        protected override string ProcessName
        {
            get { return "Virtual Channels"; }
        }

        protected override IVirtualChannel CreateComponent(FileData info)
        {
            return VirtualChannel.Load(info.Path);
        }

        protected override FileDataDictionary GetFiles()
        {
            return FileDataDictionary.CreateFileInfoDictionary(GetFileFolder(), "*.vc");
        }

        protected override string GetFileFolder()
        {
            return APPaths.UserFolders[AutoPilotUserFolder.VirtualChannels];
        }

        #region ILoggable (the virtual channels are logged together)

        public bool LoggingEnabled { get; set; }

        public int LoggingInterval { get; set; }

        public DateTime LastLog { get; set; }

        public DateTime NextLog { get; set; }

        /// <summary>This computer's offset from UTC, in minutes, stored with the logged values.</summary>
        public int UtcOffset { get; set; }

        #endregion

        private sealed class VirtualChannelDictionary : ThreadSafeKeyedCollection<string, IVirtualChannel>
        {
            protected override string GetKeyForItem(IVirtualChannel item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("item");
                }
                return item.FileName;
            }
        }
    }
}
