using System;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

using LangAddOn.Language;
using LangAddOn.SyntaxDocument;
using LangAddOn.Interfaces;
using ActiproSoftware.SyntaxEditor;
using Lang_AddOn_VBS;

using System.Diagnostics;
using LangAddOn.VBSAddOn.Ast;
using SimpleName = ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.SimpleName;

namespace LangAddOn.VBSAddOn
{
    /// <summary>
    /// Represents the syntax language for VBS files.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    public class VBSSyntaxLanguage : MergableSyntaxLanguage, ISemanticParserServiceProcessor 

    {
        private Language.LanguageVBSAddon languageVBSExtensions;

        private ToSyntaxEditorDoc document;
        private SyntaxEditor editor;

        /// <summary>
        /// Indicates whether XML documentation comments are automatically added when a /// is typed.
        /// </summary>
        private bool documentationCommentAutoCompleteEnabled = true;
        [
            Category("Behavior"),
            Description("Indicates whether documentation comments will be added when a /// is typed."),
            DefaultValue(true)
        ]
        public bool DocumentationCommentAutoCompleteEnabled {
            get {
                return this.documentationCommentAutoCompleteEnabled;
            }
            set {
                this.documentationCommentAutoCompleteEnabled = value;
            }
        }

        /// <summary>
        /// Indicates whether the automatic IntelliPrompt member list features are enabled.
        /// </summary>
        private bool intelliPromptMemberListEnabled = true;
        [
            Category("Behavior"),
            Description("Indicates whether the automatic IntelliPrompt member list features are enabled."),
            DefaultValue(true)
        ]
        public bool IntelliPromptMemberListEnabled {
            get {
                return this.intelliPromptMemberListEnabled;
            }
            set {
                this.intelliPromptMemberListEnabled = value;
            }
        }
        
        /// <summary>
        /// Indicates whether the automatic IntelliPrompt quick info features are enabled.
        /// </summary>
        private bool intelliPromptQuickInfoEnabled = true;
        [
            Category("Behavior"),
            Description("Indicates whether the automatic IntelliPrompt quick info features are enabled."),
            DefaultValue(true)
        ]
        public bool IntelliPromptQuickInfoEnabled {
            get {
                return this.intelliPromptQuickInfoEnabled;
            }
            set {
                this.intelliPromptQuickInfoEnabled = value;
            }
        }

        /// <summary>
        /// Indicates whether the automatic IntelliPrompt quick info features are enabled for help.
        /// </summary>
        private bool intelliPromptQuickHelpInfoEnabled = true;
        [
            Category("Behavior"),
            Description("Indicates whether the automatic IntelliPrompt quick info features are enabled for help Informations."),
            DefaultValue(true)
        ]
        public bool IntelliPromptQuickHelpInfoEnabled {
            get {
                return this.intelliPromptQuickHelpInfoEnabled;
            }
            set {
                this.intelliPromptQuickHelpInfoEnabled = value;
            }
        }

        /// <summary>
        /// Indicates whether the automatic code snippet features are enabled.
        /// </summary>
        private bool codeSnippetsEnabled = true;
        [
            Category("Behavior"),
            Description("Indicates whether the automatic code snippet features are enabled."),
            DefaultValue(true)
        ]
        public bool CodeSnippetsEnabled {
            get {
                return this.codeSnippetsEnabled;
            }
            set {
                this.codeSnippetsEnabled = value;
            }
        }

        /// <summary>
        /// Indicates whether the automatic IntelliPrompt parameter info features are enabled.
        /// </summary>
        private bool intelliPromptParameterInfoEnabled = true;
        [
            Category("Behavior"),
            Description("Indicates whether the automatic IntelliPrompt parameter info features are enabled."),
            DefaultValue(true)
        ]
        public bool IntelliPromptParameterInfoEnabled {
            get {
                return this.intelliPromptParameterInfoEnabled;
            }
            set {
                this.intelliPromptParameterInfoEnabled = value;
            }
        }

        private VBSLexicalParser lexicalParser = new VBSLexicalParser();

        /// <summary>
        /// Initializes a new instance of the VBSSyntaxLanguage class.
        /// </summary>
        public VBSSyntaxLanguage() : base("VBS") {

            // Set miscellaneous language properties
            this.ExampleText = "\r\n" +
                "'----------------------------------------------------------\r\n" +
                "' Objekt Referenzen mit der Wurzel als CreateObject\r\n" +
                "'----------------------------------------------------------\r\n" +
                "Dim myApp\r\n" +
                "Dim myAppDocument\r\n" +
                "Dim myAppWindow\r\n" +
                "'Set myWordApp = CreateObject (\"Word.Application\")\r\n" +
                "Set myApp = CreateObject (\"Publisher.Application\")\r\n" +
                "myApp\r\n" +
                "\r\n" +
                "Dim myObj\r\n" +
                "Set myObj = CreateObject (\"Outlook.Application\")\r\n" +
                "myObj\r\n";
            this.ErrorDisplayEnabled = true;
            // Outlining follows each semantic parse (see ResetAutomaticOutliningBehavior).
            this.ResetAutomaticOutliningBehavior();

            // Register lexical states
            this.LexicalStates.Add(new DefaultLexicalState(VBSLexicalStateID.Default, "DefaultState"));
            this.DefaultLexicalState = this.LexicalStates["DefaultState"];

            // Set highlight key-to-lexical state association
            this.LexicalStates[VBSLexicalStateID.Default].DefaultHighlightingStyle = this.HighlightingStyles["DefaultStyle"];

        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="VBSSyntaxLanguage" />.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing) {
            // References are dropped before the base dispose so that the editor and document are
            // no longer held by this language instance.
            this.document = null;
            this.editor = null;
            this.languageVBSExtensions = null;
            this.lexicalParser = null;

            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates a VBSSyntaxLanguage that is associated with a  SyntaxEditor.
        /// </summary>
        /// <param name="syntaxEditor">
        /// The SyntaxEditor that is to house the VBSSyntaxLanguage.
        /// </param>
        /// <param name="languageVBSExtensions">
        /// The language extensions used for highlighting and IntelliPrompt.
        /// </param>
        public VBSSyntaxLanguage(SyntaxEditor syntaxEditor, LanguageVBSAddon languageVBSExtensions) : this() {
            // The document is null when the editor's document is not a ToSyntaxEditorDoc, and the
            // parse and highlight paths below then skip their work.
            this.document = syntaxEditor.Document as ToSyntaxEditorDoc;
            this.editor = syntaxEditor;
            this.LanguageVBSExtensions = languageVBSExtensions;
        }


        /// <summary>
        /// Initializes a new instance of the VBSSyntaxLanguage class with the specified IContainer.
        /// </summary>
        /// <param name="container">
        /// The IContainer to which this VBSSyntaxLanguage adds itself. 
        /// </param>
        /// <remarks>
        /// This constructor is required for Windows Forms designer support.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public VBSSyntaxLanguage(System.ComponentModel.IContainer container) : this() {
            container.Add(this);
        }


        /// <summary>
        /// Gets or sets the Language C# and VBScript Extensions.
        /// </summary>
        public LanguageVBSAddon LanguageVBSExtensions {
            get {
                return this.languageVBSExtensions;
            }

            set {
                this.languageVBSExtensions = value;
            }
        }


        /// <summary>
        /// Resets the LineCommentDelimiter property to its default value.
        /// </summary>
        public override void ResetLineCommentDelimiter() 
        {
            // The single quote is the VBScript line comment, and it also serves as the default
            // used by ShouldSerializeLineCommentDelimiter.
            base.LineCommentDelimiter = "'";
        }


        /// <summary>
        /// Determines whether the LineCommentDelimiter property should be persisted.
        /// </summary>
        /// <returns>
        /// true if the property should be persisted; otherwise, false.
        /// </returns>
        public override bool ShouldSerializeLineCommentDelimiter() 
        {
            // The delimiter is persisted only when it differs from the default set in
            // ResetLineCommentDelimiter.
            return (this.LineCommentDelimiter != "'");
        }


        /// <summary>
        /// Gets a descriptive name for the token with the specified ID.
        /// </summary>
        /// <param name="tokenID">
        /// The ID of the token for which to get a name.
        /// </param>
        /// <returns>
        /// A descriptive name for the token with the specified ID or a null reference if no such name could be found.
        /// </returns>
        public override string GetTokenString(int tokenID) 
        {

            // Keyword IDs must form one contiguous range between FirstKeyword and LastKeyword,
            // because both this method and the highlighter test membership by range alone.
            if ((VBSTokenID.KeywordStart <= tokenID) && (tokenID <= VBSTokenID.KeywordEnd)) {

                // Get the token key
                string tokenKey = VBSTokenID.GetTokenKey(tokenID);
                if (tokenKey.EndsWith("Keyword") == true) {
                    // Token keys that end in "Keyword" lose those 7 characters, so a key such as
                    // "WhileKeyword" is shown as "While"; keys without the suffix are returned
                    // unchanged.
                    return tokenKey.Substring(0, tokenKey.Length - 7);
                }
                else {
                    return tokenKey;
                }
            }
            else {
                switch (tokenID) {
                    case VBSTokenID.DocumentEnd:
                        return "Document end";
                    case VBSTokenID.Whitespace:
                        return "Whitespace";
                    case VBSTokenID.LineTerminator:
                        return "Line terminator";

                    case VBSTokenID.SingleLineComment:
                        return "Single-line comment";
                    case VBSTokenID.RemComment:
                        return "Rem comment";
                    case VBSTokenID.DocumentationCommentDelimiter:
                        return "'''";
                    case VBSTokenID.DocumentationCommentText:
                        return "Documentation comment text";
                    case VBSTokenID.DocumentationCommentTag:
                        return "Documentation comment tag";
                    case VBSTokenID.DecimalIntegerLiteral:
                        return "Integer number";
                    case VBSTokenID.HexadecimalIntegerLiteral:
                        return "Hexidecimal integer number";
                    case VBSTokenID.OctalIntegerLiteral:
                        return "Octal integer number";
                    case VBSTokenID.FloatingPointLiteral:
                        return "Floating point number";
                    case VBSTokenID.CharacterLiteral:
                        return "Character";
                    case VBSTokenID.StringLiteral:
                        return "String";
                    case VBSTokenID.DateLiteral:
                        return "Date";
                    case VBSTokenID.Identifier:
                        return "Identifier";

                    case VBSTokenID.LineContinuation:
                        return "_";
                    case VBSTokenID.OpenParenthesis:
                        return "(";
                    case VBSTokenID.CloseParenthesis:
                        return ")";
                    case VBSTokenID.OpenCurlyBrace:
                        return "{";
                    case VBSTokenID.CloseCurlyBrace:
                        return "}";
                    case VBSTokenID.Comma:
                        return ",";
                    case VBSTokenID.Dot:
                        return ".";
                    case VBSTokenID.Colon:
                        return ":";
                    case VBSTokenID.ColonEquals:
                        return ":=";

                    case VBSTokenID.ExclamationPoint:
                        return "!";
                    case VBSTokenID.StringConcatination:
                        return "&";
                    case VBSTokenID.Multiplication:
                        return "*";
                    case VBSTokenID.Addition:
                        return "+";
                    case VBSTokenID.Subtraction:
                        return "-";
                    case VBSTokenID.FloatingPointDivision:
                        return "/";
                    case VBSTokenID.IntegerDivision:
                        return "\\";
                    case VBSTokenID.Exponentiation:
                        return "^";
                    case VBSTokenID.LessThan:
                        return "<";
                    case VBSTokenID.Equality:
                        return "==";
                    case VBSTokenID.GreaterThan:
                        return ">";
                    case VBSTokenID.LessThanOrEqual:
                        return "<=";
                    case VBSTokenID.GreaterThanOrEqual:
                        return ">=";
                    case VBSTokenID.Inequality:
                        return "<>";
                    case VBSTokenID.LeftShift:
                        return "<<";
                    case VBSTokenID.RightShift:
                        return ">>";

                    case VBSTokenID.StringConcatinationAssignment:
                        return "&=";
                    case VBSTokenID.MultiplicationAssignment:
                        return "*=";
                    case VBSTokenID.AdditionAssignment:
                        return "+=";
                    case VBSTokenID.SubtractionAssignment:
                        return "-=";
                    case VBSTokenID.FloatingPointDivisionAssignment:
                        return "/=";
                    case VBSTokenID.IntegerDivisionAssignment:
                        return "\\=";
                    case VBSTokenID.ExponentiationAssignment:
                        return "^=";
                    case VBSTokenID.LeftShiftAssignment:
                        return "<<=";
                    case VBSTokenID.RightShiftAssignment:
                        return ">>=";

                    default:
                        // Token IDs not listed here give null, which the base class takes to mean
                        // that no descriptive name exists.
                        return null;
                }
            }
        }


        /// <summary>
        /// Creates a DocumentEndToken that is associated with this SyntaxLanguage.
        /// </summary>
        /// <param name="startOffset">
        /// The zero-based document offset at which the token is located.
        /// </param>
        /// <param name="lexicalState">
        /// The lexical state in which the token will be placed.
        /// </param>
        /// <returns>
        /// A new DocumentEndToken instance.
        /// </returns>
        public override IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState) {

            // Return an instance of the language-specific DocumentEndToken class
            return new VBSToken(startOffset, 0, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, (byte)VBSTokenID.DocumentEnd));

        }


        /// <summary>
        /// Creates an InvalidToken that is associated with this SyntaxLanguage.
        /// </summary>
        /// <param name="startOffset">
        /// The zero-based document offset at which the token is located.
        /// </param>
        /// <param name="length">
        /// The length of the token.
        /// </param>
        /// <param name="lexicalState">
        /// The lexical state in which the token will be placed.
        /// </param>
        /// <returns>
        /// A new InvalidToken instance.
        /// </returns>
        public override IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState) {

            // Return an instance of the language-specific VBSToken class
            return new VBSToken(startOffset, length, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, (byte)VBSTokenID.Invalid));

        }


        /// <summary>
        /// Creates a Token that is associated with this SyntaxLanguage.
        /// </summary>
        /// <param name="startOffset">
        /// The zero-based document offset at which the token is located.
        /// </param>
        /// <param name="length">
        /// The length of the token.
        /// </param>
        /// <param name="lexicalParseFlags">
        /// A bitwise combination of the LexicalParseFlags that indicate specific behavior.
        /// </param>
        /// <param name="parentToken">
        /// The IToken within which this token is logically contained.
        /// </param>
        /// <param name="lexicalParseData">
        /// An object containing lexical parse data associated with the token.
        /// </param>
        /// <returns>
        /// A new Token instance.
        /// </returns>
        public override IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData) 
        {
            return new VBSToken(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData);
        }


        /// <summary>
        /// Gets the highlighting style for the specified token.
        /// </summary>
        /// <param name="token">
        /// The IToken for which to get the highlighting style. 
        /// </param>
        /// <returns>
        /// A HighlightingStyle representing the highlighting style for the specified token.
        /// </returns>
        public override HighlightingStyle GetHighlightingStyle(IToken token) 
        { 
            // Dispatch to language-specific syntactic lexical state handler
            switch (token.LexicalStateID) {

                // Map default lexical state tokens to the appropriate highlighting key
                case VBSLexicalStateID.Default:
                    switch (token.ID) {

                        case VBSTokenID.DecimalIntegerLiteral:
                        case VBSTokenID.HexadecimalIntegerLiteral:
                        case VBSTokenID.OctalIntegerLiteral:
                        case VBSTokenID.FloatingPointLiteral:
                            return GetHighlightingStyleByKey("NumberStyle", ref token);

                        case VBSTokenID.CharacterLiteral:
                        case VBSTokenID.StringLiteral:
                        case VBSTokenID.DateLiteral:
                            return GetHighlightingStyleByKey("StringStyle", ref token);

                        case VBSTokenID.SingleLineComment:
                        case VBSTokenID.RemComment:
                            return GetHighlightingStyleByKey("CommentStyle", ref token);
                        case VBSTokenID.DocumentationCommentDelimiter:
                            return GetHighlightingStyleByKey("CommentStyle", ref token);

                        // Identifiers have no fixed style; their colour depends on whether the
                        // extensions know the name, so they are resolved per token.
                        case VBSTokenID.Identifier: // we need to lookup the style for identifiers 
                            return GetCustomHighlightingStyleByToken(ref token);

                        case VBSTokenID.DIAdemServerCommand:
                        case VBSTokenID.DIAdemCustomCommand:
                            return GetHighlightingStyleByKey("DIAdemCommands", ref token);

                        default:
                            // Any token ID that is not matched above but falls in the keyword
                            // range gets the keyword style.
                            if ((VBSTokenID.KeywordStart <= token.ID) && (token.ID <= VBSTokenID.KeywordEnd))
                                return GetHighlightingStyleByKey("KeywordStyle", ref token);
                            else 	
                                return GetHighlightingStyleByKey("DefaultStyle", ref token);
                    }

                // Handle tokens in the inactive lexical state
                case VBSLexicalStateID.DocumentationComment:
                    switch (token.ID) {
                    case VBSTokenID.DocumentationCommentTag:
                        return GetHighlightingStyleByKey("CommentStyle", ref token);
                    default:
                        return GetHighlightingStyleByKey("DefaultStyle", ref token);
                    }

                default:
                    return GetHighlightingStyleByKey("DefaultStyle", ref token);
            }
        }

        /// <summary>
        /// Gets the highlighting style for the given highlighting key.
        /// </summary>
        /// <param name="highlightKey">This is the high lighting key, eg.{ "DefaultStyle", "CommentStyle",  ...}</param>
        /// <param name="token">the character token</param>
        /// <returns>the HighlightingStyle defined for the given highlighting key</returns>
        protected virtual HighlightingStyle GetHighlightingStyleByKey(string highlightKey, ref IToken token) {
            // Style keys that the extensions do not define resolve to "DefaultStyle", and that one,
            // when the extensions do not define it either, to the language's own.
            if (LanguageVBSExtensions != null && this.LanguageVBSExtensions.HighlightingStyles.Contains(highlightKey)) {
                return LanguageVBSExtensions.HighlightingStyles[highlightKey];
            } else {
                return highlightKey == "DefaultStyle" ? this.HighlightingStyles[highlightKey] : GetHighlightingStyleByKey("DefaultStyle", ref token);
            }
        }

        /// <summary>
        /// Gets the highlighting style for the given identifier/token
        /// </summary>
        /// <param name="token">the identifier token</param>
        /// <returns>an instance of the HighlightingStyle class ( highlighting style for the specified token)</returns>
        /// <example>
        ///     For the "For" token (number, string, ...) we return the 
        ///     - HighlightingStyle(highLightKey := "DefaultStyle",          foreColor := "Black", backColor := "White", ...)
        ///     whereas for known classes such as 'string' they return
        ///     - HighlightingStyle(highLightKey := "TypeReferenceStyle",    foreColor := "Blue",  backColor := "White", ...)
        ///     and for constants they return
        ///     - HighlightingStyle(highLightKey := "ConstantReferenceStyle",                      backColor := "White", ...)
        /// </example>
        protected virtual HighlightingStyle GetCustomHighlightingStyleByToken(ref IToken token) {

            // Custom identifier colouring requires extensions, a ToSyntaxEditorDoc and the
            // document's CustomHighlightEnabled flag; otherwise the identifier gets the default
            // style.
            if (LanguageVBSExtensions != null && this.Document != null && this.Document.CustomHighlightEnabled == true) {
                TokenStream tknStream = this.Document.GetTokenStream(token);
                try {
                    IToken tokentoCheck = token;
                    // Position 0 means the token is first in the document, so there is no
                    // preceding token to inspect.
                    if (tknStream != null && tknStream.Position > 0) {
                        IToken prevToken = tknStream.ReadReverse();
                        if (prevToken != null && prevToken.ID == VBSTokenID.Dot) {
                            // this is a case where we need to check for something like
                            //     myvariable.<caret> or myvariable.someclass.<caret> or 
                            //     myvariable(3).myfunction(2).<caret> or "asdas".field.<caret>
                            // there can be more than one level

                            while (((prevToken.ID == VBSTokenID.Identifier) || prevToken.ID == VBSTokenID.Dot)
                                    && tknStream.Position > 0) {
                                prevToken = tknStream.ReadReverse();
                                if (prevToken.ID == VBSTokenID.CloseParenthesis) {
                                    // Parenthesised arguments are skipped with a depth counter;
                                    // for "f(g(1)).x" the count goes 1, 2, 1, 0 and stops at the
                                    // opening parenthesis of f.
                                    int upCount = 1;
                                    while (upCount > 0 && tknStream.Position > 0) {
                                        prevToken = tknStream.ReadReverse();
                                        if (prevToken.ID == VBSTokenID.OpenParenthesis) upCount--;
                                        else if (prevToken.ID == VBSTokenID.CloseParenthesis) upCount++;
                                    }
                                    // After the matching '(' the token before it is read, so the
                                    // loop continues from the callee name.
                                    if (tknStream.Position > 0) {
                                        prevToken = tknStream.ReadReverse();
                                    }
                                } else if (prevToken.ID == VBSTokenID.Identifier) {
                                    tokentoCheck = prevToken;
                                }
                            }
                        }

                    }

                    //Get the token's text and interpret it as necessary
                    string name = Document.GetTokenText(tokentoCheck);
                    // Lookup is case-insensitive because the name is upper-cased first, matching
                    // VBScript's case-insensitive identifiers.
                    LanguageIdentifierList result = LanguageVBSExtensions.IsKnownIdentifier(name.ToUpper());
                    if (result != null) {
                        return LanguageVBSExtensions.HighlightingStyles[result.ColorKey]; // the ColorKey holds the highlighting style key
                    }
                } catch { }
            }
            return GetHighlightingStyleByKey("DefaultStyle", ref token);
        }


        #region New IntelliSense Infrastructure //--------------------------------------------------------------

        /// <summary>
        /// Occurs when the user has typed a character in a <see cref="SyntaxEditor" />.
        /// </summary>
        /// <param name="syntaxEditor">The <see cref="SyntaxEditor" /> in which the event occured.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnSyntaxEditorKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e) 
        {
            // Only watch for "normal" typing so we won't interfere with intelliprompt...
            if (e.Command is ActiproSoftware.SyntaxEditor.Commands.TypingCommand) {

                switch (e.KeyChar) {
                    case '*':
                    case '+':
                    case '-':

                        // These operator keys are deliberately ignored, and no popup is shown for
                        // them.
                        break;

                    case '.':

                        // IntelliPrompt member list
                        // 
                        if (this.IntelliPromptMemberListEnabled && 
                            syntaxEditor.Caret.Offset > 1 && 
                            !syntaxEditor.SelectedView.Selection.IsReadOnly &&
                            syntaxEditor.SelectedView.GetCurrentToken().LexicalState == this.LexicalStates["DefaultState"]) {

                            // A '.' typed after digits is lexed as part of a number (for example
                            // "3."), so the token under the period is numeric and no member list
                            // opens.
                            int previousTokenID = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset - 1).Token.ID;

                            // Don't popup if previous character is numeric
                            switch (previousTokenID) {
                                case VBSTokenID.DecimalIntegerLiteral:
                                case VBSTokenID.HexadecimalIntegerLiteral:
                                case VBSTokenID.OctalIntegerLiteral:
                                case VBSTokenID.FloatingPointLiteral:
                                    break;

                                default:

                                    // Show the member list
                                    this.ShowIntelliPromptMemberList(syntaxEditor, enumIntelliMode.eIntelliModeNormal);
                                    break;
                            }

                        }

                        break;

                    case '(':
                        if(this.IntelliPromptParameterInfoEnabled && 
                            syntaxEditor.Caret.Offset > 1 && 
                            !syntaxEditor.SelectedView.Selection.IsReadOnly &&
                            syntaxEditor.SelectedView.GetCurrentToken().LexicalState == this.LexicalStates["DefaultState"]) 
                        {
                            // Waits at most 500 ms when no extensions are set; otherwise the
                            // extensions supply the limit.
                            int maxTimeToWaitForParse = 500;
                            if(this.LanguageVBSExtensions!=null) {
                                maxTimeToWaitForParse = this.LanguageVBSExtensions.MaxTimeToWaitForParse;
                            }
                            // Waits for the background parse so that SemanticParseData includes
                            // the text just typed before the context is computed.
                            SemanticParserService.WaitForParse(SemanticParserServiceRequest.GetParseHashKey(syntaxEditor.Document, syntaxEditor.Document), maxTimeToWaitForParse);

                            int offset = syntaxEditor.Caret.Offset;
                            // The caret offset is just after the '(' at this point, which is where
                            // the core method expects the parameter list to begin.
                            ShowIntelliPromptParameterInfoCore(syntaxEditor, offset);
                        }

                        break;

                    case ')':
                        if(this.IntelliPromptParameterInfoEnabled && 
                            syntaxEditor.Caret.Offset > 1 && 
                            !syntaxEditor.SelectedView.Selection.IsReadOnly &&
                            syntaxEditor.SelectedView.GetCurrentToken().LexicalState == this.LexicalStates["DefaultState"]) 
                        {
                            VBSToken tk = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset-1).Token as VBSToken;
                            bool show = true;
                            // No parameter info is shown while typing inside a trailing comment.
                            if(tk != null && tk.ID == VBSTokenID.SingleLineComment) show = false;
                            if(show) ShowIntelliPromptParameterInfo(syntaxEditor);
                        }

                        break;

                    case ',':
                        // If the parameter info tool tip is not visible, show it
                        if(this.IntelliPromptParameterInfoEnabled && 
                            !syntaxEditor.SelectedView.Selection.IsReadOnly &&
                            syntaxEditor.IntelliPrompt.ParameterInfo.Visible == false && 
                            syntaxEditor.Caret.Offset > 1 && 
                            syntaxEditor.SelectedView.GetCurrentToken().LexicalState == this.LexicalStates["DefaultState"]) 
                        {
                            VBSToken tk = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset-1).Token as VBSToken;
                            bool show = true;
                            if(tk != null && tk.ID == VBSTokenID.SingleLineComment) show = false;
                            if(show) ShowIntelliPromptParameterInfo(syntaxEditor);
                        }

                        break;

                    case ' ':
                        if(this.IntelliPromptMemberListEnabled && !syntaxEditor.SelectedView.Selection.IsReadOnly) {
                            TextStream textStream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
                            textStream.GoToCurrentTokenStart();
                            do {
                            } while (!textStream.IsAtDocumentStart && textStream.ReadTokenReverse().ID == VBSTokenID.Whitespace);
                            switch (textStream.Token.ID) {
                                case VBSTokenID.Dim:
                                    break;
                                case VBSTokenID.New:
                                    this.ShowIntelliPromptMemberList(syntaxEditor);
                                    break;
                            }
                        }
                        break;

                    case '=':
                        // IntelliPrompt member list
                        if(this.IntelliPromptMemberListEnabled && 
                            syntaxEditor.Caret.Offset > 1 && 
                            !syntaxEditor.SelectedView.Selection.IsReadOnly &&
                            syntaxEditor.SelectedView.GetCurrentToken().LexicalState == this.LexicalStates["DefaultState"]) 
                        {
                            // Show the member list
                            this.ShowIntelliPromptMemberList(syntaxEditor, enumIntelliMode.eIntelliModeAssignment);
                        }                        
                        break;
                }
            }

            base.OnSyntaxEditorKeyTyped(syntaxEditor, e);
        }
        #endregion

        #region IndentFormatting and other Smaller fixes


        /// <summary>
        /// Occurs when the SyntaxEditor is performing smart indentation.
        /// </summary>
        /// <param name="syntaxEditor">The SyntaxEditor in which the event occurred.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnSyntaxEditorSmartIndent(SyntaxEditor syntaxEditor, SmartIndentEventArgs e) {

            ILanguageSettingsInterface mySyntaxEditor = syntaxEditor as ILanguageSettingsInterface;
            // The editor must implement ILanguageSettingsInterface; otherwise mySyntaxEditor is
            // null here.
            if (mySyntaxEditor.SmartIndentMode == eSmartIndentMode.eSmart) {
                // The formatter returns indent levels, which are scaled to columns; for example,
                // level 2 with TabSize 4 indents 8 columns.
                e.IndentAmount = VBSFormatter.GetIndentationForOffset(syntaxEditor.Document, syntaxEditor.SelectedView.Selection.FirstOffset) * syntaxEditor.Document.TabSize;
            } else if (mySyntaxEditor.SmartIndentMode == eSmartIndentMode.eSimple) {
                e.IndentAmount = VBSFormatter.GetSimpleIndentationForOffset(syntaxEditor.Document, syntaxEditor.SelectedView.Selection.FirstOffset) * syntaxEditor.Document.TabSize;
            } else if (mySyntaxEditor.SmartIndentMode == eSmartIndentMode.eNone) {
                // Any other SmartIndentMode value leaves IndentAmount as the editor proposed it.
                e.IndentAmount = 0;
            }
        }

        #endregion

        #region Methods - Outlining

        /// <summary>
        /// Sets the CollapsedText of the specified OutliningNode.
        /// </summary>
        /// <param name="node">The OutliningNode for which to set the CollapsedText.</param>
        public override void SetOutliningNodeCollapsedText(OutliningNode node) 
        {

            // Get the token collection
            TokenCollection tokens = node.Document.Tokens;

            // Start at the specified token
            int index = tokens.IndexOf(node.StartOffset);
            // Outlining nodes start on the declaring keyword, or on its Private/Public scope
            // modifier, and the token Key is compared with keyword names.
            string text = tokens[index].Key;
            string textTokens = string.Empty;
            string ScopeText = string.Empty;

            // Get the first string
            switch (text) {
                case "Private":
                case "Public":
                    ScopeText = text + " ";	
                    // After a scope modifier, whitespace is skipped so that the next token can be
                    // matched as Function, Property, Sub or Class.
                    while ((++index) < tokens.Count) {
                        if (!tokens[index].IsWhitespace) {
                            text = tokens[index].Key;
                            break;
                        }
                    }
                    break;
            }

            // Get the text
            switch (text) {
                case "Function":
                case "Property":
                case "Sub":
                case "Class":

                    // Collect up to one line of text
                    bool retrieveTextCompleted = false;
                    // Collects the declared name; Let/Get/Set are kept with a trailing space and
                    // the first other token ends the scan, so "Public Property Get Name("
                    // collapses to "Public Property Get Name()".
                    while (!retrieveTextCompleted && (++index) < tokens.Count) {

                        if (tokens[index].IsWhitespace == true)
                            continue;

                        switch (tokens[index].Key) {
                            case "LineTerminator":
                            case "OpenParenthesis":
                                // Line ends and opening parentheses before the name are skipped
                                // without ending the scan.
                                break;
                            case "Let":
                            case "Get":
                            case "Set":
                                textTokens = textTokens + tokens.Document.GetTokenText(tokens[index]) + " ";
                                break;
                            default:
                                textTokens = textTokens + tokens.Document.GetTokenText(tokens[index]);
                                retrieveTextCompleted = true;
                                break;
                        }

                    }
                    switch (text) {
                        case "Function":
                            textTokens = string.Format("{0}Function {1}()", ScopeText, textTokens.Trim());
                            break;
                        case "Property":
                            textTokens = string.Format("{0}Property {1}()", ScopeText, textTokens.Trim());
                            break;
                        case "Sub":
                            textTokens = string.Format("{0}Sub {1}()", ScopeText, textTokens.Trim());
                            break;
                        case "Class":
                            textTokens = string.Format("{0}Class {1}", ScopeText, textTokens.Trim());
                            break;
                     }
                    break;				

            }

            // Set the collapsed text
            if (string.IsNullOrEmpty(textTokens) == false) {
                node.CollapsedText = textTokens;
            }
        }

        public override TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange) {

           // The compilation unit may be null if no semantic parse has finished; the outlining
           // parser receives it as is.
           VBSCompilationUnit cu = document.SemanticParseData as VBSCompilationUnit;

           return new CollapsibleNodeOutliningParser().UpdateOutlining(document, parseTextRange, cu);

        }
        #endregion
        #region Misc
        /// <summary>
        /// Resets the AutomaticOutliningBehavior property to its default value.
        /// </summary>
        public override void ResetAutomaticOutliningBehavior() {
            // Outlining runs after each semantic parse because the folding nodes come from the
            // compilation unit.
            base.AutomaticOutliningBehavior = AutomaticOutliningBehavior.PostSemanticParse;
        }

        /// <summary>
        /// Determines whether the AutomaticOutliningBehavior property should be persisted.
        /// </summary>
        /// <returns>
        /// true if the property should be persisted; otherwise, false.
        /// </returns>
        public override bool ShouldSerializeAutomaticOutliningBehavior() {
            return (base.AutomaticOutliningBehavior != AutomaticOutliningBehavior.PostSemanticParse);
        }
        #endregion

        #region IntelliPrompt

        public override bool IntelliPromptCompleteWord(SyntaxEditor syntaxEditor) {
            return this.ShowIntelliPromptMemberList(syntaxEditor, enumIntelliMode.eIntelliModeCompleteWord);
        }

        public override bool IntelliPromptMemberListSupported { get { return true; } }

        /// <summary>
        /// Modes: Normal for '.' or CTRL+J, CompleteWord for word completion, and Assignment for
        /// '=' where only enum values are offered.
        /// </summary>
        private enum enumIntelliMode { 
            eIntelliModeNormal,
            eIntelliModeCompleteWord,
            eIntelliModeAssignment
        }

        /// <summary>
        /// Shows the member list depending of the mode used.
        /// 
        /// There some predefined combinations of intelli mode and key preceding
        /// the caret's position:
        /// 
        /// CTRL+J         eIntelliModeNormal               n.a.
        /// CTRL+SPACE     eIntelliModeCompleteWord         n.a.
        /// SHIFT+SPACE    eIntelliModeCompleteWord         n.a.
        /// .              eIntelliModeNormal               [0-9]
        /// =              eIntelliModeAssignment           n.a.
        /// 
        /// </summary>
        /// <param name="syntaxEditor">The syntaxeditor that is the calling entity</param>
        /// <param name="intelliMode"> The intelli mode that should be taken into account for
        ///                            analyzing the context and building up the member list</param>
        private bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor, enumIntelliMode intelliMode) {
            IntelliPromptMemberList memberList = syntaxEditor.IntelliPrompt.MemberList;
            if (memberList.Visible == true) {
                // An open list is aborted first, because it is refilled from scratch for the new
                // context.
                memberList.Abort();
            }

            int maxTimeToWaitForParse = 500;
            bool result = false;
            if (this.LanguageVBSExtensions != null) {
                maxTimeToWaitForParse = this.LanguageVBSExtensions.MaxTimeToWaitForParse;
            }
            SemanticParserService.WaitForParse(SemanticParserServiceRequest.GetParseHashKey(syntaxEditor.Document, syntaxEditor.Document), maxTimeToWaitForParse);

            LangAddOn.VBSAddOn.Ast.VBSCompilationUnit CompUnit = syntaxEditor.Document.SemanticParseData as LangAddOn.VBSAddOn.Ast.VBSCompilationUnit;

            int offset = syntaxEditor.Caret.Offset;
            TextRange targetTextRangeForCompleteWord = TextRange.Deleted;

            // be a bit forgiving with the offset for member info retrieval 
            bool beforeOffset=true;

            if (intelliMode == enumIntelliMode.eIntelliModeCompleteWord) {
                // Complete-word mode looks up the context at the start of the partly typed word,
                // and that range is what CompleteWord replaces.
                targetTextRangeForCompleteWord = VBSContext.FindTargetTextRange(ref syntaxEditor, true);
                offset = targetTextRangeForCompleteWord.StartOffset;
            } else if(intelliMode == enumIntelliMode.eIntelliModeAssignment) {
                TextStream s = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset - 1);
                // Assignment mode steps back from the caret over '=' and line terminators to the
                // assigned-to token, then uses its last character with beforeOffset off.
                while (s.Token.ID == VBSTokenID.Equality ||
                       s.Token.ID == VBSTokenID.LineTerminator || s.Token.ID == VBSTokenID.Equality) 
                {
                    s.ReadTokenReverse();
                }
                targetTextRangeForCompleteWord = s.Token.TextRange;
                offset = s.Token.EndOffset-1;
                beforeOffset = false;
            }

            VBSContext.ContextParameters CP;
            // beforeOffset asks for the context just left of the offset, because a trailing '.'
            // being typed is not yet in the parse.
            CP.beforeOffset	  = beforeOffset;
            CP.forParameterInfo=false;
            CP.toolTip=false;
            //provide a hint that we need to have the context before the offset, this is important if we need to get 
            //intellisense info for a new expression that the user is writing, there is a trailing '.' that the parse 
            //does not catch

            VBSContext context = this.GetContext(syntaxEditor, CompUnit, offset, CP);

            // Only object access with a resolved root builds a list here; every other context
            // falls to the complete-word fallback at the end.
            if(context != null && context.RootNodeDefinition != null && context.Type == VBSContextType.ObjectAccess) {
                TokenDefinition rootToken = context.RootNodeDefinition;
                memberList.ImageList = IntelliHelper.ImageList;
                memberList.Clear();
                // The definition chain is reduced to its last resolved token, and members are
                // listed for that type.
                rootToken = TokenDefinition.GetLastDefinedToken(rootToken, true);

                TypelibHelper.ResultSet rs=null;
                if (rootToken.LibrarySourceType == TokenDefinition.LibSource.eVBSClassBased) {	
                    StackCounter sc = new StackCounter();
                    if (intelliMode == enumIntelliMode.eIntelliModeNormal && VBSContext.FillMemberListForVbsClass(ref sc, rootToken, false, syntaxEditor, ref rs) == true) {

                        // using 'AddRange(..)' rather than 'Add()' yields a significantly better performance...
                        IntelliPromptMemberListItem[] iPMmListItems = new System.Collections.ArrayList(rs.InterfaceItems.GetValueList()).ToArray(typeof(IntelliPromptMemberListItem)) as IntelliPromptMemberListItem[];

                        memberList.AddRange(iPMmListItems);
                        // Sorting is turned on after filling, so index 0 is the first item
                        // alphabetically when it is selected.
                        memberList.Sorted = true;  
                        if (memberList.Count > 0) {
                            if (intelliMode == enumIntelliMode.eIntelliModeCompleteWord && !targetTextRangeForCompleteWord.IsDeleted && targetTextRangeForCompleteWord.Length > 0) {
                                memberList.CompleteWord(targetTextRangeForCompleteWord.StartOffset, targetTextRangeForCompleteWord.Length);
                            } else {
                                memberList.Show();
                                memberList.SelectedItem = memberList[0];
                            }
                        }
                    }
                } else if ((rootToken.LibrarySourceType == TokenDefinition.LibSource.eFileBased) || rootToken.LibrarySourceType == TokenDefinition.LibSource.eUndefinedIsFileBased) {
                    bool resultExists = TypelibHelper.GetObjectInfos(rootToken, syntaxEditor, ref rs, (IMPLTYPEFLAGS)0);
                    // Handle X workaround for PublisherApplication.Item etc.
                    // back to normal if that does not work or fails..
                    if (resultExists && rootToken.HasChild() && String.Compare(rootToken.ChildToken.TokenText, "X", true)==0 && String.Compare(rootToken.ChildToken.DefinedInInterface, "IDynamicDispatch", true)==0) {
                        TokenDefinition xchild = rootToken.ChildToken;
                        SimpleName sn = new SimpleName(rootToken.TokenText + "." + xchild.TokenText, TextRange.Deleted);

                        TokenDefinition snResult = null;
                        StackCounter sc = new StackCounter();
                        if (VBSContext.ResolveSimpleNameType(ref sc, syntaxEditor.Document, sn, out snResult, CP) == true) {
                            rootToken = snResult;
                            if (xchild.HasChild()) {
                                rootToken.AddChild(xchild.ChildToken);
                            }
                            resultExists = TypelibHelper.GetObjectInfos(rootToken, syntaxEditor, ref rs, (IMPLTYPEFLAGS)0);
                        }
                    }

                    if (resultExists) {
                        // If we are in eIntelliModeAssignment only show member list for enums
                        if (intelliMode == enumIntelliMode.eIntelliModeAssignment) {
                            // Assignment mode shows nothing unless the result is a named enum.
                            if (!rs.IsEnum || String.IsNullOrEmpty(rs.TypeInfoName)) {
                                return false;
                            }
                        }

                        // If we are in eIntelliModeNormal don't show member list for enums
                        if (intelliMode == enumIntelliMode.eIntelliModeNormal) {
                            // Normal mode never lists enums; complete-word mode passes both
                            // checks.
                            if (rs.IsEnum || String.IsNullOrEmpty(rs.TypeInfoName)) {
                                return false;
                            }
                        }

                        if (rs.AlternativeInterfacesAvailable == true) {

                            // With a single alternative interface no menu is shown, and the click
                            // handler is invoked directly with a synthetic item built from the
                            // result set.
                            if (rs.AlternativeInterfaces.Count == 1) {
                                if(rs != null) {
                                    ToolStripMenuItem mnuItem = new ToolStripMenuItem(rs.TypeInfoName);

                                    
                                    AdditionIntelliSenseInfos lAddInfos = new AdditionIntelliSenseInfos(rs, syntaxEditor);
                                    mnuItem.Tag = lAddInfos;

                                    if (intelliMode == enumIntelliMode.eIntelliModeCompleteWord) {
                                        lAddInfos.TargetTextRangeForCompleteWord = targetTextRangeForCompleteWord;
                                    }
                                    // The event args are null here, which the handler ignores.
                                    this.OnIntellisenseAlternativeInterfacesItemClicked(mnuItem, null);
                                }
                            } else {
                                ContextMenuStrip CMenu = new ContextMenuStrip();
                                CMenu.ImageList = IntelliHelper.ImageList;
                                CMenu.RenderMode = ToolStripRenderMode.System;
                                EventHandler OnClickHandler = new EventHandler(this.OnIntellisenseAlternativeInterfacesItemClicked);
                                
                                int iconIndex = 28;
                                foreach (DictionaryEntry alternativeInterface in rs.AlternativeInterfaces) {
                                    TypelibHelper.ResultSet iResult = alternativeInterface.Value as TypelibHelper.ResultSet;
                                    string displayname = iResult.TypeInfoName;
                                    if(iResult.HelpString != null && iResult.HelpString.Length > 0){
                                        // A non-empty help string replaces the type name as the
                                        // menu caption.
                                        displayname = iResult.HelpString;
                                    }

                                    displayname = displayname.Trim();
                                    ToolStripMenuItem toolStripMenuItem = new MenuItemOwnerDraw(displayname);
                                    
                                    AdditionIntelliSenseInfos lAddInfos = new AdditionIntelliSenseInfos(iResult, syntaxEditor);
                                    toolStripMenuItem.Tag = lAddInfos;

                                    if (intelliMode == enumIntelliMode.eIntelliModeCompleteWord) {
                                        lAddInfos.TargetTextRangeForCompleteWord = targetTextRangeForCompleteWord;
                                    }
                                    toolStripMenuItem.Click += OnClickHandler;
                                    toolStripMenuItem.ImageIndex = iconIndex;
                                    CMenu.Items.Add(toolStripMenuItem);
                                }

                                System.Drawing.Point point;
                                //if we don't have any items in the list make sure no invisible ContextMenu is blocking everything
                                if(CMenu.Items.Count>0) {
                                    CMenu.Items[0].Select();
                                }
                                point = this.FindOptContextMenuPoint(ref syntaxEditor);
                                // Reports success although the list is filled only later, when the
                                // user picks an interface in the menu.
                                result = true;
                                CMenu.Show(syntaxEditor, point);
                            }
                        } else {
                            IntelliPromptMemberListItem[] iPMmListItems = new System.Collections.ArrayList(rs.InterfaceItems.GetValueList()).ToArray(typeof(IntelliPromptMemberListItem)) as IntelliPromptMemberListItem[];
                            memberList.AddRange(iPMmListItems);

                            memberList.Sorted = true;
                            if (memberList.Count > 0) {

                                // einige COM komponenten liefern IsEnum nicht zurück
                                // also einfach die Listen auffüllen...
                                bool isEnum =  rs.IsEnum;

                                // True when the result is not an enum, or when it is an enum in
                                // assignment mode; some COM components never set IsEnum, so such
                                // results are listed as ordinary members.
                                if (!isEnum || (isEnum && intelliMode == enumIntelliMode.eIntelliModeAssignment)) {
                                    result = true;
                                    if (intelliMode == enumIntelliMode.eIntelliModeCompleteWord && !targetTextRangeForCompleteWord.IsDeleted && targetTextRangeForCompleteWord.Length > 0) {
                                        memberList.CompleteWord(targetTextRangeForCompleteWord.StartOffset, targetTextRangeForCompleteWord.Length);    
                                    } else {
                                        memberList.Show();
                                        memberList.SelectedItem = memberList[0];
                                    }
                                }
                            }
                        }
                    }
                }
            } else {
                if (intelliMode == enumIntelliMode.eIntelliModeCompleteWord) {
                    // Without an object context, completion falls back to words known to the
                    // extensions.
                    return VBSContext.IntelliPromptCompleteWord(syntaxEditor, this.LanguageVBSExtensions, context);
                }
            }
            return result;
        }

        // DO NOT REMOVE this class, needed to convey additional infos with the event, as this is not possible in syntax editor
        private class AdditionIntelliSenseInfos {

            public AdditionIntelliSenseInfos(TypelibHelper.ResultSet resultSetT, SyntaxEditor syntaxEditorT){
                this.InterfaceResultSet = resultSetT;
                this.SyntaxEditorObj    = syntaxEditorT;
            }

            public SyntaxEditor SyntaxEditorObj {get; private set;}
            public TypelibHelper.ResultSet InterfaceResultSet {get; private set;}
            /// <summary>
            /// TextRange.Deleted means no complete-word range, and the handler then shows the full
            /// list.
            /// </summary>
            private TextRange targetTextRangeForCompleteWord = TextRange.Deleted;
            public TextRange TargetTextRangeForCompleteWord {
                get{return this.targetTextRangeForCompleteWord;}
                set{this.targetTextRangeForCompleteWord = value;}
            }
        }

        /// <summary>
        /// Occurs when an intelli sense alternative interface entry is clicked.
        /// This entry is only enabled when there is infos available for alternative interfaces.
        /// For example for a com object such as word there is infos available for alternative
        /// interfaces such as Window or Document. The context menu allows the user to select
        /// the interface he or she desires.  
        /// </summary>
        /// <param name="obj">the ToolStripMenuItem object as sender</param>
        /// <param name="ea">an empty system event arg</param>
        private void OnIntellisenseAlternativeInterfacesItemClicked(System.Object obj, System.EventArgs ea) {
            ToolStripMenuItem menuItem = obj as ToolStripMenuItem;
            if(menuItem != null) {


                AdditionIntelliSenseInfos additionalInfos = menuItem.Tag as AdditionIntelliSenseInfos;

                if(additionalInfos != null) {
                    
                    // set the last choice for this doc for next time to be able to show the last selected 
                    // resultset by default if there is any... 
                    ToSyntaxEditorDoc doc = additionalInfos.SyntaxEditorObj.Document as ToSyntaxEditorDoc;
                    if(doc != null) {
                        // The chosen interface name is kept on the document as the last choice for
                        // later lookups.
                        doc.LastAlternativeInterfaceChoice = additionalInfos.InterfaceResultSet.TypeInfoName;
                    }

                    IntelliPromptMemberList memberList = additionalInfos.SyntaxEditorObj.IntelliPrompt.MemberList;

                    IntelliPromptMemberListItem[] iPMmListItems = new System.Collections.ArrayList(additionalInfos.InterfaceResultSet.InterfaceItems.GetValueList()).ToArray(typeof(IntelliPromptMemberListItem)) as IntelliPromptMemberListItem[];

                    memberList.AddRange(iPMmListItems);
                    
                    // Items are always appended, but the list is only shown or completed when it
                    // is not already visible.
                    if (memberList.Count > 0 && !memberList.Visible ) {
                        bool emptyTextRange = false;
                        if(additionalInfos.TargetTextRangeForCompleteWord.Length == 0) {
                            emptyTextRange = true;
                        }

                        // Without a usable word range the list opens with its first item selected;
                        // otherwise CompleteWord replaces the partial word.
                        if (additionalInfos.TargetTextRangeForCompleteWord == TextRange.Deleted || emptyTextRange) {
                            memberList.Show();

                            memberList.SelectedItem = memberList[0];
                            
                        } else {
                            memberList.CompleteWord(additionalInfos.TargetTextRangeForCompleteWord.StartOffset, additionalInfos.TargetTextRangeForCompleteWord.Length);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when an item's description is requested.
        /// </summary>
        /// <param name="syntaxEditor">The SyntaxEditor in which the event occurred.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, System.EventArgs e) {
            this.GetQuickInfoForMemberListItem(syntaxEditor);
        }


        /// <summary>
        /// Gets the quick info for member list item for:
        /// - new ITL Addon interface
        /// - generic com interface
        /// - language specific interfaces
        /// </summary>
        /// <param name="syntaxEditor">The source syntax editor</param>
        ///  
        internal void GetQuickInfoForMemberListItem(SyntaxEditor syntaxEditor) {
            if (this.IntelliPromptQuickInfoEnabled) {
                IntelliPromptMemberListItem item = syntaxEditor.IntelliPrompt.MemberList.SelectedItem;
                if (item != null) {

                    string toolTip = null;

                    // Get the member options tag
                    IntelliPromptMemberListItemContext termTag = item.Tag as IntelliPromptMemberListItemContext;
                    if (termTag != null) {
                        InterfaceMemberDocInfo infoObj = null;
                        bool addCommentsSection = false;

                        switch (termTag.AutoCompleteStyle) {

                            // ------------------------------------------------------------------------------------
                            case (IntelliHelper.eStyle.TypeLibObject):

                                toolTip = termTag.ItemPrototype;

                                // If there is a doc file for this object then get Quick Info from it
                                if (this.IntelliPromptQuickHelpInfoEnabled && termTag.DefinitionSource != null && termTag.DefinitionSource.RootToken.LibrarySourceType == TokenDefinition.LibSource.eFileBased) {

                                    string QuickHelpObject = item.Text;
                                    string DefinedInInterface = termTag.DefiningInterface;
                                    // When the item names no defining interface, the simplified
                                    // interface name of the last token in the chain is used.
                                    if(String.IsNullOrEmpty(DefinedInInterface)) {
                                        DefinedInInterface = termTag.DefinitionSource.LastChildToken.DefinedInInterfaceNameSimplified;
                                    }
                                    string docFile = termTag.DefinitionSource.RootToken.LibrarySource;
                                    docFile = AdditionalIntelliInfos.FindCorrespondingDocInfoFile(syntaxEditor, docFile);

                                    // Make sure that an invalid resource name is not streamed
                                    if (!String.IsNullOrEmpty(docFile)) {
                                        infoObj = AdditionalIntelliInfos.GetQuickInfo(syntaxEditor, DefinedInInterface, QuickHelpObject, docFile);
                                    }
                                }
                                break;


                            // ------------------------------------------------------------------------------------
                            case (IntelliHelper.eStyle.VBSAddonMethod):
                            case (IntelliHelper.eStyle.VBSAddonEvent):
                            case (IntelliHelper.eStyle.VBSAddonObject):
                                addCommentsSection = true;
                                break;

                            case (IntelliHelper.eStyle.VBSConst):
                            case (IntelliHelper.eStyle.VBSMethod):
                            case (IntelliHelper.eStyle.DDGlobalVariable):
                            case (IntelliHelper.eStyle.DDGlobalMethod):
                            case (IntelliHelper.eStyle.DDGlobalObject):
                                addCommentsSection = true;
                                // We load some of our .net stuff from file now, need to set proper quickhelp here...
                                if (!this.IntelliPromptQuickHelpInfoEnabled) break;

                                string Identifier = item.Text;
                                LanguageVBSAddon LVBSA = syntaxEditor.Document.LanguageData as LanguageVBSAddon;
                                if (LVBSA == null) break;

                                LanguageIdentifierList ident = LVBSA.IsKnownIdentifier(Identifier.ToUpper());
                                if (ident == null || !ident.SupportsDocInfo) break;

                                infoObj = AdditionalIntelliInfos.GetQuickInfo(syntaxEditor, ident.DocuInfoInterfaceName, Identifier, ident.DocInfoFilePath);

                                // Entries found in a constant list are shown as constants whatever
                                // type the doc file gives them.
                                if(infoObj != null && ident is LanguageConstantListVBS) {
                                    infoObj.ItemType = LangAddOn.Interfaces.eItemType.Constant;
                                }
                                break;
                            
                            // ------------------------------------------------------------------------------------
                            case (IntelliHelper.eStyle.VBSClass):           // for: vbs_scripts
                            case (IntelliHelper.eStyle.VBSClassVariable):   // for: vbs_scripts
                            case (IntelliHelper.eStyle.VBSClassProperty):   // for: vbs_scripts
                                if (this.IntelliPromptQuickHelpInfoEnabled) {
                                    toolTip = termTag.ItemPrototype;
                                }
                                break;
                            
                            // ------------------------------------------------------------------------------------
                            // we will not show tooltip for anything other than the list above...
                            case (IntelliHelper.eStyle.None):
                            case (IntelliHelper.eStyle.Warning):
                            case (IntelliHelper.eStyle.ScriptInclude):
                            case (IntelliHelper.eStyle.VBSKeyword):
                            case (IntelliHelper.eStyle.VBSVariable):
                            case (IntelliHelper.eStyle.VBSMethodArgument):
                            case (IntelliHelper.eStyle.VBSMethodPrivate):
                            case (IntelliHelper.eStyle.VBSClassPropertyPrivate):
                            case (IntelliHelper.eStyle.VBSClassConDeStructor):
                            case (IntelliHelper.eStyle.VBSClassEvent):
                            case (IntelliHelper.eStyle.VBSCompilationUnit):
                                break;

                        }


                        // Choose which source to use for Quick Info - ITL new Objects first 
                        if (infoObj != null) {
                            item.Description = DocuFormatter.FormatInfo(infoObj, addCommentsSection);

                        // No New ITL Addon Help found - Now we attempt to get COM Automation Help
                        } else if (!String.IsNullOrEmpty(toolTip)) {
                            item.Description = toolTip;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when the selected item of the parameter info list changes.
        /// </summary>
        /// <param name="syntaxEditor">The SyntaxEditor in which the event occurred.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e) {
            // Window bounds are recomputed only when the text was actually replaced, because the
            // new text may change the window size.
            if(this.UpdateParameterInfoSelectedText(syntaxEditor, true))
                syntaxEditor.IntelliPrompt.ParameterInfo.MeasureAndResize(syntaxEditor.IntelliPrompt.ParameterInfo.Bounds.Location);
        }

        /// <summary>
        /// Occurs when the selected index of the parameter info list changes.
        /// </summary>
        /// <param name="syntaxEditor">The SyntaxEditor in which the event occurred.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnSyntaxEditorIntelliPromptParameterInfoSelectedIndexChanged(SyntaxEditor syntaxEditor, EventArgs e) {
            this.UpdateParameterInfoSelectedText(syntaxEditor, false);
        }

        /// <summary>
        /// Updates the selected text of the parameter info tool window.
        /// </summary>
        /// <param name="syntaxEditor">The SyntaxEditor being used.</param>
        /// <param name="force">Value indicating whether a parameter item should be re-set even if it is not null.</param>
        private bool UpdateParameterInfoSelectedText(SyntaxEditor syntaxEditor, bool force) {
            if (this.IntelliPromptQuickInfoEnabled && syntaxEditor.IntelliPrompt.ParameterInfo.Visible) {
                if (syntaxEditor.IntelliPrompt.ParameterInfo.Context is InterfaceMemberDocInfo) {
                    InterfaceMemberDocInfo infoObj = (InterfaceMemberDocInfo)syntaxEditor.IntelliPrompt.ParameterInfo.Context;

                    int sel = syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex;
                    int pos = syntaxEditor.IntelliPrompt.ParameterInfo.ParameterIndex;

                    if (force || syntaxEditor.IntelliPrompt.ParameterInfo.Info[sel] == null) {
                        // ParameterIndex is 0-based while Arguments is keyed from 1, so position 0
                        // maps to Arguments[1].
                        if (pos < infoObj.Arguments.Count) 
                        {
                            syntaxEditor.IntelliPrompt.ParameterInfo.Info[pos] = DocuFormatter.FormatMethodArgumentInfo(infoObj, pos + 1, true, true, true);
                            // Moving the selection to the current parameter also opens the enum
                            // member list when that argument is an enum.
                            if(pos != sel) {
                                syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex = pos;

                                if (pos < infoObj.Arguments.Count) {
                                    if (infoObj != null && infoObj.Context != null && infoObj.Context.RootNodeDefinition != null && infoObj.Context.RootNodeDefinition.TlbReader != null) {
                                            
                                        ArgumentDocInfo argInfo = infoObj.Arguments[pos + 1];
                                        this.DisplayParameterInfoForArgument(syntaxEditor, infoObj.Context.RootNodeDefinition.TlbReader, argInfo);
                                    }
                                }
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the parameter info window.
        /// </summary>
        /// <param name="syntaxEditor">The SyntaxEditor in which the event occurred.</param>
        /// <param name="offset">The char offset.</param>
        internal bool ShowIntelliPromptParameterInfoCore(SyntaxEditor syntaxEditor, int offset) {

            bool result = false;
            if (this.IntelliPromptQuickInfoEnabled) {

                // The window is reset before the lookup, so a failed lookup leaves parameter info
                // hidden and empty.
                syntaxEditor.IntelliPrompt.ParameterInfo.Hide();
                syntaxEditor.IntelliPrompt.ParameterInfo.Info.Clear();
                syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex = 0;

                InterfaceMemberDocInfo infoObj = null;
                VBSCompilationUnit cu = syntaxEditor.Document.SemanticParseData as VBSCompilationUnit;

                VBSContext ctx = null;
                if (cu != null) {

                    // get the context prior to the offset. (so we can already show the parameter prototype, after the user typed a '(')
                    int beforeOffset = offset - 1; 
                    TextStream textStream = syntaxEditor.Document.GetTextStream(beforeOffset);
                    int iOff = textStream.Offset;

                    // Correct offset for imbedded intelli completion infopopups
                    if (VBSTokenID.OpenParenthesis == textStream.Token.ID && 
                        VBSTokenID.Whitespace == textStream.ReadTokenReverse().ID) {
                        beforeOffset = textStream.Offset;
                    }
                    // Restores the stream after looking back one token.
                    textStream.Offset = iOff;
                    VBSContext.ContextParameters pms;
                    pms.beforeOffset	= true;
                    pms.forParameterInfo= true;
                    pms.toolTip			= false;
                    ctx = this.GetContext(syntaxEditor, cu, beforeOffset, pms);

                    if(ctx != null) {
                        if(ctx.RootNodeDefinition != null) {

                            if(ctx.RootNodeDefinition.LibrarySourceType == TokenDefinition.LibSource.eFileBased || ctx.RootNodeDefinition.LibrarySourceType == TokenDefinition.LibSource.eUndefinedIsFileBased) {
                                TypelibHelper.ResultSet rs = null;
                                TypelibHelper.GetObjectInfos(ctx.RootNodeDefinition, syntaxEditor, ref rs, (IMPLTYPEFLAGS)0);
                            }
                        }
                    }

                    infoObj = GetMemberInfoObjForContext(ref syntaxEditor, ctx);

                }

                if (infoObj != null) {

                    // Position the tool window
                    int paramPos = syntaxEditor.IntelliPrompt.ParameterInfo.ParameterIndex;
                    TextStream textStream = syntaxEditor.Document.GetTextStream(offset);
                    TextRange validTextRange = new TextRange(offset);
                    textStream.Offset = offset - 1;

                    // Parameter info stays valid from just after '(' through the matching ')';
                    // without a match the window is capped at 200 characters.
                    if (textStream.GoToNextMatchingToken(textStream.Token)) {
                        validTextRange = new TextRange(offset, textStream.Offset+1);

                    } else {
                        validTextRange = new TextRange(offset, offset + 200);
                    }

                    syntaxEditor.IntelliPrompt.ParameterInfo.ValidTextRange = validTextRange;
                    syntaxEditor.IntelliPrompt.ParameterInfo.CloseDelimiterCharacter = ')';

                    infoObj.Context = ctx;
                    syntaxEditor.IntelliPrompt.ParameterInfo.Context = infoObj;
                    // The parameter index is recomputed from the caret after the valid range is
                    // set, so typing commas before this point is counted.
                    syntaxEditor.IntelliPrompt.ParameterInfo.UpdateParameterIndex();
                    paramPos = syntaxEditor.IntelliPrompt.ParameterInfo.ParameterIndex;

                    for (int i = 0; i < infoObj.Arguments.Count; i++) {
                        // Info entries are 0-based while FormatMethodArgumentInfo takes 1-based
                        // argument numbers.
                        syntaxEditor.IntelliPrompt.ParameterInfo.Info.Add(DocuFormatter.FormatMethodArgumentInfo(infoObj, i + 1, true, true, true));
                    }

                    syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex = paramPos;

                    syntaxEditor.IntelliPrompt.ParameterInfo.Show(offset);

                    if (paramPos < infoObj.Arguments.Count) {
                        if(ctx.RootNodeDefinition != null && ctx.RootNodeDefinition.TlbReader != null){
                            ArgumentDocInfo argInfo = infoObj.Arguments[paramPos + 1];
                            this.DisplayParameterInfoForArgument(syntaxEditor, ctx.RootNodeDefinition.TlbReader, argInfo);
                        }
                    }

                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the member documentation info for the given context.
        /// </summary>
        /// <param name="syntaxEditor">The syntax editor being used.</param>
        /// <param name="context">The context for which to get the documentation info.</param>
        private InterfaceMemberDocInfo GetMemberInfoObjForContext(ref SyntaxEditor syntaxEditor, VBSContext context) {
            InterfaceMemberDocInfo infoObj = null;
            VBSCompilationUnit cu = syntaxEditor.Document.SemanticParseData as VBSCompilationUnit;
            if(cu != null && context != null){
                LanguageVBSAddon LVBSA = syntaxEditor.Document.LanguageData as LanguageVBSAddon;
                if(LVBSA != null) {

                    if (context.Type == VBSContextType.ObjectAccess || context.Type == VBSContextType.ScriptIncludeDeclaration) {
                        TokenDefinition definition = context.RootNodeDefinition;
                        if (definition != null) {
                            // Parameter hints belong to the last member in the chain; for "a.b.c("
                            // that is c, with b as its parent.
                            definition = definition.LastChildToken; // now retrieve the last token for the parameter hints
                        }
                        if (definition != null && definition.ParentToken != null) {

                            if ((definition.RootToken.LibrarySourceType == TokenDefinition.LibSource.eFileBased)) {
                                string definingInterfaceName = definition.ParentToken.DefinedInInterfaceNameSimplified;
                                string myTokenStr = definition.TokenText;

                                string DocFile = definition.RootToken.LibrarySource;
                                DocFile = AdditionalIntelliInfos.FindCorrespondingDocInfoFile(syntaxEditor, DocFile);
                                
                                if(!String.IsNullOrEmpty(DocFile)) {
                                    infoObj = AdditionalIntelliInfos.GetQuickInfo(syntaxEditor, definingInterfaceName, myTokenStr, DocFile);
                                
                                    // When the declared interface has no entry, alternative
                                    // interfaces are tried in order, and the first match is used.
                                    if (infoObj == null && definition.ParentToken != null && definition.ParentToken.AlternativeInterfacesAvailable == true) {
                                        foreach (string interfaceName in definition.ParentToken.AlternativeInterfaces) {
                                            definingInterfaceName = interfaceName;
                                            infoObj = AdditionalIntelliInfos.GetQuickInfo(syntaxEditor, definingInterfaceName, myTokenStr, DocFile);
                                            if (infoObj != null) {
                                                break;
                                            }
                                        }
                                    }
                                }
                                
                            }
                        } else if ((context.Items != null && 1 == context.Items.Length) || context.Type == VBSContextType.ScriptIncludeDeclaration) {


                            string typeName="";
                            if (definition != null && definition.IsRoot() && (!definition.HasChild()) && (!String.IsNullOrEmpty(definition.DefinedInInterfaceNameSimplified)) && (!String.IsNullOrEmpty(definition.LibrarySource)) && definition.LibrarySourceType == TokenDefinition.LibSource.eFileBased) {
                                typeName = definition.TokenText;

                            } else if(context.Items != null) {
                                typeName = context.Items[0].Text;
                            } else if(context.Type == VBSContextType.ScriptIncludeDeclaration) {
                                typeName="ScriptInclude";
                            }


                            LanguageIdentifierList ident = LVBSA.IsKnownIdentifier(typeName.ToUpper());

                            if (ident != null && ident.SupportsDocInfo) {
                                infoObj = AdditionalIntelliInfos.GetQuickInfo(syntaxEditor, ident.DocuInfoInterfaceName, typeName, ident.DocInfoFilePath);
                            }
                        }
                    }
                }
            }
            return infoObj;
        }

        /// <summary>
        /// Shows the IntelliPrompt member list of the syntax editor.
        /// Called when the user fires CTRL-J on an IntelliSense open VBS Document.
        /// </summary>
        /// <param name="syntaxEditor">The syntax editor being used.</param>
        public override bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor) {
            return this.ShowIntelliPromptMemberList(syntaxEditor, enumIntelliMode.eIntelliModeNormal);
        }


        /// <summary>
        /// Shows the IntelliPrompt parameter info of the syntax editor.
        /// </summary>
        /// <param name="syntaxEditor">The syntax editor being used.</param>
        public override bool ShowIntelliPromptParameterInfo(SyntaxEditor syntaxEditor) {
            if (this.IntelliPromptQuickInfoEnabled){
             
                // Optimize performance by only examining the previous 500 characters for an opening parenthesis
                int textStartOffset = Math.Max(0, syntaxEditor.Caret.Offset - 500);

                int iParamOffset = -1;
                TextStream textStream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
                textStream.GoToCurrentTokenStart();
                bool iFound = false;
                IToken tok = null;
                while (textStream.Offset > textStartOffset) 
                {
                    tok = textStream.ReadTokenReverse();
                    switch (tok.ID) 
                    {
                        case VBSTokenID.CloseParenthesis:
                        case VBSTokenID.CloseCurlyBrace:
                            // Closed groups are jumped over, so in "f(a, g(b), " the search skips
                            // g(b) and stops at f's parenthesis.
                            textStream.GoToPreviousMatchingToken(tok);
                            break;
                        case VBSTokenID.OpenParenthesis:
                            // The argument list starts just after the '(' that was found.
                            iParamOffset = tok.EndOffset;
                            iFound = true;
                            break;
                    }
                    if (iFound) {
                        break;
                    }
                }

                // If found then show 
                if (iParamOffset != -1) 
                {
                    return this.ShowIntelliPromptParameterInfoCore(syntaxEditor, iParamOffset);
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the IntelliPrompt quick info of the syntax editor.
        /// This is called manually through code, i.e. Document_OnCompleteWord()
        /// </summary>
        /// <param name="syntaxEditor">The syntax editor being used.</param>
        public override bool ShowIntelliPromptQuickInfo(SyntaxEditor syntaxEditor) {
            // This is called manually from code
            int charOffset = syntaxEditor.Caret.Offset;
            string info = this.GetQuickInfo(syntaxEditor, ref charOffset, true, false);
            // Try prior character if none found
            if (info == null && charOffset > 0) {
                charOffset = syntaxEditor.Caret.Offset - 1;
                info = this.GetQuickInfo(syntaxEditor, ref charOffset, true, false);
            }
            if (info != null) {
                syntaxEditor.IntelliPrompt.QuickInfo.Show(charOffset, info);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Occurs when the mouse hovers over a <see cref="SyntaxEditor" />.
        /// </summary>
        /// <param name="syntaxEditor">The <see cref="SyntaxEditor" /> in which the event occurred.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e) {
            if (e.HitTestResult.Token != null) {
                if (e.ToolTipText == null) {

                    // Don't proceed if intelliprompt is visible.
                    if (syntaxEditor.IntelliPrompt.MemberList.Visible) return;

                    int offset = e.HitTestResult.Token.StartOffset;
                    e.ToolTipText = this.GetQuickInfo(syntaxEditor, ref offset, false, true);
                    syntaxEditor.IntelliPrompt.QuickInfo.HideOnMouseMove = false;
                }
            }
        }

        /// <summary>
        /// Gets the quick info text for the token at the given offset.
        /// Both Tooltip on mouse hovering and the completedword features call this function.
        /// </summary>
        /// <param name="syntaxEditor">The syntax editor being used.</param>
        /// <param name="offset">The offset of the location for which tooltip is being requested.</param>
        /// <param name="bAddItemAsLastitemAllowed">Whether an "Item" child token added during the lookup may remain in the tree.</param>
        /// <param name="bMouseHover">the mouseHover on/off flag used to switch between CompleteWord and Tooltip</param>
        internal string GetQuickInfo(SyntaxEditor syntaxEditor, ref int offset, bool bAddItemAsLastitemAllowed, bool bMouseHover) {

            string toolTip = null;

            TextStream textStream = syntaxEditor.Document.GetTextStream(offset);

            if (!Object.ReferenceEquals(textStream, null)) {

                IToken token = textStream.Token;

                if (!Object.ReferenceEquals(token, null)) {

                    LanguageVBSAddon LVBSA = syntaxEditor.Document.LanguageData as LanguageVBSAddon;
                    if (LVBSA != null) {

                        bool bWordSelected = false;
                        TokenContext tokCtx = new TokenContext(syntaxEditor.Document.GetTokenText(token));

                        //Test if word is highlighted
                        Selection curPosition = syntaxEditor.SelectedView.Selection;
                        // Selections can run backwards, so both directions are checked when
                        // deciding whether the offset is inside the selection.
                        if (curPosition.IsNormalized == true) {
                            if (offset >= curPosition.StartOffset && offset <= curPosition.EndOffset) {
                                bWordSelected = true;
                            }
                        } else {
                            if (offset >= curPosition.EndOffset && offset <= curPosition.StartOffset) {
                                bWordSelected = true;
                            }
                        }


                        VBSCompilationUnit cu = syntaxEditor.Document.SemanticParseData as VBSCompilationUnit;
                        VBSContext.ContextParameters pms;
                        pms.beforeOffset	= false;
                        pms.forParameterInfo= false;
                        pms.toolTip			= true;
                        VBSContext ctx = this.GetContext(syntaxEditor, cu, offset, pms);

                        if(ctx != null) {
                            // A chain of more than one item is treated as an object expression for
                            // the tooltip text.
                            if (ctx.Type == VBSContextType.ObjectAccess && ctx.Items.Length > 1) {
                                tokCtx.ExpressionType = eExpressionType.eObject;
                            }
                            toolTip = LVBSA.GetToolTipTextForToken(syntaxEditor, tokCtx, bWordSelected);

                            TypelibHelper.ResultSet rs=null;

                            // Type library lookup is only the fallback when the extensions give no
                            // tooltip, and it needs both quick-info flags set.
                            if (String.IsNullOrEmpty(toolTip) && this.intelliPromptQuickHelpInfoEnabled && this.IntelliPromptQuickInfoEnabled) {

                                if (ctx.RootNodeDefinition != null) {
                                    if (ctx.RootNodeDefinition.LibrarySourceType == TokenDefinition.LibSource.eFileBased || ctx.RootNodeDefinition.LibrarySourceType == TokenDefinition.LibSource.eUndefinedIsFileBased) {

                                        TokenDefinition rootToken = ctx.RootNodeDefinition;

                                        bool isTailEnd = false;
                                        // Records whether "ITEM" was already the last token before
                                        // GetObjectInfos ran, so that only an "ITEM" child added
                                        // by that call is removed afterwards.
                                        if(String.Compare(rootToken.LastChildToken.TokenText, "ITEM", true) == 0) {
                                            isTailEnd = true;
                                        }

                                        TypelibHelper.GetObjectInfos(rootToken, syntaxEditor, ref rs, (IMPLTYPEFLAGS)0);

                                        // An added "ITEM" child is removed again unless the caller
                                        // allows it to stay, which keeps the definition tree as it
                                        // was parsed.
                                        if (String.Compare(rootToken.LastChildToken.TokenText, "ITEM", true) == 0 && !isTailEnd && !bAddItemAsLastitemAllowed) {
                                            rootToken.LastChildToken.RemoveMeFromTree();
                                        }

                                    }
                                }

                                InterfaceMemberDocInfo infoObj = null;

                                // Get Quick Info for ITL Add-on methods first

                                bool isSimpleObject = false;
                                if (ctx.RootNodeDefinition != null) {
                                    TokenDefinition lastToken = ctx.RootNodeDefinition.LastChildToken;
                                    if (lastToken != null) {
                                        // When the hovered text is not the last token of the
                                        // chain, the hover is on an object within it and not on
                                        // the member.
                                        if (lastToken.TokenText != null && String.Compare(tokCtx.TokenText, lastToken.TokenText, true) != 0) {
                                            isSimpleObject = true;
                                        }

                                    }
                                } 

                                infoObj = this.GetMemberInfoObjForContext(ref syntaxEditor, ctx);

                                if (infoObj != null) {

                                    switch (infoObj.ItemType) {
                                        case eItemType.Unknown:
                                            break;
                                        case eItemType.Sub:      // LanguageSpecificMethod
                                        case eItemType.Function: // LanguageSpecificMethod
                                        case eItemType.Property: // LanguageSpecificMethod
                                        case eItemType.Event:    // LanguageSpecificMethod
                                        case eItemType.Variable: // LanguageSpecificVariable
                                            if (isSimpleObject && infoObj.InterfaceInfo != null){
                                                // Object info is shown only when there are no
                                                // alternative interfaces, because otherwise the
                                                // interface would be ambiguous.
                                                if(rs == null || !rs.AlternativeInterfacesAvailable) {
                                                    toolTip = DocuFormatter.FormatObjectInfo(infoObj.InterfaceInfo, true);
                                                }                                                        
                                            }
                                            else {
                                                toolTip = DocuFormatter.FormatMethodInfo(infoObj, true);
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    } 
                }
            }
            return toolTip;
        }

        /// <summary>
        /// Gets the Context of the desired entity.
        /// </summary>
        /// <param name="syntaxEditor">The syntaxeditor the event is happening in</param>
        /// <param name="offset">The offset of the caret</param>
        /// <returns>The Context of the desired entity.</returns>
        protected VBSContext GetContext(SyntaxEditor syntaxEditor, VBSCompilationUnit compilationUnit, int offset, VBSContext.ContextParameters CP) 
        {

            // Any exception from context resolution gives null, and every caller treats null as no
            // IntelliPrompt.
            try {
                if(CP.beforeOffset) {
                    // Get context one character to the left of the caret's current offset
                    return VBSContext.GetContextBeforeOffset(syntaxEditor.Document, offset, compilationUnit, CP);
                }  
                else { 
                    // Get context at offset
                    return VBSContext.GetContextAtOffset(syntaxEditor.Document, offset, compilationUnit, CP);
                }
            } catch { }
            return null;
        }

        #region Helper methods for Intellisense

        /// <summary>
        /// Gets an option context menu point.
        /// A ContextMenu has customisable padding on all sides
        /// and we want the text to be in vertical alignment so we
        /// manage that here.
        /// </summary>
        /// <param name="syntaxEditor">The syntax editor.</param>
        /// <returns>the ContextMenuPoint</returns>
        private System.Drawing.Point FindOptContextMenuPoint(ref SyntaxEditor syntaxEditor) {

            System.Drawing.Rectangle showPoint = syntaxEditor.SelectedView.GetCharacterBounds(syntaxEditor.SelectedView.Selection.EndOffset);
            // Return value
            System.Drawing.Point           point       = new System.Drawing.Point(showPoint.Left - 6, showPoint.Bottom);

            // The size is zero, so the screen-edge checks below test only the point itself.
            System.Drawing.Rectangle     size        = new System.Drawing.Rectangle(0, 0, 0, 0);

            // Right handside is off screen?
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromPoint(point);
            if (((point.X + size.Size.Width) >= screen.WorkingArea.Right)) {
                point.X = screen.WorkingArea.Right - size.Size.Width - 1;
            }
            if ((point.X < screen.WorkingArea.Left)) {
                point.X = screen.WorkingArea.Left;
            }

            // And now bottom is off screen?
            if (((point.Y + size.Size.Height) >= screen.WorkingArea.Bottom)) {
                // Near the bottom edge the menu is moved up above the character line.
                point.Y = point.Y - showPoint.Height - size.Size.Height - 1;
            }
            if (point.Y < screen.WorkingArea.Top) {
                point.Y = screen.WorkingArea.Top;
            }
            return point; 
        }

        /// <summary>
        /// Shows the enum members for an argument whose data type is an enumeration.
        /// </summary>
        /// <param name="syntaxEditor">The syntax editor.</param>
        /// <param name="tlbReader">The type library reader of the argument's object.</param>
        /// <param name="argInfo">The documentation info of the argument.</param>
        private void DisplayParameterInfoForArgument(SyntaxEditor syntaxEditor, TlbReader tlbReader, ArgumentDocInfo argInfo) {
            if (argInfo.DataType == eDataType.Enum) {
                TypelibHelper.ResultSet rs = null;
                if (TypelibHelper.GetTypeInfos(tlbReader, argInfo.DataTypeTypeName, syntaxEditor, ref rs)) {
                    IntelliPromptMemberList memberList = syntaxEditor.IntelliPrompt.MemberList;
                    if (memberList.Visible) {
                        memberList.Abort();
                    }
                    memberList.ImageList = IntelliHelper.ImageList;
                    memberList.Clear();
                    if (rs.InterfaceItems != null) {
                        IntelliPromptMemberListItem[] iPMmListItems = new System.Collections.ArrayList(rs.InterfaceItems.GetValueList()).ToArray(typeof(IntelliPromptMemberListItem)) as IntelliPromptMemberListItem[];
                        memberList.AddRange(iPMmListItems);
                        memberList.Sorted = true;
                        memberList.Show();
                        memberList.SelectedItem = memberList[0];
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets a TextStatistics structure containing text statistics.
        /// </summary>
        public override TextStatistics TextStatistics {
            get {
                return new VBSTextStatistics();
            }
        }

        #endregion
        #region ToSyntaxEditorDoc
        public ToSyntaxEditorDoc Document {
            get{return this.document;}    
        }

        public SyntaxEditor Editor {
            get {
                return this.editor;
            }
        }

        internal VBSCompilationUnit ProcessSemanticParserServiceRequestDirect(SemanticParserServiceRequest request) {

            VBSCompilationUnit retval = null;
            if (this.Document != null && !this.Document.IsClosing) {

                StringTextBufferReader stringTextBufferReader = null;
                StringBuilder coreTextbuf = this.document.GetCoreTextBuffer();

                if (coreTextbuf != null)
                    stringTextBufferReader = new StringTextBufferReader((document.HeaderText != null ? document.HeaderText : string.Empty) + coreTextbuf.ToString() +
                                                                             (document.FooterText != null ? document.FooterText : string.Empty), 0, 0, (document.HeaderText != null ? document.HeaderText.Length : 0));
                else
                    stringTextBufferReader = new StringTextBufferReader(string.Empty, 0, 0);


                // The result is stored on the request as well as returned, so service callers and
                // direct callers see the same compilation unit.
                request.SemanticParseData = MergableLexicalParserManager.PerformSemanticParse(this, stringTextBufferReader, request.Filename) as ISemanticParseData;

                retval = request.SemanticParseData as VBSCompilationUnit;
            }
            return retval;
        }

        void ISemanticParserServiceProcessor.Process(SemanticParserServiceRequest request) {
            // Parsing is skipped for a closing document, which leaves SemanticParseData on the
            // request unset.
            if (this.Document != null && !this.Document.IsClosing) {
                request.SemanticParseData = MergableLexicalParserManager.PerformSemanticParse(this, request.TextBufferReader, request.Filename) as ISemanticParseData;
            }
        }


        /// <summary>
        /// Performs a semantic parse.
        /// </summary>
        /// <param name="manager">The MergableLexicalParserManager to use when parsing.</param>
        /// <returns>The parse tree node for the syntax.</returns>
        protected override object PerformSemanticParse(MergableLexicalParserManager manager) {

            VBSCompilationUnit CompilationUnit = null;

            if (this.document != null && !this.document.IsClosing) {
                if (this.document != null && !this.document.IsClosing) {
                    // The recursive-descent lexer feeds the semantic parser, and its tokens must
                    // be initialised before Parse runs.
                    VBSRecursiveDescentLexicalParser RDParser = new VBSRecursiveDescentLexicalParser(this, manager);

                    RDParser.InitializeTokens();
                    VBSSemanticParser parser = new VBSSemanticParser(RDParser);
                    parser.Parse();
                    CompilationUnit = parser.CompilationUnit;
                }
            }
            return CompilationUnit;
        }

        public override void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags) {
            if (this.Document != null && !this.Document.IsClosing) {

                // Parsing is queued on the background service instead of running on the UI thread;
                // results arrive through ISemanticParserServiceProcessor.Process.
                SemanticParserService.Parse(new SemanticParserServiceRequest(300, document, parseTextRange, flags, this, document));
            }
        }

        protected override IMergableLexicalParser MergableLexicalParser => lexicalParser;
        #endregion
    }
}
