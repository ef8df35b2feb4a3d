using System.Collections.Generic;

using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging.LogItems
{
  /// <summary>
  /// A class that defines log items for PTT snapshots.
  ///</summary>
  public class PttLog : LogItemBase
  {
    /// <summary>
    /// Initializes a new instance of the PttLog class.
    /// </summary>
    public PttLog()
    {
      TableName = "Ptt";
      // The -1 values mark fields that no snapshot has set yet. The two-argument constructor
      // overwrites them.
      ChannelNumber = -1;
      FwdPower = -1.0f;
      RefPower = -1.0f;
      PttStatus = false;
      // Replaces whatever field list the base class set up. The order must match the values
      // returned by GetValues.
      FieldNames.Clear();
      FieldNames.Add("UTCDateTime");
      FieldNames.Add("NetworkName");
      FieldNames.Add("UnitName");
      FieldNames.Add("UnitID");
      FieldNames.Add("ChannelNumber");
      FieldNames.Add("FwdPower");
      FieldNames.Add("RefPower");
      FieldNames.Add("PttStatus");
      
    }
    /// <summary>
    /// Initializes a new instance of the PttLog class.
    /// </summary>
    /// <param name="unit">The unit to which the log refers.</param>
    /// <param name="snapshot">the snapshot.</param>
    public PttLog(IUnit unit, PttSnapshot snapshot)
      : this()
    {
      if (unit == null)
      {
        throw new System.ArgumentNullException("unit");
      }
      if (snapshot == null)
      {
        throw new System.ArgumentNullException("snapshot");
      }

      this.Timestamp = snapshot.Timestamp;
      // The offset is taken from the unit, not from the snapshot.
      this.TimeZoneOffset = unit.UtcOffset;
      this.Unit = unit;
      this.ChannelNumber = snapshot.ChannelNumber;
      this.FwdPower = snapshot.FwdPower;
      this.RefPower = snapshot.RefPower;
      this.PttStatus = snapshot.PttStatus;
    }
    /// <summary>
    /// Gets or sets the channel number of the log item.
    /// </summary>
    public int ChannelNumber
    {
      get;
      set;
    }
    /// <summary>
    /// Gets or sets the forward power of the log item.
    /// </summary>
    public float FwdPower
    {
      get;
      set;
   }
    /// <summary>
    /// Gets or sets the reflected power of the log item.
    /// </summary>
    public float RefPower
    {
      get;
      set;
    }
    /// <summary>
    /// Gets or sets the status of the log item.
    /// </summary>
    public bool PttStatus
    {
      get;
      set;
    }
    
    /// <summary>
    /// Gets the values of the other log fields.
    /// </summary>
    /// <returns>A collection of other log fields.</returns>
    protected override IList<object> GetValues()
    {
      // Order follows FieldNames. SiteName and SiteId fill the UnitName and UnitID columns, and
      // the floats are widened to double.
      return new List<object>() {
					Timestamp, 
          NetworkName,
					SiteName, 
					SiteId,
					ChannelNumber,
					(double)FwdPower,
					(double)RefPower,
          PttStatus
			};
    }

    /// <summary>
    /// Returns a CSV string describing the contents of the object.
    /// </summary>
    /// <returns>An empty string.</returns>
    public override string ToCsvString()
    {
      // Both Log and LogVirtualChannels write ToCsvString output, so passing this item through
      // them appends blank lines.
      return "";
    }

    /// <summary>
    /// Returns a human-readable string describing the log item.
    /// </summary>
    /// <returns>An empty string.</returns>
    public override string ToLogString()
    {
      return "";
    }
  }
}
