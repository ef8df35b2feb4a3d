/*
 * Modal error dialog telling the user that SNMP trap port 162 is unavailable;
 * NetworkManager.Initialize shows it with ShowDialog from its catch block, and its single OK
 * button closes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.RemoteControls.Snmp
{
    /// <summary>
    /// Represents a dialog for displaying a message that port 162 is not available.
    /// </summary>
    public class Port162Error : Form
    {
        private IContainer components;
        private Label label1;
        private Button button1;

        /// <summary>
        /// Creates a new instance of the <see cref="Port162Error"/> class.
        /// </summary>
        public Port162Error()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting DialogResult on a form shown with ShowDialog closes it, so ShowDialog returns
        /// OK.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The OK button is anchored bottom-right, so it stays in that corner if the form is
        /// resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(341, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Port 162 is not available.  AutoPilot is not bound to the SNMP trap port.";
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(338, 60);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // Port162Error
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(425, 95);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Name = "Port162Error";
            this.Text = "Error";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
