namespace LangAddOn.VBSAddOn.Ast
{
	using ActiproSoftware.SyntaxEditor;

	/// <summary>
	/// The base of the VBS declarations and of the compilation unit.
	/// </summary>
	public abstract class VBSAstNode : AstNode
	{
		protected VBSAstNode(TextRange textRange) : base(textRange) {}
	}
}
