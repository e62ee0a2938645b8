// Stand-in for the PELSALIA property-pane library (PELSALIA.Windows.Forms), which is not served
// anywhere: only the members GalriNix calls, written from its callers (CSettingsUI).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PELSALIA.Windows.Forms
{
    /// <summary>
    /// A page of a PropertyTree: a panel holding the controls of one category. Added to a
    /// PaneNodeCollection it gets its PaneNode, whose children are its sub-pages.
    /// </summary>
    [ToolboxItem(false)]
    public class PropertyPane : UserControl
    {
        private PaneNode paneNode;
        private int imageIndex = -1;
        private int selectedImageIndex = -1;

        /// <summary>
        /// Creates an empty pane.
        /// </summary>
        public PropertyPane()
        {
            this.AutoScroll = true;
        }

        /// <summary>
        /// The node this pane belongs to (set when the pane is added to a collection).
        /// </summary>
        [Browsable(false)]
        public PaneNode PaneNode
        {
            get { return paneNode; }
        }

        /// <summary>
        /// Settable node reference for the library and derived panes (a shared pane moves
        /// between nodes).
        /// </summary>
        protected internal PaneNode PaneNodeInternal
        {
            get { return paneNode; }
            set { paneNode = value; }
        }

        /// <summary>
        /// The child nodes (sub-pages) of this pane's node; empty and detached while the pane is
        /// in no tree.
        /// </summary>
        [Browsable(false)]
        public PaneNodeCollection PaneNodes
        {
            get
            {
                if (paneNode == null)
                    paneNode = new PaneNode(this);
                return paneNode.PaneNodes;
            }
        }

        /// <summary>
        /// Caption of the pane, shown as its node's text in the tree.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (paneNode != null)
                    paneNode.UpdateTreeNode();
            }
        }

        /// <summary>
        /// Image of the node in the tree's image list when not selected.
        /// </summary>
        [DefaultValue(-1)]
        public int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                imageIndex = value;
                if (paneNode != null)
                    paneNode.UpdateTreeNode();
            }
        }

        /// <summary>
        /// Image of the node in the tree's image list when selected.
        /// </summary>
        [DefaultValue(-1)]
        public int SelectedImageIndex
        {
            get { return selectedImageIndex; }
            set
            {
                selectedImageIndex = value;
                if (paneNode != null)
                    paneNode.UpdateTreeNode();
            }
        }
    }
}
