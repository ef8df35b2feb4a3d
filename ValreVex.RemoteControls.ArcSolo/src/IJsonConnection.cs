/*
 * Declares the contract for a disposable connection that also reports connection metrics, delivers
 * ArcSoloResponse packets through the PacketReceived event, and offers request, configuration,
 * polling, per-channel control and alarm-clearing operations, several of which return bool.
 */
using System;
using System.Net;

using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.ArcSolo
{
	public interface IJsonConnection : IConnection, IConnectionMetrics, IDisposable
	{
		event EventHandler<PacketEventArgs<ArcSoloResponse>> PacketReceived;

		bool WaitingForResponse { get; }
		bool Authenticate();
		bool GetInfo();
		bool GetJetData();
		bool GetJetMessages();
		bool GetEmailConfig();
		bool GetPhoneConfig();
		bool GetTemplates();
		bool GetValues();

		bool SetArcadiaAuthCode( string ArcadiaAuth );
		bool SetNocAuthCode( string NocAuth );

		void PollAlarms();
		/// <summary>
		/// This overload takes a flag whose meaning is left to the implementing class.
		/// </summary>
		void PollAlarms(bool b);

		void PollChannelConfig();

		void StartPolling();
		IPEndPoint MyIPEndPoint { get; }

		bool ReceiveTimeoutExpired();

		/// <summary>
		/// Each of these commands acts on a single channel index.
		/// </summary>
		void Raise( int channel );
		void Lower( int channel );
		void StartMacro( int channel );
		void StopMacro( int channel );

		bool IsAdmin{  get; }

		bool IsOperator{ get; }

		void ClearAlarm( uint AlarmId );

		void ClearAllAlarms();

		bool SetRescueCode( string str );

		bool UseRescueCode( string str );

        void SaveJet(ArcSoloMacro jet);
    }
}
