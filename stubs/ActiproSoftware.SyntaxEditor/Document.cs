// Stands in for the editor control's document: the text, its tokens (from the language's lexer) and its parse data.
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;

namespace ActiproSoftware.SyntaxEditor
{
    public enum DocumentModificationType
    {
        Typing,
        Paste,
        SilentLoad,
        Replace,
        Delete,
        Custom,
    }

    public struct DocumentPosition
    {
        public DocumentPosition(int line, int character)
        {
            Line = line;
            Character = character;
        }

        public int Line { get; private set; }
        public int Character { get; private set; }
        public override string ToString() { return "(" + Line + "," + Character + ")"; }
    }

    /// <summary>
    /// A document: its text, tokens lexed by its language (see <see cref="Tokens"/>) and the result of
    /// the language's semantic parse, which runs after each change of the text.
    /// (The outlining part is declared beside OutliningNode.)
    /// </summary>
    public partial class Document : Component, ISemanticParseDataTarget
    {
        private readonly StringBuilder text = new StringBuilder();
        private readonly string guid = System.Guid.NewGuid().ToString();
        private SyntaxLanguage language;
        private TokenCollection tokens;
        private DocumentLineCollection lines;
        private ISemanticParseData semanticParseData;
        private bool lexicalParsingEnabled = true;
        private bool semanticParsingEnabled = true;

        public Document()
        {
            TabSize = 4;
            UndoRedo = new UndoRedoManager();
        }

        public event EventHandler SemanticParseDataChanged;
        public event EventHandler TextChanged;

        public bool IsDisposed { get; private set; }
        public string Guid { get { return guid; } }
        public string Filename { get; set; }
        public int TabSize { get; set; }
        public bool Modified { get; set; }
        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public object LanguageData { get; set; }
        public UndoRedoManager UndoRedo { get; private set; }
        public int Length { get { return text.Length; } }

        public SyntaxLanguage Language
        {
            get { return language; }
            set
            {
                language = value;
                Reparse();
            }
        }

        public bool LexicalParsingEnabled
        {
            get { return lexicalParsingEnabled; }
            set { lexicalParsingEnabled = value; tokens = null; }
        }

        public bool SemanticParsingEnabled
        {
            get { return semanticParsingEnabled; }
            set { semanticParsingEnabled = value; }
        }

        public string Text
        {
            get { return text.ToString(); }
            set
            {
                text.Length = 0;
                text.Append(value ?? string.Empty);
                OnTextChanged();
            }
        }

        public void LoadFile(string path)
        {
            Filename = path;
            Text = System.IO.File.ReadAllText(path);
            Modified = false;
        }

        /// <summary>The text buffer itself (not a copy).</summary>
        public StringBuilder GetCoreTextBuffer() { return text; }

        public string GetSubstring(TextRange range)
        {
            int start = Math.Max(0, Math.Min(range.FirstOffset, text.Length));
            int end = Math.Max(start, Math.Min(range.LastOffset, text.Length));
            return text.ToString(start, end - start);
        }

        public string GetTokenText(IToken token)
        {
            return token == null ? string.Empty : GetSubstring(token.TextRange);
        }

        /// <summary>The tokens of the text, lexed by the language's lexer when first asked for.</summary>
        public TokenCollection Tokens
        {
            get
            {
                if (tokens == null) tokens = new TokenCollection(this, Lex());
                return tokens;
            }
        }

        public DocumentLineCollection Lines
        {
            get
            {
                if (lines == null) lines = new DocumentLineCollection(this);
                return lines;
            }
        }

        public TextStream GetTextStream(int offset) { return new TextStream(this, offset); }

        public TokenStream GetTokenStream(IToken token)
        {
            int index = Tokens.IndexOf(token);
            return index < 0 ? null : new TokenStream(Tokens, index);
        }

        public DocumentPosition OffsetToPosition(int offset)
        {
            offset = Math.Max(0, Math.Min(offset, text.Length));
            int line = 0, lineStart = 0;
            for (int i = 0; i < offset; i++)
                if (text[i] == '\n') { line++; lineStart = i + 1; }
            return new DocumentPosition(line, offset - lineStart);
        }

        public int PositionToOffset(DocumentPosition position)
        {
            int line = 0, i = 0;
            while (line < position.Line && i < text.Length)
                if (text[i++] == '\n') line++;
            int lineEnd = i;
            while (lineEnd < text.Length && text[lineEnd] != '\r' && text[lineEnd] != '\n') lineEnd++;
            return Math.Min(i + Math.Max(0, position.Character), lineEnd);
        }

        public bool InsertText(DocumentModificationType type, int offset, string value)
        {
            return ReplaceText(type, new TextRange(offset, offset), value);
        }

        public bool DeleteText(DocumentModificationType type, TextRange range)
        {
            return ReplaceText(type, range, string.Empty);
        }

        public bool ReplaceText(DocumentModificationType type, TextRange range, string value)
        {
            int start = Math.Max(0, Math.Min(range.FirstOffset, text.Length));
            int end = Math.Max(start, Math.Min(range.LastOffset, text.Length));
            text.Remove(start, end - start);
            text.Insert(start, value ?? string.Empty);
            if (type != DocumentModificationType.SilentLoad) Modified = true;
            OnTextChanged();
            return true;
        }

        /// <summary>Lexes the text again and requests a semantic parse.</summary>
        public void Reparse()
        {
            tokens = null;
            lines = null;
            if (semanticParsingEnabled && language != null)
                language.PerformSemanticParse(this, new TextRange(0, text.Length), SemanticParseFlags.None);
        }

        public ISemanticParseData SemanticParseData
        {
            get { return semanticParseData; }
            set
            {
                semanticParseData = value;
                OnSemanticParseDataChanged(EventArgs.Empty);
            }
        }

        void ISemanticParseDataTarget.NotifySemanticParseComplete(SemanticParserServiceRequest request)
        {
            if (IsDisposed) return;
            semanticParseData = request.SemanticParseData;
            if (language != null && language.AutomaticOutliningBehavior == AutomaticOutliningBehavior.PostSemanticParse)
                language.PerformAutomaticOutlining(this, request.ParseTextRange);
            OnSemanticParseDataChanged(EventArgs.Empty);
        }

        protected internal virtual void OnSemanticParseDataChanged(EventArgs e)
        {
            if (SemanticParseDataChanged != null) SemanticParseDataChanged(this, e);
        }

        private void OnTextChanged()
        {
            Reparse();
            if (TextChanged != null) TextChanged(this, EventArgs.Empty);
        }

        private ArrayList Lex()
        {
            ArrayList result = new ArrayList();
            MergableSyntaxLanguage mergable = language as MergableSyntaxLanguage;
            if (!lexicalParsingEnabled || mergable == null) return result;
            MergableLexicalParserManager manager = new MergableLexicalParserManager(mergable, new StringTextBufferReader(Text, 0, 0));
            IToken token;
            while ((token = manager.GetNextToken()) != null)
                result.Add(token);
            IToken end = mergable.CreateDocumentEndToken(text.Length, manager.LexicalState);
            if (end != null) result.Add(end);
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            IsDisposed = true;
            base.Dispose(disposing);
        }
    }

    /// <summary>Groups edits; the stand-in keeps no undo history.</summary>
    public class UndoRedoManager
    {
        public int GroupDepth { get; private set; }
        public void StartGroup(DocumentModificationType type) { GroupDepth++; }
        public void EndGroup() { if (GroupDepth > 0) GroupDepth--; }
    }

    public class DocumentLine
    {
        internal DocumentLine(Document document, int index, int startOffset, string text)
        {
            Document = document;
            Index = index;
            StartOffset = startOffset;
            Text = text;
        }

        public Document Document { get; private set; }
        public int Index { get; private set; }
        public int StartOffset { get; private set; }
        public int EndOffset { get { return StartOffset + Text.Length; } }
        public string Text { get; private set; }
        public TextRange TextRange { get { return new TextRange(StartOffset, EndOffset); } }
    }

    /// <summary>The lines of a document (without their line ends).</summary>
    public class DocumentLineCollection : IEnumerable
    {
        private readonly Document document;
        private readonly ArrayList lines = new ArrayList();

        internal DocumentLineCollection(Document document)
        {
            this.document = document;
            StringBuilder text = document.GetCoreTextBuffer();
            int start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                if (i == text.Length || text[i] == '\n')
                {
                    int end = i > start && text[i - 1] == '\r' ? i - 1 : i;
                    lines.Add(new DocumentLine(document, lines.Count, start, text.ToString(start, end - start)));
                    start = i + 1;
                }
            }
        }

        public int Count { get { return lines.Count; } }
        public DocumentLine this[int index] { get { return (DocumentLine)lines[index]; } }

        /// <summary>Removes a line with its line end.</summary>
        public void RemoveAt(int lineIndex)
        {
            DocumentLine line = this[lineIndex];
            int end = lineIndex + 1 < lines.Count ? this[lineIndex + 1].StartOffset : line.EndOffset;
            int start = line.StartOffset;
            if (lineIndex + 1 >= lines.Count && lineIndex > 0) start = this[lineIndex - 1].EndOffset;
            document.DeleteText(DocumentModificationType.Delete, new TextRange(start, end));
        }

        public IEnumerator GetEnumerator() { return lines.GetEnumerator(); }
    }
}
