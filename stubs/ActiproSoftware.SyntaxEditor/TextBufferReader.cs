// Stands in for the editor control's text readers.
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>Reads the characters of a text one by one.</summary>
    public interface ITextBufferReader
    {
        /// <summary>True while a look-ahead position is saved (see Push/Pop).</summary>
        bool HasStackEntries { get; }
        int Offset { get; set; }
        bool IsAtEnd { get; }
        int Length { get; }
        /// <summary>The next character, or '\0' at the end.</summary>
        char Peek();
        /// <summary>The character <paramref name="distance"/> ahead (1 = next), or '\0' past the end.</summary>
        char Peek(int distance);
        /// <summary>Reads the next character, or '\0' at the end.</summary>
        char Read();
        string GetSubstring(int offset, int length);
        /// <summary>Saves the current offset for a look-ahead.</summary>
        void Push();
        /// <summary>Returns to the offset saved by the last Push.</summary>
        void Pop();
    }

    public class StringTextBufferReader : ITextBufferReader
    {
        private readonly string text;
        private readonly Stack<int> stack = new Stack<int>();

        public StringTextBufferReader(string text, int offset, int lineIndex) : this(text, offset, lineIndex, 0) { }

        public StringTextBufferReader(string text, int offset, int lineIndex, int characterIndex)
        {
            this.text = text ?? string.Empty;
            Offset = offset;
            LineIndex = lineIndex;
            CharacterIndex = characterIndex;
        }

        public int LineIndex { get; private set; }
        public int CharacterIndex { get; private set; }
        public bool HasStackEntries { get { return stack.Count > 0; } }
        public int Offset { get; set; }
        public bool IsAtEnd { get { return Offset >= text.Length; } }
        public int Length { get { return text.Length; } }
        public char Peek() { return Peek(1); }
        public char Peek(int distance)
        {
            int index = Offset + distance - 1;
            return index >= 0 && index < text.Length ? text[index] : '\0';
        }
        public char Read()
        {
            if (IsAtEnd) return '\0';
            return text[Offset++];
        }
        public string GetSubstring(int offset, int length)
        {
            if (offset < 0) { length += offset; offset = 0; }
            if (offset > text.Length) return string.Empty;
            if (offset + length > text.Length) length = text.Length - offset;
            return length <= 0 ? string.Empty : text.Substring(offset, length);
        }
        public void Push() { stack.Push(Offset); }
        public void Pop() { Offset = stack.Pop(); }
    }
}
