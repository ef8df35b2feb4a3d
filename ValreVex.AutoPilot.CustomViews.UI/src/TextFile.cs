using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

using System.Windows.Forms;
using System.Windows.Forms.Design;

using ValreVex.Core.UI.Design;
using System.IO;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	/// <summary>
	/// Serializable data for a TextFile: path, wrapping and scroll bar settings.
	/// </summary>
	public class TextFileData : CustomViewComponentBaseData
	{
		public virtual string FileName { get; set; }
		public virtual bool WordWrap { get; set; }
		public virtual RichTextBoxScrollBars ScrollBars { get; set; }
	}

	#region CategorizedToolboxItem_TextFile
	/// <summary>
	/// Managed control to display the contents of a text file that updates as the file changes.
	/// </summary>
	[CategorizedToolboxItem("General"), HideProperty("AntiAliased"), HideProperty("CommandAction"), HideProperty("CommandAdaptor"), HideProperty("RequireCtrlClick"), HideProperty("VerificationMessage"), HideProperty("AutoSetProperties")]
		[ToolboxBitmap(typeof(TextFile), "ToolboxIcons.TextFile.ico")]
	[ToolboxName("Text File")]
	public class TextFile:CustomViewComponentBase
	{
		#region Declarations
		RichTextBox m_textBox=new RichTextBox();

		string m_fileName;

		FileSystemWatcher m_fileWatcher=new FileSystemWatcher();
		#endregion

		#region CustomViewComponentBase Implementation

		protected override Size DefaultSize
		{
			get { return new Size(320,320); }
		}

		#region BackColor Properties
		public override Color BackColor
		{
			get
			{
				return m_textBox.BackColor;
			}
			set
			{
				m_textBox.BackColor=value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Returns the default value of the BackColor property.
		/// </summary>
		/// <returns>SystemColors.Window</returns>
		public override Color GetDefaultBackColor()
		{
			return SystemColors.Window;
		}

		/// <summary>
		/// Resets the value of the BackColor property to the default value.
		/// </summary>
		public override void ResetBackColor()
		{
			this.BackColor=this.GetDefaultBackColor();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the BackColor property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public override bool ShouldSerializeBackColor()
		{
			return (this.BackColor!=this.GetDefaultBackColor());
		}
		#endregion
		#endregion

		#region FileName Property
		/// <summary>
		/// The path of the text file displayed by the control.
		/// </summary>
		[Editor(typeof(TextFileNameEditor),typeof(UITypeEditor))]
		[Category("Text File"),Description("The path of the text file displayed by the control."),DisplayName("File Name")]
		public virtual string FileName 
		{ 
			get { return m_fileName; }
			set 
			{
				m_fileName=value;

				// Empty or invalid paths make the watcher setup throw; errors are swallowed, so
				// the watcher stays disabled and the file name is still stored. Reading then shows
				// the error text in the box.
				try
				{
					// Watching is turned off while path and filter change, so no event fires for a
					// half-configured watcher.
					this.m_fileWatcher.EnableRaisingEvents=false;
					this.m_fileWatcher.Path=Path.GetDirectoryName(value);
					this.m_fileWatcher.Filter=Path.GetFileName(value);
					this.m_fileWatcher.EnableRaisingEvents=true;

				}
				catch(System.ArgumentException){ }
				catch(System.Exception){ }

				this.Invalidate(); 
			}
		}

		/// <summary>
		/// Returns the default value of the FileName property.
		/// </summary>
		/// <returns>An empty string.</returns>
		public virtual string GetDefaultFileName()
		{
			return "";
		}

		/// <summary>
		/// Resets the value of the FileName property to the default value.
		/// </summary>
		public virtual void ResetFileName()
		{
			this.FileName=this.GetDefaultFileName();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the FileName property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializeFileName()
		{
			return this.FileName!=this.GetDefaultFileName();
		}
		#endregion

		#region WordWrap Property
		/// <summary>
		/// Wraps the text to the next line when it exceeds the width of the control.
		/// </summary>
		[Category("Text File"),Description("Wraps the text to the next line when it exceeds the width of the control."),DisplayName("Word Wrap")]
		public virtual bool WordWrap 
		{ 
			get { return m_textBox.WordWrap; }
			set 
			{ 
				m_textBox.WordWrap=value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Returns the default value of the WordWrap property.
		/// </summary>
		/// <returns>True</returns>
		public virtual bool GetDefaultWordWrap()
		{
			return true;
		}

		/// <summary>
		/// Resets the value of the WordWrap property to the default value.
		/// </summary>
		public virtual void ResetWordWrap()
		{
			this.WordWrap=this.GetDefaultWordWrap();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the WordWrap property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializeWordWrap()
		{
			return this.WordWrap!=this.GetDefaultWordWrap();
		}
		#endregion

		#region ScrollBars Property
		/// <summary>
		/// Determines when scroll bars are shown on the control.
		/// </summary>
		[Category("Appearance"),Description("Determines when scroll bars are shown on the control."),DisplayName("Scroll Bars")]
		public virtual RichTextBoxScrollBars ScrollBars 
		{ 
			get { return m_textBox.ScrollBars; }
			set 
			{ 
				m_textBox.ScrollBars=value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Returns the default value of the ScrollBars property.
		/// </summary>
		/// <returns>Both</returns>
		public virtual RichTextBoxScrollBars GetDefaultScrollBars()
		{
			return RichTextBoxScrollBars.Both;
		}

		/// <summary>
		/// Resets the value of the ScrollBars property to the default value.
		/// </summary>
		public virtual void ResetScrollBars()
		{
			this.ScrollBars=this.GetDefaultScrollBars();
		}

		/// <summary>
		/// Tells the VS .NET designer whether the current value of the ScrollBars property needs to be serialized.  The CodeDomSerializer uses this to determine if the InitializeComponents() method needs to reset the value of the property based on its default.
		/// </summary>
		/// <returns>True if the current value of the control is different than the default, otherwise False.</returns>
		public virtual bool ShouldSerializeScrollBars()
		{
			return this.ScrollBars!=this.GetDefaultScrollBars();
		}
		#endregion

		/// <summary>
		/// TextFile constructor, called when the TextFile is first created. 
		/// </summary>
		public TextFile()
		{
			this.m_textBox.ReadOnly=true;
			this.m_textBox.BorderStyle=System.Windows.Forms.BorderStyle.None;
			this.Controls.Add(this.m_textBox);

			// LastAccess is watched as well as LastWrite, so reading the file may also trigger a
			// reload.
			this.m_fileWatcher.NotifyFilter=NotifyFilters.LastWrite|NotifyFilters.LastAccess;
			this.m_fileWatcher.Changed+=new FileSystemEventHandler(M_fileWatcher_Changed);
			this.m_fileWatcher.Created+=new FileSystemEventHandler(M_fileWatcher_Changed);
			this.m_fileWatcher.Deleted+=new FileSystemEventHandler(M_fileWatcher_Changed);
			this.m_fileWatcher.Renamed+=new RenamedEventHandler(M_fileWatcher_Changed);

			this.ResetScrollBars();
			this.ResetWordWrap();
			this.ResetFileName();
			this.ResetBackColor();
		}

		/// <summary>
		/// Watcher events arrive on a thread-pool thread; readFile marshals to the UI thread
		/// itself.
		/// </summary>
		private void M_fileWatcher_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			this.readFile();
		}

		#region Appearance Properties
		/// <summary>
		/// Controls the color of the text in the control.
		/// </summary>
		public override Color ForeColor 
		{
			get { return m_textBox.ForeColor; }
			set 
			{
				m_textBox.ForeColor=value; 
				this.Invalidate();
			}
		}
		#endregion

		#region CustomViewComponentBase Overrides
		/// <summary>
		/// Draws the control.
		/// </summary>
		/// <param name="e">A PaintEventArgs object containing information about the control to be drawn.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			this.m_textBox.Location=new Point(this.BorderMargin,this.BorderMargin);
			this.m_textBox.Size=new Size(this.Width-this.BorderMargin*2,this.Height-this.BorderMargin*2);
	
			// The file is read again on every paint, so each Invalidate from a property setter
			// reloads its contents.
			this.readFile();

			m_textBox.Refresh();

			DrawBorder(e.Graphics);
		}
		#endregion

		#region READ FILE METHOD
		private delegate void readFileDel();
		private void readFile()
		{
			try
			{
				// Invoke blocks the watcher thread until the reload finishes on the UI thread.
				if(this.InvokeRequired)
				{
					this.Invoke(new readFileDel(readFile));
					return;
				}

				// The box is cleared first, so a failed load leaves only the error message.
				this.m_textBox.Text="";
				RichTextBoxStreamType st=RichTextBoxStreamType.PlainText;
				// Only the .rtf extension, in any letter case, is loaded as rich text; every other
				// file is loaded as plain text.
				if(Path.GetExtension(FileName).Equals(".rtf",StringComparison.InvariantCultureIgnoreCase))
					st=RichTextBoxStreamType.RichText;

				this.m_textBox.LoadFile(this.FileName,st);
			}
			catch(System.Exception e)
			{
				this.m_textBox.Text="ERROR: "+e.Message;
			}
		}
		#endregion
	}
	#endregion CategorizedToolboxItem_TextFile

	#region TextFileNameEditor
	/// <summary>
	/// This class is used by the VS .NET designer to edit the FileName property of a TextFile.
	/// </summary>
	public class TextFileNameEditor:FileNameEditor
	{
		/// <summary>
		/// This property is called by the VS .NET designer when the user chooses to modify the property.  It takes an OpenFileDialog object and modifies its Filter property so users can select text, rich text or all files.
		/// </summary>
		/// <param name="openFileDialog">An OpenFileDialog object.</param>
		protected override void InitializeDialog(OpenFileDialog openFileDialog)
		{
			base.InitializeDialog(openFileDialog);

			openFileDialog.Filter="Text files (*.txt)|*.txt|Rich Text files (*.rtf)|*.rtf|All files (*.*)|*.*";
		}
	}
	#endregion TextFileNameEditor
}
