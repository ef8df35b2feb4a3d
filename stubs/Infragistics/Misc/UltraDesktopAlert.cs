// Stand-in (not the maker's code): a desktop alert shown as a small borderless Windows Forms window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc
{
	/// <summary>What one alert shows.</summary>
	public class UltraDesktopAlertShowWindowInfo
	{
		public string Caption { get; set; }
		public string Text { get; set; }
		public string FooterText { get; set; }
		public Image Image { get; set; }
		public object Data { get; set; }
		public string Key { get; set; }
	}

	/// <summary>An alert that is open (or was).</summary>
	public class UltraDesktopAlertWindowInfo
	{
		internal UltraDesktopAlertWindowInfo(UltraDesktopAlertShowWindowInfo info, Form window) { Info = info; Window = window; }
		internal UltraDesktopAlertShowWindowInfo Info { get; }
		internal Form Window { get; }
		public string Caption { get { return Info.Caption; } }
		public string Text { get { return Info.Text; } }
		public object Data { get { return Info.Data; } }
		public string Key { get { return Info.Key; } }
		public bool IsOpen { get { return !Window.IsDisposed && Window.Visible; } }
		public void Close() { if (!Window.IsDisposed) Window.Close(); }
	}

	public class UltraDesktopAlertButton
	{
		public string Key { get; set; }
		public Appearance Appearance { get; set; }
		public string ToolTipText { get; set; }
		public bool Visible { get; set; } = true;
	}

	public class UltraDesktopAlertButtonsCollection : List<UltraDesktopAlertButton>
	{
		public new void AddRange(IEnumerable<UltraDesktopAlertButton> buttons) { base.AddRange(buttons); }
	}

	public class AlertButtonClickedEventArgs : EventArgs
	{
		public AlertButtonClickedEventArgs(UltraDesktopAlertWindowInfo windowInfo, UltraDesktopAlertButton button) { WindowInfo = windowInfo; Button = button; }
		public UltraDesktopAlertWindowInfo WindowInfo { get; }
		public UltraDesktopAlertButton Button { get; }
	}
	public delegate void AlertButtonClickedHandler(object sender, AlertButtonClickedEventArgs e);

	/// <summary>Shows alerts at the bottom right of the screen; each closes itself after AutoCloseDelay ms.</summary>
	public class UltraDesktopAlert : Component, ISupportInitialize
	{
		private readonly List<UltraDesktopAlertWindowInfo> m_open = new List<UltraDesktopAlertWindowInfo>();
		public UltraDesktopAlert() { }
		public UltraDesktopAlert(IContainer container) { container?.Add(this); }

		public UltraDesktopAlertButtonsCollection AlertButtons { get; } = new UltraDesktopAlertButtonsCollection();
		public DefaultableBoolean TreatCaptionAsLink { get; set; }
		public DefaultableBoolean TreatFooterTextAsLink { get; set; }
		public DefaultableBoolean TreatTextAsLink { get; set; }
		public int AutoCloseDelay { get; set; } = 5000;
		public bool AutoClose { get; set; } = true;
		public event AlertButtonClickedHandler AlertButtonClicked;

		public void BeginInit() { }
		public void EndInit() { }

		public UltraDesktopAlertWindowInfo Show(UltraDesktopAlertShowWindowInfo info)
		{
			var form = new Form
			{
				FormBorderStyle = FormBorderStyle.FixedToolWindow,
				ShowInTaskbar = false,
				TopMost = true,
				StartPosition = FormStartPosition.Manual,
				Size = new Size(300, 110),
				Text = info.Caption ?? "",
			};
			var windowInfo = new UltraDesktopAlertWindowInfo(info, form);
			var text = new Label { Text = info.Text ?? "", Dock = DockStyle.Fill, Padding = new Padding(4) };
			form.Controls.Add(text);
			if (info.Image != null) form.Controls.Add(new PictureBox { Image = info.Image, Dock = DockStyle.Left, Width = info.Image.Width + 8, SizeMode = PictureBoxSizeMode.CenterImage });
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 28, FlowDirection = FlowDirection.RightToLeft };
			foreach (UltraDesktopAlertButton b in AlertButtons)
			{
				if (!b.Visible) continue;
				UltraDesktopAlertButton button = b;
				var image = b.Appearance?.Image as Image;
				var control = new Button { Text = image == null ? (b.ToolTipText ?? b.Key ?? "") : "", Image = image, AutoSize = true };
				new System.Windows.Forms.ToolTip().SetToolTip(control, b.ToolTipText ?? "");
				control.Click += delegate { AlertButtonClicked?.Invoke(this, new AlertButtonClickedEventArgs(windowInfo, button)); form.Close(); };
				buttons.Controls.Add(control);
			}
			if (buttons.Controls.Count > 0) form.Controls.Add(buttons);
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			m_open.RemoveAll(w => !w.IsOpen);
			form.Location = new Point(area.Right - form.Width - 4, area.Bottom - (form.Height + 4) * (m_open.Count + 1));
			if (AutoClose && AutoCloseDelay > 0)
			{
				var timer = new Timer { Interval = AutoCloseDelay };
				timer.Tick += delegate { timer.Dispose(); if (!form.IsDisposed) form.Close(); };
				form.Shown += delegate { timer.Start(); };
				form.FormClosed += delegate { timer.Dispose(); };
			}
			m_open.Add(windowInfo);
			form.Show();
			return windowInfo;
		}
	}
}
