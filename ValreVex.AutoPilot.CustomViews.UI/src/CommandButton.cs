#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ValreVex.Core.UI.Design;
using Newtonsoft.Json;

#endregion

namespace ValreVex.AutoPilot.CustomViews.UI
{
	#region CustomViewData
	/// <summary>Storage for custom view "CommandButton" objects.</summary>
	public class CommandButtonData : CustomViewComponentBaseData
	{
		public virtual FlatStyle FlatStyle { get; set; }

		[JsonConverter(typeof(CustomImageConverter))]
		public virtual Image Image { get; set; }

		public virtual ContentAlignment ImageAlign { get; set; }

		public virtual string Caption { get; set; }

		public virtual ContentAlignment CaptionAlign { get; set; }

		public virtual Font CaptionFont { get; set; }
	}
	#endregion

	#region CommandButton
	[
		HideProperty("AntiAliased"),
		HideProperty("BorderStyle"),
		HideProperty("Font"),
		CategorizedToolboxItem("Command Buttons"),
		ToolboxBitmap(typeof(CommandButton), @"ToolboxIcons.CommandButton.ico"),
		ToolboxName("Command Button")
	]
	public class CommandButton : CustomViewComponentBase
	{
		private Button m_button = new System.Windows.Forms.Button();

		public CommandButton()
		{
			// Reading Handle forces the inner button's window handle to be created now, before it
			// is docked and added.
			var i = m_button.Handle;

			m_button.Dock = DockStyle.Fill;
			Controls.Add(m_button);

			m_button.Click += new EventHandler(m_button_Click);
			ControlAdded += OnControlAdded;

			ResetFlatStyle();
			ResetImage();
			ResetImageAlign();
			ResetCaption();
			ResetCaptionAlign();
			ResetCaptionFont();
			// These self-assignments run the overridden setters so the inner button copies the
			// inherited colors and image.
			BackColor = BackColor;
			ForeColor = ForeColor;
			BackgroundImage = BackgroundImage;
		}

		private void OnControlAdded(object sender, ControlEventArgs e)
		{
			// Only when exactly two children exist is the second one re-parented onto the button,
			// so a child added later sits over the button face instead of beside it.
			if (Controls.Count != 2) return;
			Controls[1].Parent = m_button;
		}

		/// <summary>The background color</summary>
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				// The base constructor may set these properties before the m_button field
				// initializer has run, so the null check is needed.
				if (m_button != null)
					m_button.BackColor = value;
			}
		}

		/// <summary>The color of the foreground text.</summary>
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				if (m_button != null)
					m_button.ForeColor = value;
			}
		}

		/// <summary>The image displayed in the background.</summary>
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
				if (m_button != null)
					m_button.BackgroundImage = value;
			}
		}

		#region FlatStyle
		/// <summary>
		/// Specifies how the button is displayed when the mouse moves over it and clicks.
		/// </summary>
		[
		Description("Determines how the button is displayed when the mouse moves over it and clicks."),
		DisplayName("Flat Style"),
		Category("Appearance")
		]
		public virtual FlatStyle FlatStyle
		{
			get
			{
				return m_button.FlatStyle;
			}
			set
			{
				m_button.FlatStyle = value;
			}
		}

		public virtual FlatStyle GetDefaultFlatStyle()
		{
			return FlatStyle.System;
		}

		public virtual void ResetFlatStyle() { FlatStyle = GetDefaultFlatStyle(); }
		public virtual bool ShouldSerializeFlatStyle() { return !(FlatStyle == GetDefaultFlatStyle()); }
		#endregion

		#region Image
		/// <summary>
		/// Image displayed on the button.
		/// </summary>
		[
		Description("The image appearing on the button."),
		Category("Appearance")
		]
		public virtual Image Image
		{
			get
			{
				return m_button.Image;
			}
			set
			{
				// Dimensions are checked before the image reaches the button.
				CheckImageDimensions(value);
				m_button.Image = value;
			}
		}

		public virtual Image GetDefaultImage()
		{
			return null;
		}
		public virtual void ResetImage() { Image = GetDefaultImage(); }
		public virtual bool ShouldSerializeImage() { return !(Image == GetDefaultImage()); }
		#endregion

		#region ImageAlign
		/// <summary>
		/// The alignment of the image on the button.
		/// </summary>
		[
		Description("The position of the image on the button."),
		DisplayName("Image Alignment"),
		Category("Appearance")
		]
		public virtual ContentAlignment ImageAlign
		{
			get
			{
				return m_button.ImageAlign;
			}
			set
			{
				m_button.ImageAlign = value;
			}
		}
		public virtual ContentAlignment GetDefaultImageAlign()
		{
			return System.Drawing.ContentAlignment.MiddleCenter;
		}

		public virtual void ResetImageAlign() { ImageAlign = GetDefaultImageAlign(); }
		public virtual bool ShouldSerializeImageAlign() { return !(ImageAlign == GetDefaultImageAlign()); }
		#endregion

		#region Caption
		/// <summary>
		/// The caption displayed on the button.
		/// </summary>
		[
		Description("The caption displayed on the button.  This is read-only if the Automatically Set Related Properties is true."),
		Category("Appearance"),
		ReadOnly(false)
		]
		public virtual string Caption
		{
			get
			{
				return m_button.Text;
			}
			set
			{
				m_button.Text = value;
			}
		}
		public virtual string GetDefaultCaption()
		{
			return "Command";
		}
		public virtual void ResetCaption() { Caption = GetDefaultCaption(); }
		public virtual bool ShouldSerializeCaption() { return !(Caption == GetDefaultCaption()); }
		#endregion

		#region CaptionAlign
		/// <summary>
		/// The alignment of the caption on the button.
		/// </summary>
		[
		Description("The position of the caption on the button."),
		DisplayName("Caption Alignment"),
		Category("Appearance")
		]
		public virtual ContentAlignment CaptionAlign
		{
			get
			{
				return m_button.TextAlign;
			}
			set
			{
				m_button.TextAlign = value;
			}
		}
		public virtual ContentAlignment GetDefaultCaptionAlign()
		{
			return System.Drawing.ContentAlignment.MiddleCenter;
		}

		public virtual void ResetCaptionAlign() { CaptionAlign = GetDefaultCaptionAlign(); }
		public virtual bool ShouldSerializeCaptionAlign() { return !(CaptionAlign == GetDefaultCaptionAlign()); }
		#endregion

		#region CaptionFont
		private Font m_captionFont;

		/// <summary>
		/// The font displayed on the button.
		/// </summary>
		[
		Description("The font used to display the caption."),
		DisplayName("Caption Font"),
		Category("Appearance")
		]
		public virtual Font CaptionFont
		{
			get
			{
				return m_captionFont;
			}
			set
			{
				m_captionFont = value;
			}
		}
		public virtual Font GetDefaultCaptionFont()
		{
			return Control.DefaultFont;
		}

		public virtual void ResetCaptionFont() { CaptionFont = GetDefaultCaptionFont(); }
		public virtual bool ShouldSerializeCaptionFont() { return !(CaptionFont == GetDefaultCaptionFont()); }
		#endregion

		#region AutomaticallySetRelatedCommandProperties
		/// <summary>
		/// Whether parameters from the command adaptor are assigned to the related properties.
		/// </summary>
		[
		Description("Set to true to automatically assign parameters from the channel adaptor to the related properties."),
		DisplayName("Automatically Set Related Properties"),
		Category("Click Action"),
		DefaultValue(false)
		]
		public bool AutomaticallySetRelatedCommandProperties
		{
			get
			{
				// Reads false whenever no adaptor is attached; assigning without an adaptor is
				// ignored.
				return ((CommandAdaptor != null) && (CommandAdaptor.AutoSetProperties));
			}
			set
			{
				if (CommandAdaptor != null)
				{
					CommandAdaptor.AutoSetProperties = value;
					// After the flag changes, the adaptor is resolved again, properties are
					// reapplied and the control is redrawn with the new enabled state.
					ResolveCommandAdaptor();
					SetAutomaticProperties();
					InvalidateEx();
				}
			}
		}
		#endregion

		#region Internals

		protected override Size DefaultSize
		{
			get
			{
				return new Size(72, 24);
			}
		}

		// Make certain the font is sized properly for the zoom factor.
		protected override void OnPaint(PaintEventArgs e)
		{
			// Fonts are compared so the font is reassigned only when it or the zoom changes; assigning
			// it on every paint would start another paint and keep the UI busy.
			if (!m_button.Font.Equals(GetScaledFont(CaptionFont)))
				// Only attempt to set the font if it has changed.
				// Otherwise, this repeated function will generate
				// the UI unresponsive error.
				m_button.Font = GetScaledFont(CaptionFont);
			base.OnPaint(e);
		}

		/// <summary>
		/// Whether the object is connected to an adaptor.
		/// </summary>
		public override bool IsConnected
		{
			get
			{
				// Connected means an adaptor exists, its channel is connected and it currently
				// allows commands.
				return ((CommandAdaptor != null) && (CommandAdaptor.IsConnected) && (CommandAdaptor.CommandAllowed));
			}
		}

		/// <summary>The internal button object.</summary>
		protected Button MyButton
		{
			get
			{
				return m_button;
			}
		}

		protected override void InvalidateEx()
		{
			// In the designer the button stays enabled so it can be edited without a live
			// connection.
			m_button.Enabled = DesignMode || IsConnected;
			m_button.Invalidate();
			base.InvalidateEx();
		}
		protected override void OnConnectionStateChanged()
		{
			try
			{
				// Marshalling needs a live handle, so calls on a disposed or handle-less control
				// are dropped.
				if (IsDisposed || Disposing || !IsHandleCreated) return;
				if (InvokeRequired)
				{
					// Connection events can come from other threads; the call is re-posted to the
					// UI thread and returns.
					BeginInvoke(new MethodInvoker(OnConnectionStateChanged));
					return;
				}
				base.OnConnectionStateChanged();
				m_button.Enabled = DesignMode || IsConnected;
			}
			catch (NullReferenceException)
			{
			}
		}
		private void m_button_Click(object sender, System.EventArgs e)
		{
			// Button clicks are raised as this component's own Click, so handlers attached to the
			// component receive them.
			OnClick(e);
		}
		protected override void SetAutomaticProperties(bool b)
		{
			if (CommandAdaptor != null)
			{
				SetAutomaticProperty("Caption", CommandAdaptor.CommandText, AutomaticallySetRelatedCommandProperties);
			}
			else
			{
				// With no adaptor, a null text is still passed so Caption is handled the same way
				// as with one.
				SetAutomaticProperty("Caption", null, AutomaticallySetRelatedCommandProperties);
			}
		}
		#endregion
	}
	#endregion
}
