/*
 * Wraps one lexed span of a VBS document as read-only data: its start offset, length, parse flags,
 * token id and lexical state. From these it computes the end offset, the text range, the key and
 * whether the token is whitespace or a comment. The id and lexical state come from the optional
 * parse data, and the key is looked up in VBSTokenID.
 */
namespace LangAddOn.VBSAddOn
{
	using ActiproSoftware.SyntaxEditor;

	/// <summary>
	/// A token of a VBS document; its id is one of <see cref="VBSTokenID"/>.
	/// </summary>
	public class VBSToken : IToken
	{
		private readonly int startOffset;
		private readonly int length;
		private readonly LexicalParseFlags flags;
		private readonly int id;
		private readonly ILexicalState lexicalState;

		public VBSToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
		{
			this.startOffset = startOffset;
			this.length = length;
			this.flags = lexicalParseFlags;
			this.ParentToken = parentToken;
			// Without parse data the id stays 0 and the lexical state stays null, so
			// LexicalStateID reports the default state.
			if (lexicalParseData != null)
			{
				this.id = lexicalParseData.ID;
				this.lexicalState = lexicalParseData.LexicalState;
			}
		}

		public IToken ParentToken { get; private set; }
		public int ID { get { return this.id; } }
		public ILexicalState LexicalState { get { return this.lexicalState; } }
		public int LexicalStateID { get { return this.lexicalState != null ? this.lexicalState.ID : VBSLexicalStateID.Default; } }
		public int StartOffset { get { return this.startOffset; } }
		/// <summary>
		/// Start 10 with length 4 gives 14, one past the last character, which is also where
		/// TextRange ends.
		/// </summary>
		public int EndOffset { get { return this.startOffset + this.length; } }
		public int Length { get { return this.length; } }
		public TextRange TextRange { get { return new TextRange(this.startOffset, this.EndOffset); } }

		/// <summary>Blanks and line ends.</summary>
		public bool IsWhitespace
		{
			get { return this.id == VBSTokenID.Whitespace || this.id == VBSTokenID.LineTerminator; }
		}

		/// <summary>Comments, documentation comments included.</summary>
		public bool IsComment
		{
			get
			{
				switch (this.id)
				{
					case VBSTokenID.SingleLineComment:
					case VBSTokenID.RemComment:
					case VBSTokenID.DocumentationCommentDelimiter:
					case VBSTokenID.DocumentationCommentText:
					case VBSTokenID.DocumentationCommentTag:
						return true;
					default:
						return false;
				}
			}
		}

		/// <summary>The name of the id in <see cref="VBSTokenID"/>, e.g. "Function".</summary>
		public string Key
		{
			get { return VBSTokenID.GetTokenKey(this.id); }
		}

		public bool HasFlag(LexicalParseFlags flag)
		{
			// True only when every bit of flag is set, so a combined flag needs each of its parts,
			// and an empty flag always gives true.
			return (this.flags & flag) == flag;
		}

		public override string ToString()
		{
			return this.Key + this.TextRange.ToString();
		}
	}
}
