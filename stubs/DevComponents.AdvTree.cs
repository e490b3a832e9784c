// Stand-in for DevComponents AdvTree and DevComponents.Editors, which no package serves: the tree, its nodes
// and the combo item that the main-window files call, over the WinForms TreeView.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public class AdvTree : TreeView, ISupportInitialize
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public string LicenseKey { get; set; }
        public NodeConnector NodesConnector { get; set; }
        public ElementStyle NodeStyle { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class Node : TreeNode
    {
        public Node() : this("") { }

        public Node(string text) : base(text)
        {
            Cells.Add(new Cell(text));
        }

        /// <summary>The node's cells; the first holds the text the node was made with.</summary>
        public List<Cell> Cells { get; } = new List<Cell>();

        /// <summary>Expands or collapses the node (a node not yet in a tree expands once it is shown).</summary>
        public bool Expanded
        {
            get { return IsExpanded; }
            set
            {
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }
    }

    public class AdvTreeNodeCancelEventArgs : CancelEventArgs
    {
        public AdvTreeNodeCancelEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; }
    }

    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);

    public class Cell
    {
        public Cell(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }
}

namespace DevComponents.Editors
{
    public enum eHorizontalAlignment { Left, Center, Right }

    /// <summary>An item of a ComboBoxEx; the list shows its Text.</summary>
    public class ComboItem
    {
        public string Text { get; set; }

        public override string ToString() => Text;
    }
}
