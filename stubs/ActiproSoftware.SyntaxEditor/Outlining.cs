// Stands in for the editor control's outlining: the collapsible nodes of a document.
using System.Collections;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>A collapsible range of a document, with the text shown while it is collapsed.</summary>
    public class OutliningNode
    {
        internal OutliningNode(Document document, TextRange textRange)
        {
            Document = document;
            TextRange = textRange;
        }

        public Document Document { get; private set; }
        public TextRange TextRange { get; private set; }
        public int StartOffset { get { return TextRange.StartOffset; } }
        public int EndOffset { get { return TextRange.EndOffset; } }
        public string CollapsedText { get; set; }
        public override string ToString() { return TextRange + " " + CollapsedText; }
    }

    public partial class Document
    {
        private readonly ArrayList outliningNodes = new ArrayList();

        /// <summary>The outlining nodes, ordered by start offset.</summary>
        public OutliningNode[] OutliningNodes { get { return (OutliningNode[])outliningNodes.ToArray(typeof(OutliningNode)); } }

        /// <summary>Removes all outlining nodes.</summary>
        public void ClearOutlining() { outliningNodes.Clear(); }

        /// <summary>Adds an outlining node; the language sets its collapsed text.</summary>
        public OutliningNode AddOutliningNode(TextRange textRange)
        {
            OutliningNode node = new OutliningNode(this, textRange);
            if (language != null) language.SetOutliningNodeCollapsedText(node);
            int index = 0;
            while (index < outliningNodes.Count && ((OutliningNode)outliningNodes[index]).StartOffset <= node.StartOffset) index++;
            outliningNodes.Insert(index, node);
            return node;
        }
    }

    public partial class SyntaxLanguage
    {
        /// <summary>Sets the text a collapsed node shows; by default nothing.</summary>
        public virtual void SetOutliningNodeCollapsedText(OutliningNode node) { }
    }
}
