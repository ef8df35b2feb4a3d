/*
 * Holds a clickable area of a page together with the action it runs. TryMerge lets a caller grow
 * that area by absorbing neighbouring pieces that share the action and the same vertical band, so
 * one link can cover a run of text.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
namespace Infragistics.Documents.Reports.XPS {
	
	
	internal class Hyperlink {
		
		private Rectangle _rectangle;
		
		private Action _action;
		
		public Hyperlink(Rectangle rectangle, Action action) {
			if (rectangle == null) {
				throw new ArgumentNullException("rectangle");
			}
			if (action == null) {
				throw new ArgumentNullException("action");
			}
			this._rectangle = rectangle;
			this._action = action;
		}
		
		public Action Action {
			get {
				return this._action;
			}
		}
		
		public Rectangle Rectangle {
			get {
				return this._rectangle;
			}
		}
		
		public bool TryMerge(Rectangle rectangle, Action action) {
			if (rectangle == null) {
				throw new ArgumentNullException("rectangle");
			}
			if (action == null) {
				throw new ArgumentNullException("action");
			}
			// A merge needs the same action by == and exactly equal Y and Height. X edges are
			// scaled by 1000 and truncated, with 1 added to each right edge as slack. Example:
			// existing X=10, Width=5 gives a right edge of 15001, and a new piece at X=15 gives a
			// left edge of 15000, so the two merge.
			if ((this._action == action) && (this._rectangle.Y == rectangle.Y) && (this._rectangle.Height == rectangle.Height)) {
				int thisUnionRight = (int)((rectangle.X + rectangle.Width) * 1000f) + 1;
				int thisLeft = (int)(this._rectangle.X * 1000f);
				int itemLeft = (int)(rectangle.X * 1000f);
				int itemUnionRight = (int)((this._rectangle.X + this._rectangle.Width) * 1000f) + 1;
				if ((thisUnionRight >= thisLeft) && (itemLeft <= itemUnionRight)) {
					this._rectangle = this._rectangle.Union(rectangle);
					return true;
				}
			}
			return false;
		}
	}
}
