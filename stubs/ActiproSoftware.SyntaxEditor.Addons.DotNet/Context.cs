// Stands in for the editor control's .NET-language add-on: an item of a code context (a name or literal before the caret).
using ActiproSoftware.SyntaxEditor;

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Context
{
    public enum DotNetContextItemType
    {
        Unknown = 0,
        Number = 3,
        String = 12,
    }

    public class DotNetContextItem
    {
        public DotNetContextItem(DotNetContextItemType type, TextRange textRange, string text)
        {
            Type = type;
            TextRange = textRange;
            Text = text;
        }

        public DotNetContextItemType Type { get; set; }
        public TextRange TextRange { get; set; }
        public string Text { get; set; }
    }
}
