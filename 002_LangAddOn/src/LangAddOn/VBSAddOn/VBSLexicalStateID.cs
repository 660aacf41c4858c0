namespace LangAddOn.VBSAddOn
{
	using System;
	using System.Reflection;

	/// <summary>
	/// The set of metadata lexical state IDs for the VBS language
	/// </summary>
	public class VBSLexicalStateID
	{
		/// <summary>
		/// Represents the default lexical state.
		/// </summary>
		public const int Default = 0;
		/// <summary>
		/// Represents the documentation comment lexical state.
		/// </summary>
		public const int DocumentationComment = 1;

		/// <summary>
		/// Returns the identifier associated with the specified lexical state.
		/// </summary>
		/// <param name="id">Lexical state identifier</param>
		/// <returns>String representing lexical state identifier in ID resource files.</returns>
		public static string GetLexicalStateKey(int id) {
			// This uses the same reflection scan as the token lookup, over the two state
			// constants. GetLexicalStateKey(1) returns "DocumentationComment".
			FieldInfo[] fields = typeof(VBSLexicalStateID).GetFields();
			foreach (FieldInfo field in fields)
				if ((field.IsStatic) && (field.IsLiteral) && (id.Equals(field.GetValue(null))))
					return field.Name;
			// Null is returned for any id other than 0 or 1.
			return null;
		}
	}
}
