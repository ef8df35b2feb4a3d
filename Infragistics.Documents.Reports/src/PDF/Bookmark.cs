/*
 * Builds the PDF document outline as a tree of bookmarks. A bookmark with no parent acts as the
 * outline root, and AddBookmark hangs children off any node. Each new child gets a page
 * destination, is appended to its parent's child list and is added to the document so that it is
 * written as its own object. Write turns one node into a dictionary. The node's position in its
 * parent's list supplies the Prev and Next links, and its own list supplies First, Last and Count.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.PDF.Atoms;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.PDF;
using String = Infragistics.Documents.Reports.PDF.Atoms.String;

namespace Infragistics.Documents.Reports.PDF
{
	internal class Bookmark : Object, IBookmark
	{
		private Bookmark		_parent;
		private Destination	_destination;
		private string			_title;
		private bool				_opened;
		/// <summary>
		/// Child bookmarks in outline order. Write takes First, Last and the sibling links from
		/// this order.
		/// </summary>
		private BookmarkCollection	_content;

		#region Constructor

		/// <summary>
		/// The parameterless form leaves the parent, destination and title null and the open flag
		/// false. Write treats a node with a null parent as the outline root.
		/// </summary>
		public Bookmark():
			base()
		{
			_content = new BookmarkCollection();
		}

		public Bookmark(Bookmark parent, Destination destination, string title, bool opened):
			this()
		{
			_parent			= parent;
			_destination	= destination;
			_title			= title;
			_opened			= opened;
		}

		#endregion

		#region Properties: Private

		private BookmarkCollection Content
		{
			get { return _content; }
		}

		/// <summary>
		/// Counts the visible descendants: a closed child or a child with no children counts as
		/// one, and an open one adds one plus its own count. The sign is negative when this item is closed,
		/// as the outline Count entry requires.
		/// </summary>
		private int Count
		{
			get
			{
				int count = 0;
				int n = _content.Count;
	
				for (int i = 0; i < n; ++i)
				{
					Bookmark b = _content[i];
					
					if (!b.Opened || b.Content.Count == 0)
						count += 1;
					else
						count += 1 + b.Count;
				}
	
				if (!_opened)
					count = -count;
	
				return count;
			}
		}

		private bool Opened
		{
			get { return _opened; }
		}

		#endregion

		#region Methods

		public IBookmark AddBookmark(int pageIndex, float x, float y, string title, bool opened)
		{
			if (title == null)
				throw new ArgumentNullException("title");

			// pageIndex indexes the document's page list directly.
			PdfPage page			= _document.Pages[pageIndex];
			// The y value is flipped against the page height into PDF's bottom-up space. For
			// example, on a 792-high page y 100 becomes 692.
			Bookmark bookmark	= new Bookmark(this, new Destination(page, x, page.Height - y), title, opened);
			_content.Add(bookmark);
			// Adding the bookmark to the document gives it an object id, which the Reference
			// entries written by its parent and siblings point to.
			_document.Add(bookmark);
			return bookmark;
		}
		
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)0x0a);
			
			Dictionary d = new Dictionary();
			d.WrapBound = Wrappable.NONE;

			// The root writes only Type Outlines and never Title or Dest, even if they were set.
			if (_parent == null)
			{
				d.Add(new Name("Type"), new Name("Outlines"));
			}
			else
			{
				d.Add(new Name("Parent"), new Reference(_parent));
				
				if (_title != null)
					d.Add(new Name("Title"), new String(_title));

				if (_destination != null)
					d.Add(new Name("Dest"), _destination);
			}

			int count = _content.Count;
			
			if (count > 0)
			{
				d.Add(new Name("First"), new Reference(_content[0]));
				d.Add(new Name("Last"), new Reference(_content[count - 1]));
			}

			// Count is worked out before the branch because the sign is handled differently for
			// the root and for items.
			int c = Count;

			if (_parent != null)
			{
				count = _parent.Content.Count;
				
				// IndexOf returns -1 if this node is missing from its parent's list, and then no
				// sibling links are written.
				int i = _parent.Content.IndexOf(this);

				if (i != -1)
				{
					if (i > 0)
						d.Add(new Name("Prev"), new Reference(_parent.Content[i - 1]));

					if (i < count - 1)
						d.Add(new Name("Next"), new Reference(_parent.Content[i + 1]));
				}
	
				// Items keep the sign, so a closed item with children writes a negative Count. A
				// zero count is omitted.
				if (c != 0)
					d.Add(new Name("Count"), new Integer(c));
			}
			else
			{
				// The root is usually closed (see the parameterless constructor), so its count
				// comes out negative. For example, a root with two closed children gives -2, which
				// is written as 2.
				if (c < 0)
					c = -c;

				if (c != 0)
					d.Add(new Name("Count"), new Integer(c));
			}

			d.Write(writer);
			writer.Write((byte)0x0a);
			writer.Write("endobj");
			writer.Write((byte)0x0a);
		}
		
		#endregion
	}
}
