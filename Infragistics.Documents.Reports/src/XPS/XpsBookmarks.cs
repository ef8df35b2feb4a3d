/*
 * Builds a tree of bookmarks, each holding a title, a Target and its child bookmarks. AddBookmark
 * creates a child that points at a location on one of the document's pages.
 */
using System.Collections.Generic;
using System;
namespace Infragistics.Documents.Reports.XPS {
	
	
	internal class Bookmark : IBookmark {
		
		private XpsDocument _document;
		
		private string _title;
		
		private Target _target;
		
		private BookmarkCollection _content;
		
		/// <summary>
		/// This form leaves the title and target null and serves as a container for children.
		/// </summary>
		public Bookmark(XpsDocument document) {
			this._document = document;
			this._content = new BookmarkCollection();
		}
		
		public Bookmark(XpsDocument document, string title, Target target) : 
				this(document) {
			this._title = title;
			this._target = target;
		}
		
		public BookmarkCollection Content {
			get {
				return this._content;
			}
		}
		
		public Target Target {
			get {
				return this._target;
			}
		}
		
		public string Title {
			get {
				return this._title;
			}
		}
		
		public IBookmark AddBookmark(int pageIndex, float x, float y, string title) {
			if (title == null) {
				throw new ArgumentNullException("title");
			}
			// The page, not this bookmark, produces the Target for (x, y). The new child is
			// returned so further bookmarks can be nested beneath it.
			XpsPage page = _document.Pages[pageIndex];
			Bookmark bookmark = new Bookmark(_document, title, page.GetTarget(x, y));
			_content.Add(bookmark);
			return bookmark;
		}
	}
	
	
	internal class BookmarkCollection : List<Bookmark> {
	}
}
