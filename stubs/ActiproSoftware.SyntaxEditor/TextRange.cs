// Stands in for the editor control's text range type.
namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>A range of document offsets [StartOffset, EndOffset).</summary>
    public struct TextRange
    {
        private readonly int startOffset;
        private readonly int endOffset;

        /// <summary>The range that marks "no position".</summary>
        public static readonly TextRange Deleted = new TextRange(-1, -1);

        public TextRange(int offset) : this(offset, offset) { }

        public TextRange(int startOffset, int endOffset)
        {
            this.startOffset = startOffset;
            this.endOffset = endOffset;
        }

        public bool IsDeleted { get { return startOffset == -1 && endOffset == -1; } }
        public int StartOffset { get { return startOffset; } }
        public int EndOffset { get { return endOffset; } }
        public int Length { get { return endOffset - startOffset; } }
        public int FirstOffset { get { return System.Math.Min(startOffset, endOffset); } }
        public int LastOffset { get { return System.Math.Max(startOffset, endOffset); } }

        public bool Contains(int offset) { return offset >= FirstOffset && offset < LastOffset; }

        public static bool operator ==(TextRange a, TextRange b) { return a.startOffset == b.startOffset && a.endOffset == b.endOffset; }
        public static bool operator !=(TextRange a, TextRange b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is TextRange && this == (TextRange)obj; }
        public override int GetHashCode() { return startOffset * 397 ^ endOffset; }
        public override string ToString() { return "[" + startOffset + "," + endOffset + ")"; }
    }
}
