// Stands in for the editor control's highlighting styles.
using System.Collections;
using System.Drawing;

namespace ActiproSoftware.ComponentModel
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False,
    }
}

namespace ActiproSoftware.SyntaxEditor
{
    using ActiproSoftware.ComponentModel;

    public enum HighlightingStyleLineStyle
    {
        Default,
        None,
        Solid,
        Dot,
        Wave,
    }

    /// <summary>How a token is drawn.</summary>
    public class HighlightingStyle
    {
        public HighlightingStyle(string key, string name, Color foreColor, Color backColor)
            : this(key, name, foreColor, backColor, DefaultableBoolean.Default, DefaultableBoolean.Default, HighlightingStyleLineStyle.Default) { }

        public HighlightingStyle(string key, string name, Color foreColor, Color backColor, DefaultableBoolean bold, DefaultableBoolean italic, HighlightingStyleLineStyle underlineStyle)
        {
            Key = key;
            Name = name;
            ForeColor = foreColor;
            BackColor = backColor;
            Bold = bold;
            Italic = italic;
            UnderlineStyle = underlineStyle;
        }

        public string Key { get; private set; }
        public string Name { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public HighlightingStyleLineStyle UnderlineStyle { get; set; }

        /// <summary>Copies the look (not the key) to <paramref name="target"/>.</summary>
        public void CopyTo(HighlightingStyle target)
        {
            target.Name = Name;
            target.ForeColor = ForeColor;
            target.BackColor = BackColor;
            target.Bold = Bold;
            target.Italic = Italic;
            target.UnderlineStyle = UnderlineStyle;
        }

        public override string ToString() { return Key; }
    }

    public class HighlightingStyleCollection : IEnumerable
    {
        private readonly ArrayList styles = new ArrayList();

        public HighlightingStyleCollection() { }

        public int Count { get { return styles.Count; } }

        public HighlightingStyle this[string key]
        {
            get
            {
                foreach (HighlightingStyle style in styles)
                    if (style.Key == key) return style;
                return null;
            }
        }

        public bool Contains(string key) { return this[key] != null; }

        public int Add(HighlightingStyle style)
        {
            HighlightingStyle old = this[style.Key];
            if (old != null) styles.Remove(old);
            return styles.Add(style);
        }

        protected void ClearCore() { styles.Clear(); }

        public IEnumerator GetEnumerator() { return styles.GetEnumerator(); }
    }
}
