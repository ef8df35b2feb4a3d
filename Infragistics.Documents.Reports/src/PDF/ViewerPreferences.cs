using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Class representing a PDF ViewerPreferences.
	/// </summary>
	internal class ViewerPreferences : Infragistics.Documents.Reports.PDF.Object, Infragistics.Documents.Reports.PDF.IViewerPreferences
	{
		// Hide toolbar
		private bool _hideToolbar;
		// Hide menubar
		private bool _hideMenubar;
		// Hidewindow UI
		private bool _hideWindowUI;
		// Fit Window
		private bool _fitWindow;
		// Center window
		private bool _centerWindow;

		/// <summary>
		/// Writes to a PDF Writer.
		/// </summary>
		/// <param name="writer">The PDF Writer</param>
		public override void Write(Writer writer)
		{
			// All five flags are always written, so entries still set to false appear explicitly
			// as false.
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			PDF.Atoms.Dictionary content = new PDF.Atoms.Dictionary();
			content.WrapBound = 1;
			// Each key name matches a viewer preference entry in the PDF dictionary and must keep
			// its exact spelling.
			content.Add(new PDF.Atoms.Name("HideToolbar"), new PDF.Atoms.Boolean(_hideToolbar));
			content.Add(new PDF.Atoms.Name("HideMenubar"), new PDF.Atoms.Boolean(_hideMenubar));
			content.Add(new PDF.Atoms.Name("HideWindowUI"), new PDF.Atoms.Boolean(_hideWindowUI));
			content.Add(new PDF.Atoms.Name("FitWindow"), new PDF.Atoms.Boolean(_fitWindow));
			content.Add(new PDF.Atoms.Name("CenterWindow"), new PDF.Atoms.Boolean(_centerWindow));
			content.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
		#region IViewerPreferences Members

		/// <summary>
		/// Gets or sets a value indicating whether to hide toolbar.
		/// </summary>
		public bool HideToolbar
		{
			get
			{
				return _hideToolbar;
			}
			set
			{
				_hideToolbar = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to hide menubar.
		/// </summary>
		public bool HideMenubar
		{
			get
			{
				return _hideMenubar;
			}
			set
			{
				_hideMenubar = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to hide window UI.
		/// </summary>
		public bool HideWindowUI
		{
			get
			{
				return _hideWindowUI;
			}
			set
			{
				_hideWindowUI = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to fit window.
		/// </summary>
		public bool FitWindow
		{
			get
			{
				return _fitWindow;
			}
			set
			{
				_fitWindow = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to center window.
		/// </summary>
		public bool CenterWindow
		{
			get
			{
				return _centerWindow;
			}
			set
			{
				_centerWindow = value;
			}
		}
		#endregion //IViewerPreferences Members
	}
}
