/*
 * A tree node for one Arc16 unit that holds clones of the unit's meter, status and command
 * channels. Edits made through the node stay on the clones and leave the unit untouched until
 * SaveChannels copies each clone back onto the unit's matching channel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValreVex.RemoteControls.Arc16;

namespace ValreVex.AutoPilot.Wizards
{
    internal class Arc16TreeNode:TreeNode
    {
        public Arc16Unit Unit { get; private set; }
        public IList<Arc16MeterChannel> Meters { get; private set; }
        public IList<Arc16StatusChannel> Status { get; private set; }
        public IList<Arc16CommandChannel> Commands { get; private set; }

        /// <summary>
        /// Channels are cloned in the order the unit lists them. The node text is taken once from
        /// the unit's ToString and is not refreshed later.
        /// </summary>
        public Arc16TreeNode(Arc16Unit unit):base(unit.ToString())
        {
            Unit = unit;
            Meters = new List<Arc16MeterChannel>();
            foreach(Arc16MeterChannel channel in unit.MeterChannels)
            {
                Meters.Add((Arc16MeterChannel)channel.Clone());
            }

            Status = new List<Arc16StatusChannel>();
            foreach (Arc16StatusChannel channel in unit.StatusChannels)
            {
                Status.Add((Arc16StatusChannel)channel.Clone());
            }

            Commands = new List<Arc16CommandChannel>();
            foreach (Arc16CommandChannel channel in unit.CommandChannels)
            {
                Commands.Add((Arc16CommandChannel)channel.Clone());
            }
        }

        /// <summary>
        /// The write-back target is found by using each clone's ChannelNumber as the index into the
        /// unit's collection, so a clone numbered 3 overwrites the entry at index 3. That number
        /// must be a valid index into the collection.
        /// </summary>
        public void SaveChannels()
        {
            foreach (Arc16MeterChannel channel in Meters)
            {
                channel.CopyTo((Arc16MeterChannel)Unit.MeterChannels[channel.ChannelNumber]);
            }

            foreach (Arc16StatusChannel channel in Status)
            {
                channel.CopyTo((Arc16StatusChannel)Unit.StatusChannels[channel.ChannelNumber]);
            }

            foreach (Arc16CommandChannel channel in Commands)
            {
                channel.CopyTo((Arc16CommandChannel)Unit.CommandChannels[channel.ChannelNumber]);
            }
        }
    }
}
