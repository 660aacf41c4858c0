using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using LangAddOn.Interfaces;
using LangAddOn.Language;
using LangAddOn.SyntaxDocument;

namespace Part002Example
{
    /// <summary>The host's editor: the editor control with the settings the language asks it for.</summary>
    public class ScriptEditor : SyntaxEditor, ILanguageSettingsInterface
    {
        public eSmartIndentMode SmartIndentMode { get; set; } = eSmartIndentMode.eSmart;
    }

    public static class Program
    {
        /// <summary>
        /// Part002Example script.vbs [diadem|sud|freecom|simple] [--dump]
        /// Shows the script in an editor with the language attached; with --dump prints each token and its style instead.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: Part002Example <script.vbs> [diadem|sud|freecom|simple] [--dump]");
                return 1;
            }
            string kind = args.Length > 1 && !args[1].StartsWith("--") ? args[1].ToLowerInvariant() : "diadem";
            bool dump = Array.IndexOf(args, "--dump") >= 0;

            ScriptEditor editor = new ScriptEditor { Dock = DockStyle.Fill };
            editor.Document = new ToSyntaxEditorDoc();
            LangAddOn.Language.Language language = CreateLanguage(kind);
            language.LoadLangAddOnInEditor(editor);
            editor.Document.LoadFile(args[0]);

            if (dump)
            {
                Dump(editor);
                return 0;
            }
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
                Console.WriteLine("{0,4}:{1,-3} {2,-22} {3,-20} {4}", position.Line + 1, position.Character + 1, token.Key,
                    style != null ? style.Key + (style.ForeColor.IsEmpty ? "" : "/" + style.ForeColor.Name) : "-",
                    document.GetTokenText(token));
            }
        }
    }
}
