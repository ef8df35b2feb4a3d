/*
 * Tree nodes that pair a display label with an expression keyword and help text, and build the
 * call syntax for that keyword. A ConstantTreeNode's syntax is just its keyword. A
 * FunctionTreeNode's syntax is the keyword followed by its parameters, comma-separated inside
 * parentheses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.Dialogs {
	internal class ConstantTreeNode : TreeNode {

		public String Keyword { get; private set; }
		public String HelpText { get; private set; }

		/// <summary>
		/// With one argument, the keyword is also the label and the help text.
		/// </summary>
		public ConstantTreeNode(String keyword) : this(keyword, keyword) { }
		public ConstantTreeNode(String keyword, String helpText) : this(keyword, keyword, helpText) { }
		public ConstantTreeNode(String text, String keyword, String helpText) : base(text) {
			this.Keyword = keyword;
			this.HelpText = helpText;
		}

		public virtual String GetSyntax() {
			return this.Keyword;
		}
	}

	internal class FunctionTreeNode : ConstantTreeNode {

		public IList<String> Parameters { get; private set; }

		/// <summary>
		/// With no parameters, GetSyntax yields the keyword followed by "()".
		/// </summary>
		public FunctionTreeNode(String text, String keyword, String helpText) : this(text, keyword, helpText, new String[0]) { }
		public FunctionTreeNode(String text, String keyword, String helpText, params String[] args) : base(text, keyword, helpText) {
			this.Parameters = args;
		}

		/// <summary>
		/// For example, keyword Status with parameters "A", 4 and 2 yields Status("A", 4, 2).
		/// </summary>
		public override String GetSyntax() {
			StringBuilder builder = new StringBuilder(this.Keyword);
			builder.Append("(");
			for (int i = 0; i < this.Parameters.Count; i++) {
				builder.Append(this.Parameters[i]);
				if (i < this.Parameters.Count - 1) builder.Append(", ");
			}
			builder.Append(")");
			return builder.ToString();
		}
	}
}
