/*
 * Represents one command channel of a Gsc unit, which drives two relays, A and B. The
 * GscCommandAisRaise setting decides which relay is raise and which is lower. The label properties
 * follow the same mapping, so RaiseLabel names the relay that Raise drives. Labels and mode are
 * read from and written to this channel's entry in the CommandMacro set file. Each command sends a
 * CommandRequest over the site connection and asks the unit to refresh, while SetValue is the path
 * by which a reported relay state is stored.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.Gsc.Configuration;
using CommandMode = ValreVex.RemoteControls.ObjectModel.CommandMode;

namespace ValreVex.RemoteControls.Gsc
{
    public class GscCommandChannel 
        : CommandChannelBase<GscUnit>
    {
        public override bool Visible
        {
            get
            {
                return !String.IsNullOrEmpty(ToString());
            }
        }

        public GscUnit MyGscUnit
        {
            get;
            protected set;
        }

        /// <summary>
        /// Fetched from the unit's set files on every access rather than cached in the channel.
        /// </summary>
        public Commands CommandConfiguration
        {
            get
            {
                return (Commands)MyGscUnit.SetFiles[SetFileName.CommandMacro];
            }
        }

        public CommandChannelSettings MyCommandConfiguration
        {
            get
            {
                return CommandConfiguration.Channels[ChannelNumber];
            }
        }

        /// <summary>
        /// With GscCommandAisRaise set, A is raise and B is lower; otherwise the roles swap.
        /// Setting this label writes ALabel or BLabel, and so the channel's configuration entry.
        /// </summary>
        public override string LowerLabel
        {
            get
            {
                if(Setting.GscCommandAisRaise)
                {
                    return BLabel;
                }
                else
                {   
                    return ALabel;
                }
            }
            set
            {
                if(Setting.GscCommandAisRaise)
                {
                    BLabel = value;
                }
                else
                {
                    ALabel = value;    
                }
            }
        }

        public string ALabel
        {
            get
            {
                return MyCommandConfiguration.ALabel;
            }
            set
            {
                MyCommandConfiguration.ALabel = value;
            }
        }

        public override string RaiseLabel
        {
            get
            {
                if(Setting.GscCommandAisRaise)
                {
                    return ALabel;
                }
                else
                {
                    return BLabel;
                }
            }
            set
            {
                if(Setting.GscCommandAisRaise)
                {
                    ALabel = value;
                }
                else
                {
                    BLabel = value;
                }
            }
        }

        public string BLabel
        {
            get
            {
                return MyCommandConfiguration.BLabel;
            }
            set
            {
                MyCommandConfiguration.BLabel = value;
            }
        }

        public override CommandMode Mode
        {
            get
            {
                // Any configured mode other than Pulse is treated as Toggle (the latching mode).
                return (MyCommandConfiguration.Mode != Configuration.CommandMode.Momentary) ? CommandMode.Latching : CommandMode.Momentary;
            }
        }

        public GscCommandChannel(GscUnit myUnit, int channelNumber)
            :base(myUnit)
        {
            MyGscUnit     = myUnit;
            ChannelNumber = channelNumber;
        }

        /// <summary>
        /// Sends the relay mapped to raise, then logs an event naming RaiseLabel, which resolves to
        /// that same relay's label.
        /// </summary>
        public override void Raise()
        {
            if(Setting.GscCommandAisRaise)
            {
                RunCommandA();
            }
            else
            {
                RunCommandB();
            }            
            MyUnit.EventList.AddNewEvent(RaiseLabel + " command issued.", EventSeverity.Normal, EventCategory.Command);
        }

        public override void Lower()
        {
            if(Setting.GscCommandAisRaise)
            {
                RunCommandB();
            }
            else
            {
                RunCommandA();
            }

            MyUnit.EventList.AddNewEvent(LowerLabel + " command issued.", EventSeverity.Normal, EventCategory.Command);
        }

        /// <summary>
        /// RelayState is not changed here; it changes only through SetValue. A refresh of the unit
        /// is requested right after the send.
        /// </summary>
        public void RunCommandA()
        {
            var packet = new CommandRequest(MyGscUnit.CreatePacketAddress(), 
                                            new GscCommand(GscCommandType.RelayA, ChannelNumber));

            MyGscUnit.MySite.Connection.SendPacket(packet);

            MyGscUnit.RequestRefresh();
        }

        public void RunCommandB()
        {
            var packet = new CommandRequest(MyGscUnit.CreatePacketAddress(), 
                                            new GscCommand(GscCommandType.RelayB, ChannelNumber));

            MyGscUnit.MySite.Connection.SendPacket(packet);

            MyGscUnit.RequestRefresh();
        }
     
        /// <summary>
        /// Any protocol state other than Lower maps to Raise. SetValueReceived runs on every call,
        /// while the state-changed event fires only when the mapped state differs from the current
        /// one.
        /// </summary>
        public void SetValue(RelayState value)
        {
            SetValueReceived();

            CommandRelayState state = (value == Protocol.RelayState.Lower) ? CommandRelayState.Lower : CommandRelayState.Raise;

            if (state != RelayState)
            {
                RelayState = state;
                OnRelayStateChanged(new RelayStateChangedEventArgs(RelayState));
            }
        }
    }
}
