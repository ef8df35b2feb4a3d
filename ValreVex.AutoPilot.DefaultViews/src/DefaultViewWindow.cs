/*
 * Shows a unit's default views in a form filled by a single DefaultViewContainer, titled with the
 * unit's text and handed the unit through SetUnit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.DefaultViews
{
	public class DefaultViewWindow : Form
	{
		public DefaultViewWindow()
		{	
			InitializeComponent();
		}

		public void SetUnit(IUnit unit)
		{
			// A null unit throws before the title or the container is touched.
			if (unit == null)
			{
				throw new ArgumentNullException("unit");
			}

			this.Text = unit.ToString();
			
			defaultViewContainer1.SetUnit(unit);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The container is disposed explicitly when the form closes, before base close
			// handling runs.
			defaultViewContainer1.Dispose();
			base.OnFormClosed(e);
		}

		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.defaultViewContainer1 = new ValreVex.AutoPilot.DefaultViews.DefaultViewContainer();
			this.SuspendLayout();
			// 
			// defaultViewContainer1
			// 
			this.defaultViewContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.defaultViewContainer1.Location = new System.Drawing.Point(0, 0);
			this.defaultViewContainer1.Name = "defaultViewContainer1";
			this.defaultViewContainer1.Size = new System.Drawing.Size(784, 564);
			this.defaultViewContainer1.TabIndex = 0;
			// 
			// DefaultViewWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 564);
			this.Controls.Add(this.defaultViewContainer1);
			this.Name = "DefaultViewWindow";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DefaultViewWindow";
			this.ResumeLayout(false);

		}

		private DefaultViewContainer defaultViewContainer1;
	}
}
