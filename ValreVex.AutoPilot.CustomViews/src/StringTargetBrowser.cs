using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.VirtualChannels;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Represents an endpoint type referencer for text targets.
    /// </summary>
    public class StringTargetBrowser : AdaptorEditor
    {
        /// <summary>
        /// Stored without the colon that the label shows.
        /// </summary>
        private string m_typeName;

        private TextBox txtTarget;
        private Label lblTypeName;

        /// <summary>
        /// Gets or sets the display name of the target type.
        /// </summary>
        /// <value>The name of the type.</value>
        /// <remarks>
        /// <para><see cref="TypeName"/> refers to the description of the type of target being referenced. 
        /// For example, a "Posting Range" or "Uploading Method".</para>
        /// <example><code>TypeName="File Name"</code></example>
        /// </remarks>
        public string TypeName
        {
            get { return m_typeName; }
            set
            {
                // The label adds a colon, so "File Name" shows as "File Name:".
                lblTypeName.Text = value + ":";
                m_typeName = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringTargetBrowser"/> class.
        /// </summary>
        public StringTargetBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringTargetBrowser"/> class.
        /// </summary>
        /// <param name="typeName">Name of the target type.</param>
        public StringTargetBrowser(string typeName)
            : this()
        {
            // Runs after this() so the label exists before TypeName writes to it.
            this.TypeName = typeName;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTypeName = new System.Windows.Forms.Label();
            this.txtTarget = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // chkAutoSetProperties
            // 
            this.chkAutoSetProperties.Location = new System.Drawing.Point(0, 48);
            // 
            // lblTypeName
            // 
            this.lblTypeName.AutoSize = true;
            this.lblTypeName.Location = new System.Drawing.Point(0, 0);
            this.lblTypeName.Name = "lblTypeName";
            this.lblTypeName.Size = new System.Drawing.Size(41, 13);
            this.lblTypeName.TabIndex = 6;
            this.lblTypeName.Text = "Target:";
            // 
            // txtTarget
            // 
            this.txtTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTarget.Location = new System.Drawing.Point(0, 16);
            this.txtTarget.Name = "txtTarget";
            this.txtTarget.Size = new System.Drawing.Size(288, 20);
            this.txtTarget.TabIndex = 7;
            this.txtTarget.TextChanged += new EventHandler(txtTarget_TextChanged);
            // 
            // StringTargetBrowser
            // 
            this.Controls.Add(this.txtTarget);
            this.Controls.Add(this.lblTypeName);
            this.Name = "StringTargetBrowser";
            this.Size = new System.Drawing.Size(288, 104);
            this.Controls.SetChildIndex(this.lblTypeName, 0);
            this.Controls.SetChildIndex(this.txtTarget, 0);
            this.Controls.SetChildIndex(this.chkAutoSetProperties, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        void txtTarget_TextChanged(object sender, EventArgs e)
        {
            // Every change to the typed target is copied into the Network property, so the text
            // box and Network hold the same value.
            this.Network = txtTarget.Text;
        }

        /// <summary>
        /// Sets the current editor values to those in the specified target object.
        /// </summary>
        /// <param name="adaptor">The adaptor.</param>
        public override void SetSource(ChannelAdaptor adaptor)
        {
            // Checked before the base call, so the base never receives a null adaptor.
            if (adaptor == null)
            {
                throw new ArgumentNullException("adaptor");
            }

            base.SetSource(adaptor);
            // Setting the text raises TextChanged when it differs, which writes NetworkName back
            // into Network.
            this.txtTarget.Text = adaptor.NetworkName;
        }
    }
}
