namespace LangAddOn.VBSAddOn
{
	using ActiproSoftware.SyntaxEditor;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Context;

	/// <summary>
	/// One part of a context: a name or literal before the caret with its text range.
	/// </summary>
	public class VBSContextItem : DotNetContextItem
	{
		public VBSContextItem(TextRange textRange, string text) : this(DotNetContextItemType.Unknown, textRange, text)
		{
		}

		public VBSContextItem(DotNetContextItemType type, TextRange textRange, string text) : base(type, textRange, text)
		{
		}

		public override string ToString()
		{
			return this.Text;
		}
	}
}
