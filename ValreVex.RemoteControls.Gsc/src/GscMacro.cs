/*
 * Represents one numbered macro on a Gsc unit. Run and Stop only send packets, and the Running
 * flag changes when SetRunning is called with a reported state, which raises the status event on a
 * change. The name lives in the unit's Macros set file. The real-time members switch or force the
 * unit's macro polling, a unit-wide setting shared by all macros of that unit.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc
{
    public class GscMacro 
        : Macro<GscUnit>, IRealTime
    {
        private bool m_running;

        public GscMacro(GscUnit myUnit, int macroNumber)
            :base(myUnit)
        {
            MacroNumber = macroNumber;
        }

        public override bool Running
        {
            get
            {
                return m_running;
            }
        }

        public override string Name
        {
            get
            {
                return ((Configuration.Macros)MyUnit.SetFiles[SetFileName.Macros]).MacroItems[MacroNumber].MacroName;
            }
            set
            {
                ((Configuration.Macros)MyUnit.SetFiles[SetFileName.Macros]).MacroItems[MacroNumber].MacroName = value;
            }
        }

        public override void Run()
        {
            var packet = new CommandRequest(MyUnit.CreatePacketAddress(), 
                                            new GscCommand(GscCommandType.StartMacro, MacroNumber));

            MyUnit.MySite.Connection.SendPacket(packet);
        }

        public override void Stop()
        {
            // The macro number travels as a single byte, so only its low eight bits reach the
            // unit.
            var packet = new TerminateMacro(MyUnit.CreatePacketAddress(), (Byte)MacroNumber);

            MyUnit.MySite.Connection.SendPacket(packet);
        }

        /// <summary>
        /// SetValueReceived runs even when the state is unchanged; the status event fires only on a
        /// transition, such as false to true.
        /// </summary>
        internal void SetRunning(Boolean running)
        {
            SetValueReceived();

            if (m_running != running)
            {
                m_running = running;
                OnStatusChanged(new StatusChangedEventArgs(running));
            }
        }

        #region IRealTime Members

        /// <summary>
        /// Reads and writes MyUnit.PollMacros, so turning updates off on one macro turns them off
        /// for every macro of the same unit.
        /// </summary>
        public bool UpdatesEnabled
        {
            get
            {
                return MyUnit.PollMacros;
            }
            set
            {
                MyUnit.PollMacros = value;
            }
        }

        public void RefreshValue()
        {
            MyUnit.ForcePollMacros = true;
        }

        #endregion
    }
}
