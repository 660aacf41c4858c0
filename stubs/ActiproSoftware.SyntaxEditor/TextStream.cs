// Stands in for the editor control's token collection and its token/text streams.
using System.Collections;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>The tokens of a document in text order.</summary>
    public class TokenCollection : IEnumerable
    {
        private readonly ArrayList tokens;

        internal TokenCollection(Document document, ArrayList tokens)
        {
            Document = document;
            this.tokens = tokens;
        }

        public Document Document { get; private set; }
        public int Count { get { return tokens.Count; } }
        public IToken this[int index] { get { return (IToken)tokens[index]; } }

        public int IndexOf(IToken token) { return tokens.IndexOf(token); }

        /// <summary>The index of the token holding <paramref name="offset"/> (the last token past the end); -1 when there are no tokens.</summary>
        public int IndexOf(int offset)
        {
            int low = 0, high = tokens.Count - 1;
            while (low <= high)
            {
                int mid = (low + high) / 2;
                IToken token = this[mid];
                if (offset < token.StartOffset) high = mid - 1;
                else if (offset >= token.EndOffset && mid < tokens.Count - 1) low = mid + 1;
                else return mid;
            }
            return tokens.Count == 0 ? -1 : System.Math.Max(0, System.Math.Min(low, tokens.Count - 1));
        }

        public IToken GetTokenAtOffset(int offset)
        {
            int index = IndexOf(offset);
            return index < 0 ? null : this[index];
        }

        public IEnumerator GetEnumerator() { return tokens.GetEnumerator(); }
    }

    /// <summary>Walks the tokens of a document from a token position.</summary>
    public class TokenStream
    {
        private readonly TokenCollection tokens;

        internal TokenStream(TokenCollection tokens, int position)
        {
            this.tokens = tokens;
            Position = position;
        }

        public int Position { get; set; }

        public bool IsAtEnd { get { return Position >= tokens.Count; } }

        /// <summary>Reads the token at the position and moves forward; null at the end.</summary>
        public IToken Read() { return Position < tokens.Count ? tokens[Position++] : null; }

        /// <summary>Moves back one token and returns it; null at the start.</summary>
        public IToken ReadReverse() { return Position > 0 ? tokens[--Position] : null; }

        public IToken Peek() { return Position < tokens.Count ? tokens[Position] : null; }
    }

    /// <summary>Walks the text of a document by offset, knowing the token at the offset.</summary>
    public class TextStream
    {
        private int offset;

        internal TextStream(Document document, int offset)
        {
            Document = document;
            Offset = offset;
        }

        public Document Document { get; private set; }

        public int Offset
        {
            get { return offset; }
            set { offset = System.Math.Max(0, System.Math.Min(value, Document.Length)); }
        }

        private TokenCollection Tokens { get { return Document.Tokens; } }
        private int TokenIndex { get { return Tokens.IndexOf(offset); } }

        /// <summary>The token that holds the offset.</summary>
        public IToken Token { get { return Tokens.GetTokenAtOffset(offset); } }

        public char Character { get { return offset < Document.Length ? Document.GetCoreTextBuffer()[offset] : '\0'; } }
        public bool IsAtDocumentStart { get { return offset <= 0; } }
        public bool IsAtDocumentEnd { get { return offset >= Document.Length; } }
        public bool IsAtTokenStart { get { IToken token = Token; return token != null && token.StartOffset == offset; } }

        public char ReadCharacter()
        {
            char c = Character;
            Offset = offset + 1;
            return c;
        }

        public char ReadCharacterReverse()
        {
            Offset = offset - 1;
            return Character;
        }

        public void GoToCurrentTokenStart()
        {
            IToken token = Token;
            if (token != null) Offset = token.StartOffset;
        }

        /// <summary>The token before the offset (the one holding offset-1), or null at the start.</summary>
        public IToken PeekTokenReverse()
        {
            return offset <= 0 ? null : Tokens.GetTokenAtOffset(offset - 1);
        }

        /// <summary>Moves to the start of the token before the offset and returns it.</summary>
        public IToken ReadTokenReverse()
        {
            IToken token = PeekTokenReverse();
            if (token != null) Offset = token.StartOffset;
            return token;
        }

        /// <summary>The token at the offset, without moving.</summary>
        public IToken PeekToken() { return Token; }

        /// <summary>Reads the token at the offset and moves past it.</summary>
        public IToken ReadToken()
        {
            IToken token = Token;
            if (token != null) Offset = System.Math.Max(token.EndOffset, offset + (token.Length == 0 ? 1 : 0));
            return token;
        }

        public bool GoToPreviousToken() { return ReadTokenReverse() != null; }

        public bool GoToNextToken()
        {
            int index = TokenIndex;
            if (index < 0 || index + 1 >= Tokens.Count) return false;
            Offset = Tokens[index + 1].StartOffset;
            return true;
        }

        public bool GoToPreviousNonWhitespaceOrCommentToken()
        {
            IToken token;
            while ((token = ReadTokenReverse()) != null)
                if (!token.IsWhitespace && !token.IsComment) return true;
            return false;
        }

        public bool GoToNextNonWhitespaceToken()
        {
            while (GoToNextToken())
                if (!Token.IsWhitespace) return true;
            return false;
        }

        /// <summary>From a closing bracket token, goes back to the start of the opening bracket that matches it.</summary>
        public bool GoToPreviousMatchingToken(IToken token)
        {
            string close = Document.GetTokenText(token);
            string open = Match(close);
            if (open == null || close == "(" || close == "{" || close == "[") return false;
            return GoToMatch(Tokens.IndexOf(token), -1, close, open);
        }

        /// <summary>From an opening bracket token, goes forward to the start of the closing bracket that matches it.</summary>
        public bool GoToNextMatchingToken(IToken token)
        {
            string open = Document.GetTokenText(token);
            string close = Match(open);
            if (close == null || open == ")" || open == "}" || open == "]") return false;
            return GoToMatch(Tokens.IndexOf(token), 1, open, close);
        }

        private bool GoToMatch(int index, int step, string self, string other)
        {
            if (index < 0) return false;
            int depth = 0;
            for (int i = index; i >= 0 && i < Tokens.Count; i += step)
            {
                string text = Document.GetTokenText(Tokens[i]);
                if (text == self) depth++;
                else if (text == other && --depth == 0)
                {
                    Offset = Tokens[i].StartOffset;
                    return true;
                }
            }
            return false;
        }

        private static string Match(string bracket)
        {
            switch (bracket)
            {
                case "(": return ")";
                case ")": return "(";
                case "{": return "}";
                case "}": return "{";
                case "[": return "]";
                case "]": return "[";
                default: return null;
            }
        }
    }
}
