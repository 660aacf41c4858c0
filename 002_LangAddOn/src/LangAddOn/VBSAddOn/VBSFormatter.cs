namespace LangAddOn.VBSAddOn
{
	using System.Collections;
	using ActiproSoftware.SyntaxEditor;

	/// <summary>
	/// Works out the indentation level of a new line for smart indenting.
	/// </summary>
	public static class VBSFormatter
	{
		/// <summary>
		/// Returns the block nesting level after the text before the offset: each open Class, Sub,
		/// Function, Property, block If, For, Do, While, Select, Case and With counts one level.
		/// </summary>
		public static int GetIndentationForOffset(Document document, int offset) {
			ArrayList openBlocks = new ArrayList();
			ArrayList statement = new ArrayList();
			bool continued = false;
			foreach (IToken token in document.Tokens) {
				if (token.StartOffset >= offset)
					break;
				switch (token.ID) {
					case VBSTokenID.Whitespace:
					case VBSTokenID.SingleLineComment:
					case VBSTokenID.RemComment:
					case VBSTokenID.DocumentationCommentDelimiter:
					case VBSTokenID.DocumentationCommentText:
					case VBSTokenID.DocumentationCommentTag:
					case VBSTokenID.DocumentEnd:
						break;
					case VBSTokenID.LineContinuation:
						continued = true;
						break;
					case VBSTokenID.Colon:
						EndStatement(statement, openBlocks, false);
						break;
					default:
						if ((token.ID == VBSTokenID.LineTerminator) || token.HasFlag(LexicalParseFlags.ContainsEndOfLine)) {
							if (!continued)
								EndStatement(statement, openBlocks, true);
							continued = false;
						}
						else
							statement.Add(token.ID);
						break;
				}
			}
			EndStatement(statement, openBlocks, true);
			return openBlocks.Count;
		}

		/// <summary>
		/// Opens or closes the block that a statement (its token ids) starts or ends, then clears it.
		/// </summary>
		/// <param name="atLineEnd">False when a colon ends the statement.</param>
		private static void EndStatement(ArrayList statement, ArrayList openBlocks, bool atLineEnd) {
			int index = 0;
			while ((index < statement.Count) && (((int)statement[index] == VBSTokenID.Public) || ((int)statement[index] == VBSTokenID.Private) || ((int)statement[index] == VBSTokenID.Default)))
				index++;
			if (index < statement.Count) {
				int first = (int)statement[index];
				int top = (openBlocks.Count > 0 ? (int)openBlocks[openBlocks.Count - 1] : 0);
				switch (first) {
					case VBSTokenID.Class:
					case VBSTokenID.Sub:
					case VBSTokenID.Function:
					case VBSTokenID.Property:
					case VBSTokenID.For:
					case VBSTokenID.Do:
					case VBSTokenID.While:
					case VBSTokenID.Select:
					case VBSTokenID.With:
						openBlocks.Add(first);
						break;
					case VBSTokenID.If:
						// Only a block If ends its line with Then.
						if (atLineEnd && ((int)statement[statement.Count - 1] == VBSTokenID.Then))
							openBlocks.Add(first);
						break;
					case VBSTokenID.Case:
						if (top == VBSTokenID.Case)
							openBlocks.RemoveAt(openBlocks.Count - 1);
						openBlocks.Add(first);
						break;
					case VBSTokenID.End:
						if ((top == VBSTokenID.Case) && (index + 1 < statement.Count) && ((int)statement[index + 1] == VBSTokenID.Select))
							openBlocks.RemoveAt(openBlocks.Count - 1);
						if (openBlocks.Count > 0)
							openBlocks.RemoveAt(openBlocks.Count - 1);
						break;
					case VBSTokenID.Next:
					case VBSTokenID.Loop:
					case VBSTokenID.Wend:
						if (openBlocks.Count > 0)
							openBlocks.RemoveAt(openBlocks.Count - 1);
						break;
				}
			}
			statement.Clear();
		}

		/// <summary>
		/// Returns the indentation level of the last line before the offset that holds text, counted in tabs
		/// of the document's tab size.
		/// </summary>
		public static int GetSimpleIndentationForOffset(Document document, int offset) {
			string text = document.GetSubstring(new TextRange(0, offset));
			int lineEnd = text.Length;
			while (lineEnd > 0) {
				int lineStart = text.LastIndexOf('\n', lineEnd - 1) + 1;
				string line = text.Substring(lineStart, lineEnd - lineStart);
				if (line.Trim().Length > 0) {
					int columns = 0;
					foreach (char c in line) {
						if (c == ' ')
							columns++;
						else if (c == '\t')
							columns += document.TabSize - (columns % document.TabSize);
						else
							break;
					}
					return columns / document.TabSize;
				}
				lineEnd = lineStart - 1;
			}
			return 0;
		}
	}
}
