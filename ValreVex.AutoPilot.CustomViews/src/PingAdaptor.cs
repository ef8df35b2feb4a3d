/*
 * Links a network unit and channel to a ping-health value for a view edited in a designer.
 * PingAdaptor resolves its unit through the base class and subscribes to the unit's PingResponse
 * event. On each response it recomputes Value from the unit's ping analysis and raises a
 * data-change notification. GetPingState turns the analysis flags into one PingDeviceState.
 * PingAdaptorEditor lets the designer pick network, unit and channel in a modal dialog, returns a
 * new adaptor built from those choices, and remembers them to seed the next new adaptor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security;
using System.Security.Principal;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core.UI.Design;
using ValreVex.RemoteControls;
using ValreVex.AutoPilot.Jet;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.AutoPilot.Jet.ObjectModel;
using Newtonsoft.Json;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Allows you to quick hook something up to a backing unit and chanel number that
	/// represents a loop in the system.  One that is used for pinging.
	/// </summary>
	[Editor(typeof(PingAdaptorEditor), typeof(UITypeEditor))]
	public class PingAdaptor : ChannelAdaptor
	{
		/// <summary>
		/// Starting value of MaxResponseTime, which is passed unchanged to AnalyzePings as its
		/// threshold.
		/// </summary>
		public const int DefaultMaxResponseTime = 500;

		IPingable m_unit = null;
		/// <summary>
		/// Starts as Offline, so an adaptor that is unresolved or whose unit is not pingable
		/// reports no device.
		/// </summary>
		private PingDeviceState m_value = PingDeviceState.Offline;
		private int m_maxResponseTime = DefaultMaxResponseTime;

		public PingAdaptor()
			: base()
		{
		}

		public PingAdaptor(string networkName, int unitNumber, int channelNumber, bool autoSetProperties)
			: base(networkName, unitNumber, channelNumber, autoSetProperties)
		{
		}

		#region properties

		public PingDeviceState Value
		{
			get { return m_value; }
			set
			{
				m_value = value;
			}
		}

		public int MaxResponseTime
		{
			get { return m_maxResponseTime; }
			set { m_maxResponseTime = value; }
		}

		/// <summary>
		/// If resolved - the pingable unit
		/// </summary>
		[JsonIgnore]
		public IPingable Unit
		{
			get
			{
				return m_unit;
			}
			set
			{
				m_unit = value;
			}
		}

        /// <summary>
		/// If resolved - the name of the unit
		/// </summary>
		public string UnitName
        {
			get
            {
				// Returns an empty string, never null, when there is no unit or the unit is not an
				// IUnit.
				if (Unit is IUnit u) return u.UnitName;
				return "";
            }
        }

		#endregion

		#region Resolve

		/// <summary>
		/// IsResolved is set even when GetUnit yields nothing pingable; in that case no events are
		/// raised and Value keeps its current state. If any step throws, the exception is discarded
		/// and IsResolved is left unchanged.
		/// </summary>
		public override void Resolve(IComponent component)
		{
			try
			{
				Component = component;
				Unit = GetUnit() as IPingable;

				if (Unit != null)
				{
					// This subscription lets later responses refresh Value, and Dispose removes
					// the same handler.
					Unit.PingResponse += Unit_PingResponse;

					RefreshValue();
					OnDataChanged();
					OnConnectionStateChanged(true);
				}
				IsResolved = true;
			}
			catch
			{ }
		}

		/// <summary>
		/// Value becomes Offline when there is no unit and otherwise takes the GetPingState
		/// classification. This method raises no event itself, so callers follow it with
		/// OnDataChanged.
		/// </summary>
		private void RefreshValue()
		{
			if (Unit == null)
            {
				Value = PingDeviceState.Offline;
				return;
            }

			Value = GetPingState(Unit, MaxResponseTime);
		}

		/// <summary>
		/// The flags start false and AnalyzePings fills them. The checks run in priority order: no
		/// pings at all outranks missing responses, which outrank slow ones. For example, hasAny
		/// true, missingAny false and longTime true give ResponseTooLong, but with missingAny also
		/// true the result is MissingResponse. If AnalyzePings sets no flag, the result is Offline.
		/// </summary>
		public static PingDeviceState GetPingState(IPingable unit, int maxResponseTime)
		{
			if (unit is null) throw new ArgumentNullException(nameof(unit));
			bool missingAny = false;
			bool hasAny = false;
			bool longTime = false;
			unit.AnalyzePings(ref missingAny, ref hasAny, ref longTime, maxResponseTime);

			PingDeviceState result;
			if (!hasAny)
            {
				result = PingDeviceState.Offline;
            }
			else if (missingAny)
			{
				result = PingDeviceState.MissingResponse;
			}
			else if (longTime)
			{
				result = PingDeviceState.ResponseTooLong;
			}
			else
			{
				result = PingDeviceState.On;
			}

			return result;
		}

		#endregion

		public override string ToString()
		{
			if (Unit is IUnit u) return u.UnitName;
			return base.ToString();
		}

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			// Detaching keeps the unit's event from holding a reference to this adaptor and
			// calling into it after disposal.
			if (disposing && Unit != null)
			{
				Unit.PingResponse -= Unit_PingResponse;
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Events
		/// <summary>
		/// Recomputes Value before notifying, so listeners read the updated state.
		/// </summary>
		private void Unit_PingResponse(object sender, EventArgs e)
		{
			RefreshValue();
			OnDataChanged();
		}
		#endregion
	}

	/// <summary> 
	/// This calls our event manager to allows us to store a fully constructed object with 
	/// all its settings back into the editing environment (IoConfig1 generated code)
	/// </summary>
	public class PingAdaptorEditor : UITypeEditor
	{
		/// <summary>
		/// These are static, so every editor instance shares them; they seed the adaptor created
		/// when the edited value is null.
		/// </summary>
		static string previousNetwork = null;
		static int previousUnit = 0;
		static int previousChannel = 0;
		static bool previousAuto = false;

		public PingAdaptorEditor()
			: base()
		{ }

		//This method is partially trusted
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override object EditValue(ITypeDescriptorContext context,
										   IServiceProvider provider,
										   object value)
		{
			PingAdaptor lds = null;

			if (value != null)
			{
				lds = (PingAdaptor)value;
			}
			else
			{
				lds = new PingAdaptor(previousNetwork, previousUnit, previousChannel, previousAuto);
			}

			using (NetworkDeviceDialog customDialog = new NetworkDeviceDialog(context))
			{
				if (customDialog.Editor != null)
				{
					customDialog.Editor.SetSource(lds);
				}

				// On OK a fresh adaptor is built instead of changing the one passed in, so the
				// returned object differs from the original. The choices are also saved to seed
				// the next null value.
				if (customDialog.ShowDialog() == DialogResult.OK)
				{
					lds = new PingAdaptor();
					lds.NetworkName = customDialog.Editor.Network;
					lds.UnitNumber = customDialog.Editor.Unit;
					lds.ChannelNumber = customDialog.Editor.Channel;
					lds.AutoSetProperties = customDialog.Editor.AutoSetProperties;

					previousNetwork = customDialog.Editor.Network;
					previousUnit = customDialog.Editor.Unit;
					previousChannel = customDialog.Editor.Channel;
					previousAuto = customDialog.Editor.AutoSetProperties;

					lds.OnBindingChanged();
				}
				else
				{
					// On cancel the original value is returned, which is null if none was set
					// before, and any seeded adaptor is dropped.
					lds = (PingAdaptor)value;
				}
			}

			return lds;
		}


		//this method is partially trusted
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			//Tell the designer that we will be using the modal dialog to 
			//perform our UI

			return UITypeEditorEditStyle.Modal;
		}
	}
}
