/*
 * Shows a FontSettings value as text in a read-only box and lets the user replace it through a
 * font dialog opened by the "..." button. The TargetFont property holds the value, and its setter
 * also refreshes the text box. The click handler writes the dialog's result back through that
 * setter, so the stored value and the displayed text stay in step. Cancelling the dialog leaves
 * the value unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Reports;

namespace ValreVex.AutoPilot.Controls
{
    /// <summary>
	/// Uses a <see cref="FontDialog"/> to edit the <see cref="Font"/> value
	/// of a <see cref="FontSettings"/> object.
	/// </summary>
    public class FontSettingsEditor : UserControl
    {
        private FontSettings m_targetFont;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private TextBox txtFont;
        private Button btnBrowse;

        /// <summary>
        /// Gets or sets the value of the selected font.
        /// </summary>
        public FontSettings TargetFont
        {
            get
            {
                return m_targetFont;
            }
            set
            {
                m_targetFont = value;
                // Null is shown as an empty string, so clearing the value also clears the box.
                this.txtFont.Text = m_targetFont == null ? "" : m_targetFont.ToString();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontSettingsEditor"/> class.
        /// </summary>
        public FontSettingsEditor()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            // The using block disposes the dialog once it closes, whatever the result.
            using (System.Windows.Forms.FontDialog fd = new FontDialog())
            {
                fd.AllowScriptChange = false;
                if (this.TargetFont != null)
                {
                    // This opens the dialog on the current choice; when TargetFont is null, the
                    // dialog keeps its own default font.
                    fd.Font = this.TargetFont.CreateFont();
                }
                if (fd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // A new FontSettings replaces the old object, and assigning through the
                    // property rather than the field keeps the text box current.
                    this.TargetFont = new FontSettings(fd.Font);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtFont = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtFont
            // 
            this.txtFont.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFont.Location = new System.Drawing.Point(0, 0);
            this.txtFont.Name = "txtFont";
            this.txtFont.ReadOnly = true;
            this.txtFont.Size = new System.Drawing.Size(249, 20);
            this.txtFont.TabIndex = 0;
            this.txtFont.TabStop = false;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
            this.btnBrowse.Location = new System.Drawing.Point(255, -1);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(28, 21);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // FontSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtFont);
            this.Name = "FontSettingsEditor";
            this.Size = new System.Drawing.Size(287, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
