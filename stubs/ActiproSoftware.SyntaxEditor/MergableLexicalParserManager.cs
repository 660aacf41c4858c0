// Stands in for the editor control's lexer driver: reads tokens lazily with a language's own lexer.
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>
    /// Hands out the tokens of a text one at a time, lexing each lazily from <see cref="TextBufferReader"/>
    /// with the language's lexer, so a reader of raw characters and the token reader share one position.
    /// </summary>
    public class MergableLexicalParserManager
    {
        private readonly Stack<ILexicalState> peekStates = new Stack<ILexicalState>();
        private ILexicalState lexicalState;

        public MergableLexicalParserManager(MergableSyntaxLanguage language, ITextBufferReader reader)
        {
            Language = language;
            TextBufferReader = reader;
            lexicalState = language.DefaultLexicalState;
        }

        public MergableSyntaxLanguage Language { get; private set; }

        /// <summary>The reader that the tokens are lexed from.</summary>
        public ITextBufferReader TextBufferReader { get; private set; }

        /// <summary>The lexical state the next token starts in.</summary>
        public ILexicalState LexicalState { get { return lexicalState; } }

        /// <summary>Lexes the next token at the reader's position; null at the end of the text.</summary>
        public IToken GetNextToken()
        {
            ITextBufferReader reader = TextBufferReader;
            if (reader.IsAtEnd) return null;
            int start = reader.Offset;
            IMergableLexicalParser lexer = Language.MergableLexicalParser;
            LexicalParseFlags flags = LexicalParseFlags.None;
            ITokenLexicalParseData data = null;
            ILexicalState next = lexicalState;
            if (lexer != null)
                data = lexer.GetNextTokenLexicalParseData(reader, lexicalState, out flags, out next);
            if (data == null || reader.Offset <= start)
            {
                // Nothing matched: one character becomes an invalid token.
                reader.Offset = start;
                reader.Read();
                return Language.CreateInvalidToken(start, reader.Offset - start, lexicalState);
            }
            lexicalState = next ?? Language.DefaultLexicalState;
            return Language.CreateToken(start, reader.Offset - start, flags, null, data);
        }

        /// <summary>Saves the position so that tokens may be read ahead; the reader then has stack entries.</summary>
        public void StartPeek()
        {
            peekStates.Push(lexicalState);
            TextBufferReader.Push();
        }

        /// <summary>Returns to the position saved by the last <see cref="StartPeek"/>.</summary>
        public void StopPeek()
        {
            TextBufferReader.Pop();
            lexicalState = peekStates.Pop();
        }

        /// <summary>Runs the language's semantic parse over the text of <paramref name="reader"/>.</summary>
        public static object PerformSemanticParse(MergableSyntaxLanguage language, ITextBufferReader reader, string filename)
        {
            if (language == null || reader == null) return null;
            return language.PerformSemanticParse(new MergableLexicalParserManager(language, reader));
        }
    }
}
