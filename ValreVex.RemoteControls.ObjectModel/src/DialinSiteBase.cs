using System;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Abstract base class for sites that support dial-in.
    /// </summary>
    public abstract class DialinSiteBase<TSend, TReceive, TConnectionSettings> :
        ConnectableSiteBase<TSend, TReceive, TConnectionSettings>, ISupportsDialin
        where TSend : IWritable
        where TConnectionSettings : IConnectionSettings
    {
        public abstract ISiteIdentifier CreateSiteIdentifier( NetworkCollection networks);

        protected bool IncomingCallWarningShown{ get; set; }

        /// <summary>
        /// Called when the site is connected as the result of an incoming call.
        /// </summary>
        /// <param name="modem"></param>
        public virtual void AcceptCall( IModem modem)
        {
            if (modem == null)
                throw new ArgumentNullException("modem");

            // Clears the flag so the one-minute warning can be raised again for this new answered
            // call.
            IncomingCallWarningShown = false;
            ConnectionCause = ConnectionCause.AnsweredCall;
            // The disconnect deadline in DetermineCallDisposition is measured from this time, so
            // it must be reset for every answered call.
            ConnectionTime = DateTime.Now;
        }

        /// <summary>
        /// Called periodically to determine whether the connection should be broken due to
        /// the detection of an incoming call.
        /// </summary>
        /// <returns></returns>
        public virtual IncomingCallDisposition DetermineCallDisposition()
        {
            var disposition = IncomingCallDisposition.StayConnected;

            // A period of zero means the answered call is never allowed to stay up, so no warning
            // is given.
            if( ModemManager.Instance.IncomingCallDisconnectPeriod == 0 )
            {
                //Disconnect immediately
                disposition = IncomingCallDisposition.DisconnectDue;
            }
            else
            {
                var disconnectTime = ConnectionTime.AddMinutes( ModemManager.Instance.IncomingCallDisconnectPeriod );
                // The warning falls one minute before the deadline. With a period of 5 minutes and
                // a connection at 10:00, the warning is due from 10:04 and the disconnect from
                // 10:05. With a period of 1 the warning is due at once.
                var warningTime = disconnectTime.AddMinutes( -1 );

                if( DateTime.Now >= disconnectTime )
                {
                    disposition = IncomingCallDisposition.DisconnectDue;
                }
                else if( !IncomingCallWarningShown && DateTime.Now >= warningTime )
                {
                    IncomingCallWarningShown = true;
                    disposition = IncomingCallDisposition.WarningDue;
                }
            }

            return disposition;
        }
    }
}
