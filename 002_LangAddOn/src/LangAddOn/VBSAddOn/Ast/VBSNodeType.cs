namespace LangAddOn.VBSAddOn.Ast
{
	/// <summary>
	/// The kinds of the VBS language's own syntax tree nodes.
	/// </summary>
	public enum VBSNodeType
	{
		VBSCompilationUnit,
		VBSClassDeclaration,
		VBSMethodDeclaration,
		VBSPropertyDeclaration,
	}
}
