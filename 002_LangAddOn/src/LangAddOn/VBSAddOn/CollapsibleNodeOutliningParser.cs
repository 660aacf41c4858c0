namespace LangAddOn.VBSAddOn
{
	using ActiproSoftware.SyntaxEditor;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
	using LangAddOn.VBSAddOn.Ast;

	/// <summary>
	/// Builds the outlining nodes of a document from its compilation unit: one collapsible node for each
	/// class, Sub, Function and property accessor, starting on its keyword or its Public/Private modifier.
	/// </summary>
	public class CollapsibleNodeOutliningParser
	{
		/// <summary>
		/// Initializes a new instance of the CollapsibleNodeOutliningParser class.
		/// </summary>
		public CollapsibleNodeOutliningParser() {}

		/// <summary>
		/// Replaces the document's outlining nodes with those of the compilation unit.
		/// </summary>
		/// <returns>The range whose outlining was updated; the parse range when there is no compilation unit yet.</returns>
		public TextRange UpdateOutlining(Document document, TextRange parseTextRange, VBSCompilationUnit compilationUnit) {
			if ((document == null) || (compilationUnit == null))
				return parseTextRange;
			document.ClearOutlining();
			this.AddOutliningNodes(document, compilationUnit);
			return new TextRange(0, document.Length);
		}

		private void AddOutliningNodes(Document document, IAstNode node) {
			foreach (IAstNode child in node.ChildNodes) {
				// A property is outlined by its accessors, each of which starts on its own keyword.
				bool collapsible = (child is VBSClassDeclaration) || ((child is VBSMethodeBaseType) && !(child is VBSPropertyDeclaration));
				if (collapsible && (child.StartOffset >= 0) && (child.EndOffset > child.StartOffset) && (child.EndOffset <= document.Length))
					document.AddOutliningNode(child.TextRange);
				if ((child is VBSClassDeclaration) || (child is VBSPropertyDeclaration))
					this.AddOutliningNodes(document, child);
			}
		}
	}
}
