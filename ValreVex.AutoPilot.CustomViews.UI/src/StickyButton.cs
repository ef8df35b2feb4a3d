using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using ValreVex.Core.UI.Design;
using ValreVex.Core.UI;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	/// <summary>
	/// Serializable data for a StickyButton; Image is written to JSON through CustomImageConverter.
	/// </summary>
	public class StickyButtonData : CustomViewComponentBaseData
	{
		public virtual string Caption { get; set; }
		public virtual ContentAlignment CaptionAlign { get; set; }
		[Newtonsoft.Json.JsonConverter(typeof(CustomImageConverter))]
		public virtual Image Image { get; set; }
		public virtual ContentAlignment ImageAlign { get; set; }
		public virtual StatusChannelAdaptor ChannelAdaptor { get; set; }
	}

	#region CategorizedToolboxItem_StickyButton
	/// <summary>
	/// A command button that stays drawn inset and refuses clicks while its status channel reports
	/// true.
	/// </summary>
	[CategorizedToolboxItem("Command Buttons"), HideProperty("BorderStyle")]
		[ToolboxBitmap(typeof(StickyButton), "ToolboxIcons.StickyButton.ico")]
	[ToolboxName("Sticky Button")]
	public class StickyButton:CustomViewComponentBase,ISupportsStatusChannelAdaptor
	{
		#region Delcarations
		string m_caption;
		ContentAlignment m_captionAlign;

		Image m_image;
		ContentAlignment m_imageAlign;

		bool m_value;
		StatusChannelAdaptor m_adaptor;
		#endregion

		#region CustomViewComponentBase & Button Implementation

		protected override Size DefaultSize
		{
			get { return new Size(72,24); }
		}

		#region Caption Properties
		/// <summary>
		/// The caption displayed on the button.  This is read-only if the Automatically Set Related Properties is true.
		/// </summary>
		[Category("Appearance")] [ReadOnly(false)] [Description("The caption displayed on the button.  This is read-only if the Automatically Set Related Properties is true.")]
		public virtual string Caption
		{
			get { return this.m_caption; }
			set 
			{
				m_caption=value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Returns the default value of the Caption property.
		/// </summary>
		/// <returns>"Command"</returns>
		public virtual string GetDefaultCaption()
		{
			return "Command";
		}

		/// <summary>
		/// Resets the value of the Caption property to the default value.
		/// </summary>
		public virtual void ResetCaption()
		{
			this.Caption=this.GetDefaultCaption();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the Caption property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializeCaption()
		{
			return this.Caption!=this.GetDefaultCaption();
		}
		#endregion

		#region CaptionAlign Properties
		/// <summary>
		/// The position of the caption on the button.
		/// </summary>
		[Category("Appearance")]  [Description("The position of the caption on the button."),DisplayName("Caption Alignment")]
		public virtual ContentAlignment CaptionAlign
		{
			get { return this.m_captionAlign; }
			set 
			{
				m_captionAlign=value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Returns the default value of the CaptionAlign property.
		/// </summary>
		/// <returns>MiddleCenter</returns>
		public virtual ContentAlignment GetDefaultCaptionAlign()
		{
			return ContentAlignment.MiddleCenter;
		}

		/// <summary>
		/// Resets the value of the CaptionAlign property to the default value.
		/// </summary>
		public virtual void ResetCaptionAlign()
		{
			this.CaptionAlign=this.GetDefaultCaptionAlign();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the CaptionAlign property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializeCaptionAlign()
		{
			return this.CaptionAlign!=this.GetDefaultCaptionAlign();
		}
		#endregion

		#region Image Properties
		/// <summary>
		/// The image displayed on the button.
		/// </summary>
		[Category("Appearance")] [Description("The image displayed on the button.")]
		public virtual Image Image
		{
			get { return this.m_image; }
			set 
			{
				base.CheckImageDimensions(value);
				m_image=value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Returns the default value of the Image property.
		/// </summary>
		/// <returns>null</returns>
		public virtual Image GetDefaultImage()
		{
			return null;
		}

		/// <summary>
		/// Resets the value of the Image property to the default value.
		/// </summary>
		public virtual void ResetImage()
		{
			this.Image=this.GetDefaultImage();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the Image property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializeImage()
		{
			return (this.Image!=this.GetDefaultImage());
		}
		#endregion

		#region ImageAlign Properties
		/// <summary>
		/// The position of the image on the button.
		/// </summary>
		[Category("Appearance")] [Description("The position of the image on the button."),DisplayName("Image Alignment")]
		public virtual ContentAlignment ImageAlign
		{
			get { return this.m_imageAlign; }
			set 
			{
				m_imageAlign=value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Returns the default value of the ImageAlign property.
		/// </summary>
		/// <returns>MiddleCenter</returns>
		public virtual ContentAlignment GetDefaultImageAlign()
		{
			return ContentAlignment.MiddleCenter;
		}

		/// <summary>
		/// Resets the value of the ImageAlign property to the default value.
		/// </summary>
		public virtual void ResetImageAlign()
		{
			this.ImageAlign=this.GetDefaultImageAlign();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the ImageAlign property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializeImageAlign()
		{
			return this.ImageAlign!=this.GetDefaultImageAlign();
		}
		#endregion

		#region Value Properties

		/// <summary>
		/// The current value of the status condition to which this control is attached.
		/// </summary>
		[Category("Status"), Description("The current value of the status condition to which this control is attached.")]
		public virtual bool Value
		{
			get { return m_value; }
			set { m_value=value;
				// The border doubles as the pressed state: true draws Inset, false draws Outset.
				if(this.m_value)
					this.BorderStyle=CVBorderStyle.Inset;
				else
					this.BorderStyle=CVBorderStyle.Outset;
			}
		}

		/// <summary>
		/// Returns the default value of the Value property.
		/// </summary>
		/// <returns>False</returns>
		public virtual bool GetDefaultValue()
		{
			return false;
		}

		/// <summary>
		/// Resets the value of the Value property to the default value.
		/// </summary>
		public virtual void ResetValue()
		{
			this.Value=this.GetDefaultValue();
		}

		/// <summary>
		/// Tells the VS .NET designer that the current value of the Value property does not need to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>False</returns>
		public virtual bool ShouldSerializeValue()
		{
			return false;
		}
		#endregion

		/// <summary>
		/// Controls whether the caption and any attached commands are automatically set based on the channel adaptor's related properties or not.
		/// </summary>
		[Category("Click Action"), DefaultValue(false), Description("Set to true to automatically assign parameters from the channel adaptor to the related properties."),DisplayName("Automatically Set Related Properties")]
		public bool AutomaticallySetRelatedCommandProperties
		{
			set
			{
				// Without a command adaptor the setting is dropped, and the getter then reports
				// false.
				if(this.CommandAdaptor==null) return;
				this.CommandAdaptor.AutoSetProperties=value;
				base.ResolveCommandAdaptor();
				this.InvalidateEx();
			}
			get
			{
				return (this.CommandAdaptor==null?false:this.CommandAdaptor.AutoSetProperties);
			}
		}

		/// <summary>
		/// Returns True if the command adaptor is connected and in a state that allows commands and False otherwise.
		/// </summary>
		public override bool IsConnected
		{
			get { 
				// The button counts as connected only when a command adaptor exists, is connected
				// and currently allows commands; otherwise the caption is drawn etched.
				return (CommandAdaptor!=null && CommandAdaptor.IsConnected && CommandAdaptor.CommandAllowed); 
			}
		}

		/// <summary>
		/// StickyButton constructor, called when the StickyButton is first created.
		/// </summary>
		public StickyButton()
		{
			this.ResetCaption();
			this.ResetCaptionAlign();
			this.ResetImage();
			this.ResetImageAlign();
			this.ResetValue();
		}

		/// <summary>
		/// Draws the catpion and image on the control.
		/// </summary>
		/// <param name="e">A PaintEventArgs object containing information about the control to be drawn.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Rectangle rect=new Rectangle(0,0,this.Width,this.Height);

			if(this.Image!=null)
				DrawAlignedImage(e.Graphics,this.Image,rect,this.BorderMargin,this.ImageAlign);
			// Caption must not be null here; the constructor sets it to "Command".
			if(this.Caption.Length>0)
			{
				if(this.DesignMode || this.IsConnected==true)
					DrawAlignedString(e.Graphics,this.Caption,this.Font,this.ForeColor,rect,this.BorderMargin,this.CaptionAlign);
				else
					DrawAlignedEtchedString(e.Graphics,this.Caption,this.Font,rect,this.BorderMargin,this.CaptionAlign);
			}
			DrawBorder(e.Graphics);
		}
		#endregion CustomViewComponentBase

		#region Click Methods
		/// <summary>
		/// Overrides the OnClick method to prevent clicks while the button is pressed.
		/// </summary>
		/// <param name="e">An EventArgs object containing information about the event.</param>
		protected override void OnClick(EventArgs e)
		{
			// While the status is on, clicks are swallowed, so the command cannot be sent again
			// until the condition clears.
			if(this.Value) return;
			base.OnClick (e);
		}
		#endregion

		#region ChannelAdaptor Properties
		/// <summary>
		/// Assigns a specific status condition to this control.
		/// </summary>
		[Category("Status"),Description("Assigns a specific status condition to this control."),DisplayName("Channel Adaptor"), DefaultValue(null)]
		public virtual StatusChannelAdaptor ChannelAdaptor
		{
			get
			{
				return this.m_adaptor;
			}
			set
			{
				if(m_adaptor!=null)
				{
					m_adaptor.BindingChanged-=new EventHandler(m_adaptor_BindingChanged);
					m_adaptor.DataChanged-=new EventHandler(m_adaptor_DataChanged);
					m_adaptor.ConnectionStateChanged-=new EventHandler(m_adaptor_ConnectionStateChanged);
					m_adaptor.SourceAppearanceChanged-=new EventHandler(m_adaptor_SourceAppearanceChanged);
				}

				m_adaptor=value;

				// Unlike StatusSound, events are attached in design mode too, so the button
				// reflects status while the view is being edited.
				if(m_adaptor!=null)
				{
					// BindingChanged re-runs Resolve, so a rebinding of the adaptor reattaches
					// this control.
					m_adaptor.BindingChanged+=new EventHandler(m_adaptor_BindingChanged);
					m_adaptor.DataChanged+=new EventHandler(m_adaptor_DataChanged);
					m_adaptor.ConnectionStateChanged+=new EventHandler(m_adaptor_ConnectionStateChanged);
					m_adaptor.SourceAppearanceChanged+=new EventHandler(m_adaptor_SourceAppearanceChanged);
				}

				this.ResolveAdaptor();
				this.InvalidateEx();
			}
		}
		#endregion

		/// <summary>
		/// Catches the end of initialization and attaches this control to the channel adaptor.
		/// </summary>
		protected override void OnEndInit()
		{
			base.OnEndInit ();

			this.ResolveAdaptor();
		}

		/// <summary>
		/// Calls the Resolve method of the channel adaptor to attach this control.
		/// </summary>
		private void ResolveAdaptor()
		{
			if(this.m_adaptor!=null && !this.IsInitializing)
			{
				this.m_adaptor.Resolve(this);
				SetAutomaticProperties(m_adaptor.AutoSetProperties);
			}
		}

		#region m_adaptor Event Handlers
		private void m_adaptor_DataChanged(object sender, System.EventArgs e)
		{
			// A disposed control ignores late adaptor events, including ones already posted with
			// BeginInvoke.
			if(this.IsDisposed||this.Disposing) return;
			// The handler is re-posted to the UI thread because the Value setter changes the
			// border and redraws.
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(m_adaptor_DataChanged),new object[]{sender,e});
				return;
			}

			// Before handles exist, the value and border field are set directly, skipping the
			// BorderStyle property, so nothing is drawn or invalidated before the form has a
			// window.
			if(!this.IsHandleCreated||this.FindForm()==null||!this.FindForm().IsHandleCreated)
			{
				if(m_adaptor!=null) 
				{
					this.m_value=this.m_adaptor.Value;
					
					if(this.m_value)
						this.m_borderStyle=CVBorderStyle.Inset;
					else
						this.m_borderStyle=CVBorderStyle.Outset;
				}
				return;
			}
			if(m_adaptor!=null) this.Value=this.m_adaptor.Value;
		}

		private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
		{
			this.OnConnectionStateChanged();
		}

		/// <summary>
		/// Catches the BindingChanged event of the adaptor.
		/// </summary>
		/// <param name="sender">The ChannelAdaptor object that sent the event.</param>
		/// <param name="e">An EventArgs object containing no information.</param>
		private void m_adaptor_BindingChanged(object sender, EventArgs e)
		{
			ResolveAdaptor ();
		}

		/// <summary>
		/// Catches the SourceAppearanceChanged event of the adaptor.
		/// </summary>
		/// <param name="sender">The ChannelAdaptor object that sent the event.</param>
		/// <param name="e">An EventArgs object containing no information.</param>
		private void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
		{
			SetAutomaticProperties(this.m_adaptor.AutoSetProperties);
		}
		#endregion

		#region CustomViewComponentBase, Overridden Methods

		/// <summary>
		/// Cleans up resources used.
		/// </summary>
		/// <param name="disposing">True if the runtime is disposing, False if the designer is disposing</param>
		protected override void Dispose(bool disposing)
		{
			// The adaptor is disposed and then set to null, which detaches the four handlers
			// through the setter.
			base.Dispose (disposing);

			if(this.ChannelAdaptor!=null)
			{
				this.ChannelAdaptor.Dispose();
				this.ChannelAdaptor=null;
			}
		}

		/// <summary>
		/// The caption follows the command adaptor's command text when automatic setting is on; the
		/// argument is not used and the flag comes from AutomaticallySetRelatedCommandProperties.
		/// </summary>
		protected override void SetAutomaticProperties(bool b)
		{
			if(this.CommandAdaptor!=null)
				base.SetAutomaticProperty("Caption",this.CommandAdaptor.CommandText,this.AutomaticallySetRelatedCommandProperties);
			else
				base.SetAutomaticProperty("Caption",null,this.AutomaticallySetRelatedCommandProperties);
		}

		#endregion
	}
	#endregion CategorizedToolboxItem_StickyButton
}
