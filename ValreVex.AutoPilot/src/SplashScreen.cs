using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot
{
	/// <summary>
	/// The window shown while the program starts: the splash image, the step being taken and a
	/// progress bar that advances with each step. It runs on its own thread.
	/// </summary>
	internal class SplashScreen : Form
	{
		private readonly Label lblStatus = new Label();
		private readonly ProgressBar prgProgress = new ProgressBar();

		public SplashScreen()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			ClientSize = new Size(480, 300);
			BackgroundImage = Properties.Resources.AutoPilotSplashScreen;
			BackgroundImageLayout = ImageLayout.Stretch;
			Text = Application.ProductName;

			prgProgress.Dock = DockStyle.Bottom;
			prgProgress.Height = 12;
			prgProgress.Maximum = 20;
			lblStatus.Dock = DockStyle.Bottom;
			lblStatus.BackColor = Color.Transparent;
			Controls.Add(lblStatus);
			Controls.Add(prgProgress);
		}

		/// <summary>
		/// Shows the step being taken and advances the progress bar; safe from any thread.
		/// </summary>
		public void SetStatus(string message)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<string>(SetStatus), message);
				return;
			}

			lblStatus.Text = message;
			if (prgProgress.Value < prgProgress.Maximum)
			{
				prgProgress.Value++;
			}
		}
	}
}
