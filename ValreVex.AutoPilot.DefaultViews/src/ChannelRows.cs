using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.CustomViews.UI;
using ValreVex.RemoteControls.ObjectModel;
using Label = System.Windows.Forms.Label;

namespace ValreVex.AutoPilot.DefaultViews
{
	/// <summary>
	/// The rows of a channel default view, one per channel of the bank shown: the meter's label,
	/// value and units, the status LED and its label, and the lower and raise buttons. A part is
	/// shown only once its channel is configured.
	/// </summary>
	internal class ChannelRows : TableLayoutPanel
	{
		private class Row
		{
			public Label Name = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Visible = false };
			public TextMeter Meter = new TextMeter { Size = new Size(96, 20), Visible = false };
			public Label Units = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Visible = false };
			public RoundLed Led = new RoundLed { Size = new Size(18, 18), Visible = false };
			public Label Status = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Visible = false };
			public Button Lower = new Button { AutoSize = true, Visible = false };
			public Button Raise = new Button { AutoSize = true, Visible = false };
		}

		private readonly List<Row> m_rows = new List<Row>();

		public ChannelRows(int count, int firstChannel, EventHandler lowerClick, EventHandler raiseClick)
		{
			ColumnCount = 7;
			RowCount = count;
			AutoScroll = true;
			Dock = DockStyle.Fill;
			for (int i = 0; i < count; i++)
			{
				Row row = new Row();
				row.Name.Text = "Channel " + (firstChannel + i + 1);
				row.Lower.Click += lowerClick;
				row.Raise.Click += raiseClick;
				Controls.Add(row.Name, 0, i);
				Controls.Add(row.Units, 2, i);
				Controls.Add(row.Status, 4, i);
				Controls.Add(row.Lower, 5, i);
				Controls.Add(row.Raise, 6, i);
				m_rows.Add(row);
			}
		}

		private static bool IsMuted(object channel)
		{
			return channel is ISupportsBasicMuting muting && muting.IsMuted;
		}

		public void ShowMeter(int row, IMeterChannel meter, IUnit unit, Control resolver)
		{
			Row r = m_rows[row];
			r.Name.Text = meter.Label;
			r.Units.Text = meter.Units;
			r.Meter.DecimalPlaces = meter.DecimalPlaces;
			r.Meter.Value = meter.Value;
			r.Meter.ForceDim = IsMuted(meter);
			r.Meter.ChannelAdaptor = new MeterChannelAdaptor(unit.NetworkName, unit.UnitId, meter.ChannelNumber, false);
			r.Meter.ChannelAdaptor.Resolve(resolver);
			Controls.Add(r.Meter, 1, row); // the view's controls show themselves once they have a parent
			r.Units.Visible = r.Name.Visible = true;
		}

		public void ShowStatus(int row, IStatusChannel status, IUnit unit, Control resolver)
		{
			Row r = m_rows[row];
			r.Led.OnColor = status.ColorOn;
			r.Led.OffColor = status.ColorOff;
			r.Led.Value = status.Value;
			r.Led.ForceDim = IsMuted(status);
			r.Status.Text = status.CurrentLabel;
			r.Led.ChannelAdaptor = new StatusChannelAdaptor(unit.NetworkName, unit.UnitId, status.ChannelNumber, false);
			r.Led.ChannelAdaptor.StatusCondtion = StatusCondition.StatusChannel;
			r.Led.ChannelAdaptor.Resolve(resolver);
			Controls.Add(r.Led, 3, row);
			r.Status.Visible = r.Name.Visible = true;
		}

		/// <summary>
		/// Shows the command buttons of a row; returns them lower first, as DefaultViewBase expects.
		/// </summary>
		public Button[] ShowCommand(int row, ICommandChannel command)
		{
			Row r = m_rows[row];
			r.Lower.Text = command.LowerLabel;
			r.Raise.Text = command.RaiseLabel;
			r.Lower.Visible = r.Raise.Visible = r.Name.Visible = true;
			return new[] { r.Lower, r.Raise };
		}

		public void UpdateMeter(int row, NewValueEventArgs e)
		{
			if (row >= 0 && row < m_rows.Count)
			{
				m_rows[row].Meter.Value = e.Value;
				m_rows[row].Meter.ForceDim = e.IsMuted;
			}
		}

		public void UpdateStatus(int row, IStatusChannel status, NewStatusEventArgs e)
		{
			if (row >= 0 && row < m_rows.Count)
			{
				m_rows[row].Led.Value = e.StatusValue;
				m_rows[row].Led.ForceDim = e.IsMuted;
				m_rows[row].Status.Text = status.CurrentLabel;
			}
		}
	}
}
