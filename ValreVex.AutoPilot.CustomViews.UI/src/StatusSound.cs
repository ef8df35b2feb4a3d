using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;

using ValreVex.Core.UI.Design;
using ValreVex.Core.UI.Audio;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	#region CategorizedToolboxItem_StatusSound
	/// <summary>
	/// Managed control to play a sound when a status condition transitions.
	/// </summary>
	[CategorizedToolboxItem("Status"), HideProperty("AntiAliased"), HideProperty("BackColor"), HideProperty("BorderStyle"), HideProperty("Font"), HideProperty("ForeColor"), HideProperty("CommandAction"), HideProperty("CommandAdaptor"), HideProperty("RequireCtrlClick"), HideProperty("VerificationMessage"), HideProperty("Anchor"), HideProperty("Dock"), HideProperty("Size"), HideProperty("Value"), HideProperty("AutoSetProperties")]
		[ToolboxBitmap(typeof(StatusSound), "ToolboxIcons.StatusSound.ico")]
	[ToolboxName("Status Sound")]
	public class StatusSound:CustomViewComponentBase,ISupportsStatusChannelAdaptor
	{
		#region Declarations
		WavSound m_sound;
		bool m_valueIsSet;
		bool m_value;
		string m_soundFile;
		/// <summary>
		/// Defaults to OnChangeToOff through ResetPlayMode in the constructor.
		/// </summary>
		SoundPlayMode m_playMode;
		int m_loopDelay;
		int m_maxLoopTime;
		StatusChannelAdaptor m_adaptor;
		#endregion

		#region CustomViewComponentBase Implementation

		protected override Size DefaultSize
		{
			get { return new Size(16,16); }
		}

		public override CVBorderStyle GetDefaultBorderStyle()
		{
			return CVBorderStyle.None;
		}
		#endregion

		#region Value Property
		/// <summary>
		/// The current value of the status condition to which this control is attached.
		/// </summary>
		[Category("Status"), Description("The current value of the status condition to which this control is attached.")]
		public virtual bool Value
		{
			get { return m_value; }
			set { m_value=value; }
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
			// Value always comes from the adaptor at run time, so it is never written into
			// designer code.
			return false;
		}
		#endregion

		#region SoundFile Property
		/// <summary>
		/// The sound file associated with the control.
		/// </summary>
		[Category("Sound"), Description("The sound file associated with the control."), DisplayName("Sound File"), Editor(typeof(SoundFileNameEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public virtual string SoundFile
		{
			get { return m_soundFile; }
			set { m_soundFile=value; }
		}

		/// <summary>
		/// Returns the default value of the SoundFile property.
		/// </summary>
		/// <returns>An empty string.</returns>
		public virtual string GetDefaultSoundFile()
		{
			return "";
		}

		/// <summary>
		/// Resets the value of the SoundFile property to the default value.
		/// </summary>
		public virtual void ResetSoundFile()
		{
			this.SoundFile=this.GetDefaultSoundFile();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the SoundFile property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializeSoundFile()
		{
			return (this.SoundFile!=this.GetDefaultSoundFile());
		}
		#endregion

		#region PlayMode Property
		/// <summary>
		/// Determines when the sound will play.
		/// </summary>
		[Category("Sound"), Description("Determines when the sound will play."),DisplayName("Play Mode")]
		public virtual SoundPlayMode PlayMode
		{
			get { return m_playMode; }
			set { m_playMode=value; }
		}

		/// <summary>
		/// Returns the default value of the PlayMode property.
		/// </summary>
		/// <returns>OnChangeToOff</returns>
		public virtual SoundPlayMode GetDefaultPlayMode()
		{
			return SoundPlayMode.OnChangeToOff;
		}

		/// <summary>
		/// Resets the value of the PlayMode property to the default value.
		/// </summary>
		public virtual void ResetPlayMode()
		{
			this.PlayMode=this.GetDefaultPlayMode();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the PlayMode property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializePlayMode()
		{
			return this.PlayMode!=this.GetDefaultPlayMode();
		}
		#endregion

		#region LoopDelay Property
		/// <summary>
		/// The delay (in ms) between each occurrence of a looping sound.
		/// </summary>
		[Category("Sound"), Description("The delay (in ms) between each occurrence of a looping sound."),DisplayName("Loop Delay")]
		public virtual int LoopDelay
		{
			get { return m_loopDelay; }
			set { m_loopDelay=value; }
		}

		/// <summary>
		/// Returns the default value of the LoopDelay property.
		/// </summary>
		/// <returns>0</returns>
		public virtual int GetDefaultLoopDelay()
		{
			return 0;
		}

		/// <summary>
		/// Resets the value of the LoopDelay property to the default value.
		/// </summary>
		public virtual void ResetLoopDelay()
		{
			this.LoopDelay=this.GetDefaultLoopDelay();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the LoopDelay property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializeLoopDelay()
		{
			return this.LoopDelay!=this.GetDefaultLoopDelay();
		}
		#endregion

		#region MaxLoopTime Property
		/// <summary>
		/// The maximum duration (in minutes) for which the sound will loop.
		/// </summary>
		[Category("Sound"), Description("The maximum duration (in minutes) for which the sound will loop."),DisplayName("Max Loop Time")]
		public virtual int MaxLoopTime
		{
			get { return m_maxLoopTime; }
			set { m_maxLoopTime=value; }
		}

		/// <summary>
		/// Returns the default value of the MaxLoopTime property.
		/// </summary>
		/// <returns>0</returns>
		public virtual int GetDefaultMaxLoopTime()
		{
			return 0;
		}

		/// <summary>
		/// Resets the value of the MaxLoopTime property to the default value.
		/// </summary>
		public virtual void ResetMaxLoopTime()
		{
			this.MaxLoopTime=this.GetDefaultMaxLoopTime();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the MaxLoopTime property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializeMaxLoopTime()
		{
			return this.MaxLoopTime!=this.GetDefaultMaxLoopTime();
		}
		#endregion

		/// <summary>
		/// StatusSound constructor, called when the StatusSound is first created.
		/// </summary>
		public StatusSound()
		{
			this.ResetValue();
			this.ResetSoundFile();
			this.ResetPlayMode();
			this.ResetLoopDelay();
			this.ResetMaxLoopTime();

			this.m_sound=new WavSound();
		}

		#region ChannelAdaptor Property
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
				// The old adaptor's handlers are detached first, so replacing the adaptor never
				// leaves two sources driving this control.
				if(m_adaptor!=null)
				{
					m_adaptor.DataChanged-=new EventHandler(m_adaptor_DataChanged);
					m_adaptor.ConnectionStateChanged-=new EventHandler(m_adaptor_ConnectionStateChanged);
					m_adaptor.SourceAppearanceChanged-=new EventHandler(m_adaptor_SourceAppearanceChanged);
				}

				m_adaptor=value;

				// In design mode the adaptor is stored and resolved but no events are attached, so
				// nothing plays while the view is being edited.
				if(m_adaptor!=null && !this.DesignMode)
				{
					m_adaptor.DataChanged+=new EventHandler(m_adaptor_DataChanged);
					m_adaptor.ConnectionStateChanged+=new EventHandler(m_adaptor_ConnectionStateChanged);
					m_adaptor.SourceAppearanceChanged+=new EventHandler(m_adaptor_SourceAppearanceChanged);
				}

				this.ResolveAdaptor();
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
			// Resolve is postponed while the control is initializing; OnEndInit calls this method
			// again once all designer properties are set.
			if(m_adaptor!=null && !this.IsInitializing)
			{
				m_adaptor.Resolve(this);
				this.SetAutomaticProperties(m_adaptor.AutoSetProperties);
			}
		}

		#region m_adaptor Event Handlers
		private void m_adaptor_DataChanged(object sender, System.EventArgs e)
		{
			// Updates arriving while the adaptor is disconnected are ignored completely, so Value
			// keeps the last connected reading.
			if (!m_adaptor.IsConnected) return;

			if(this.IsDisposed||this.Disposing) return;

			// Adaptor events can arrive on another thread; the handler re-posts itself to the UI
			// thread without blocking, and every later check then runs on that thread.
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(m_adaptor_DataChanged),new object[]{sender,e});
				return;
			}

			// Before the control or its form has a window handle, the value is only recorded, with
			// no sound; m_valueIsSet is left unchanged here, so the first live update still cannot
			// play.
			if(!this.IsHandleCreated||this.FindForm()==null||!this.FindForm().IsHandleCreated)
			{
				if(m_adaptor!=null) m_value=this.m_adaptor.Value;
				return;
			}

			// Looping modes pass every update to PlaySound, so a repeated value restarts or stops
			// the loop each time; edge modes play only when the value differs from the last one
			// seen.
			if(this.PlayMode==SoundPlayMode.WhileOff||this.PlayMode==SoundPlayMode.WhileOn)
				this.PlaySound(m_adaptor.Value);
			else if( m_valueIsSet && this.Value!=m_adaptor.Value)
				this.PlaySound(m_adaptor.Value);
			m_valueIsSet=true;

			
			if(m_adaptor!=null) this.Value=m_adaptor.Value;
		}

		private void m_adaptor_ConnectionStateChanged(object sender, EventArgs e)
		{
			this.OnConnectionStateChanged();		
		}

		/// <summary>
		/// Catches the SourceAppearanceChanged event of the adaptor.
		/// </summary>
		/// <param name="sender">The ChannelAdaptor object that sent the event.</param>
		/// <param name="e">An EventArgs object containing no information.</param>
		private void m_adaptor_SourceAppearanceChanged(object sender, EventArgs e)
		{
			this.SetAutomaticProperties(this.m_adaptor.AutoSetProperties);
		}
		#endregion

		#region CustomViewComponentBase, Overridden Methods
		/// <summary>
		/// Draws the control.
		/// </summary>
		/// <param name="e">A PaintEventArgs object containing information about the control to be drawn.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// At run time nothing is drawn; in the designer the toolbox bitmap is centered, or an
			// "S" with a border if the bitmap cannot be loaded.
			if(this.DesignMode)
			{
				base.OnPaint (e);
				try
				{
					ToolboxItem si=new ToolboxItem(this.GetType());
					Bitmap im=si.Bitmap;
					e.Graphics.DrawImage(im,(this.Width-im.Width)/2,(this.Height-im.Height)/2,im.Width,im.Height);
				}
				catch
				{
					DrawAlignedString(e.Graphics,"S",this.Font,this.ForeColor,new Rectangle(0,0,this.Width,this.Height), 0, ContentAlignment.MiddleCenter);
					DrawBorder(e.Graphics);
				}
			}
		}

		/// <summary>
		/// Cleans up resources used.
		/// </summary>
		/// <param name="disposing">True if the runtime is disposing, False if the designer is disposing</param>
		protected override void Dispose(bool disposing)
		{
			// The sound is disposed after the base class, and the adaptor is disposed and then
			// cleared, which also detaches its handlers through the ChannelAdaptor setter.
			base.Dispose (disposing);

			m_sound.Dispose();
			if(this.ChannelAdaptor!=null)
			{
				this.ChannelAdaptor.Dispose();
				this.ChannelAdaptor=null;
			}
		}
		#endregion

		/// <summary>
		/// Edge modes play once per call; looping modes start a loop with LoopDelay in milliseconds
		/// and MaxLoopTime in minutes, and stop it when the condition no longer holds.
		/// </summary>
		protected void PlaySound(bool value)
		{
			// No sound ever plays inside the designer.
			if(base.DesignMode)	return;

			switch(PlayMode)
			{
				case SoundPlayMode.OnChange:
				{
					m_sound.Play(SoundFile); 
					break;
				}
				case SoundPlayMode.OnChangeToOff:
				{
					if(!value) m_sound.Play(SoundFile);
					break;
				}
				case SoundPlayMode.OnChangeToOn:
				{
					if(value) m_sound.Play(SoundFile);
					break;
				}
				case SoundPlayMode.WhileOff:
				{
					if(!value)
						m_sound.Play(SoundFile,true,LoopDelay,MaxLoopTime); 
					else
						m_sound.Stop(); 
					break;
				}
				case SoundPlayMode.WhileOn:
				{
					if(value)
						m_sound.Play(SoundFile,true,LoopDelay,MaxLoopTime); 
					else
						m_sound.Stop(); 
					break;
				}
			}
		}

		/// <summary>
		/// The size is forced back to 16 by 16 on every resize, matching DefaultSize; Size is also
		/// hidden from the property grid.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.Size=new Size(16,16);
		}
	}
	#endregion CategorizedToolboxItem_StatusSound

	#region SoundFileNameEditor
	/// <summary>
	/// This class is used by the VS .NET designer to edit the SoundFile property of a StatusSound.
	/// </summary>
	public class SoundFileNameEditor:FileNameEditor
	{
		/// <summary>
		/// This property is called by the VS .NET designer when the user chooses to modify the property.  It takes an OpenFileDialog object and modifies its Filter property so users can only select WAV files.
		/// </summary>
		/// <param name="openFileDialog">An OpenFileDialog object.</param>
		protected override void InitializeDialog(OpenFileDialog openFileDialog)
		{
			base.InitializeDialog(openFileDialog);

			// Only WAV files can be picked, the format the sound player is given.
			openFileDialog.Filter="WAV files (*.wav)|*.wav";
		}
	}
	#endregion SoundFileNameEditor

}
