// Stand-in (not the maker's code): editor controls, each standing on a Windows Forms ComboBox.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>A drop-down of value-list items over a ComboBox; picking an item raises ValueChanged.</summary>
	public class UltraComboEditor : UserControl, ISupportInitialize
	{
		protected readonly ComboBox Box = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly ValueList m_list = new ValueList();
		private bool m_filling;
		private DropDownStyle m_style;

		public UltraComboEditor()
		{
			Height = Box.Height;
			Controls.Add(Box);
			Box.DropDown += delegate { var e = new CancelEventArgs(); BeforeDropDown?.Invoke(this, e); Fill(); };
			Box.SelectedIndexChanged += delegate { if (!m_filling) { m_list.SelectedIndex = Box.SelectedIndex; OnValueChanged(); } };
		}

		public ValueListItemsCollection Items { get { return m_list.ValueListItems; } }
		public ValueList ValueList { get { return m_list; } }
		public DropDownStyle DropDownStyle
		{
			get { return m_style; }
			set { m_style = value; Box.DropDownStyle = value == DropDownStyle.DropDown ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
		}

		public event CancelEventHandler BeforeDropDown;
		public event EventHandler ValueChanged;
		public event EventHandler SelectionChanged;

		protected virtual void OnValueChanged()
		{
			ValueChanged?.Invoke(this, EventArgs.Empty);
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		public int SelectedIndex
		{
			get { return m_list.SelectedIndex < Items.Count ? m_list.SelectedIndex : -1; }
			set
			{
				if (value == m_list.SelectedIndex) return;
				m_list.SelectedIndex = value;
				Fill();
				OnValueChanged();
			}
		}

		public ValueListItem SelectedItem
		{
			get { return m_list.SelectedItem; }
			set { SelectedIndex = value == null ? -1 : ValueLists.IndexOfItem(m_list, value); }
		}

		public object Value
		{
			get { return SelectedItem?.DataValue; }
			set { SelectedIndex = ValueLists.IndexOfValue(m_list, value); }
		}

		public override string Text
		{
			get { return SelectedItem?.DisplayText ?? Box.Text; }
			set { int i = ValueLists.IndexOfText(m_list, value); if (i >= 0) SelectedIndex = i; else Box.Text = value; }
		}

		// The designer brackets its settings with these; the box shows each setting at once.
		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>Shows the items and the selection in the ComboBox.</summary>
		protected void Fill()
		{
			m_filling = true;
			try
			{
				Box.Items.Clear();
				foreach (ValueListItem i in Items) Box.Items.Add(i.DisplayText);
				Box.SelectedIndex = SelectedIndex;
			}
			finally { m_filling = false; }
		}
	}

	/// <summary>A drop-down of the machine's time zones; Value is the chosen Infragistics.Win.TimeZoneInfo.</summary>
	public class UltraTimeZoneEditor : UltraComboEditor
	{
		public UltraTimeZoneEditor()
		{
			foreach (Infragistics.Win.TimeZoneInfo tz in Infragistics.Win.TimeZoneInfo.TimeZones) Items.Add(tz, tz.DisplayName);
			Fill();
		}
	}

	/// <summary>A colour box; a click opens the ColorDialog and a new colour raises ColorChanged.</summary>
	public class UltraColorPicker : UserControl, ISupportInitialize
	{
		private readonly Button m_button = new Button { Dock = DockStyle.Fill, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft };
		private Color m_color = Color.Empty;

		public UltraColorPicker()
		{
			Height = 21;
			Controls.Add(m_button);
			m_button.Click += delegate
			{
				using (var dlg = new ColorDialog { Color = Color })
					if (dlg.ShowDialog(FindForm()) == DialogResult.OK) Color = dlg.Color;
			};
			Show();
		}

		public Color DefaultColor { get; set; } = Color.Empty;

		public Color Color
		{
			get { return m_color.IsEmpty ? DefaultColor : m_color; }
			set
			{
				if (m_color == value) return;
				m_color = value;
				Show();
				ColorChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public event EventHandler ColorChanged;

		// The designer brackets its settings with these; the colour shows at once.
		public void BeginInit() { }
		public void EndInit() { }

		private new void Show()
		{
			Color c = Color;
			m_button.BackColor = c.IsEmpty ? SystemColors.Window : c;
			m_button.ForeColor = c.GetBrightness() < 0.5f ? Color.White : Color.Black;
			m_button.Text = c.IsEmpty ? "" : c.IsNamedColor ? c.Name : string.Format("{0}, {1}, {2}", c.R, c.G, c.B);
		}
	}
}
