namespace LangAddOn.VBSAddOn.Ast
{
	using System.Collections;
	using ActiproSoftware.SyntaxEditor;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;

	/// <summary>
	/// The parse result of a script: its classes, methods, declarations and statements in source order,
	/// and the syntax errors found.
	/// </summary>
	public class VBSCompilationUnit : VBSAstNode, ISemanticParseData
	{
		private ArrayList syntaxErrors = new ArrayList();

		public VBSCompilationUnit(TextRange textRange) : base(textRange) {}

		public override VBSNodeType NodeType {
			get { return VBSNodeType.VBSCompilationUnit; }
		}

		/// <summary>
		/// Gets the syntax errors (<see cref="SyntaxError"/>) in source order.
		/// </summary>
		public IList SyntaxErrors {
			get { return syntaxErrors; }
		}

		/// <summary>
		/// Gets whether the script has syntax errors.
		/// </summary>
		public bool HasErrors {
			get { return syntaxErrors.Count > 0; }
		}

		/// <summary>
		/// Returns the innermost class, method or property accessor that contains the offset, else the unit.
		/// </summary>
		public IAstNode GetContainingNode(int offset) {
			return GetContainingNode(this, offset);
		}

		private static IAstNode GetContainingNode(IAstNode node, int offset) {
			foreach (IAstNode child in node.ChildNodes) {
				if ((child is VBSClassDeclaration || child is VBSMethodeBaseType) && child.Contains(offset)) {
					IAstNode inner = GetContainingNode(child, offset);
					// A property spans all of its accessors; between them another member may hold the offset.
					if (child is VBSPropertyDeclaration && inner == child)
						continue;
					return inner;
				}
			}
			return node;
		}
	}

	/// <summary>
	/// A syntax error: where it is and its message.
	/// </summary>
	public class SyntaxError
	{
		public SyntaxError(TextRange textRange, string message) {
			this.TextRange = textRange;
			this.Message = message;
		}

		public TextRange TextRange { get; private set; }

		public string Message { get; private set; }

		public override string ToString() {
			return this.TextRange + " " + this.Message;
		}
	}
}
