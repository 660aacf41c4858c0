// Stands in for the editor control's tokens, lexical states and lexer contract.
using System;
using System.Collections;

namespace ActiproSoftware.SyntaxEditor
{
    [Flags]
    public enum LexicalParseFlags
    {
        None = 0,
        /// <summary>The token holds an end of line.</summary>
        ContainsEndOfLine = 1,
    }

    /// <summary>A token of a document.</summary>
    public interface IToken
    {
        int ID { get; }
        int LexicalStateID { get; }
        ILexicalState LexicalState { get; }
        int StartOffset { get; }
        int EndOffset { get; }
        int Length { get; }
        TextRange TextRange { get; }
        bool IsWhitespace { get; }
        bool IsComment { get; }
        string Key { get; }
        bool HasFlag(LexicalParseFlags flag);
    }

    /// <summary>A lexical state: the context a token is read in.</summary>
    public interface ILexicalState
    {
        int ID { get; }
        string Key { get; }
        HighlightingStyle DefaultHighlightingStyle { get; set; }
    }

    public class DefaultLexicalState : ILexicalState
    {
        public DefaultLexicalState(int id, string key)
        {
            ID = id;
            Key = key;
        }

        public int ID { get; private set; }
        public string Key { get; private set; }
        public HighlightingStyle DefaultHighlightingStyle { get; set; }
        public override string ToString() { return Key; }
    }

    public class LexicalStateCollection : IEnumerable
    {
        private readonly ArrayList states = new ArrayList();

        public void Add(ILexicalState state) { states.Add(state); }
        public int Count { get { return states.Count; } }

        public ILexicalState this[string key]
        {
            get
            {
                foreach (ILexicalState state in states)
                    if (state.Key == key) return state;
                return null;
            }
        }

        public ILexicalState this[int id]
        {
            get
            {
                foreach (ILexicalState state in states)
                    if (state.ID == id) return state;
                return null;
            }
        }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    /// <summary>What a lexer tells about a token it has read.</summary>
    public interface ITokenLexicalParseData
    {
        ILexicalState LexicalState { get; }
        int ID { get; }
    }

    public class LexicalStateAndIDTokenLexicalParseData : ITokenLexicalParseData
    {
        public LexicalStateAndIDTokenLexicalParseData(ILexicalState lexicalState, byte id)
        {
            LexicalState = lexicalState;
            ID = id;
        }

        public ILexicalState LexicalState { get; private set; }
        public int ID { get; private set; }
    }

    /// <summary>
    /// The lexer contract of a language: reads one token at the reader's position.
    /// </summary>
    public interface IMergableLexicalParser
    {
        /// <summary>
        /// Reads one token from <paramref name="reader"/> (not at its end), starting in
        /// <paramref name="lexicalState"/>, and advances the reader past it.
        /// </summary>
        /// <param name="flags">Flags of the token, e.g. ContainsEndOfLine.</param>
        /// <param name="nextLexicalState">The lexical state in which the following token starts.</param>
        /// <returns>The state and id of the token read.</returns>
        ITokenLexicalParseData GetNextTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState,
            out LexicalParseFlags flags, out ILexicalState nextLexicalState);
    }
}
