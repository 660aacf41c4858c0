using System.Linq;
using ActiproSoftware.SyntaxEditor;
using LangAddOn.Language;
using Xunit;

namespace Part002.Tests
{
    public class IntelliPromptTests
    {
        private const string ClassScript =
            "Class Foo\r\n  Public Name\r\n  Private secret\r\n  Public Function Bar(a, b)\r\n  End Function\r\nEnd Class\r\n" +
            "Dim counter\r\nSet o = New Foo\r\nFunction Calc(aParam)\r\n  Dim localVar\r\n  \r\nEnd Function\r\n";

        /// <summary>An editor on <paramref name="text"/> with the caret at its end (or before the text after '|').</summary>
        private static HostEditor At(string text)
        {
            int caret = text.IndexOf('|');
            HostEditor editor = HostEditor.Open(text.Replace("|", ""));
            editor.Caret.Offset = caret < 0 ? editor.Document.Length : caret;
            return editor;
        }

        private static string[] Items(HostEditor editor)
        {
            return editor.IntelliPrompt.MemberList.Cast<IntelliPromptMemberListItem>().Select(i => i.Text).OrderBy(t => t).ToArray();
        }

        [Fact]
        public void MemberListAfterDotAndCtrlJ()
        {
            HostEditor editor = At(ClassScript + "o");
            editor.TypeText(".");
            IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
            Assert.True(list.Visible);
            Assert.Equal(new[] { "Bar", "Name" }, Items(editor));

            list.Abort();
            editor.Document.Language.ShowIntelliPromptMemberList(editor);
            Assert.True(list.Visible);
            list.SelectedItem = list[0];
            list.Commit();
            Assert.EndsWith("o.Bar", editor.Document.Text);
        }

        [Fact]
        public void CompleteWordOffersTheVariablesInScope()
        {
            string inside = ClassScript.Replace("  \r\nEnd Function", "  |\r\nEnd Function");
            HostEditor editor = At(inside);
            editor.TypeText("localV");
            Assert.True(editor.Document.Language.IntelliPromptCompleteWord(editor));
            Assert.Contains("  localVar\r\nEnd Function", editor.Document.Text);

            editor.TypeText(" + aPar");
            editor.Document.Language.IntelliPromptCompleteWord(editor);
            Assert.Contains("localVar + aParam\r\n", editor.Document.Text);

            // Outside the function its locals are not offered, the script's variables and classes are.
            editor = At(ClassScript + "x = ");
            editor.Document.Language.IntelliPromptCompleteWord(editor);
            string[] items = Items(editor);
            Assert.Contains("counter", items);
            Assert.Contains("Foo", items);
            Assert.Contains("MsgBox", items);
            Assert.DoesNotContain("localVar", items);
            Assert.DoesNotContain("aParam", items);
        }

        [Fact]
        public void ParameterInfoFollowsTheArguments()
        {
            HostEditor editor = At("x = 1\r\n");
            IntelliPromptParameterInfo info = editor.IntelliPrompt.ParameterInfo;
            editor.TypeText("MsgBox(");
            Assert.True(info.Visible);
            Assert.Equal(3, info.Info.Count);
            Assert.Contains("Prompt</span> As String</b>", info.SelectedText);

            editor.TypeText("\"hi\", ");
            Assert.Equal(1, info.ParameterIndex);
            Assert.Equal(1, info.SelectedIndex);
            Assert.Contains("<b>[<span style=\" color: green; font-weight: italic;\">Buttons", info.SelectedText);

            editor.TypeText("0)");
            Assert.False(info.Visible);
        }

        [Fact]
        public void QuickInfoAsksTheHostFirstThenTheDocumentation()
        {
            HostEditor editor = At("MsgBox \"a\"\r\nChnFlagDel 1, 2, \"3\"\r\n");
            string tip = editor.RaiseViewMouseHover(2);
            Assert.StartsWith("Function <span style=\"color:Blue; font-weight:bold;\">MsgBox</span>(", tip);
            Assert.Contains("Shows a message in a dialog box", tip);
            Assert.Contains("ChnFlagDel</span>(", editor.RaiseViewMouseHover(editor.Document.Text.IndexOf("ChnFlagDel") + 1));

            LanguageVBSAddonDIAdem language = new LanguageVBSAddonDIAdem();
            language.OnGetToolTipTextForToken += (ed, token, selected) => token.TokenText == "MsgBox" ? "<host> " + new string('x', 1200) : null;
            editor = HostEditor.Open(language, "MsgBox \"a\"\r\n");
            tip = editor.RaiseViewMouseHover(2);
            Assert.StartsWith("&lt;host&gt; xxx", tip);
            Assert.EndsWith("x...", tip);
            Assert.Equal(1000 + 6, tip.Length);
        }

        [Fact]
        public void SelectedMemberListItemGetsItsDescription()
        {
            HostEditor editor = At(ClassScript + "o");
            editor.TypeText(".");
            IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
            list.SelectedItem = list.Cast<IntelliPromptMemberListItem>().First(i => i.Text == "Name");
            Assert.Contains(">Name<", list.SelectedItem.Description);

            editor = At("ChnFl");
            editor.Document.Language.IntelliPromptCompleteWord(editor);
            list = editor.IntelliPrompt.MemberList;
            list.SelectedItem = list.Cast<IntelliPromptMemberListItem>().First(i => i.Text == "ChnFlagDel");
            Assert.Contains("ChnRow</span> As Long", list.SelectedItem.Description);
            Assert.Contains("flags of a channel", list.SelectedItem.Description);
        }

        [Fact]
        public void WhatPrecedesTheCaretDecidesTheList()
        {
            // A number, a comment or a string before the dot: no list.
            foreach (string text in new[] { "x = 3", "' o", "s = \"o" })
            {
                HostEditor editor = At(ClassScript + text);
                editor.TypeText(".");
                Assert.False(editor.IntelliPrompt.MemberList.Visible, text);
            }

            // Outside its class an object lists its public members only.
            HostEditor chain = At(ClassScript + "Set p = o");
            chain.TypeText(".");
            Assert.Equal(new[] { "Bar", "Name" }, Items(chain));

            // An unknown object has no members.
            HostEditor unknown = At(ClassScript + "nothingKnown");
            unknown.TypeText(".");
            Assert.False(unknown.IntelliPrompt.MemberList.Visible);

            // '=' looks back at the assigned-to name in any editor document, not only the host's.
            HostEditor plain = new HostEditor { Document = new Document() };
            new LanguageVBSAddonDIAdem().LoadLangAddOnInEditor(plain);
            plain.Document.Text = ClassScript + "counter ";
            plain.Caret.Offset = plain.Document.Length;
            plain.TypeText("=");
            Assert.EndsWith("counter =", plain.Document.Text);
        }
    }
}
