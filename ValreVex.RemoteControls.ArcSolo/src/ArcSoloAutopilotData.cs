using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace ValreVex.RemoteControls.ArcSolo
{
	/// <summary>
	/// DataContract for Serializing Parameters among other Json data 
	/// </summary>
	[DataContract]
	public class ArcSoloAutoPilotData : AutoPilotDataBase
	{
		/// <summary>
		/// Arc Solo meters
		/// </summary>
		[DataMember(Name = "Meters")]
		public List<float> Meters { get; set; }

		/// <summary>
		/// Arc Solo status list
		/// </summary>
		[DataMember(Name = "Status")]
		public List<Boolean> Status { get; set; }

		/// <summary>
		/// Arc Solo commands based on configuration
		/// </summary>
		[DataMember(Name = "Commands")]
		public List<String> Commands { get; set; }

		/// <summary>
		/// Array of Jet
		/// </summary>
		[DataMember(Name = "Jet")]
		public List<JetElementJson> Jet { get; set; }
	}

	/// <summary>
	/// DataContract for Serializing Parameters among other Json data 
	/// </summary>
	[DataContract]
	public class AutoPilotDataBase
	{
		/// <summary>
		/// Used to determine the Jet Type
		/// </summary>
		[DataMember(Name = "Config")]
		public uint Config { get; set; }

		/// <summary>
		/// Time on Alarm
		/// </summary>
		[DataMember(Name = "AlarmTime")]
		public uint AlarmDateTime { get; set; }

		/// <summary>
		/// Time on event/motion
		/// </summary>
		[DataMember(Name = "EventTime")]
		public uint EventTime { get; set; }

		/// <summary>
		/// Maintance Hours
		/// </summary>
		[DataMember(Name = "Maint")]
		public uint Maint { get; set; }

	}

	/// <summary>
	/// DataContract for Serializing Parameters among other Json data 
	/// </summary>
	[DataContract]
	public class JetJson
	{
		/// <summary>
		/// Array of Jet
		/// </summary>
		[DataMember(Name = "Jet")]
		public List<JetElementJson> Jet { get; set; }
	}

	/// <summary>
	/// DataContract for Serializing Parameters among other Json data 
	/// </summary>
	[DataContract]
	public class JetElementJson
	{
		/// <summary>
		/// Jet Name
		/// </summary>
		[DataMember(Name = "Name")]
		public string Name { get; set; }

		/// <summary>
		/// Jet Status
		/// </summary>
		[DataMember(Name = "Status")]
		public string Status { get; set; }
	}
}
