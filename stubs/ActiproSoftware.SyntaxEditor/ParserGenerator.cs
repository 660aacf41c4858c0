// Stands in for the editor control's parser-generator base: a token reader for recursive-descent parsers.
using ActiproSoftware.SyntaxEditor;

namespace ActiproSoftware.SyntaxEditor.ParserGenerator
{
    /// <summary>
    /// Reads the tokens that a derived class filters out of a <see cref="MergableLexicalParserManager"/>
    /// (see <see cref="GetNextTokenCore"/>), one current token at a time, with a look-ahead that reads
    /// further tokens and then returns to the current position. While it looks ahead the
    /// <see cref="TextBufferReader"/> has stack entries.
    /// </summary>
    public abstract class MergableRecursiveDescentLexicalParser
    {
        private IToken token;

        protected MergableRecursiveDescentLexicalParser(MergableSyntaxLanguage language, MergableLexicalParserManager manager)
        {
            Language = language;
            Manager = manager;
        }

        public MergableSyntaxLanguage Language { get; private set; }
        public MergableLexicalParserManager Manager { get; private set; }
        public ITextBufferReader TextBufferReader { get { return Manager.TextBufferReader; } }

        /// <summary>True when the reader has no more characters.</summary>
        public bool IsAtEnd { get { return TextBufferReader.IsAtEnd; } }

        /// <summary>The current token (null before <see cref="InitializeTokens"/>).</summary>
        public IToken Token { get { return token; } }

        /// <summary>Returns the next token of the text, which ends with a document-end token.</summary>
        protected internal abstract IToken GetNextTokenCore();

        /// <summary>Reads the first token, which becomes the current token.</summary>
        public void InitializeTokens()
        {
            token = null;
            token = GetNextTokenCore();
        }

        /// <summary>Moves to the next token and returns it; at the document end the end token stays current.</summary>
        public IToken GetNextToken()
        {
            if (token == null || !IsDocumentEnd(token)) token = GetNextTokenCore();
            return token;
        }

        /// <summary>True when the current token has the id.</summary>
        public bool TokenIs(int id) { return token != null && token.ID == id; }

        /// <summary>The token after the current one, read ahead without moving.</summary>
        public IToken LookAheadToken { get { return PeekToken(1); } }

        /// <summary>The token <paramref name="distance"/> places after the current one, read ahead without moving.</summary>
        public IToken PeekToken(int distance)
        {
            if (token == null || IsDocumentEnd(token)) return token;
            IToken current = token;
            IToken result = token;
            Manager.StartPeek();
            try
            {
                for (int i = 0; i < distance && !IsDocumentEnd(result); i++)
                {
                    result = GetNextTokenCore();
                    token = result;
                }
            }
            finally
            {
                Manager.StopPeek();
                token = current;
            }
            return result;
        }

        private bool IsDocumentEnd(IToken t)
        {
            return t == null || (t.Length == 0 && t.StartOffset >= TextBufferReader.Length);
        }
    }
}
