using System.Linq;
using System.Text;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using Lang_AddOn_VBS;
using LangAddOn.Interfaces;
using LangAddOn.Language;
using LangAddOn.VBSAddOn;
using LangAddOn.VBSAddOn.Ast;
using Xunit;

namespace Part002.Tests
{
    /// <summary>The parser's jobs: parse, outline, smart indent and the host's script-editing calls.</summary>
    public class ParserJobTests
    {
        internal static VBSCompilationUnit Parse(string text, out HostEditor editor)
        {
            editor = HostEditor.Open(text);
            return Assert.IsType<VBSCompilationUnit>(editor.Document.SemanticParseData);
        }

        internal static VBSCompilationUnit Parse(string text) { return Parse(text, out _); }

        /// <summary>A node and its children as text, e.g. Method[Q(f),Param(a)].</summary>
        internal static string Dump(IAstNode node)
        {
            string kind = node.GetType().Name.Replace("Declaration", "").Replace("Expression", "").Replace("Statement", "").Replace("VBS", "")
                .Replace("VariableDeclarator", "Var").Replace("QualifiedIdentifier", "Q").Replace("SimpleName", "N").Replace("Literal", "Lit")
                .Replace("Parameter", "Param").Replace("TypeReference", "Type").Replace("ObjectCreation", "New").Replace("BinaryOperator", "Op")
                .Replace("Invocation", "Call").Replace("Argument", "Arg").Replace("MemberAccess", "Member").Replace("LocalVariable", "Local").Replace("CompilationUnit", "Unit");
            string label = node is SimpleName n ? n.Name : node is QualifiedIdentifier q ? q.Text : node is LiteralExpression l ? l.LiteralValue
                : node is TypeReference t ? t.Name : node is ParameterDeclaration p ? p.Name : null;
            if (node is AssignmentExpression a) kind = a.OperatorType == (OperatorType)29 ? "Set" : "Let";
            StringBuilder sb = new StringBuilder(kind);
            if (label != null) sb.Append('(').Append(label).Append(')');
            if (node.ChildNodeCount > 0)
                sb.Append('[').Append(string.Join(",", node.ChildNodes.Cast<IAstNode>().Select(Dump))).Append(']');
            return sb.ToString();
        }

        internal static string Errors(VBSCompilationUnit unit, string text)
        {
            return string.Join("|", unit.SyntaxErrors.Cast<SyntaxError>().Select(e => e.Message + "@" + text.Substring(e.TextRange.StartOffset, e.TextRange.Length)));
        }

        [Fact]
        public void ParsesAScriptIntoItsUnitAndReportsItsErrors()
        {
            string text = "Option Explicit\r\nDim gA, gB(3)\r\nClass Shape\r\n  Private mName\r\n  Private Sub Class_Initialize()\r\n  End Sub\r\n"
                + "  Public Property Get Name()\r\n    Name = mName\r\n  End Property\r\n  Public Property Let Name(ByVal v)\r\n    mName = v\r\n  End Property\r\n"
                + "  Public Function Area(w, h)\r\n    Area = w * h\r\n  End Function\r\nEnd Class\r\n"
                + "Sub Draw(s)\r\n  Set fso = CreateObject(\"Scripting.FileSystemObject\")\r\n  Set s = New Shape\r\nEnd Sub\r\n"
                + "Function Calc\r\n  Calc = 1\r\n";
            VBSCompilationUnit unit = Parse(text);
            Assert.Equal("Unit[Field[Var[Q(gA)],Var[Q(gB),Lit(3)]],"
                + "Class[Q(Shape),Field[Var[Q(mName)]],Constructor[Q(Class_Initialize)],"
                + "Property[Method[Q(Name),Let[N(Name),N(mName)]],Method[Q(Name),Param(v),Let[N(mName),N(v)]]],"
                + "Method[Q(Area),Param(w),Param(h),Let[N(Area),Op[N(w),N(h)]]]],"
                + "Method[Q(Draw),Param(s),Set[N(fso),Call[N(CreateObject),Arg[Lit(\"Scripting.FileSystemObject\")]]],Set[N(s),New[Type(Shape)]]],"
                + "Method[Q(Calc),Let[N(Calc),Lit(1)]]]", Dump(unit));

            VBSClassDeclaration shape = (VBSClassDeclaration)unit.ChildNodes[1];
            VBSPropertyDeclaration name = (VBSPropertyDeclaration)shape.ChildNodes[3];
            Assert.Same(name.ChildNodes[0], name.GetAccessor);
            Assert.Same(name.ChildNodes[1], name.LetAccessor);
            Assert.Null(name.SetAccessor);
            Assert.Equal((Modifiers)1, ((VariableDeclarator)shape.ChildNodes[1].ChildNodes[0]).Modifiers);
            Assert.Equal((int)IntelliHelper.eStyle.VBSClassProperty, name.ImageIndex);
            VBSMethodeBaseType area = (VBSMethodeBaseType)shape.ChildNodes[4], draw = (VBSMethodeBaseType)unit.ChildNodes[2];
            Assert.NotNull(area.ReturnType);
            Assert.Null(draw.ReturnType);
            Assert.Equal((ParameterModifiers)1, ((ParameterDeclaration)area.Parameters[0]).Modifiers);
            Assert.NotEqual((ParameterModifiers)1, ((ParameterDeclaration)name.LetAccessor.Parameters[0]).Modifiers);
            Assert.Equal("Draw", text.Substring(draw.Name.StartOffset, draw.Name.TextRange.Length));
            Assert.Equal("Sub Draw(s)\r\n  Set fso = CreateObject(\"Scripting.FileSystemObject\")\r\n  Set s = New Shape\r\nEnd Sub", text.Substring(draw.StartOffset, draw.TextRange.Length));
            Assert.Equal("  Set fso", text.Substring(draw.BodyStartOffset, 9));
            Assert.Equal("End Sub", text.Substring(draw.BodyEndOffset, 7));
            Assert.Same(unit, ((AstNodeBase)draw.ChildNodes[2].ChildNodes[1].ChildNodes[0]).RootNode);
            Assert.Same(area, unit.GetContainingNode(text.IndexOf("w * h")));
            Assert.Equal(Resource.SyntaxError_ClosingControlStructureExpected_Function + "@Function", Errors(unit, text));
        }

        [Fact]
        public void OutlinesClassesMethodsAndPropertyAccessors()
        {
            string text = "Class C\r\n  Public Property Get P\r\n  End Property\r\n  Private Function F(a)\r\n  End Function\r\nEnd Class\r\nSub S()\r\nEnd Sub\r\n";
            HostEditor editor = HostEditor.Open(text);
            Assert.Equal(new[] { "Class C", "Public Property Get P()", "Private Function F()", "Sub S()" },
                editor.Document.OutliningNodes.Select(n => n.CollapsedText).ToArray());
            Assert.Equal("Sub S()\r\nEnd Sub", editor.Document.GetSubstring(editor.Document.OutliningNodes[3].TextRange));
        }

        [Fact]
        public void SmartIndentFollowsTheHostsMode()
        {
            string text = "Sub S()\r\n  If a Then\r\n        x = 1";
            int Indent(eSmartIndentMode mode)
            {
                HostEditor editor = HostEditor.Open(text);
                editor.SmartIndentMode = mode;
                editor.Caret.Offset = editor.Document.Length;
                editor.InsertLineBreak();
                string line = editor.Document.Lines[3].Text;
                return line.Length - line.TrimStart().Length;
            }
            Assert.Equal(8, Indent(eSmartIndentMode.eSmart));
            Assert.Equal(8, Indent(eSmartIndentMode.eSimple));
            Assert.Equal(0, Indent(eSmartIndentMode.eNone));

            HostEditor closed = HostEditor.Open("Select Case a\r\n  Case 1\r\n    b\r\nEnd Select\r\nFor Each x In y : Next\r\nIf a Then b\r\nIf a Then: b\r\n");
            Assert.Equal(0, VBSFormatter.GetIndentationForOffset(closed.Document, closed.Document.Length));
            Assert.Equal(2, VBSFormatter.GetIndentationForOffset(closed.Document, closed.Document.Text.IndexOf("    b")));
        }

        [Fact]
        public void HostEditsGlobalFunctionsThroughLanguageUtils()
        {
            string text = "Function Load(p)\r\n  Load = p\r\nEnd Function\r\nSub Unused()\r\nEnd Sub\r\nCall Load(1)\r\nx = Load(\"a\") & 1\r\nLoad 3, y\r\n";
            HostEditor editor = HostEditor.Open(text);
            LanguageUtils utils = new LanguageUtils(editor, (VBSSyntaxLanguage)editor.Document.Language);

            Assert.Equal(new[] { "Load", "Unused" }, utils.GetGlobalFunctionList());
            Assert.True(utils.GotoGlobalFunction("unused"));
            Assert.Equal(text.IndexOf("End Sub"), editor.Caret.Offset);
            Assert.True(utils.SelectGlobalFunction("Unused"));
            Assert.Equal("Sub Unused()\r\nEnd Sub", editor.Document.GetSubstring(editor.SelectedView.Selection.TextRange));

            Assert.Equal(3, utils.AddGlobalFucntionCallsNewFirstParameter("Load", "me"));
            string[] lines = editor.Document.Text.Split('\n');
            Assert.Contains("Call Load(me, 1)", lines[5]);
            Assert.Contains("Call Load(me, \"a\")", lines[7]);
            Assert.Contains("Call Load(me, 3, y)", lines[9]);

            editor.Document.Text = text;
            Assert.True(utils.RenameGlobalFunction("load", "Fetch", 0, true));
            Assert.Equal(text.Replace("Load(", "Fetch(").Replace("Load 3", "Fetch 3"), editor.Document.Text);

            Assert.True(utils.MarkGlobalFunctionWithSpecialComment("Unused"));
            Assert.StartsWith(LanguageUtils.SPEZIAL_COMMENT + "\tSub Unused()", editor.Document.Lines[3].Text);
            Assert.True(utils.DeleteLinesWithSpecialComment());
            Assert.DoesNotContain("Unused", editor.Document.Text);

            Assert.True(utils.DeleteGlobalFunction("Fetch"));
            Assert.StartsWith("\r\nCall Fetch(1)", editor.Document.Text);
            Assert.True(LanguageUtils.GotoLine(editor, 2, false));
            Assert.Equal(editor.Document.Text.IndexOf("x = "), editor.Caret.Offset);

            // Under the simple language the document has no parser: the calls change nothing.
            HostEditor simple = HostEditor.Open(new LanguageSimple("Simple"), text);
            utils = new LanguageUtils(simple, simple.Document.Language as VBSSyntaxLanguage);
            Assert.False(utils.DeleteGlobalFunction("Unused"));
            Assert.Equal(text, simple.Document.Text);
        }
    }
}
