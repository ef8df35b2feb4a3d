/*
 * Describes one chart series as serializable data: its source (a unit's meter or status channel,
 * or a named virtual channel), how it is drawn, and the name shown for it. BindToCache attaches
 * the series to a line in the shared ChartCache, reusing an existing line for the same source and
 * duration or creating and registering one. GetLineData and GetMinMax read from that line and
 * return empty or zero results until it is bound. The cache line is not serialized, so a
 * deserialized or reflection-built ChartLine must be bound again before it has data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using ValreVex.AutoPilot.Charts;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core;
using ValreVex.Core.UI.Design;
using System.Security.Permissions;
using System.Drawing.Design;
using System.Reflection;
using System.Drawing;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews
{
	[Serializable]
	public class ChartLine : IDisposable
	{
		/// <summary>
		/// Excluded from serialization, so it is null after deserialization until BindToCache runs.
		/// </summary>
		[NonSerialized]
		private IChartCacheLine m_myCache;
		public ChartSourceType SourceType { get; set; }
		public string NetworkName { get; set; }
		public int UnitID { get; set; }
		public int ChannelNumber { get; set; }
		public string VirtualChannel { get; set; }
		public Color Color { get; set; }
		public LineStyle Style { get; set; }
		public AreaStyle AreaStyle { get; set; }
		public ChartLineAxisAlignment AxisAlignment { get; set; }
		public string ChannelName { get; set; }
		public ChartLine()
		{
			ChannelName = "";
		}
		/// <summary>
		/// Rebuilds a line from parallel name/value arrays, one row of
		/// ChartLineCollection.GetLinesData; for example, names UnitID and ChannelNumber with
		/// values 3 and 2 set those properties, and since ChannelName is still empty,
		/// SetChannelName fills it. A name that is not a public property makes GetProperty return
		/// null, and the SetValue call then throws NullReferenceException.
		/// </summary>
		public ChartLine(string[] properties, object[] values) : this()
		{
			Type myType = typeof(ChartLine);
			if (properties.Length != values.Length)
			{
				throw new System.DataMisalignedException();
			}
			for (int index = 0; index < properties.Length; index++)
			{
				PropertyInfo pi = myType.GetProperty(properties[index]);
				pi.SetValue(this, values[index], null);
			}
			if (string.IsNullOrEmpty(ChannelName))
			{
				SetChannelName();
			}
		}

		public void BindToCache(int duration, IComponent component)
		{
			// Looks for an existing cache line keyed by the virtual channel name, or by unit and
			// channel number, plus duration.
			switch (SourceType)
			{
				case ChartSourceType.VirtualMeter:
				case ChartSourceType.VirtualStatus:
					{
						m_myCache = ChartCache.Instance.GetLine(SourceType, VirtualChannel, duration);
						break;
					}
				case ChartSourceType.Meter:
				case ChartSourceType.Status:
					{
						m_myCache = ChartCache.Instance.GetLine(SourceType, UnitID, ChannelNumber, duration);
						break;
					}
			}
			// With nothing cached, builds a line from the live channel and registers it with
			// AddLine so the shared cache holds it.
			if (m_myCache == null)
			{
				switch (SourceType)
				{
					case ChartSourceType.Meter:
					case ChartSourceType.Status:
						{
							if (NetworkName != null && SiteManager.Networks.Contains(NetworkName) && SiteManager.Networks.Contains(NetworkName))
							{
								IUnit unit = SiteManager.Networks[NetworkName].GetUnit(UnitID);
								if (unit != null)
								{
									switch (SourceType)
									{
										case ChartSourceType.Meter:
											{
												// If the network, unit or channel number is not
												// found, m_myCache stays null and the line has no
												// data.
												if (unit.MeterChannels != null && ChannelNumber < unit.MeterChannels.Count)
												{
													var channel = unit.MeterChannels[ChannelNumber];
													m_myCache = new ChartCacheLine(channel, duration, true);
													ChartCache.Instance.AddLine(m_myCache);
												}
												break;
											}
										case ChartSourceType.Status:
											{
												if (unit.StatusChannels != null && ChannelNumber < unit.StatusChannels.Count)
												{
													var channel = unit.StatusChannels[ChannelNumber];
													m_myCache = new ChartCacheLine(channel, duration, false);
													ChartCache.Instance.AddLine(m_myCache);
												}
												break;
											}
									}

								}
							}
							break;
						}
					case ChartSourceType.VirtualMeter:
					case ChartSourceType.VirtualStatus:
						{
							// Virtual lines are created from the channel name alone, without
							// checking any network.
							m_myCache = new ChartCacheLine(SourceType, VirtualChannel, duration);
							ChartCache.Instance.AddLine(m_myCache);
							break;
						}
				}
			}
		}
		public IChartCacheLine GetCache()
		{
			return m_myCache;
		}
		public IEnumerable<IList<IChartValue>> GetLineData()
		{
			// Splits the cached values into runs of consecutive non-null values: a null ends the
			// current run, and repeated nulls add no empty run. For example, 1, 2, null, null, 4
			// gives [1, 2] and [4].
			List<IList<IChartValue>> values = new List<IList<IChartValue>>();
			IList<IChartValue> cur = null;
			if (m_myCache != null)
			{
				foreach (IChartValue value in m_myCache.GetValues())
				{
					if (value.Value.HasValue)
					{
						if (cur == null)
						{
							cur = new List<IChartValue>();
							values.Add(cur);
						}
						cur.Add(value);
					}
					else
					{
						cur = null;
					}
				}
			}
			return values;
		}
		public void GetMinMax(out float min, out float max)
		{
			// An unbound line reports a range of 0 to 0.
			if (m_myCache != null)
			{
				min = m_myCache.FindMinValue();
				max = m_myCache.FindMaxValue();
			}
			else
			{
				min = 0f;
				max = 0f;
			}
		}
		/// <summary>
		/// List controls such as the editor dialog's lstLines display a line by this name.
		/// </summary>
		public override string ToString()
		{
			return ChannelName;
		}

		internal void SetChannelName()
		{
			// Falls back to "Channel N" unless a unit with this UnitID is found, in which case the
			// label comes from its meter channel list.
			ChannelName = "Channel " + ChannelNumber.ToString();
			if (SiteManager.Networks.Contains(NetworkName))
			{
				foreach (IRemoteControlSite site in SiteManager.Networks[NetworkName].Sites)
				{
					// Each site's unit list is read under its reader lock, and returning from
					// inside the using block still disposes the lock.
					using (site.Units.CreateReaderLock())
					{
						foreach (IUnit unit in site.Units)
						{
							if (unit.UnitId == UnitID &&
								unit.MeterChannels != null &&
								ChannelNumber < unit.MeterChannels.Count)
							{
									ChannelName = unit.MeterChannels[ChannelNumber].Label;
									return;
							}
						}
					}
				}
			}
		}

		public void Dispose()
		{
			// Releases the bound cache line, if any; an unbound line does nothing.
			if (m_myCache != null)
				m_myCache.Dispose();
		}
	}
}
