/*
 * Drives a Hayes-style modem over a serial port through fixed sequences of steps: dialing out,
 * starting to answer incoming calls, or stopping answering. Each sequence is a list of
 * StateHandler delegates that RunStateMachine invokes in order. It stops at the first result other
 * than Connected, or once Cancel has been called from another thread. Steps talk to the modem
 * through GetResponse, which writes a command line and reads past the echo to the reply.
 * SendCommand turns an exact "OK" into success. Dial must store the phone number before its
 * sequence runs, because the final step reads it.
 */
namespace ValreVex.Core.IO
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using ValreVex.Core.ApplicationEvents;

	internal class Dialer
	{
		#region Constants

		/// <summary>
		/// Prefix of a successful dial reply; any text after it is parsed as the baud rate.
		/// </summary>
		const string ConnectResponse = "CONNECT";

		#endregion

		#region Fields

		ICollection<StateHandler> m_dialStates;
		ICollection<StateHandler> m_startListeningStates;
		ICollection<StateHandler> m_stopListeningStates;
		/// <summary>
		/// Declared volatile so that a Cancel on another thread is seen by the loop in
		/// RunStateMachine without locking.
		/// </summary>
		volatile bool m_cancel = false;
		SafeSerialPort m_port;
		/// <summary>
		/// Set by Dial and read by DialPhoneNumber; the other sequences ignore it.
		/// </summary>
		string m_phoneNumber;
		ModemDevice m_modem;

		#endregion

		#region Constructors
		
		public Dialer(ModemDevice modem, SafeSerialPort port)
		{
			if (modem == null)
			{
				throw new ArgumentNullException("modem");
			}
			if (port == null)
			{
				throw new ArgumentNullException("port");
			}

			m_port = port;
			m_modem = modem;

			// All three sequences begin the same way: a pause, opening the port, escaping to
			// command mode, and an AT check. Dialing then resets, initializes, and dials.
			m_dialStates = new List<StateHandler>();
			m_dialStates.Add(Wait);
			m_dialStates.Add(m_port.TryOpen);
			m_dialStates.Add(Hangup);
			m_dialStates.Add(GetAttention);
			m_dialStates.Add(ResetModem);
			m_dialStates.Add(InitializeModem);
			m_dialStates.Add(DialPhoneNumber);

			m_startListeningStates = new List<StateHandler>();
			m_startListeningStates.Add(Wait);
			m_startListeningStates.Add(m_port.TryOpen);
			m_startListeningStates.Add(Hangup);
			m_startListeningStates.Add(GetAttention);
			m_startListeningStates.Add(ResetModem);
			m_startListeningStates.Add(InitializeModem);
			// Listening differs from dialing only in its last step, which turns on auto-answer
			// instead of dialing.
			m_startListeningStates.Add(EnableAutoAnswer);

			m_stopListeningStates = new List<StateHandler>();
			m_stopListeningStates.Add(Wait);
			m_stopListeningStates.Add(m_port.TryOpen);
			m_stopListeningStates.Add(Hangup);
			m_stopListeningStates.Add(GetAttention);
			// Stopping skips the reset and initialization and only clears auto-answer.
			m_stopListeningStates.Add(DisableAutoAnswer);
		}

		#endregion
		
		#region Properties (3)

		/// <summary>
		/// Stays 0 unless a CONNECT reply carries a number. DialPhoneNumber overwrites it on every
		/// dial, even a failed one.
		/// </summary>
		public int BaudRate
		{
			get;
			private set;
		}

		/// <summary>
		/// True only while a sequence runs. It is cleared in the finally block, even when a step
		/// throws.
		/// </summary>
		public bool Busy 
		{
			get;
			private set;
		}

		public bool Canceled { get { return m_cancel; } }

		#endregion

		#region Methods

		public ConnectionResult StartListening()
		{
			return RunStateMachine(m_startListeningStates);
		}

		public ConnectionResult StopListening()
		{
			// The stop sequence's result is discarded; the port is closed afterward and
			// CallCanceled is returned in every case.
			RunStateMachine(m_stopListeningStates);
			if (m_port.IsOpen)
			{
				m_port.Close();
			}
			return ConnectionResult.CallCanceled;
		}

		public ConnectionResult Dial(string phoneNumber)
		{
			m_phoneNumber = phoneNumber;
			return RunStateMachine(m_dialStates);
		}

		ConnectionResult RunStateMachine(ICollection<StateHandler> states)
		{
			// Cleared at the start, so a Cancel issued before this call has no effect on this run.
			m_cancel = false;
			Busy = true;
			// Starts as Connected so that an empty sequence, or one whose steps all succeed,
			// reports success.
			ConnectionResult result = ConnectionResult.Connected;
			try
			{
				foreach (var state in states)
				{
					try
					{
						// Checked only between steps, so a step already running finishes or times
						// out before the loop stops.
						if (m_cancel) 
						{
							break;
						}
						result = state.Invoke();
					}
					catch (TimeoutException e)
					{
						// After Cancel, a timeout is expected because ReadTimeout drops to 1 ms;
						// it is neither logged nor mapped, and the earlier result stands.
						if (!m_cancel)
						{
							ApplicationLog.WriteEntry(e);
							result = ConnectionResult.ModemTimeout;
						}
					}
					catch (InvalidOperationException e) 
					{
						ApplicationLog.WriteEntry(e);
						if (!m_cancel)
						{
							// Logged in both cases, but rethrown only when no Cancel is pending.
							throw;
						}
					}
					if (result != ConnectionResult.Connected)
					{
						break;
					}
				}
			}
			finally
			{
				Busy = false;
			}
			// A Cancel overrides every step result, including success.
			return m_cancel ? ConnectionResult.CallCanceled : result;
		}

		public void Cancel()
		{
			m_cancel = true; 
			// Makes any later ReadLine in GetResponse time out after about 1 ms, so the running
			// step ends quickly.
			m_port.ReadTimeout = 1;
		}

        string GetResponse(string command, TimeSpan timeout)
        {
            // Clear the read buffer.
            m_port.ReadExisting();

            // Send the command.
			m_port.WriteLine(command);

            // Wait for a response.
			m_port.ReadTimeout = (int)(timeout.TotalMilliseconds);

            // Read the response.
            // Hayes-compatible modems will echo command, so read until we stop reading the command.
            var response = m_port.ReadLine().Trim();
			// Skips blank lines and the echoed command. For example, sending "AT" and reading
			// "AT", "", "OK" returns "OK". Each ReadLine is bounded by ReadTimeout, so a silent
			// modem raises TimeoutException.
			while (response == command || String.IsNullOrEmpty(response))
            {
                response = m_port.ReadLine().Trim();
            }

            return response;
        }

		ConnectionResult SendCommand(string command, ConnectionResult error)
		{
			string response = GetResponse(command, m_modem.ResponseTimeout);
			// Any reply other than exactly "OK" maps to the caller's error code; for example,
			// "ERROR" during GetAttention gives ModemNotFound.
			if (response != "OK")
			{
				return error;
			}
			return ConnectionResult.Connected;
		}

		public static ConnectionResult ParseConnectionResponse(string response, out int baudRate)
		{
			if (String.IsNullOrEmpty(response))
			{
				throw new ArgumentException("Response is null or empty", "response");
			}

			baudRate = 0;
			ConnectionResult result;
			if (response.StartsWith(ConnectResponse))
			{
				result = ConnectionResult.Connected;
				if (response.Length > ConnectResponse.Length)
				{
#pragma warning disable 168
					// "CONNECT 9600" leaves " 9600", which parses to 9600 because leading spaces
					// are allowed. Unparseable text leaves baudRate at 0, and the result stays
					// Connected.
					Int32.TryParse(response.Substring(ConnectResponse.Length, response.Length - ConnectResponse.Length), out baudRate);
#pragma warning restore 168
				}
			}
			else
			{
				switch (response)
				{
					case "NO CARRIER":
						result = ConnectionResult.NoCarrier;
						break;

					case "NO DIALTONE":
					case "NO DIAL TONE":
						result = ConnectionResult.NoDialtone;
						break;

					case "BUSY":
						result = ConnectionResult.BusySignal;
						break;

					case "NO ANSWER":
						result = ConnectionResult.NoAnswer;
						break;

					// Any other reply, including "ERROR", counts as a communication error.
					default:
						result = ConnectionResult.ModemCommunicationError;
						break;
				}
			}
			return result;
		}

		#region State Handler Methods

		ConnectionResult Wait()
		{
			Thread.Sleep(500);
			return ConnectionResult.Connected;
		}

		ConnectionResult Hangup()
		{
			m_modem.SendEscapeSequence();
			return ConnectionResult.Connected;
		}

		ConnectionResult GetAttention()
		{
            // DTR is raised before the first command of every sequence.
            m_port.DtrEnable = true;
            return SendCommand("AT", ConnectionResult.ModemNotFound);
		}

		ConnectionResult ResetModem()
		{
			return SendCommand("AT&F", ConnectionResult.ModemCommunicationError);
		}

		ConnectionResult InitializeModem()
		{
			if (String.IsNullOrEmpty(m_modem.InitializationString))
			{
				return ConnectionResult.Connected;
			}
			else
			{
				return SendCommand(m_modem.InitializationString, ConnectionResult.ModemCommunicationError);
			}
		}

		ConnectionResult DialPhoneNumber()
        {
            int baudRate;
            // Waits for the dial reply with DialTimeout instead of ResponseTimeout. The reply is
            // parsed even when it is not a CONNECT.
            ConnectionResult result = ParseConnectionResponse(GetResponse("ATDT" + m_phoneNumber, m_modem.DialTimeout), out baudRate);
			BaudRate = baudRate;
			return result;
		}

		ConnectionResult EnableAutoAnswer()
		{
            // Builds "ATS0=n" from NumberOfRings; for example, 2 rings gives "ATS0=2".
            return SendCommand(String.Format("{0}{1}={2}", "AT", "S0", m_modem.NumberOfRings), ConnectionResult.ModemCommunicationError);
		}

		ConnectionResult DisableAutoAnswer()
		{
            // Setting register S0 to zero turns auto-answer off.
            return SendCommand("ATS0=0", ConnectionResult.ModemCommunicationError);
		}

		#endregion

		#endregion

		/// <summary>
		/// A step that returns Connected lets the sequence continue; any other value ends it.
		/// </summary>
		delegate ConnectionResult StateHandler();
	}
}
