/*
 * Two concrete link actions: one jumps to a Target inside the document, and the other carries a
 * URI string. Each reports its kind through Type, so callers can branch on that value without
 * testing the type.
 */
using System;
namespace Infragistics.Documents.Reports.XPS {
	
	
	internal class GotoAction : Action {
		
		private Target _target;
		
		public GotoAction(Target target) {
			if (target == null) {
				throw new ArgumentNullException("target");
			}
			this._target = target;
		}
		
		public override ActionType Type {
			get {
				return ActionType.Goto;
			}
		}
		
		public Target Target {
			get {
				return this._target;
			}
		}
	}
	
	
	internal class URIAction : Action {
		
		private string _uri;
		
		public URIAction(string uri) {
			if (uri == null) {
				throw new ArgumentNullException("uri");
			}
			this._uri = uri;
		}
		
		public override ActionType Type {
			get {
				return ActionType.URI;
			}
		}
		
		public string URI {
			get {
				return this._uri;
			}
		}
	}
}
