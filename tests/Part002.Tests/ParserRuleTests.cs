/*
 * Checks the VBScript parser end to end: each test parses a text with the shared Parse helper and
 * compares the error list from Errors, written as message@token and joined by "|", and the tree
 * shape from Dump. It then checks node offsets and typed node properties. The dump strings fix the
 * nesting rules, so any change in how blocks, arguments or member names are built shows up as a
 * changed string.
 */
using System.Linq;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using Lang_AddOn_VBS;
using LangAddOn.VBSAddOn.Ast;
using Xunit;
using static Part002.Tests.ParserJobTests;

namespace Part002.Tests
{
    /// <summary>The parser's rules: nesting, continued lines, statements on one line, class members, expressions, recovery.</summary>
    public class ParserRuleTests
    {
        [Fact]
        public void NestsControlStructuresInTheirBlocks()
        {
            // The text reaches every block kind: If with ElseIf and Else, Do While, For with Step,
            // With, Select Case with a Case list and Case Else, While/Wend and For Each, plus a
            // trailing comment after a statement.
            string text = "Sub Main()\r\n  If a Then\r\n    x = 1 ' one\r\n  ElseIf b Then\r\n    Do While c\r\n      For i = 1 To 10 Step 2\r\n"
                + "        With o\r\n          .Run 1\r\n        End With\r\n      Next i\r\n    Loop\r\n  Else\r\n    Select Case v\r\n      Case 1, 2\r\n"
                + "        y = 2\r\n      Case Else\r\n        While z\r\n        Wend\r\n    End Select\r\n  End If\r\n  For Each f In o.Files\r\n  Next\r\nEnd Sub\r\n";
            VBSCompilationUnit unit = Parse(text);
            Assert.Equal("", Errors(unit, text));
            // ElseIf and Else each become a Block nested inside the If block, not siblings of it.
            // Case Else is a Block with no leading expression. Next i, Loop, Wend and the End
            // lines add no nodes.
            Assert.Equal("Unit[Method[Q(Main),Block[N(a),Let[N(x),Lit(1)],Comment,Block[N(b),Block[N(c),Block[N(i),Lit(1),Lit(10),Lit(2),"
                + "Block[N(o),Call[Member[Q(Run)],Arg[Lit(1)]]]]]],Block[Block[N(v),Block[Lit(1),Lit(2),Let[N(y),Lit(2)]],Block[Block[N(z)]]]]],"
                + "ForEach[Local[Var[Q(f)]],Member[N(o),Q(Files)]]]]", Dump(unit));
            IAstNode main = unit.ChildNodes[0];
            // The With and For blocks around .Run are not returned, and the lookup stops at the
            // method. The last offset is the line break after End Sub, which lies outside the
            // method, so the unit itself contains it.
            Assert.Same(main, unit.GetContainingNode(text.IndexOf(".Run")));
            Assert.Same(unit, unit.GetContainingNode(text.Length - 1));
            // ChildNodes[0] of the method is its name Q(Main), so ChildNodes[1] is the If block.
            // It starts at its keyword and ends just after End If, so it covers the closing line.
            Assert.Equal("If a Then", text.Substring(main.ChildNodes[1].StartOffset, 9));
            Assert.EndsWith("End If", text.Substring(0, main.ChildNodes[1].EndOffset));
        }

        [Fact]
        public void JoinsContinuedLinesAndSplitsStatementsOnOneLine()
        {
            // The last line puts a colon straight after Then, which leaves the If with an empty
            // body and turns Next into a statement of its own.
            string text = "x = 1 : y = 2\r\nIf a Then b = 1 : c Else d\r\nCall f(1, _\r\n  2)\r\nDim p, _\r\n  q\r\nIf a Then: Next\r\n";
            VBSCompilationUnit unit = Parse(text);
            // Colon-separated statements are siblings. In the single-line If, the statements after
            // Then sit in the If block and the Else part becomes a nested Block. The Dim split
            // over two lines yields one Field holding both variables.
            Assert.Equal("Unit[Let[N(x),Lit(1)],Let[N(y),Lit(2)],Block[N(a),Let[N(b),Lit(1)],Call[N(c)],Block[Call[N(d)]]],"
                + "Call[N(f),Arg[Lit(1)],Arg[Lit(2)]],Field[Var[Q(p)],Var[Q(q)]],Block[N(a)]]", Dump(unit));
            IAstNode call = unit.ChildNodes[3];
            // Argument offsets point into the real text, so the second argument starts after the
            // continuation and its line break. The call's range starts at f, leaving out the Call
            // keyword, and spans both lines.
            Assert.Equal("2", text.Substring(call.ChildNodes[2].StartOffset, call.ChildNodes[2].TextRange.Length));
            Assert.Equal("f(1, _\r\n  2)", text.Substring(call.StartOffset, call.TextRange.Length));
            // Next can't start a statement, so the single error is reported at that token.
            Assert.Equal(Resource.SyntaxError_CallOrBracketsExpected + "@Next", Errors(unit, text));
        }

        [Fact]
        public void ReadsClassMembers()
        {
            string text = "Class C\r\n  Private a, b\r\n  Public Default Function Item(ByRef i)\r\n  End Function\r\n  Private Sub Class_Terminate\r\n  End Sub\r\n"
                + "  Property Set Obj(o)\r\n  End Property\r\n  x = 1\r\n  Const K = 2\r\nEnd Class\r\n";
            VBSCompilationUnit unit = Parse(text);
            // Default adds nothing to the modifiers, Class_Terminate becomes a Destructor, and
            // Property Set wraps its method in a Property node. The stray x = 1 leaves no node,
            // and Const K becomes a Field.
            Assert.Equal("Unit[Class[Q(C),Field[Var[Q(a)],Var[Q(b)]],Method[Q(Item),Param(i)],Destructor[Q(Class_Terminate)],"
                + "Property[Method[Q(Obj),Param(o)]],Field[Var[Q(K),Lit(2)]]]]", Dump(unit));
            // Child indexes follow the dump: 0 is the class name, 1 the Private field, 2 Item, 3
            // the destructor, 4 the property and 5 the constant.
            VBSClassDeclaration c = (VBSClassDeclaration)unit.ChildNodes[0];
            VBSMethodeBaseType item = (VBSMethodeBaseType)c.ChildNodes[2];
            Assert.Equal(Modifiers.Public, item.Modifiers);
            Assert.Equal((Modifiers)1, ((VariableDeclarator)c.ChildNodes[1].ChildNodes[1]).Modifiers);
            Assert.True(((VariableDeclarator)c.ChildNodes[5].ChildNodes[0]).IsConstant);
            VBSPropertyDeclaration obj = (VBSPropertyDeclaration)c.ChildNodes[4];
            // Only a Set accessor was declared, so it is the property's only child and the Get
            // side stays null.
            Assert.Same(obj.ChildNodes[0], obj.SetAccessor);
            Assert.Null(obj.GetAccessor);
            // Assignments aren't accepted among class members, and the error names the x token.
            Assert.Equal(Resource.SyntaxError_ClassMemberDeclarationExpected + "@x", Errors(unit, text));
        }

        [Fact]
        public void BuildsCallsMembersAndObjectAssignments()
        {
            // Each line tests one rule. The lines cover a parenthesized first argument followed by
            // a comma, an empty argument, and a chain of members and calls. They also cover both
            // Set forms, GlobalDim with a literal and with an expression, operator precedence, and
            // a member access with nothing after the dot.
            string text = "f (a), b\r\ng a, , c\r\no.m(1).n.k 5\r\nSet r = o.Items(1)\r\nSet q = r\r\nGlobalDim \"g1, g2\"\r\nCall GlobalDim(\"a\" & n)\r\nn = -k ^ 2 Mod 3 = p Or Not q\r\nz = a.\r\n";
            VBSCompilationUnit unit = Parse(text);
            Assert.Equal("", Errors(unit, text));
            // In the operator chain the innermost Op is ^, then Mod, then =, then Or, and the
            // unary minus and Not add no node of their own. The dangling dot becomes a member
            // named by the dot itself, and no error is reported.
            Assert.Equal("Unit[Call[N(f),Arg[N(a)],Arg[N(b)]],Call[N(g),Arg[N(a)],Arg,Arg[N(c)]],"
                + "Call[Member[Member[Call[Member[N(o),Q(m)],Arg[Lit(1)]],Q(n)],Q(k)],Arg[Lit(5)]],"
                + "Set[N(r),Call[Member[N(o),Q(Items)],Arg[Lit(1)]]],Set[N(q),N(r)],Field[Var[Q(g1)],Var[Q(g2)]],Field[Var[Q(\"a\" & n)]],"
                + "Let[N(n),Op[Op[Op[Op[N(k),Lit(2)],Lit(3)],N(p)],N(q)]],Let[N(z),Member[N(a),Q(.)]]]", Dump(unit));
            InvocationExpression f = (InvocationExpression)unit.ChildNodes[0], g = (InvocationExpression)unit.ChildNodes[1];
            // f (a), b treats (a) as the first argument, and that argument's range keeps the
            // parentheses.
            Assert.Equal("(a)", text.Substring(f.Arguments[0].StartOffset, ((ArgumentExpression)f.Arguments[0]).TextRange.Length));
            // The empty argument of g starts at the comma before c.
            Assert.Equal(text.IndexOf(", c"), g.Arguments[1].StartOffset);
            Assert.Equal((DotNetNodeType)22, g.Expression.NodeType);
            // The GlobalDim string is split at the comma into two variables whose names point into
            // the literal's text, each typed DDVariant. With an expression argument, the whole
            // expression text becomes a single name.
            FieldDeclaration globals = (FieldDeclaration)unit.ChildNodes[5];
            VariableDeclarator g2 = (VariableDeclarator)globals.Variables[1];
            Assert.Equal("g2", text.Substring(g2.Name.StartOffset, g2.Name.TextRange.Length));
            Assert.Equal("DDVariant", g2.ReturnType.Name);
            // The member name of z = a. starts at the dot, so the name is that one character.
            Assert.Equal(".", text.Substring(((MemberAccess)unit.ChildNodes[8].ChildNodes[1]).MemberName.StartOffset, 1));
        }

        [Fact]
        public void ReportsErrorsAndGoesOnWithTheNextStatement()
        {
            // Each line breaks one rule, and parsing must resume so every later error is still
            // found. The lines hold an unfinished expression, an If and a With left open by End
            // Sub or by a new Sub, a bare number, and a stray End If. They also hold a modifier
            // without a member, two expressions in a row, and a Select and a Class still open at
            // the end.
            string text = "Sub A()\r\n  If x Then\r\n    y = 1 +\r\nEnd Sub\r\nSub B\r\n  5\r\n  With o\r\nSub C()\r\nEnd Sub\r\nEnd If\r\nPublic 7\r\n"
                + "x = 1 2\r\nSelect Case q\r\nClass K\r\n  Dim m\r\n";
            VBSCompilationUnit unit = Parse(text);
            // Errors come in text order. An unclosed block is reported at its opening keyword,
            // once the enclosing End, a new Sub or the end of the text closes it off.
            Assert.Equal(string.Join("|",
                Resource.SyntaxError_ComparisonExpressionNotComplete + "@+",
                Resource.SyntaxError_ClosingControlStructureExpected_If + "@If",
                Resource.SyntaxError_CallOrBracketsExpected + "@5",
                Resource.SyntaxError_ClosingControlStructureExpected_With + "@With",
                Resource.SyntaxError_ClosingControlStructureExpected_Sub + "@Sub",
                Resource.SyntaxError_BlockStatementExpected + "@End",
                Resource.SyntaxError_NamespaceMemberDeclarationExpected + "@7",
                Resource.SyntaxError_General + "@2",
                Resource.SyntaxError_ClosingControlStructureExpected_Select + "@Select",
                Resource.SyntaxError_ClosingControlStructureExpected_Class + "@Class"), Errors(unit, text));
            // Sub C starts a new top-level method even though B is still open, so all three
            // methods sit directly in the unit.
            Assert.Equal(new[] { "A", "B", "C" }, unit.ChildNodes.OfType<VBSMethodDeclaration>().Select(m => m.Name.Text));
            // Method A runs up to its End Sub and takes the open If with it.
            Assert.Equal("Sub A()\r\n  If x Then\r\n    y = 1 +\r\nEnd Sub", text.Substring(0, unit.ChildNodes[0].EndOffset));
            // The class still gets its Dim m member although End Class is missing. The path runs
            // class, field, variable, name.
            Assert.Equal("m", ((VBSClassDeclaration)unit.ChildNodes.OfType<VBSClassDeclaration>().Single()).ChildNodes[1].ChildNodes[0].ChildNodes[0] is QualifiedIdentifier q ? q.Text : null);
        }
    }
}
