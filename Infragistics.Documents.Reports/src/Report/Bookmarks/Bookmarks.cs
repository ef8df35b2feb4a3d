/*
 * Models a bookmark outline as a tree. Each Bookmark keeps its parent, a level object, a Text and
 * a list of children, and Bookmarks holds the root and the ordered list of levels. Children are
 * created through AddBookmark, so the parent link and the child list stay in step. GetTitle turns
 * a bookmark's Text into a plain one-line string.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Text.Atoms;
using Infragistics.Documents.Reports.Utils;


namespace Infragistics.Documents.Reports.Report.Bookmarks
{
	#region Bookmark

	internal class Bookmark
	{
		#region Fields

		private Bookmark _parent;
		private BookmarkLevel _level;
		private Text.Text _text;
		private BookmarkCollection _content;

		#endregion  //Fields


		#region Contributors: Constructors

		public Bookmark ()
		{
			// Every bookmark starts with an empty, non-null child list, so Content can be iterated
			// without a null check.
			this._content = new BookmarkCollection ();
		}

		public Bookmark (Bookmark parent, BookmarkLevel level, Text.Text text) : this ()
		{
			this._parent = parent;
			this._level = level;
			this._text = text;
		}

		#endregion  //Contributors: Constructors


		#region Contributors: Properties

		public BookmarkCollection Content
		{
			get
			{
				return this._content;
			}
		}

		public BookmarkLevel Level
		{
			get
			{
				return this._level;
			}
		}

		public Bookmark Parent
		{
			get
			{
				return this._parent;
			}
		}

		public Text.Text Text
		{
			get
			{
				return this._text;
			}
		}

		#endregion  //Contributors: Properties


		#region Contributors: Methods

		/// <summary>
		/// Creates the child with this bookmark as its parent and appends it, so children keep
		/// insertion order. Level and text are not checked for null.
		/// </summary>
		public Bookmark AddBookmark (BookmarkLevel level, Text.Text text)
		{
			Bookmark bookmark = new Bookmark (this, level, text);
			this._content.Add (bookmark);
			return bookmark;
		}

		/// <summary>
		/// An explicit Caption takes precedence; otherwise the title is rebuilt from the atoms.
		/// </summary>
		public String GetTitle ()
		{
			if (this._text.Caption != null)
			{
				return this._text.Caption;
			}
			CharBuffer buffer = new CharBuffer ();
			foreach (Atom atom in this._text.Atoms)
			{
				switch (atom.Type)
				{
				case AtomType.Char:
					{
						char ch = ((Text.Atoms.Char)atom).Value;
						// Line breaks and tabs become spaces so the title stays on one line; for
						// example, atoms 'A', '\n', 'B' give "A B".
						if (ch == '\n' || ch == '\t')
						{
							ch = ' ';
						}
						buffer.Add (ch);
						break;
					}
				// Target atoms add nothing to the title.
				case AtomType.Target:
					break;
				// Any other kind of atom becomes one space, so the text on either side stays
				// separated.
				default:
					buffer.Add (' ');
					break;
				}
			}
			return buffer.ToString ();
		}

		#endregion  //Contributors: Methods
	}

	#endregion  //Bookmark


	#region BookmarkCollection

	internal class BookmarkCollection : System.Collections.Generic.List<Bookmark>
	{
		#region Contributors: Constructors

		public BookmarkCollection ()
		{
		}

		#endregion  //Contributors: Constructors
	}

	#endregion  //BookmarkCollection


	#region Bookmarks

	internal class Bookmarks : IBookmarks
	{
		#region Fields

		private BookmarkLevelCollection _levels;
		/// <summary>
		/// Null until assigned through the setter; nothing here creates it.
		/// </summary>
		private Bookmark _root;

		#endregion  //Fields


		#region Contributors: Constructors

		public Bookmarks ()
		{
			this._levels = new BookmarkLevelCollection ();
		}

		#endregion  //Contributors: Constructors


		#region Contributors: Properties

		public BookmarkLevelCollection Levels
		{
			get
			{
				return this._levels;
			}
		}

		public Bookmark Root
		{
			get
			{
				return this._root;
			}
			set
			{
				this._root = value;
			}
		}

		#endregion  //Contributors: Properties


		#region Contributors: Methods

		/// <summary>
		/// Appends a level with Opened false; levels are kept in call order.
		/// </summary>
		public IBookmarkLevel AddLevel ()
		{
			BookmarkLevel level = new BookmarkLevel ();
			this._levels.Add (level);
			return level;
		}

		public IBookmarkLevel AddLevel (bool opened)
		{
			BookmarkLevel level = new BookmarkLevel (opened);
			this._levels.Add (level);
			return level;
		}

		#endregion  //Contributors: Methods
	}

	#endregion  //Bookmarks
}
