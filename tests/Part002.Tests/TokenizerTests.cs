/*
 * Checks the VBScript tokenizer by opening texts in the host editor and comparing the key and text
 * of each token, with added checks of lexical states and token flags.
 */
using System.Linq;
using ActiproSoftware.SyntaxEditor;
using LangAddOn.VBSAddOn;
using Xunit;

namespace Part002.Tests
{
    public class TokenizerTests
    {
        /// <summary>Id and text of each token but blanks and the document end.</summary>
        private static string[] Lex(string text)
        {
            Document document = HostEditor.Open(text).Document;
            // Blanks are dropped by their ID and the document-end token by its zero length.
            // LineTerminator tokens are kept because their ID differs from the blank one.
            return document.Tokens.Cast<IToken>().Where(t => t.ID != VBSTokenID.Whitespace && t.Length > 0)
                .Select(t => t.Key + ":" + document.GetTokenText(t)).ToArray();
        }

        [Fact]
        public void Literals()
        {
            // A type suffix stays part of its hex literal, a float may start with a dot, and
            // doubled quotes stay inside one string literal.
            Assert.Equal(new[]
            {
                "DecimalIntegerLiteral:12", "FloatingPointLiteral:3.5e-2", "FloatingPointLiteral:.5", "HexadecimalIntegerLiteral:&H1F&",
                "OctalIntegerLiteral:&O17", "StringLiteral:\"a \"\"b\"\" c\"", "DateLiteral:#1/2/2024#", "StringConcatination:&", "Identifier:x",
            }, Lex("12 3.5e-2 .5 &H1F& &O17 \"a \"\"b\"\" c\" #1/2/2024# & x"));
            // An unclosed string ends at its line.
            Assert.Equal(new[] { "StringLiteral:\"open", "LineTerminator:\r\n", "Identifier:b" }, Lex("\"open\r\nb"));
        }

        [Fact]
        public void Comments()
        {
            // REM starts a comment only as a whole word, so Remark stays an identifier. A ''' line
            // splits into delimiter, tag and text tokens.
            Assert.Equal(new[]
            {
                "Identifier:a", "SingleLineComment:' note \"x\"", "LineTerminator:\n", "RemComment:REM old", "LineTerminator:\n",
                "Identifier:Remark", "LineTerminator:\n", "DocumentationCommentDelimiter:'''", "DocumentationCommentTag:<summary>",
                "DocumentationCommentText:Doc", "DocumentationCommentTag:</summary>", "LineTerminator:\n", "Dim:Dim",
            }, Lex("a ' note \"x\"\nREM old\nRemark\n'''<summary>Doc</summary>\nDim"));

            // Documentation text is in its own lexical state; the next line is back in the default state.
            Document document = HostEditor.Open("'''Doc\nDim").Document;
            // Tokens[0] is the delimiter, so Tokens[1] is the first documentation text token.
            Assert.Equal(VBSLexicalStateID.DocumentationComment, document.Tokens[1].LexicalStateID);
            Assert.Equal(VBSLexicalStateID.Default, document.Tokens.GetTokenAtOffset(document.Length - 1).LexicalStateID);
            Assert.True(document.Tokens[1].IsComment);
        }

        [Fact]
        public void LineContinuationAndLineEnds()
        {
            // Blanks between the _ and the line end still allow a continuation, and the line break
            // after it stays a token of its own. An _ inside a name such as a_1 is part of the
            // identifier.
            Assert.Equal(new[]
            {
                "Identifier:a", "Equality:=", "DecimalIntegerLiteral:1", "Addition:+", "LineContinuation:_", "LineTerminator:\r\n",
                "DecimalIntegerLiteral:2", "Colon::", "Identifier:b", "Equality:=", "Identifier:a_1",
            }, Lex("a = 1 + _  \r\n2: b = a_1"));
            IToken end = HostEditor.Open("a\r\n").Document.Tokens[1];
            // The line terminator is flagged both as whitespace and as holding the end of the
            // line.
            Assert.True(end.HasFlag(LexicalParseFlags.ContainsEndOfLine) && end.IsWhitespace);
            // A "_" that does not end its line is no continuation.
            Assert.Equal("Invalid:_", Lex("_ x")[0]);
        }

        [Fact]
        public void KeywordsIgnoreCaseAndOperatorsTakeTheLongestForm()
        {
            // Keywords match in any case but only as whole words. A bracketed name is one
            // identifier, and <<= wins over << and <=.
            Assert.Equal(new[]
            {
                "Dim:dim", "Identifier:Dimension", "End:END", "If:iF", "Class_Initialize:Class_Initialize", "GlobalDim:GlobalDim",
                "Identifier:[my var]", "Inequality:<>", "LessThanOrEqual:<=", "LeftShiftAssignment:<<=", "Dot:.", "OpenParenthesis:(",
            }, Lex("dim Dimension END iF Class_Initialize GlobalDim [my var] <> <= <<= .("));
        }
    }
}
