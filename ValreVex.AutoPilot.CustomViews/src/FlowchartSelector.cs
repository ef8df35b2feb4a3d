/*
 * Shows the flowcharts reported by the Jet engine in a drop-down and stores the chosen flowchart's
 * file name as the editor's Network. The list is filled once, when the control is built. SetSource
 * then reselects the entry that matches the adaptor's network. Doing so raises the selection
 * handler, which writes the same file name back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValreVex.Core;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Jet.Engine;

namespace ValreVex.AutoPilot.CustomViews
{
	public class FlowchartSelector : AdaptorEditor
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboFlowchart;

		public FlowchartSelector() : base()
		{
			InitializeComponent();
			// This must follow InitializeComponent, which creates the combo box that it fills.
			LoadFlowcharts();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cboFlowchart = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// chkAutoSetProperties
			// 
            this.chkAutoSetProperties.Location = new System.Drawing.Point(0, 32);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Flowchart:";
			// 
			// cboFlowchart
			// 
			this.cboFlowchart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboFlowchart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFlowchart.FormattingEnabled = true;
			this.cboFlowchart.Location = new System.Drawing.Point(64, 0);
			this.cboFlowchart.Name = "cboFlowchart";
			this.cboFlowchart.Size = new System.Drawing.Size(320, 21);
			this.cboFlowchart.TabIndex = 2;
			this.cboFlowchart.SelectedIndexChanged += new System.EventHandler(this.cboFlowchart_SelectedIndexChanged);
			// 
			// FlowchartSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cboFlowchart);
			this.Name = "FlowchartSelector";
			this.Size = new System.Drawing.Size(384, 189);
			this.Controls.SetChildIndex(this.cboFlowchart, 0);
			this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void LoadFlowcharts()
		{
			cboFlowchart.Items.Clear();
			foreach (IFlowchartInformation information in JetEngine.Instance.GetComponents())
			{
                cboFlowchart.Items.Add(information);
			}
		}

		private void cboFlowchart_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cboFlowchart.SelectedIndex >= 0)
			{
                // The items are the IFlowchartInformation objects themselves, so the cast recovers
                // the file name. With no selection, Network is cleared to an empty string.
                Network = ((IFlowchartInformation)cboFlowchart.SelectedItem).FileName;
			}
			else
			{
				Network = "";
			}
		}

        /// <summary>
        /// Sets the source for this Adaptor Editor.
        /// This method SHOULD read the data from the adaptor and 
        /// configure the user interface accordingly.
        /// </summary>
        /// <param name="adaptor">The adaptor to edit.</param>
		public override void SetSource(ChannelAdaptor adaptor)
		{
			base.SetSource(adaptor);

            foreach (IFlowchartInformation info in cboFlowchart.Items)
            {
                // The first match wins. If no item matches, the current selection is left
                // unchanged.
                if (info.FileName == Network)
                {
                    cboFlowchart.SelectedItem = info;
                    break;
                }
            }

		}
	}
}
