namespace LangAddOn.VBSAddOn.Ast
{
	using ActiproSoftware.SyntaxEditor;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;

	/// <summary>
	/// The base of the VBS language's own syntax tree nodes.
	/// </summary>
	public abstract class AstNode : AstNodeBase
	{
		protected AstNode(TextRange textRange) : base(textRange) {}

		/// <summary>
		/// Gets the kind of the node.
		/// </summary>
		public new abstract VBSNodeType NodeType { get; }
	}
}
