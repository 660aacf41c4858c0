namespace LangAddOn.VBSAddOn.Ast
{
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
	using LangAddOn.Language;

	/// <summary>
	/// A property: the Get, Let and Set accessors of one name, which are its child nodes
	/// (<see cref="VBSMethodDeclaration"/> each). It spans from its first accessor to its last.
	/// </summary>
	public class VBSPropertyDeclaration : VBSMethodeBaseType
	{
		public VBSPropertyDeclaration(Modifiers modifiers, QualifiedIdentifier name) : base(modifiers, name) {}

		public override VBSNodeType NodeType {
			get { return VBSNodeType.VBSPropertyDeclaration; }
		}

		public VBSMethodeBaseType GetAccessor { get; internal set; }

		public VBSMethodeBaseType LetAccessor { get; internal set; }

		public VBSMethodeBaseType SetAccessor { get; internal set; }

		public override int ImageIndex {
			get { return (int)(this.Modifiers == Modifiers.Private ? IntelliHelper.eStyle.VBSClassPropertyPrivate : IntelliHelper.eStyle.VBSClassProperty); }
		}
	}
}
