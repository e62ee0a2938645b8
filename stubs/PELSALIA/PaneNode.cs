// Stand-in for the PELSALIA property-pane library (PELSALIA.Windows.Forms), which is not served
// anywhere: only the members GalriNix calls, written from its callers (CSettingsUI).
using System;
using System.Windows.Forms;

namespace PELSALIA.Windows.Forms
{
    /// <summary>
    /// A node of a PropertyTree: one pane and its child nodes. Each node keeps the TreeNode
    /// that shows it in the tree's navigation list.
    /// </summary>
    public class PaneNode
    {
        private PropertyPane propertyPane;
        private PaneNodeCollection paneNodes;
        private TreeNode treeNode;
        private PaneNode parent;
        private PropertyTree propertyTree;

        internal PaneNode(PropertyPane pane)
        {
            propertyPane = pane;
            paneNodes = new PaneNodeCollection(this);
            treeNode = new TreeNode();
            treeNode.Tag = this;
            UpdateTreeNode();
        }

        /// <summary>
        /// Text of the node: the pane's Text.
        /// </summary>
        public string Text
        {
            get { return propertyPane != null ? propertyPane.Text : treeNode.Text; }
            set
            {
                if (propertyPane != null)
                    propertyPane.Text = value;
                treeNode.Text = value;
            }
        }

        /// <summary>
        /// The pane shown when this node is selected.
        /// </summary>
        public PropertyPane PropertyPane
        {
            get { return propertyPane; }
        }

        /// <summary>
        /// Child nodes.
        /// </summary>
        public PaneNodeCollection PaneNodes
        {
            get { return paneNodes; }
        }

        /// <summary>
        /// Parent node; null for a node at the top of the tree.
        /// </summary>
        public PaneNode Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// The tree showing this node; null while detached.
        /// </summary>
        public PropertyTree PropertyTree
        {
            get { return propertyTree; }
        }

        internal TreeNode TreeNode
        {
            get { return treeNode; }
        }

        internal void Attach(PaneNode parentNode, PropertyTree tree)
        {
            parent = parentNode;
            SetTree(tree);
        }

        internal void Detach()
        {
            parent = null;
            SetTree(null);
            if (treeNode.Parent != null || treeNode.TreeView != null)
                treeNode.Remove();
        }

        private void SetTree(PropertyTree tree)
        {
            propertyTree = tree;
            foreach (PaneNode child in paneNodes)
                child.SetTree(tree);
        }

        internal void UpdateTreeNode()
        {
            if (propertyPane == null)
                return;
            if (treeNode.Text != propertyPane.Text)
                treeNode.Text = propertyPane.Text;
            treeNode.ImageIndex = propertyPane.ImageIndex;
            treeNode.SelectedImageIndex = propertyPane.SelectedImageIndex;
        }
    }
}
