/*
 * Overrides the method image chosen from the modifiers, giving Class_Initialize the image index it
 * shares with Class_Terminate, whatever its Public/Private modifier.
 */
namespace LangAddOn.VBSAddOn.Ast
{
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
	using LangAddOn.Language;

	/// <summary>
	/// A class's Class_Initialize Sub.
	/// </summary>
	public class VBSConstructorDeclaration : VBSMethodeBaseType
	{
		public VBSConstructorDeclaration(Modifiers modifiers, QualifiedIdentifier name) : base(modifiers, name) {}

		public override int ImageIndex {
			get { return (int)IntelliHelper.eStyle.VBSClassConDeStructor; }
		}
	}
}
