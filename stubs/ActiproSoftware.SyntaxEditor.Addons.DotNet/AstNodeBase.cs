// Stands in for the editor control's .NET-language add-on: the base of syntax tree nodes and node lists.
using System;
using System.Collections;
using ActiproSoftware.SyntaxEditor;

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast
{
    /// <summary>A node of a syntax tree.</summary>
    public interface IAstNode
    {
        IAstNode ParentNode { get; set; }
        IAstNodeList ChildNodes { get; }
        int ChildNodeCount { get; }
        int StartOffset { get; }
        int EndOffset { get; }
        TextRange TextRange { get; }
        /// <summary>True when the offset lies in [StartOffset, EndOffset).</summary>
        bool Contains(int offset);
    }

    public interface IAstNodeList : IEnumerable
    {
        int Count { get; }
        IAstNode this[int index] { get; }
    }

    /// <summary>
    /// A list of nodes. A list that belongs to a parent node makes itself the parent of each node added;
    /// a list made with a null parent is a plain result list and leaves the nodes' parents alone.
    /// </summary>
    public class AstNodeList : IAstNodeList
    {
        private readonly ArrayList nodes = new ArrayList();
        private readonly IAstNode parentNode;

        public AstNodeList(IAstNode parentNode)
        {
            this.parentNode = parentNode;
        }

        public int Count { get { return nodes.Count; } }
        public IAstNode this[int index] { get { return (IAstNode)nodes[index]; } }

        public void Add(IAstNode node)
        {
            if (node == null) return;
            if (parentNode != null) node.ParentNode = parentNode;
            nodes.Add(node);
        }

        public bool Contains(IAstNode node) { return nodes.Contains(node); }
        public void Remove(IAstNode node) { nodes.Remove(node); }

        /// <summary>Sorts the nodes by start offset; nodes that start at the same offset keep their order.</summary>
        public void SortByStartOffset()
        {
            IAstNode[] array = ToArray();
            int[] order = new int[array.Length];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            Array.Sort(order, (a, b) => array[a].StartOffset != array[b].StartOffset ? array[a].StartOffset.CompareTo(array[b].StartOffset) : a.CompareTo(b));
            nodes.Clear();
            foreach (int i in order) nodes.Add(array[i]);
        }

        public IAstNode[] ToArray() { return (IAstNode[])nodes.ToArray(typeof(IAstNode)); }
        public IEnumerator GetEnumerator() { return nodes.GetEnumerator(); }
    }

    /// <summary>The base of all nodes: its text range, parent and child nodes.</summary>
    public abstract class AstNodeBase : IAstNode
    {
        private AstNodeList childNodes;

        protected AstNodeBase() : this(TextRange.Deleted) { }

        protected AstNodeBase(TextRange textRange)
        {
            StartOffset = textRange.StartOffset;
            EndOffset = textRange.EndOffset;
        }

        public IAstNode ParentNode { get; set; }

        public IAstNodeList ChildNodes
        {
            get
            {
                if (childNodes == null) childNodes = new AstNodeList(this);
                return childNodes;
            }
        }

        public int ChildNodeCount { get { return childNodes == null ? 0 : childNodes.Count; } }

        /// <summary>Adds a child node (it becomes this node's child).</summary>
        public void AddChild(IAstNode node) { ((AstNodeList)ChildNodes).Add(node); }

        public int StartOffset { get; set; }
        public int EndOffset { get; set; }

        public TextRange TextRange
        {
            get { return new TextRange(StartOffset, EndOffset); }
            set { StartOffset = value.StartOffset; EndOffset = value.EndOffset; }
        }

        /// <summary>The top node, found by walking up the parents.</summary>
        public IAstNode RootNode
        {
            get
            {
                IAstNode node = this;
                while (node.ParentNode != null) node = node.ParentNode;
                return node;
            }
        }

        public bool Contains(int offset) { return offset >= StartOffset && offset < EndOffset; }

        public virtual DotNetNodeType NodeType { get { return DotNetNodeType.None; } }

        /// <summary>The index of the node's image in a member list.</summary>
        public virtual int ImageIndex { get; set; }

        public override string ToString() { return GetType().Name + TextRange; }
    }
}
