/*
 * Each call reads one token from the reader's current character, consumes as many characters as
 * the token spans, and returns its id paired with a lexical state. Words are looked up in a
 * case-insensitive table built once from the keyword id range. A ''' delimiter returns the
 * documentation comment state as the next state, and later calls made in that state produce text
 * and tag tokens. A line end is handled before any state check. A null result means no token was
 * recognized at that point.
 */
namespace LangAddOn.VBSAddOn
{
	using System;
	using System.Collections.Generic;
	using ActiproSoftware.SyntaxEditor;

	/// <summary>
	/// The VBScript tokenizer: reads one token at a time and names it with an id of <see cref="VBSTokenID"/>.
	/// Keywords are matched without regard to case. After a documentation comment delimiter (''') the rest of
	/// the line is read in the documentation comment state, as text and &lt;tag&gt; tokens.
	/// </summary>
	public class VBSLexicalParser : IMergableLexicalParser
	{
		/// <summary>
		/// Built once and shared by every parser instance.
		/// </summary>
		private static readonly Dictionary<string, int> keywords = CreateKeywords();
		private readonly ILexicalState documentationCommentState = new DefaultLexicalState(VBSLexicalStateID.DocumentationComment, "DocumentationCommentState");
		/// <summary>
		/// The Default-state object last passed in. Tokens outside documentation comments, and line
		/// ends read inside them, are tagged with it, so a comment line's terminator already
		/// carries the default state.
		/// </summary>
		private ILexicalState defaultState;

		private static Dictionary<string, int> CreateKeywords()
		{
			Dictionary<string, int> result = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			// Both bounds are excluded. Ids without a key are skipped, and a key met twice keeps
			// the higher id.
			for (int id = VBSTokenID.KeywordStart + 1; id < VBSTokenID.KeywordEnd; id++)
			{
				string key = VBSTokenID.GetTokenKey(id);
				if (key != null) result[key] = id;
			}
			return result;
		}

		/// <summary>The keyword id of a word, or <see cref="VBSTokenID.Identifier"/>.</summary>
		public static int GetKeywordID(string word)
		{
			int id;
			// Case is ignored, so "DIM" and "dim" give the same id. Any other word, including one
			// with digits or underscores, is an Identifier.
			return keywords.TryGetValue(word, out id) ? id : VBSTokenID.Identifier;
		}

		public ITokenLexicalParseData GetNextTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState, out LexicalParseFlags flags, out ILexicalState nextLexicalState)
		{
			flags = LexicalParseFlags.None;
			nextLexicalState = null;
			if (lexicalState != null && lexicalState.ID == VBSLexicalStateID.Default) this.defaultState = lexicalState;
			ILexicalState state = this.defaultState ?? lexicalState;
			char c = reader.Peek();

			// Line ends end a documentation comment too
			if (c == '\r' || c == '\n')
			{
				reader.Read();
				if (c == '\r' && reader.Peek() == '\n') reader.Read();
				flags = LexicalParseFlags.ContainsEndOfLine;
				return Data(state, VBSTokenID.LineTerminator);
			}

			if (lexicalState == this.documentationCommentState)
			{
				nextLexicalState = this.documentationCommentState;
				if (c == '<')
				{
					// A tag runs through its closing '>' or, when that is missing, to the line
					// end.
					while (!AtLineEnd(reader) && reader.Read() != '>') { }
					return Data(this.documentationCommentState, VBSTokenID.DocumentationCommentTag);
				}
				while (!AtLineEnd(reader) && reader.Peek() != '<') reader.Read();
				// Text stops at the next '<', so "a <b> c" gives text, tag, text.
				return Data(this.documentationCommentState, VBSTokenID.DocumentationCommentText);
			}

			// Any whitespace except line breaks, such as tabs, forms one run.
			if (c == ' ' || c == '\t' || (char.IsWhiteSpace(c) && c != '\r' && c != '\n'))
			{
				while (!reader.IsAtEnd && reader.Peek() != '\r' && reader.Peek() != '\n' && char.IsWhiteSpace(reader.Peek())) reader.Read();
				return Data(state, VBSTokenID.Whitespace);
			}

			if (c == '\'')
			{
				// Peek(2) and Peek(3) are the characters after the current one, so only three
				// quotes in a row open a documentation comment. Two quotes followed by anything
				// else make a plain comment.
				if (reader.Peek(2) == '\'' && reader.Peek(3) == '\'')
				{
					reader.Read(); reader.Read(); reader.Read();
					nextLexicalState = this.documentationCommentState;
					return Data(state, VBSTokenID.DocumentationCommentDelimiter);
				}
				ReadToLineEnd(reader);
				return Data(state, VBSTokenID.SingleLineComment);
			}

			if (c == '"')
			{
				reader.Read();
				while (!AtLineEnd(reader))
				{
					if (reader.Read() == '"')
					{
						// A doubled quote is an escaped quote, so "a""b" is one literal. A string
						// with no closing quote ends at the line end.
						if (reader.Peek() != '"') break;
						reader.Read();
					}
				}
				return Data(state, VBSTokenID.StringLiteral);
			}

			if (c == '#')
			{
				// A date such as #1/2/2024#, on one line
				int start = reader.Offset;
				reader.Read();
				while (!AtLineEnd(reader) && reader.Peek() != '#') reader.Read();
				if (reader.Peek() == '#')
				{
					reader.Read();
					return Data(state, VBSTokenID.DateLiteral);
				}
				// Without a closing '#', only the '#' is consumed and no token is returned. The
				// text after it is then read again as ordinary tokens.
				reader.Offset = start + 1;
				return null;
			}

			// A leading '.' starts a number only when a digit follows, so ".5" is a number but
			// "o.m" gives a Dot.
			if (char.IsDigit(c) || (c == '.' && char.IsDigit(reader.Peek(2))))
				return Data(state, ReadNumber(reader));

			// Accepts &H1F, &O17 and the bare octal form &17.
			if (c == '&' && (char.ToUpperInvariant(reader.Peek(2)) == 'H' || char.ToUpperInvariant(reader.Peek(2)) == 'O' || IsOctalDigit(reader.Peek(2))))
			{
				char kind = char.ToUpperInvariant(reader.Peek(2));
				int start = reader.Offset;
				reader.Read();
				// In the bare octal form, kind is the first digit, so only the '&' is skipped
				// here.
				if (kind == 'H' || kind == 'O') reader.Read();
				int digits = 0;
				while (kind == 'H' ? Uri.IsHexDigit(reader.Peek()) : IsOctalDigit(reader.Peek())) { reader.Read(); digits++; }
				if (digits > 0)
				{
					// An optional trailing '&' belongs to the literal, as in &HFF&.
					if (reader.Peek() == '&') reader.Read();
					return Data(state, kind == 'H' ? VBSTokenID.HexadecimalIntegerLiteral : VBSTokenID.OctalIntegerLiteral);
				}
				// With no digits, the reader goes back to the '&', which ReadOperator then reads
				// as concatenation. For example, "&Hx" gives '&' and the word Hx.
				reader.Offset = start;
			}

			if (char.IsLetter(c) || c == '[')
				return ReadWord(reader, state);

			if (c == '_')
			{
				// A line continuation is "_" with nothing but blanks after it on its line
				int distance = 2;
				while (reader.Peek(distance) == ' ' || reader.Peek(distance) == '\t') distance++;
				char after = reader.Peek(distance);
				// '\0' is treated like a line end here. Only the underscore is read, and the
				// blanks after it come back as a Whitespace token.
				if (after == '\r' || after == '\n' || after == '\0')
				{
					reader.Read();
					return Data(state, VBSTokenID.LineContinuation);
				}
				return null;
			}

			int id = ReadOperator(reader);
			// ReadOperator has already consumed the unknown character.
			return id == VBSTokenID.Invalid ? null : Data(state, id);
		}

		private ITokenLexicalParseData ReadWord(ITextBufferReader reader, ILexicalState state)
		{
			int start = reader.Offset;
			if (reader.Peek() == '[')
			{
				// [any name]
				while (!AtLineEnd(reader) && reader.Read() != ']') { }
				return Data(state, VBSTokenID.Identifier);
			}
			while (char.IsLetterOrDigit(reader.Peek()) || reader.Peek() == '_') reader.Read();
			string word = reader.GetSubstring(start, reader.Offset - start);
			int id = GetKeywordID(word);
			// Rem and the rest of its line become one RemComment token.
			if (id == VBSTokenID.Rem)
			{
				ReadToLineEnd(reader);
				return Data(state, VBSTokenID.RemComment);
			}
			return Data(state, id);
		}

		/// <summary>
		/// "12" gives DecimalIntegerLiteral, while "1.5", "3." and "2E-3" give
		/// FloatingPointLiteral.
		/// </summary>
		private static int ReadNumber(ITextBufferReader reader)
		{
			bool floating = false;
			while (char.IsDigit(reader.Peek())) reader.Read();
			if (reader.Peek() == '.')
			{
				floating = true;
				reader.Read();
				while (char.IsDigit(reader.Peek())) reader.Read();
			}
			char e = char.ToUpperInvariant(reader.Peek());
			// An E counts only when a digit, or a sign and then a digit, follows it. In "2Ex" the
			// number ends before the E.
			if (e == 'E' && (char.IsDigit(reader.Peek(2)) || ((reader.Peek(2) == '+' || reader.Peek(2) == '-') && char.IsDigit(reader.Peek(3)))))
			{
				floating = true;
				reader.Read();
				// Skips the sign, if there is one.
				if (!char.IsDigit(reader.Peek())) reader.Read();
				while (char.IsDigit(reader.Peek())) reader.Read();
			}
			return floating ? VBSTokenID.FloatingPointLiteral : VBSTokenID.DecimalIntegerLiteral;
		}

		private static int ReadOperator(ITextBufferReader reader)
		{
			// The first character is always consumed, even when it maps to no operator.
			char c = reader.Read();
			char next = reader.Peek();
			switch (c)
			{
				case '(': return VBSTokenID.OpenParenthesis;
				case ')': return VBSTokenID.CloseParenthesis;
				case '{': return VBSTokenID.OpenCurlyBrace;
				case '}': return VBSTokenID.CloseCurlyBrace;
				case ',': return VBSTokenID.Comma;
				case '.': return VBSTokenID.Dot;
				case '!': return VBSTokenID.ExclamationPoint;
				case '=': return VBSTokenID.Equality;
				case ':': return Assign(reader, VBSTokenID.Colon, VBSTokenID.ColonEquals);
				case '&': return Assign(reader, VBSTokenID.StringConcatination, VBSTokenID.StringConcatinationAssignment);
				case '*': return Assign(reader, VBSTokenID.Multiplication, VBSTokenID.MultiplicationAssignment);
				case '+': return Assign(reader, VBSTokenID.Addition, VBSTokenID.AdditionAssignment);
				case '-': return Assign(reader, VBSTokenID.Subtraction, VBSTokenID.SubtractionAssignment);
				case '/': return Assign(reader, VBSTokenID.FloatingPointDivision, VBSTokenID.FloatingPointDivisionAssignment);
				case '\\': return Assign(reader, VBSTokenID.IntegerDivision, VBSTokenID.IntegerDivisionAssignment);
				case '^': return Assign(reader, VBSTokenID.Exponentiation, VBSTokenID.ExponentiationAssignment);
				case '<':
					// "<>" and "<<" (with "<<=") are tried before the single '<', whose "<=" form
					// comes from Assign.
					if (next == '>') { reader.Read(); return VBSTokenID.Inequality; }
					if (next == '<') { reader.Read(); return Assign(reader, VBSTokenID.LeftShift, VBSTokenID.LeftShiftAssignment); }
					return Assign(reader, VBSTokenID.LessThan, VBSTokenID.LessThanOrEqual);
				case '>':
					if (next == '>') { reader.Read(); return Assign(reader, VBSTokenID.RightShift, VBSTokenID.RightShiftAssignment); }
					return Assign(reader, VBSTokenID.GreaterThan, VBSTokenID.GreaterThanOrEqual);
				default:
					return VBSTokenID.Invalid;
			}
		}

		/// <summary>The operator, or its form followed by '=' (which is then read).</summary>
		private static int Assign(ITextBufferReader reader, int plain, int withEquals)
		{
			// Only an '=' directly after the operator counts. "+=" gives AdditionAssignment, while
			// "+ =" gives Addition and then Equality.
			if (reader.Peek() != '=') return plain;
			reader.Read();
			return withEquals;
		}

		private static bool IsOctalDigit(char c)
		{
			return c >= '0' && c <= '7';
		}

		private static bool AtLineEnd(ITextBufferReader reader)
		{
			return reader.IsAtEnd || reader.Peek() == '\r' || reader.Peek() == '\n';
		}

		private static void ReadToLineEnd(ITextBufferReader reader)
		{
			while (!AtLineEnd(reader)) reader.Read();
		}

		private static ITokenLexicalParseData Data(ILexicalState state, int id)
		{
			// The id is stored as a byte, so each VBSTokenID used here must lie between 0 and 255.
			// A larger id would keep only its low eight bits.
			return new LexicalStateAndIDTokenLexicalParseData(state, (byte)id);
		}
	}
}
