// Stand-in for the PELSALIA property-pane library (PELSALIA.Windows.Forms), which is not served
// anywhere: only the members GalriNix calls, written from its callers (CSettingsUI).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PELSALIA.Windows.Forms
{
    /// <summary>
    /// The child nodes of a PropertyTree (its top level) or of a PaneNode. Adding a pane makes
    /// a node for it and shows it in the tree.
    /// </summary>
    public class PaneNodeCollection : IEnumerable
    {
        private List<PaneNode> list = new List<PaneNode>();
        private PaneNode owner;
        private PropertyTree tree;

        internal PaneNodeCollection(PaneNode owner)
        {
            this.owner = owner;
        }

        internal PaneNodeCollection(PropertyTree tree)
        {
            this.tree = tree;
        }

        /// <summary>
        /// Number of nodes.
        /// </summary>
        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>
        /// The node at index.
        /// </summary>
        public PaneNode this[int index]
        {
            get { return list[index]; }
        }

        private PropertyTree Tree
        {
            get { return tree != null ? tree : (owner != null ? owner.PropertyTree : null); }
        }

        private TreeNodeCollection TreeNodes
        {
            get
            {
                if (owner != null)
                    return owner.TreeNode.Nodes;
                return tree.NavigationTree.Nodes;
            }
        }

        /// <summary>
        /// Adds a pane as a new node at the end and returns the node.
        /// </summary>
        public PaneNode Add(PropertyPane pane)
        {
            PaneNode node = pane.PaneNodeInternal;
            if (node == null || node.PropertyPane != pane)
            {
                node = new PaneNode(pane);
                pane.PaneNodeInternal = node;
            }
            else
            {
                node.Detach();
            }
            list.Add(node);
            node.Attach(owner, Tree);
            TreeNodes.Add(node.TreeNode);
            return node;
        }

        /// <summary>
        /// Removes a node (and its children) from the collection and the tree.
        /// </summary>
        public void Remove(PaneNode node)
        {
            if (list.Remove(node))
            {
                PropertyTree t = Tree;
                if (t != null && t.SelectedPaneNode == node)
                    t.SelectedPaneNode = null;
                node.Detach();
            }
        }

        /// <summary>
        /// Index of the node, or -1.
        /// </summary>
        public int IndexOf(PaneNode node)
        {
            return list.IndexOf(node);
        }

        /// <summary>
        /// Enumerates the nodes.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
