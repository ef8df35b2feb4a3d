/*
 * Carries one PTT sample as event arguments: a PttLog's site, channel, time, forward and reflected
 * power and PTT status, plus a PTT event ID from the caller.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data.OleDb;
using Ionic.Zip;
using System.Collections.Concurrent;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Charts;
using System.Data.Common;
using ValreVex.AutoPilot.Jet;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.RemoteControls.ArcSolo;

namespace ValreVex.AutoPilot.Logging
{
	public class PttDataPointArgs : EventArgs
	{
		public int SiteId { get; private set; }
		public int Channel { get; private set; }
		public long PttEventId { get; private set; }
		public DateTime Timestamp { get; private set; }
		public float FwdPower { get; private set; }
		public float RefPower { get; private set; }
		public bool PttStatus { get; private set; }

		/// <summary>
		/// The event ID comes from the caller rather than from the log. Every other value is a
		/// value type read from the log once, so later changes to the log don't reach these
		/// read-only properties.
		/// </summary>
		public PttDataPointArgs(long PttEventId, LogItems.PttLog log)
		{
			this.SiteId = log.SiteId;
			this.Channel = log.ChannelNumber;
			this.PttEventId = PttEventId;
			this.Timestamp = log.Timestamp;
			this.FwdPower = log.FwdPower;
			this.RefPower = log.RefPower;
			this.PttStatus = log.PttStatus;
		}
	}
}
