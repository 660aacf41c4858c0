namespace LangAddOn.VBSAddOn.Ast
{
	using ActiproSoftware.SyntaxEditor;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;

	/// <summary>
	/// A Class ... End Class block. Its child nodes are its name and its members: field declarations,
	/// methods, properties, Class_Initialize and Class_Terminate.
	/// </summary>
	public class VBSClassDeclaration : VBSAstNode
	{
		public VBSClassDeclaration(QualifiedIdentifier name, TextRange textRange) : base(textRange) {
			this.Name = name;
			this.AddChild(name);
		}

		public override VBSNodeType NodeType {
			get { return VBSNodeType.VBSClassDeclaration; }
		}

		public QualifiedIdentifier Name { get; private set; }
	}
}
