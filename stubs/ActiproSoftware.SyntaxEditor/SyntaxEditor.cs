// Stands in for the editor control: shows a document plainly and hands typing, hover and indent events to its language.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor.Commands
{
    /// <summary>The command of a character typed by the user.</summary>
    public class TypingCommand
    {
        public TypingCommand(char keyChar) { KeyChar = keyChar; }
        public char KeyChar { get; private set; }
    }
}

namespace ActiproSoftware.SyntaxEditor
{
    using ActiproSoftware.SyntaxEditor.Commands;

    public class KeyTypedEventArgs : EventArgs
    {
        public KeyTypedEventArgs(object command, char keyChar)
        {
            Command = command;
            KeyChar = keyChar;
        }

        public object Command { get; private set; }
        public char KeyChar { get; private set; }
    }

    public class SmartIndentEventArgs : EventArgs
    {
        public SmartIndentEventArgs(int indentAmount) { IndentAmount = indentAmount; }
        public int IndentAmount { get; set; }
    }

    public class HitTestResult
    {
        public HitTestResult(int offset, IToken token)
        {
            Offset = offset;
            Token = token;
        }

        public int Offset { get; private set; }
        public IToken Token { get; private set; }
    }

    public class EditorViewMouseEventArgs : EventArgs
    {
        public EditorViewMouseEventArgs(HitTestResult hitTestResult) { HitTestResult = hitTestResult; }
        public HitTestResult HitTestResult { get; private set; }
        public string ToolTipText { get; set; }
    }

    public class Caret
    {
        private readonly SyntaxEditor editor;
        private int offset;

        internal Caret(SyntaxEditor editor) { this.editor = editor; }

        public int Offset
        {
            get { return offset; }
            set
            {
                offset = Math.Max(0, Math.Min(value, editor.Document.Length));
                editor.SelectedView.Selection.StartOffset = offset;
                editor.SelectedView.Selection.EndOffset = offset;
                editor.Invalidate();
            }
        }
    }

    public class Selection
    {
        public bool IsReadOnly { get; set; }
        public int StartOffset { get; set; }
        public int EndOffset { get; set; }
        public int FirstOffset { get { return Math.Min(StartOffset, EndOffset); } }
        public int LastOffset { get { return Math.Max(StartOffset, EndOffset); } }
        public bool IsNormalized { get { return StartOffset <= EndOffset; } }
        public TextRange TextRange { get { return new TextRange(StartOffset, EndOffset); } }
    }

    /// <summary>The view of the editor: selection, caret token, lines and their places.</summary>
    public class EditorView
    {
        private readonly SyntaxEditor editor;

        internal EditorView(SyntaxEditor editor)
        {
            this.editor = editor;
            Selection = new Selection();
        }

        public Selection Selection { get; private set; }

        /// <summary>The display lines (one per document line here).</summary>
        public DocumentLineCollection DisplayLines { get { return editor.Document.Lines; } }

        public int FirstVisibleLineIndex { get; set; }

        public int VisibleDisplayLineCount { get { return Math.Max(1, editor.ClientSize.Height / editor.LineHeight); } }

        /// <summary>The token just before the caret (the one being typed).</summary>
        public IToken GetCurrentToken()
        {
            int offset = editor.Caret.Offset;
            return editor.Document.Tokens.GetTokenAtOffset(offset > 0 ? offset - 1 : 0);
        }

        public Rectangle GetCharacterBounds(int offset)
        {
            return new Rectangle(editor.GetCharacterLocation(offset), new Size((int)editor.CharWidth, editor.LineHeight));
        }

        /// <summary>Puts the comment delimiter before each line of the selection.</summary>
        public void CommentLines(string commentDelimiter)
        {
            Document document = editor.Document;
            int first = document.OffsetToPosition(Selection.FirstOffset).Line;
            int last = document.OffsetToPosition(Selection.LastOffset).Line;
            for (int line = last; line >= first; line--)
                document.InsertText(DocumentModificationType.Typing, document.PositionToOffset(new DocumentPosition(line, 0)), commentDelimiter);
        }

        public void GoToLine(int lineIndex) { GoToLine(lineIndex, 0); }

        public void GoToLine(int lineIndex, int visibleLinesAbove)
        {
            editor.Caret.Offset = editor.Document.PositionToOffset(new DocumentPosition(lineIndex, 0));
            FirstVisibleLineIndex = Math.Max(0, lineIndex - visibleLinesAbove);
            editor.Invalidate();
        }
    }

    /// <summary>
    /// A plain text editor control. Typed characters (<see cref="TypeText"/>, or the keyboard) go into the document and are
    /// handed to the language as key-typed events; Enter asks the language for the indent; hovering asks it for a tool tip;
    /// Ctrl+J and Ctrl+Space ask it for the member list and word completion.
    /// </summary>
    public class SyntaxEditor : Control
    {
        private Document document;
        private readonly ToolTip toolTip = new ToolTip();
        private readonly ListBox memberListBox = new ListBox();
        private readonly Label infoLabel = new Label();
        private readonly Timer hoverTimer = new Timer { Interval = SystemInformation.MouseHoverTime };
        private Point hoverPoint;

        public SyntaxEditor()
        {
            Font = new Font(FontFamily.GenericMonospace, 10f);
            BackColor = Color.White;
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            SelectedView = new EditorView(this);
            Caret = new Caret(this);
            IntelliPrompt = new IntelliPrompt(this);
            Document = new Document();
            hoverTimer.Tick += delegate { OnMouseHover(EventArgs.Empty); };
            memberListBox.Visible = false;
            memberListBox.Width = 250;
            memberListBox.Height = 120;
            memberListBox.DoubleClick += delegate { IntelliPrompt.MemberList.Commit(); };
            memberListBox.SelectedIndexChanged += delegate
            {
                if (memberListBox.SelectedItem != IntelliPrompt.MemberList.SelectedItem)
                    IntelliPrompt.MemberList.SelectedItem = memberListBox.SelectedItem as IntelliPromptMemberListItem;
            };
            infoLabel.Visible = false;
            infoLabel.AutoSize = true;
            infoLabel.BackColor = SystemColors.Info;
            infoLabel.BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(memberListBox);
            Controls.Add(infoLabel);
        }

        public Document Document
        {
            get { return document; }
            set
            {
                if (document != null) document.TextChanged -= OnDocumentTextChanged;
                document = value ?? new Document();
                document.TextChanged += OnDocumentTextChanged;
                Invalidate();
            }
        }

        public Caret Caret { get; private set; }
        public EditorView SelectedView { get; private set; }
        public IntelliPrompt IntelliPrompt { get; private set; }

        internal int LineHeight { get { return Math.Max(1, Font.Height); } }
        internal float CharWidth
        {
            get { return Math.Max(1f, TextRenderer.MeasureText(new string('x', 40), Font, Size.Empty, TextFormatFlags.NoPadding).Width / 40f); }
        }

        internal Point GetCharacterLocation(int offset)
        {
            DocumentPosition position = Document.OffsetToPosition(offset);
            return new Point(2 + (int)(position.Character * CharWidth), (position.Line - SelectedView.FirstVisibleLineIndex) * LineHeight);
        }

        /// <summary>Types the characters one by one at the caret, as the keyboard does.</summary>
        public void TypeText(string text)
        {
            foreach (char c in text)
                TypeCharacter(c);
        }

        private void TypeCharacter(char c)
        {
            Selection selection = SelectedView.Selection;
            if (selection.IsReadOnly) return;
            if (c == '\n' || c == '\r')
            {
                InsertLineBreak();
                return;
            }
            int offset = selection.FirstOffset;
            Document.ReplaceText(DocumentModificationType.Typing, new TextRange(offset, selection.LastOffset), c.ToString());
            Caret.Offset = offset + 1;
            if (IntelliPrompt.MemberList.Visible && !(char.IsLetterOrDigit(c) || c == '_'))
                IntelliPrompt.MemberList.Abort();
            RaiseKeyTyped(c);
            IntelliPrompt.ParameterInfo.UpdateParameterIndex();
        }

        /// <summary>Breaks the line at the caret and indents the new line by what the language's smart indent gives.</summary>
        public void InsertLineBreak()
        {
            int offset = SelectedView.Selection.FirstOffset;
            Document.ReplaceText(DocumentModificationType.Typing, new TextRange(offset, SelectedView.Selection.LastOffset), "\r\n");
            Caret.Offset = offset + 2;
            IntelliPrompt.MemberList.Abort();
            SmartIndentEventArgs e = new SmartIndentEventArgs(0);
            if (Document.Language != null) Document.Language.OnSyntaxEditorSmartIndent(this, e);
            if (e.IndentAmount > 0)
            {
                Document.InsertText(DocumentModificationType.Typing, Caret.Offset, new string(' ', e.IndentAmount));
                Caret.Offset = Caret.Offset + e.IndentAmount;
            }
            RaiseKeyTyped('\r');
        }

        /// <summary>Hands a typed character to the language.</summary>
        public void RaiseKeyTyped(char c)
        {
            if (Document.Language != null)
                Document.Language.OnSyntaxEditorKeyTyped(this, new KeyTypedEventArgs(new TypingCommand(c), c));
        }

        /// <summary>Asks the language for the tool tip of the token at <paramref name="offset"/>, as hovering does.</summary>
        public string RaiseViewMouseHover(int offset)
        {
            EditorViewMouseEventArgs e = new EditorViewMouseEventArgs(new HitTestResult(offset, Document.Tokens.GetTokenAtOffset(offset)));
            if (Document.Language != null) Document.Language.OnSyntaxEditorViewMouseHover(this, e);
            return e.ToolTipText;
        }

        private void OnDocumentTextChanged(object sender, EventArgs e)
        {
            if (Caret.Offset > Document.Length) Caret.Offset = Document.Length;
            Invalidate();
        }

        internal void UpdatePopups()
        {
            IntelliPromptMemberList list = IntelliPrompt.MemberList;
            memberListBox.Visible = list.Visible;
            if (list.Visible)
            {
                memberListBox.BeginUpdate();
                memberListBox.Items.Clear();
                foreach (IntelliPromptMemberListItem item in list) memberListBox.Items.Add(item);
                memberListBox.EndUpdate();
                memberListBox.SelectedItem = list.SelectedItem;
                Point p = GetCharacterLocation(Caret.Offset);
                memberListBox.Location = new Point(p.X, p.Y + LineHeight);
            }
            string info = null;
            int offset = Caret.Offset;
            if (list.Visible && list.SelectedItem != null && list.SelectedItem.Description != null) info = list.SelectedItem.Description;
            else if (IntelliPrompt.ParameterInfo.Visible) info = IntelliPrompt.ParameterInfo.SelectedText;
            else if (IntelliPrompt.QuickInfo.Visible) { info = IntelliPrompt.QuickInfo.Text; offset = IntelliPrompt.QuickInfo.Offset; }
            infoLabel.Visible = info != null;
            if (info != null)
            {
                infoLabel.Text = IntelliPrompt.MarkupToText(info);
                Point p = GetCharacterLocation(offset);
                infoLabel.Location = list.Visible ? new Point(memberListBox.Right + 2, memberListBox.Top) : new Point(p.X, p.Y + LineHeight);
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return (keyData & Keys.KeyCode) == Keys.Up || (keyData & Keys.KeyCode) == Keys.Down || (keyData & Keys.KeyCode) == Keys.Left
                || (keyData & Keys.KeyCode) == Keys.Right || (keyData & Keys.KeyCode) == Keys.Tab || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            SyntaxLanguage language = Document.Language;
            IntelliPromptMemberList list = IntelliPrompt.MemberList;
            e.Handled = true;
            if (e.Control && e.KeyCode == Keys.J && language != null) language.ShowIntelliPromptMemberList(this);
            else if (e.Control && e.KeyCode == Keys.Space && language != null) language.IntelliPromptCompleteWord(this);
            else if (list.Visible && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && list.Count > 0)
            {
                int index = Math.Max(0, Math.Min(list.Count - 1, IndexOf(list, list.SelectedItem) + (e.KeyCode == Keys.Down ? 1 : -1)));
                list.SelectedItem = list[index];
            }
            else if (list.Visible && (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)) { list.Commit(); e.SuppressKeyPress = true; }
            else if (e.KeyCode == Keys.Escape) { list.Abort(); IntelliPrompt.ParameterInfo.Hide(); IntelliPrompt.QuickInfo.Hide(); }
            else if (e.KeyCode == Keys.Left) Caret.Offset = Caret.Offset - 1;
            else if (e.KeyCode == Keys.Right) Caret.Offset = Caret.Offset + 1;
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) MoveLine(e.KeyCode == Keys.Up ? -1 : 1);
            else if (e.KeyCode == Keys.Back && Caret.Offset > 0)
            {
                int offset = Caret.Offset - 1;
                Document.DeleteText(DocumentModificationType.Typing, new TextRange(offset, offset + 1));
                Caret.Offset = offset;
            }
            else if (e.KeyCode == Keys.Delete && Caret.Offset < Document.Length)
                Document.DeleteText(DocumentModificationType.Typing, new TextRange(Caret.Offset, Caret.Offset + 1));
            else e.Handled = false;
            if (e.Handled && e.KeyCode != Keys.Enter) e.SuppressKeyPress = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.KeyChar == '\r' || e.KeyChar >= ' ' || e.KeyChar == '\t') TypeCharacter(e.KeyChar);
            e.Handled = true;
        }

        private void MoveLine(int delta)
        {
            DocumentPosition position = Document.OffsetToPosition(Caret.Offset);
            Caret.Offset = Document.PositionToOffset(new DocumentPosition(Math.Max(0, position.Line + delta), position.Character));
        }

        private static int IndexOf(IntelliPromptMemberList list, IntelliPromptMemberListItem item)
        {
            for (int i = 0; i < list.Count; i++)
                if (list[i] == item) return i;
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            Caret.Offset = HitTest(e.Location);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            hoverTimer.Stop();
            hoverPoint = PointToClient(MousePosition);
            string text = RaiseViewMouseHover(HitTest(hoverPoint));
            if (!string.IsNullOrEmpty(text)) toolTip.Show(IntelliPrompt.MarkupToText(text), this, hoverPoint, 5000);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Location != hoverPoint) { hoverTimer.Stop(); hoverTimer.Start(); }   // the pointer's next rest is hovered too
            if (IntelliPrompt.QuickInfo.Visible && IntelliPrompt.QuickInfo.HideOnMouseMove) IntelliPrompt.QuickInfo.Hide();
        }

        private int HitTest(Point point)
        {
            int line = SelectedView.FirstVisibleLineIndex + Math.Max(0, point.Y) / LineHeight;
            int character = Math.Max(0, (int)((point.X - 2 + CharWidth / 2) / CharWidth));
            return Document.PositionToOffset(new DocumentPosition(line, character));
        }

        /// <summary>Draws each token in its language's style.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // This stub draws only the token text in its style's fore color and a caret line when
            // focused. The real control also draws the selection highlight, background colors and
            // scroll bars, so nothing selected shows here.
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            SyntaxLanguage language = Document.Language;
            string text = Document.Text;
            foreach (IToken token in Document.Tokens)
            {
                if (token.Length == 0) continue;
                HighlightingStyle style = language != null ? language.GetHighlightingStyle(token) : null;
                Color color = style != null && !style.ForeColor.IsEmpty ? style.ForeColor : ForeColor;
                int start = token.StartOffset;
                foreach (string part in text.Substring(start, token.Length).Split('\n'))
                {
                    string shown = part.TrimEnd('\r').Replace("\t", "    ");
                    if (shown.Length > 0)
                    {
                        Point p = GetCharacterLocation(start);
                        if (p.Y > -LineHeight && p.Y < ClientSize.Height)
                            TextRenderer.DrawText(g, shown, Font, p, color, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                    }
                    start += part.Length + 1;
                }
            }
            if (Focused)
            {
                Point caret = GetCharacterLocation(Caret.Offset);
                g.DrawLine(Pens.Black, caret.X, caret.Y, caret.X, caret.Y + LineHeight);
            }
        }
    }
}
