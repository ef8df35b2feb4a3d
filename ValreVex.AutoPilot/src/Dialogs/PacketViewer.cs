using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// One packet of the traffic monitor: its description and its raw bytes as a hex dump.
    /// </summary>
    internal class PacketViewer : Form
    {
        private TextBox txtDescription;
        private TextBox txtRaw;

        public PacketViewer(string description, byte[] raw)
        {
            InitializeComponent();
            txtDescription.Text = description;
            txtRaw.Text = FormatHex(raw);
        }

        /// <summary>Sixteen bytes a line: offset, hex bytes, printable characters.</summary>
        internal static string FormatHex(byte[] raw)
        {
            if (raw == null)
            {
                return "";
            }
            var builder = new StringBuilder();
            for (int offset = 0; offset < raw.Length; offset += 16)
            {
                builder.AppendFormat("{0:X4}  ", offset);
                var text = new StringBuilder();
                for (int i = offset; i < offset + 16; i++)
                {
                    if (i < raw.Length)
                    {
                        builder.AppendFormat("{0:X2} ", raw[i]);
                        text.Append(raw[i] >= 32 && raw[i] < 127 ? (char)raw[i] : '.');
                    }
                    else
                    {
                        builder.Append("   ");
                    }
                }
                builder.Append(' ').Append(text).Append("\r\n");
            }
            return builder.ToString();
        }

        private void InitializeComponent()
        {
            this.txtDescription = new TextBox();
            this.txtRaw = new TextBox();
            this.SuspendLayout();
            this.txtDescription.Dock = DockStyle.Top;
            this.txtDescription.ReadOnly = true;
            this.txtRaw.Dock = DockStyle.Fill;
            this.txtRaw.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.txtRaw.Multiline = true;
            this.txtRaw.ReadOnly = true;
            this.txtRaw.ScrollBars = ScrollBars.Both;
            this.txtRaw.WordWrap = false;
            this.ClientSize = new Size(600, 300);
            this.Controls.Add(this.txtRaw);
            this.Controls.Add(this.txtDescription);
            this.ShowInTaskbar = false;
            this.Text = "Packet Viewer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
