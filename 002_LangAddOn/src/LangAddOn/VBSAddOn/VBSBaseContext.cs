namespace LangAddOn.VBSAddOn
{
	using System.Collections;
	using ActiproSoftware.SyntaxEditor;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Context;
	using LangAddOn.Language;
	using LangAddOn.VBSAddOn.Ast;

	/// <summary>
	/// The code before an offset as IntelliPrompt sees it: its kind, its parts (e.g. "a", "b" of "a.b") and what they resolve to.
	/// </summary>
	public class VBSBaseContext
	{
		private readonly VBSContextItem[] items;

		/// <param name="targetOffset">Offset the context starts at.</param>
		/// <param name="type">Kind of the context.</param>
		/// <param name="items">The parts (VBSContextItem), left to right; null or empty for none.</param>
		public VBSBaseContext(int targetOffset, VBSContextType type, ArrayList items)
		{
			this.TargetOffset = targetOffset;
			this.Type = type;
			if (items != null && items.Count > 0)
				this.items = (VBSContextItem[])items.ToArray(typeof(VBSContextItem));
		}

		public VBSContextType Type { get; private set; }

		/// <summary>The parts of the context, left to right; null when there are none.</summary>
		public VBSContextItem[] Items
		{
			get { return this.items; }
		}

		/// <summary>The part at the caret (the last one), or null.</summary>
		public DotNetContextItem TargetItem
		{
			get { return this.items != null ? this.items[this.items.Length - 1] : null; }
		}

		public int TargetOffset { get; private set; }

		public VBSCompilationUnit CompilationUnit { get; set; }

		/// <summary>The innermost class or method holding the context.</summary>
		public IAstNode ContainingNode { get; set; }

		/// <summary>The definition the first part resolves to, with the others as its children.</summary>
		public TokenDefinition RootNodeDefinition { get; set; }

		/// <summary>Range of the name under the caret, or TextRange.Deleted.</summary>
		public TextRange InitializationTextRange { get; set; }

		/// <summary>True for a ".member" of a With block.</summary>
		public bool StartsWithDot { get; set; }

		/// <summary>
		/// Adds each variable (VariableDeclarator) and parameter (ParameterDeclaration) declared under
		/// <paramref name="node"/> to <paramref name="result"/>, in source order. Methods and classes below
		/// the node are entered only when <paramref name="stepIntoMethodsOrClasses"/> is true.
		/// </summary>
		public static void GetVariables(IAstNode node, ArrayList result, bool stepIntoMethodsOrClasses)
		{
			if (node == null) return;
			VBSMethodeBaseType method = node as VBSMethodeBaseType;
			if (method != null && method.Parameters != null)
				foreach (IAstNode parameter in method.Parameters)
					if (!result.Contains(parameter)) result.Add(parameter);
			AstNodeList variables = node is FieldDeclaration ? ((FieldDeclaration)node).Variables
				: node is LocalVariableDeclaration ? ((LocalVariableDeclaration)node).Variables : null;
			if (variables != null)
				foreach (IAstNode variable in variables)
					if (!result.Contains(variable)) result.Add(variable);
			if (node.ChildNodes == null) return;
			foreach (IAstNode child in node.ChildNodes)
			{
				if (child == null) continue;
				if (child is VariableDeclarator || child is ParameterDeclaration)
				{
					if (!result.Contains(child)) result.Add(child);
					continue;
				}
				if (!stepIntoMethodsOrClasses && (child is VBSMethodeBaseType || child is VBSClassDeclaration)) continue;
				GetVariables(child, result, stepIntoMethodsOrClasses);
			}
		}
	}
}
