// Stand-in for DevComponents AdvTree and DevComponents.Editors, which no package serves: the tree, its nodes
// and the combo item that the main-window files call, over the WinForms TreeView.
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
        public Node() { }

        public Node(string text) : base(text) { }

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
