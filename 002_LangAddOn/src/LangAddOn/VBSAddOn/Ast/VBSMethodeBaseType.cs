namespace LangAddOn.VBSAddOn.Ast
{
	using ActiproSoftware.SyntaxEditor;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
	using LangAddOn.Language;

	/// <summary>
	/// A Sub, Function or Property: its name, parameters and body. The parser adds the name, the
	/// parameters and the body statements as child nodes in source order.
	/// </summary>
	public class VBSMethodeBaseType : VBSAstNode
	{
		private AstNodeList parameters;

		public VBSMethodeBaseType(Modifiers modifiers, QualifiedIdentifier name) : base(TextRange.Deleted) {
			this.Modifiers = modifiers;
			this.Name = name;
			this.parameters = new AstNodeList(this);
		}

		public override VBSNodeType NodeType {
			get { return VBSNodeType.VBSMethodDeclaration; }
		}

		public QualifiedIdentifier Name { get; private set; }

		public Modifiers Modifiers { get; private set; }

		/// <summary>
		/// Gets the parameters (<see cref="ParameterDeclaration"/>).
		/// </summary>
		public AstNodeList Parameters {
			get { return this.parameters; }
		}

		/// <summary>
		/// Gets the return type; set for a Function (or a property accessor that returns a value), null for a Sub.
		/// </summary>
		public TypeReference ReturnType { get; internal set; }

		/// <summary>
		/// Gets the offset after the declaration line, where the body starts.
		/// </summary>
		public int BodyStartOffset { get; internal set; }

		/// <summary>
		/// Gets the offset of the closing End statement, where the body ends.
		/// </summary>
		public int BodyEndOffset { get; internal set; }

		public override int ImageIndex {
			get { return (int)(this.Modifiers == Modifiers.Private ? IntelliHelper.eStyle.VBSMethodPrivate : IntelliHelper.eStyle.VBSMethod); }
		}

		internal void AddParameter(ParameterDeclaration parameter) {
			this.parameters.Add(parameter);
			this.AddChild(parameter);
		}
	}
}
