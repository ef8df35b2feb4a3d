using System;
using System.Collections.ObjectModel;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// The synchronization state of one PID block of a site's configuration. A block starts
    /// synchronized; a configuration revision report unsynchronizes it, and it is read again once
    /// it has settled (no newer report for one synchronizer tick).
    /// </summary>
    public class ConfigurationBlock
    {
        private static readonly TimeSpan SettleTime = TimeSpan.FromMilliseconds(1500);

        private DateTime m_changed = DateTime.MinValue;

        public ConfigurationBlock(PidBlockID blockId)
        {
            BlockID = blockId;
            State = ConfigurationBlockState.Synchronized;
        }

        public PidBlockID BlockID { get; private set; }

        public ConfigurationBlockState State { get; set; }

        /// <summary>Marks the block changed on the unit, to be read again.</summary>
        public void Unsynchronize()
        {
            lock (this)
            {
                m_changed = DateTime.Now;
                State = ConfigurationBlockState.NotSynchronized;
            }
        }

        /// <summary>Whether the block has settled since its last change.</summary>
        public bool IsDoneWaiting()
        {
            return DateTime.Now - m_changed >= SettleTime;
        }
    }

    /// <summary>
    /// The configuration blocks of a site, looked up by block id.
    /// </summary>
    public class ConfigurationBlockCollection : KeyedCollection<PidBlockID, ConfigurationBlock>
    {
        public bool AllBlocksSynchronized()
        {
            foreach (ConfigurationBlock block in this)
            {
                if (block.State != ConfigurationBlockState.Synchronized)
                    return false;
            }
            return true;
        }

        protected override PidBlockID GetKeyForItem(ConfigurationBlock item)
        {
            return item.BlockID;
        }
    }
}
