namespace LangAddOn.VBSAddOn.Ast
{
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;

	/// <summary>
	/// A Sub or Function, or one accessor (Get, Let or Set) of a property.
	/// </summary>
	public class VBSMethodDeclaration : VBSMethodeBaseType
	{
		public VBSMethodDeclaration(Modifiers modifiers, QualifiedIdentifier name) : base(modifiers, name) {}
	}
}
