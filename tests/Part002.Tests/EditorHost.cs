using ActiproSoftware.SyntaxEditor;
using LangAddOn.Interfaces;
using LangAddOn.Language;
using LangAddOn.SyntaxDocument;
using Xunit;

// The editor is a WinForms control: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Part002.Tests
{
    /// <summary>The host's part: its editor with the settings the language asks for.</summary>
    public class HostEditor : SyntaxEditor, ILanguageSettingsInterface
    {
        public eSmartIndentMode SmartIndentMode { get; set; } = eSmartIndentMode.eSmart;

        /// <summary>An editor with a host document, the language attached and the text loaded.</summary>
        public static HostEditor Open(Language language, string text)
        {
            HostEditor editor = new HostEditor();
            editor.Document = new ToSyntaxEditorDoc();
            language.LoadLangAddOnInEditor(editor);
            editor.Document.Text = text;
            return editor;
        }

        public static HostEditor Open(string text) { return Open(new LanguageVBSAddonDIAdem(), text); }

        /// <summary>The token starting at the first occurrence of <paramref name="text"/>.</summary>
        public IToken TokenAt(string text)
        {
            return Document.Tokens.GetTokenAtOffset(Document.Text.IndexOf(text));
        }
    }
}
