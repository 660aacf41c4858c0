namespace LangAddOn.VBSAddOn
{
	/// <summary>
	/// What precedes the caret: the kind of a <see cref="VBSBaseContext"/>.
	/// </summary>
	public enum VBSContextType
	{
		/// <summary>Nothing that IntelliPrompt completes.</summary>
		None,
		/// <summary>Any code.</summary>
		AnyCode,
		/// <summary>A chain such as "a.b.c".</summary>
		ObjectAccess,
		/// <summary>The file name of a ScriptInclude.</summary>
		ScriptIncludeDeclaration,
		/// <summary>The class name after "New".</summary>
		NewObjectDeclaration,
		/// <summary>A decimal number.</summary>
		DecimalIntegerLiteral,
		/// <summary>A hexadecimal number.</summary>
		HexadecimalIntegerLiteral,
		/// <summary>A string.</summary>
		StringLiteral,
	}
}
