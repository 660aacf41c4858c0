// Stands in for the editor control's language base classes: the editor hands its events to these members.
using System;
using System.ComponentModel;

namespace ActiproSoftware.SyntaxEditor
{
    public enum AutomaticOutliningBehavior
    {
        None,
        PostSemanticParse,
    }

    /// <summary>
    /// A language of the editor: lexical states, highlighting styles and the handlers of editor events.
    /// (The outlining part, SetOutliningNodeCollapsedText, is declared beside OutliningNode.)
    /// </summary>
    public partial class SyntaxLanguage : Component
    {
        private readonly LexicalStateCollection lexicalStates = new LexicalStateCollection();
        private readonly HighlightingStyleCollection highlightingStyles = new HighlightingStyleCollection();

        public SyntaxLanguage(string key)
        {
            Key = key;
            LineCommentDelimiter = "'";
            AutomaticOutliningBehavior = AutomaticOutliningBehavior.None;
        }

        public string Key { get; private set; }
        public string ExampleText { get; set; }
        public bool ErrorDisplayEnabled { get; set; }
        public LexicalStateCollection LexicalStates { get { return lexicalStates; } }
        public ILexicalState DefaultLexicalState { get; set; }
        public HighlightingStyleCollection HighlightingStyles { get { return highlightingStyles; } }
        public string LineCommentDelimiter { get; set; }
        public AutomaticOutliningBehavior AutomaticOutliningBehavior { get; set; }

        public virtual void ResetLineCommentDelimiter() { LineCommentDelimiter = null; }
        public virtual bool ShouldSerializeLineCommentDelimiter() { return LineCommentDelimiter != null; }
        public virtual void ResetAutomaticOutliningBehavior() { AutomaticOutliningBehavior = AutomaticOutliningBehavior.None; }
        public virtual bool ShouldSerializeAutomaticOutliningBehavior() { return AutomaticOutliningBehavior != AutomaticOutliningBehavior.None; }

        public virtual string GetTokenString(int tokenID) { return null; }

        public virtual IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState) { return null; }
        public virtual IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState) { return null; }
        public virtual IToken CreateToken(int startOffset, int length, LexicalParseFlags flags, IToken parentToken, ITokenLexicalParseData data) { return null; }

        /// <summary>The style a token is drawn with; by default its lexical state's style.</summary>
        public virtual HighlightingStyle GetHighlightingStyle(IToken token)
        {
            return token != null && token.LexicalState != null ? token.LexicalState.DefaultHighlightingStyle : null;
        }

        /// <summary>Builds the outlining nodes of a document after a semantic parse.</summary>
        public virtual TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange) { return parseTextRange; }

        /// <summary>Requests a semantic parse of the document.</summary>
        public virtual void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags) { }

        public virtual TextStatistics TextStatistics { get { return new TextStatistics(); } }

        public virtual bool IntelliPromptMemberListSupported { get { return false; } }
        public virtual bool IntelliPromptCompleteWord(SyntaxEditor syntaxEditor) { return false; }
        public virtual bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor) { return false; }
        public virtual bool ShowIntelliPromptParameterInfo(SyntaxEditor syntaxEditor) { return false; }
        public virtual bool ShowIntelliPromptQuickInfo(SyntaxEditor syntaxEditor) { return false; }

        protected internal virtual void OnSyntaxEditorKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e) { }
        protected internal virtual void OnSyntaxEditorSmartIndent(SyntaxEditor syntaxEditor, SmartIndentEventArgs e) { }
        protected internal virtual void OnSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e) { }
        protected internal virtual void OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, EventArgs e) { }
        protected internal virtual void OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e) { }
        protected internal virtual void OnSyntaxEditorIntelliPromptParameterInfoSelectedIndexChanged(SyntaxEditor syntaxEditor, EventArgs e) { }
    }

    /// <summary>A language whose tokens come from its own lexer, read through a <see cref="MergableLexicalParserManager"/>.</summary>
    public abstract class MergableSyntaxLanguage : SyntaxLanguage
    {
        protected MergableSyntaxLanguage(string key) : base(key) { }

        /// <summary>The language's lexer.</summary>
        protected internal abstract IMergableLexicalParser MergableLexicalParser { get; }

        /// <summary>Parses the tokens the manager hands out; returns the parse result.</summary>
        protected internal virtual object PerformSemanticParse(MergableLexicalParserManager manager) { return null; }
    }

    /// <summary>Statistics of a text; languages return their own.</summary>
    public class TextStatistics
    {
    }
}
