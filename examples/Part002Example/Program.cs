/*
 * Loads a VBScript file into an editor control with one of the languages attached, then does one
 * thing with it. It can print the tokens and styles, print the parse results, run one of the
 * LanguageUtils editing calls, or show the script in a window. The printing modes read the
 * editor's document. PrintParse also edits the document by inserting line breaks and restores the
 * original text afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using LangAddOn.Interfaces;
using LangAddOn.Language;
using LangAddOn.SyntaxDocument;
using LangAddOn.VBSAddOn;
using LangAddOn.VBSAddOn.Ast;

namespace Part002Example
{
    /// <summary>The host's editor: the editor control with the settings the language asks it for.</summary>
    public class ScriptEditor : SyntaxEditor, ILanguageSettingsInterface
    {
        /// <summary>
        /// Starts at eSmart; PrintParse switches it between eSmart and eSimple to compare the
        /// indent each mode gives.
        /// </summary>
        public eSmartIndentMode SmartIndentMode { get; set; } = eSmartIndentMode.eSmart;
    }

    public static class Program
    {
        /// <summary>
        /// Part002Example script.vbs [diadem|sud|freecom|simple] [--dump | --parse | --utils call args...]
        /// Shows the script in an editor with the language attached; with --dump prints each token and its style instead,
        /// with --parse its syntax errors, outlining and smart indents, with --utils the result of a host's editing call.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: Part002Example <script.vbs> [diadem|sud|freecom|simple] [--dump | --parse | --utils " + UtilsCalls + "]");
                return 1;
            }
            // The language is the second argument unless that argument is an option, so
            // "script.vbs --parse" uses diadem. Unknown names also fall back to diadem in
            // CreateLanguage.
            string kind = args.Length > 1 && !args[1].StartsWith("--") ? args[1].ToLowerInvariant() : "diadem";
            bool dump = Array.IndexOf(args, "--dump") >= 0;

            ScriptEditor editor = new ScriptEditor { Dock = DockStyle.Fill };
            editor.Document = new ToSyntaxEditorDoc();
            LangAddOn.Language.Language language = CreateLanguage(kind);
            language.LoadLangAddOnInEditor(editor);
            editor.Document.LoadFile(args[0]);

            // The options are checked in this order, so --dump wins over --parse and --parse over
            // --utils; the window opens only when none is given.
            if (dump)
            {
                Dump(editor);
                return 0;
            }
            if (Array.IndexOf(args, "--parse") >= 0)
            {
                PrintParse(editor);
                return 0;
            }
            if (Array.IndexOf(args, "--utils") >= 0)
                return RunUtils(editor, args, Array.IndexOf(args, "--utils") + 1);
            Form form = new Form { Text = Path.GetFileName(args[0]) + " - " + kind, Width = 900, Height = 650 };
            form.Controls.Add(editor);
            Application.Run(form);
            return 0;
        }

        private static LangAddOn.Language.Language CreateLanguage(string kind)
        {
            switch (kind)
            {
                case "sud": return new LanguageVBSAddonDIAdemSUD(LanguageVBSAddonDIAdemSUD.CONST_LANGKEY_DIADEM_SUD);
                case "freecom": return new LanguageVBSAddonFreeCom(LanguageVBSAddonFreeCom.CONST_LANGKEY_FREECOM);
                case "simple": return new LanguageSimple("Simple");
                default: return new LanguageVBSAddonDIAdem();
            }
        }

        /// <summary>Prints line:column, token kind, style and text of each token but blanks.</summary>
        private static void Dump(SyntaxEditor editor)
        {
            Document document = editor.Document;
            SyntaxLanguage language = document.Language;
            Console.WriteLine("language: " + (language != null ? language.GetType().Name : "(none)") + ", tokens: " + document.Tokens.Count);
            foreach (IToken token in document.Tokens)
            {
                if (token.IsWhitespace || token.Length == 0) continue;
                HighlightingStyle style = language != null ? language.GetHighlightingStyle(token) : null;
                DocumentPosition position = document.OffsetToPosition(token.StartOffset);
                // Line and column are printed from 1. The style column shows the style key, with
                // the color name appended when one is set, or "-" when there is no language.
                Console.WriteLine("{0,4}:{1,-3} {2,-22} {3,-20} {4}", position.Line + 1, position.Character + 1, token.Key,
                    style != null ? style.Key + (style.ForeColor.IsEmpty ? "" : "/" + style.ForeColor.Name) : "-",
                    document.GetTokenText(token));
            }
        }

        private static string Position(Document document, int offset)
        {
            DocumentPosition position = document.OffsetToPosition(offset);
            return (position.Line + 1) + ":" + (position.Character + 1);
        }

        /// <summary>Prints the syntax errors, the outlining nodes, and the indent a new line after each line gets (smart, simple).</summary>
        private static void PrintParse(ScriptEditor editor)
        {
            Document document = editor.Document;
            // When the parse data is missing or of another type, only the language name is
            // printed.
            VBSCompilationUnit unit = document.SemanticParseData as VBSCompilationUnit;
            if (unit == null)
            {
                Console.WriteLine("not parsed (language: " + (document.Language != null ? document.Language.GetType().Name : "none") + ")");
                return;
            }
            Console.WriteLine("syntax errors: " + unit.SyntaxErrors.Count);
            foreach (SyntaxError error in unit.SyntaxErrors)
                Console.WriteLine("  " + Position(document, error.TextRange.StartOffset) + " " + error.Message);
            Console.WriteLine("outlining:");
            foreach (OutliningNode node in document.OutliningNodes)
                Console.WriteLine("  " + Position(document, node.StartOffset) + "-" + Position(document, node.EndOffset) + " " + node.CollapsedText);
            Console.WriteLine("indent of a new line after each line (smart, simple):");
            string text = document.Text;
            // The count is taken once from the original text, since the loop inserts lines on each
            // pass.
            int lines = document.Lines.Count;
            for (int line = 0; line < lines; line++)
            {
                string indents = "";
                foreach (eSmartIndentMode mode in new[] { eSmartIndentMode.eSmart, eSmartIndentMode.eSimple })
                {
                    // The original text comes back before each pass, so every measurement starts
                    // from the unchanged script rather than one holding earlier breaks.
                    document.Text = text;
                    editor.SmartIndentMode = mode;
                    editor.Caret.Offset = document.Lines[line].EndOffset;
                    // The break goes at the end of the line, and the leading whitespace of the new
                    // line below is counted, so a new line of four spaces gives 4.
                    editor.InsertLineBreak();
                    string newLine = document.Lines[line + 1].Text;
                    indents += " " + (newLine.Length - newLine.TrimStart().Length);
                }
                Console.WriteLine("  " + (line + 1) + ":" + indents);
            }
            // Leaves the document as it was loaded.
            document.Text = text;
        }

        private const string UtilsCalls = "list | goto F | select F | rename F G | delete F | mark F | addarg F value | gotoline N | delmarked";

        /// <summary>Runs one of the host's script-editing calls (LanguageUtils), then prints its result, the caret and selection, and the script.</summary>
        private static int RunUtils(ScriptEditor editor, string[] args, int index)
        {
            // The language attached in Main is cast to a VBS language for these calls.
            LanguageUtils utils = new LanguageUtils(editor, (VBSSyntaxLanguage)editor.Document.Language);
            string call = index < args.Length ? args[index] : "list";
            // arg(n) is the nth word after the call name, or "" when missing: for "--utils rename
            // F", arg(1) is "F" and arg(2) is "".
            Func<int, string> arg = n => index + n < args.Length ? args[index + n] : "";
            object result;
            switch (call)
            {
                case "list": result = string.Join(", ", utils.GetGlobalFunctionList()); break;
                case "goto": result = utils.GotoGlobalFunction(arg(1)); break;
                case "select": result = utils.SelectGlobalFunction(arg(1)); break;
                case "rename": result = utils.RenameGlobalFunction(arg(1), arg(2), 0, true); break;
                case "delete": result = utils.DeleteGlobalFunction(arg(1)); break;
                case "mark": result = utils.MarkGlobalFunctionWithSpecialComment(arg(1)); break;
                case "addarg": result = utils.AddGlobalFucntionCallsNewFirstParameter(arg(1), arg(2)); break;
                // The line number is given counting from 1 and passed on counting from 0.
                case "gotoline": result = LanguageUtils.GotoLine(editor, int.Parse(arg(1)) - 1, false); break;
                case "delmarked": result = utils.DeleteLinesWithSpecialComment(); break;
                default:
                    Console.Error.WriteLine("calls: " + UtilsCalls);
                    return 1;
            }
            Document document = editor.Document;
            Selection selection = editor.SelectedView.Selection;
            // The result, caret and selection are printed 1-based, followed by the whole script as
            // it stands after the call.
            Console.WriteLine(call + ": " + result + "; caret " + Position(document, editor.Caret.Offset)
                + ", selection " + Position(document, selection.FirstOffset) + "-" + Position(document, selection.LastOffset));
            Console.WriteLine(document.Text);
            return 0;
        }
    }
}
