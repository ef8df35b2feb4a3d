/*
 * Models one macro on an ArcSolo unit: its fixed set of MacroLine code slots, its running state,
 * its schedule settings and the upload of its Jet flowchart. Run and Stop only send the macro
 * number to the unit's site. The running flag changes only through SetRunning, which reports real
 * changes through StatusChanged. SaveJet moves the upload to the thread pool, where a connection
 * is opened if none exists and cancelled afterwards.
 */
using System.Threading;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using ValreVex.Core;
using ValreVex.RemoteControls.ArcSolo.IO;
using ValreVex.RemoteControls.ObjectModel;
using ApplicationEvents = ValreVex.Core.ApplicationEvents;


namespace ValreVex.RemoteControls.ArcSolo
{
	/// <summary>
	/// One macro instruction of CodeSize (9) bytes; a line whose first byte is 0 counts as empty in
	/// LineCount.
	/// </summary>
	public class MacroLine
	{
		public byte[] Code { get => m_Line;  set => m_Line = value; }
		public byte[] m_Line = new byte[9];
	}

	public class ArcSoloMacro : Macro<ArcSoloUnit>, IRealTime
	{
		#region Constants
		public const int MaxLines			= 50;
		public const int MaxMacros			= 32;
		public const int CodeSize			= 9;
		public const int LcdLabelSize		= 12;
		public const int DateWindowYear		= 1900;
		public const int EsiPhraseLength	= 4;
		public const int MaxNameLength		= 12;
		#endregion
		private bool m_Running;
		public Dictionary<int, string> Messages { get; private set; }
		Collection<MacroLine> m_lines = new Collection<MacroLine>();

		public ArcSoloMacro(ArcSoloUnit myUnit, int number) : base(myUnit)
		{
			Messages = new Dictionary<int, string>();

			MacroNumber = number;
			// Initialize 50 blank MacroLines for this macro.  NOTE: When we send to the RP, they must
			// be sent top down, so that we pad the Lines collection with empty lines 
			for (int i = 0; i < MaxLines; i++)
			{
				// After construction Lines always holds MaxLines (50) entries, each with a zeroed
				// 9-byte code.
				Lines.Add(new MacroLine());
			}
		}

		public Collection<MacroLine> Lines { get { return m_lines; } }

		#region IRealTime
		public bool UpdatesEnabled { get { return true; } set { } }
		public void RefreshValue()
		{
		}
		#endregion

		public override void Run()
		{
			MyUnit.MySite.MacroStart(MacroNumber);
		}

		public override void Stop()
		{
			MyUnit.MySite.MacroStop(MacroNumber);
		}

		public void SetRunning(bool b)
		{
			// Only a real change raises StatusChanged, so calling SetRunning(true) twice fires the
			// event once.
			if (m_Running != b)
			{
				m_Running = b;
				OnStatusChanged(new StatusChangedEventArgs(m_Running));
			}
		}

		public override bool Running
		{
			get { return m_Running; }
		}

		public uint Interval { get; set; }
		public MacroScheduleType ScheduleType { get; set; }
		public bool RunAtStartup { get; set; }
		public byte[] JetData { get; set; }

		public int LineCount
		{
			get
			{
				// Counts every slot whose first code byte is nonzero, wherever it sits. For
				// example, if slots 0, 1 and 4 start with 0x05, the result is 3.
				int d = 0;

				for (int i = 0; i < Lines.Count; i++)
				{
					if (Lines[i].Code[0] != 0)
						d++;
				}

				return d;
			}
		}

		public void SaveJet()
		{
			ThreadPool.QueueUserWorkItem(SaveJetBackground);
		}

		void SaveJetBackground(object state)
		{
			// b records whether this method opened the connection, so the finally block cancels
			// only a connection it created and leaves an existing one open.
			bool b = false;

			if (MyUnit.MySite.Connection == null)
			{
				MyUnit.MySite.Connect(ConnectionCause.StatusRead);
				b = true;
			}

			try
			{
				MyUnit.MySite.Connection.SaveJet(this);
			}
			catch (System.Exception ex)
			{
				// The failure is logged and shown in a message box on the pool thread, and it is
				// not rethrown, so the caller of SaveJet never sees it.
				ApplicationEvents.ApplicationLog.WriteEntry(ex);
				System.Windows.Forms.MessageBox.Show("Error saving Jet flowchart to the ARC Solo.", "Error", System.Windows.Forms.MessageBoxButtons.OK,
												   System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				if (b)
					MyUnit.MySite.CancelConnection();
			}
		}

		void SaveJetMessages()
		{
			lock (Messages)
			{
				foreach (KeyValuePair<int, string> kvp in Messages)
				{
				}
			}
		}

		void SaveJetData()
		{
		}

		public static string ByteArrayToString(byte[] ba)
		{
			// Bytes {0x0A, 0xFF} give "0AFF", because BitConverter's dashes are stripped.
			return System.BitConverter.ToString(ba).Replace("-", "");
		}
	}
}
