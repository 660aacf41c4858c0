namespace LangAddOn.VBSAddOn
{
	using System;
	using System.Collections;
	using System.Text;
	using ActiproSoftware.SyntaxEditor;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
	using ActiproSoftware.SyntaxEditor.ParserGenerator;

	/// <summary>
	/// Represents a lexical parser that converts a stream of characters into tokens for the VBS language.
	/// </summary>
	internal class VBSRecursiveDescentLexicalParser : MergableRecursiveDescentLexicalParser
	{

		/// <summary>
		/// Comments are appended in reading order, so this list stays sorted by start offset.
		/// ReapComments relies on that order to stop at the first comment past its range.
		/// </summary>
		private ArrayList comments = new ArrayList();
		private StringBuilder documentationComment = new StringBuilder();
		private ArrayList documentationCommentTextRanges = new ArrayList();
		/// <summary>
		/// TextRange.Deleted means no documentation comment is open. A real range means consecutive
		/// documentation lines are still being merged into one range.
		/// </summary>
		private TextRange currentDocumentationCommentTextRange = TextRange.Deleted;
		private Stack regionStack = new Stack();
		private ArrayList regionTextRanges = new ArrayList();

		/// <summary>
		/// Initializes a new instance of the VBSRecursiveDescentLexicalParser class.
		/// </summary>
		/// <param name="language">A reference to the associated VBS language.</param>
		/// <param name="manager">A reference to the <see cref="MergableLexicalParserManager" /> that is requesting work.</param>
		public VBSRecursiveDescentLexicalParser(VBSSyntaxLanguage language, MergableLexicalParserManager manager): base(language, manager) {}
		

		/// <summary>
		/// Performs operations for the end of a documentation comment.
		/// </summary>
		private void CloseDocumentationComment() {
			
			// Check for an unclosed documentation comment
			if ((!this.currentDocumentationCommentTextRange.IsDeleted) && (!this.TextBufferReader.HasStackEntries)) {
				// A range is recorded only on a committed read, never while the reader holds
				// lookahead entries. This keeps a speculative pass from adding the same range
				// twice.
				this.documentationCommentTextRanges.Add(this.currentDocumentationCommentTextRange);
				this.currentDocumentationCommentTextRange = TextRange.Deleted;
			}
		}

		/// <summary>
		/// Gets the list of current documentation comment text ranges.
		/// </summary>
		public IList DocumentationCommentTextRanges {
			get {
				return this.documentationCommentTextRanges;
			}
		}

		/// <summary>
		/// Returns the next lexical token.
		/// </summary>
		/// <returns>
		/// An <see cref="IToken" /> representing the next token available; or <see langword="null" /> if the end of the document has been reached.
		/// </returns>
		/// <remarks>
		/// Developers may override this method to implement merging conditions.  If overriding this
		/// method, call the base version of this method to access the next available token as the first line of code.
		/// </remarks>
		protected override IToken GetNextTokenCore() {
			
			// Obtain the next token
			IToken result = null;
			// This is the position used for the document-end token. It moves forward after each
			// skipped token, so the end token sits after any trailing whitespace or comments.
			int offset = this.TextBufferReader.Offset;
			// This is set by a line continuation and cleared by the next line terminator. While it
			// is set, comments and ordinary tokens are swallowed so that the continued lines read
			// as one.
			bool inLineContinuation = false;
			while (!this.IsAtEnd) {
				
				// Tokens come through the manager rather than straight from the reader, so a
				// merged language may supply them.
				result = this.Manager.GetNextToken();
				if (result.LexicalState == this.Language.DefaultLexicalState) {
					switch(result.ID) {

						// Ignore whitespace tokens
						case VBSTokenID.Whitespace:
							break;

						// Documentation Comments
						case VBSTokenID.DocumentationCommentDelimiter:
							// Documentation text is gathered only on committed reads and outside a
							// continued line. Otherwise lookahead would append the same text
							// twice.
							if ((inLineContinuation) || (this.TextBufferReader.HasStackEntries)) break;
							
							// Find the end of the line
							StringBuilder buffer = new StringBuilder();
							// Reading stops before '\n', so the line terminator is still lexed as
							// its own token afterwards.
							while ((!this.IsAtEnd) && (this.TextBufferReader.Peek() != '\n'))
								buffer.Append(this.TextBufferReader.Read());
							
							// Move any main documentation to the collection
							this.documentationComment.Append(buffer.ToString().Trim() + " ");
							
							// Update the documentation comment text range
							if (this.currentDocumentationCommentTextRange.IsDeleted)
								this.currentDocumentationCommentTextRange = new TextRange(result.StartOffset, this.TextBufferReader.Offset);
							else
								this.currentDocumentationCommentTextRange = new TextRange(this.currentDocumentationCommentTextRange.StartOffset, this.TextBufferReader.Offset);
							
							break;

						// Line continuation character
						case VBSTokenID.LineContinuation:
							// The continuation token itself is never returned. The default branch
							// also swallows the terminator that ends the continuation.
							inLineContinuation = true;
							break;

						// Comments
						case VBSTokenID.SingleLineComment:
						// Both comment kinds are stored as single-line comments holding their full
						// source text.
						case VBSTokenID.RemComment:
							if (inLineContinuation) break;
							
							// Close any pending documentation comment
							this.CloseDocumentationComment();
							
							// Exit early if there is unread text on the stack
							if (this.TextBufferReader.HasStackEntries)
								break;

							// Add the comment
							Comment comment = new Comment(CommentType.SingleLine, new TextRange(result.StartOffset, result.EndOffset), this.TextBufferReader.GetSubstring(result.StartOffset, result.Length));
							// Comments reach this list only outside lookahead, so ReapComments
							// never hands back the same comment twice.
							this.comments.Add(comment);
							
							break;

						// Default Processing
						default:
							// The line terminator that clears the flag is also swallowed. A
							// continued statement therefore yields no terminator between its
							// lines.
							if (inLineContinuation) {
								// New line which terminates a line continuation
								if (result.ID == VBSTokenID.LineTerminator)
									inLineContinuation = false;
								break;
							}
							
							// Close any pending documentation comment
							this.CloseDocumentationComment();

							// Found one...return this token
							return result;

					}
				} else
					// Found an end-of-line token for a different lexical state
					if (result.HasFlag(LexicalParseFlags.ContainsEndOfLine)) {
						
						// Close any pending documentation comment
						this.CloseDocumentationComment();
						
						// Tokens from another lexical state are skipped unless they span an end of
						// line. A multi-line token there still ends any pending documentation
						// comment.
						return result;
					}

				// Store offset of next character after whitespace (maybe a comment)
				offset = this.TextBufferReader.Offset;

			}

			// Close any pending documentation comment
			this.CloseDocumentationComment();

			// End of document...return a document-end token
			if (this.Token != null)
				return this.Language.CreateDocumentEndToken(offset, this.Token.LexicalState);
			else
				return this.Language.CreateDocumentEndToken(offset,this.Language.DefaultLexicalState);
		}

		
		/// <summary>
		/// Returns all comments before the specified text range.
		/// </summary>
		/// <param name="textRange">The text range to compare against.</param>
		/// <returns>An array of comments before the specified text range.</returns>
		/// <remarks>This allows the lexical parser to pass along all comments which it has already consumed
		/// during its parsing for any language services that need the comments, such as improved description
		/// parsing.</remarks>
		public Comment[] ReapComments(TextRange textRange) {
			
			// This counts the leading comments that start before the range end. An EndOffset of -1
			// takes every stored comment.
			int index = 0;
			for (int i = 0; i < this.comments.Count; i++) {
				if ((textRange.EndOffset != -1) && (((Comment)this.comments[i]).StartOffset >= textRange.EndOffset))
					break;
				else
					index++;
			}

			// When nothing qualifies the result is null, not an empty array, so callers must check
			// for null.
			if (index == 0) return null;
			Comment[] result = new Comment[index];
			this.comments.CopyTo(0, result, 0, index);
			// Reaped comments are removed, so each comment is handed out at most once.
			this.comments.RemoveRange(0, index);
			return result;
		}

		/// <summary>
		/// Reaps the list of collected documentation comments.
		/// </summary>
		public string ReapDocumentationComments() {
			
			// Reap the documentation comment
			string result = this.documentationComment.ToString();

			// Reset the main documentation for the next parse
			this.documentationComment.Remove(0, this.documentationComment.Length);
			
			// Each documentation line is trimmed and followed by one space. Two lines reading " a
			// " and "b" yield "a b ". Reaping also clears the buffer for the next parse.
			return result;
		}

		/// <summary>
		/// Gets the list of region text ranges.
		/// </summary>
		public IList RegionTextRanges {
			get {
				return this.regionTextRanges;
			}
		}

	}
}
