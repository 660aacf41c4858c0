// Stands in for the editor control's IntelliPrompt pop-ups: they hold what the language puts in and show it plainly.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class IntelliPrompt
    {
        internal IntelliPrompt(SyntaxEditor editor)
        {
            MemberList = new IntelliPromptMemberList(editor);
            ParameterInfo = new IntelliPromptParameterInfo(editor);
            QuickInfo = new IntelliPromptQuickInfo(editor);
        }

        public IntelliPromptMemberList MemberList { get; private set; }
        public IntelliPromptParameterInfo ParameterInfo { get; private set; }
        public IntelliPromptQuickInfo QuickInfo { get; private set; }

        /// <summary>Escapes the characters that have a meaning in pop-up markup.</summary>
        public static string EscapeMarkupText(string text)
        {
            if (text == null) return null;
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>The plain text of pop-up markup (tags dropped, entities resolved, &lt;br/&gt; as line breaks).</summary>
        public static string MarkupToText(string markup)
        {
            if (markup == null) return null;
            string text = System.Text.RegularExpressions.Regex.Replace(markup, @"<br\s*/?>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            text = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", "");
            return text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
        }
    }

    public class IntelliPromptMemberListItem
    {
        public IntelliPromptMemberListItem(string text, int imageIndex)
        {
            Text = text;
            ImageIndex = imageIndex;
        }

        public string Text { get; private set; }
        public int ImageIndex { get; private set; }
        public object Tag { get; set; }
        public string Description { get; set; }
        public override string ToString() { return Text; }
    }

    /// <summary>The member list: items, the selected item and its description.</summary>
    public class IntelliPromptMemberList : IEnumerable
    {
        private readonly SyntaxEditor editor;
        private readonly ArrayList items = new ArrayList();
        private IntelliPromptMemberListItem selectedItem;

        internal IntelliPromptMemberList(SyntaxEditor editor) { this.editor = editor; }

        public bool Visible { get; private set; }
        public ImageList ImageList { get; set; }
        public bool Sorted { get; set; }
        public int Count { get { return items.Count; } }
        public IntelliPromptMemberListItem this[int index] { get { return (IntelliPromptMemberListItem)items[index]; } }

        /// <summary>The range of text the chosen item replaces (set by Show/CompleteWord).</summary>
        public TextRange TargetTextRange { get; private set; }

        /// <summary>The selected item; selecting one while shown asks the language for its description.</summary>
        public IntelliPromptMemberListItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                if (Visible && value != null && editor.Document.Language != null)
                    editor.Document.Language.OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(editor, EventArgs.Empty);
                editor.UpdatePopups();
            }
        }

        public void Clear()
        {
            items.Clear();
            selectedItem = null;
        }

        public void Add(IntelliPromptMemberListItem item) { items.Add(item); }

        public void AddRange(IntelliPromptMemberListItem[] newItems)
        {
            if (newItems != null) items.AddRange(newItems);
        }

        public void Show() { Show(editor.Caret.Offset, 0); }

        /// <summary>Shows the list for the text [offset, offset + length).</summary>
        public void Show(int offset, int length)
        {
            if (Sorted)
                items.Sort(new ItemComparer());
            TargetTextRange = new TextRange(offset, offset + length);
            Visible = true;
            editor.UpdatePopups();
        }

        /// <summary>
        /// Completes the word [offset, offset + length): one item starting with it is put in and true returned;
        /// otherwise the list is shown with the first match selected.
        /// </summary>
        public bool CompleteWord(int offset, int length)
        {
            string word = editor.Document.GetSubstring(new TextRange(offset, offset + length));
            ArrayList matches = new ArrayList();
            foreach (IntelliPromptMemberListItem item in items)
                if (item.Text.StartsWith(word, StringComparison.OrdinalIgnoreCase)) matches.Add(item);
            matches.Sort(new ItemComparer());
            if (matches.Count == 1)
            {
                Insert((IntelliPromptMemberListItem)matches[0], new TextRange(offset, offset + length));
                return true;
            }
            Show(offset, length);
            if (matches.Count > 0) SelectedItem = (IntelliPromptMemberListItem)matches[0];
            return false;
        }

        /// <summary>Puts the selected item's text in place of the typed word and closes the list.</summary>
        public void Commit()
        {
            if (Visible && selectedItem != null)
            {
                TextRange range = new TextRange(TargetTextRange.StartOffset, Math.Max(TargetTextRange.EndOffset, editor.Caret.Offset));
                Insert(selectedItem, range);
            }
            Abort();
        }

        public void Abort()
        {
            Visible = false;
            editor.UpdatePopups();
        }

        private void Insert(IntelliPromptMemberListItem item, TextRange range)
        {
            editor.Document.ReplaceText(DocumentModificationType.Typing, range, item.Text);
            editor.Caret.Offset = range.StartOffset + item.Text.Length;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        private class ItemComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                return string.Compare(((IntelliPromptMemberListItem)x).Text, ((IntelliPromptMemberListItem)y).Text, StringComparison.OrdinalIgnoreCase);
            }
        }
    }

    /// <summary>Parameter info: one text per entry, the selected entry and the argument the caret is in.</summary>
    public class IntelliPromptParameterInfo
    {
        private readonly SyntaxEditor editor;
        private int selectedIndex;

        internal IntelliPromptParameterInfo(SyntaxEditor editor)
        {
            this.editor = editor;
            Info = new ArrayList();
            CloseDelimiterCharacter = ')';
        }

        public bool Visible { get; private set; }
        public object Context { get; set; }
        public IList Info { get; private set; }
        public int ParameterIndex { get; private set; }
        public TextRange ValidTextRange { get; set; }
        public char CloseDelimiterCharacter { get; set; }
        public Rectangle Bounds { get; private set; }

        /// <summary>The entry of <see cref="Info"/> on show; changing it while shown tells the language.</summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                bool changed = selectedIndex != value;
                selectedIndex = value;
                if (changed && Visible && editor.Document.Language != null)
                    editor.Document.Language.OnSyntaxEditorIntelliPromptParameterInfoSelectedIndexChanged(editor, EventArgs.Empty);
                editor.UpdatePopups();
            }
        }

        public string SelectedText { get { return selectedIndex >= 0 && selectedIndex < Info.Count ? Info[selectedIndex] as string : null; } }

        public void MeasureAndResize(Point location)
        {
            Size size = TextRenderer.MeasureText(IntelliPrompt.MarkupToText(SelectedText) ?? string.Empty, editor.Font);
            Bounds = new Rectangle(location, size);
        }

        /// <summary>Shows the entries for the argument list starting at <paramref name="offset"/>.</summary>
        public void Show(int offset)
        {
            if (ValidTextRange.IsDeleted || ValidTextRange.EndOffset < offset)
                ValidTextRange = new TextRange(offset, editor.Document.Length);
            Visible = true;
            ParameterIndex = Math.Max(0, CountArguments(editor.Caret.Offset));
            if (Bounds.IsEmpty) MeasureAndResize(editor.GetCharacterLocation(offset));
            editor.UpdatePopups();
        }

        public void Hide()
        {
            Visible = false;
            editor.UpdatePopups();
        }

        /// <summary>
        /// Sets the argument index from the commas between the start of <see cref="ValidTextRange"/> and the caret;
        /// a change while shown tells the language. Once the caret leaves the argument list the info is hidden.
        /// </summary>
        public void UpdateParameterIndex()
        {
            int caret = editor.Caret.Offset;
            int index = caret < ValidTextRange.StartOffset ? -1 : CountArguments(caret);
            if (index < 0)
            {
                if (Visible) Hide();
                return;
            }
            bool changed = index != ParameterIndex;
            ParameterIndex = index;
            if (changed && Visible && editor.Document.Language != null)
                editor.Document.Language.OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(editor, EventArgs.Empty);
            editor.UpdatePopups();
        }

        /// <summary>Commas at the list's own depth between the list start and <paramref name="caret"/>; -1 once the list is closed.</summary>
        private int CountArguments(int caret)
        {
            string text = editor.Document.GetSubstring(new TextRange(ValidTextRange.StartOffset, caret));
            int depth = 0, commas = 0;
            bool inString = false;
            foreach (char c in text)
            {
                if (c == '"') inString = !inString;
                if (inString) continue;
                if (c == '(') depth++;
                else if (c == ')' || c == CloseDelimiterCharacter)
                {
                    if (depth == 0) return -1;
                    depth--;
                }
                else if (c == ',' && depth == 0) commas++;
                else if (c == '\n') return -1;
            }
            return commas;
        }
    }

    /// <summary>Quick info: a markup text shown at an offset.</summary>
    public class IntelliPromptQuickInfo
    {
        private readonly SyntaxEditor editor;

        internal IntelliPromptQuickInfo(SyntaxEditor editor) { this.editor = editor; }

        public bool Visible { get; private set; }
        public bool HideOnMouseMove { get; set; }
        public int Offset { get; private set; }
        public string Text { get; private set; }

        public void Show(int offset, string markupText)
        {
            Offset = offset;
            Text = markupText;
            Visible = true;
            editor.UpdatePopups();
        }

        public void Hide()
        {
            Visible = false;
            editor.UpdatePopups();
        }
    }
}
