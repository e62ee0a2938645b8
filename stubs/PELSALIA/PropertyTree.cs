// Stand-in for the PELSALIA property-pane library (PELSALIA.Windows.Forms), which is not served
// anywhere: only the members GalriNix calls, written from its callers (CSettingsUI).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PELSALIA.Windows.Forms
{
    /// <summary>
    /// A navigation tree on the left, a splitter, and on the right the pane of the selected
    /// node. Panes are added through PaneNodes (top level) and PaneNode.PaneNodes (children).
    /// </summary>
    public class PropertyTree : UserControl, ISupportInitialize
    {
        /// <summary>
        /// Handler of PaneDeactivating.
        /// </summary>
        public delegate void PaneDeactivatingEventHandler(PropertyTree sender, PaneSelectionEventArgs psea);

        /// <summary>
        /// Handler of PaneActivated.
        /// </summary>
        public delegate void PaneActivatedEventHandler(PropertyTree sender, PaneSelectionEventArgs psea);

        /// <summary>
        /// Raised before the shown pane is left for another; setting Cancel keeps it.
        /// </summary>
        public event PaneDeactivatingEventHandler PaneDeactivating;

        /// <summary>
        /// Raised after another pane is shown.
        /// </summary>
        public event PaneActivatedEventHandler PaneActivated;

        private TreeView treeView;
        private Splitter splitter;
        private Panel panePanel;
        private PaneNodeCollection paneNodes;
        private PaneNode selectedPaneNode;
        private bool autoNavigate = true;
        private int imageIndex = -1;

        /// <summary>
        /// Creates an empty tree.
        /// </summary>
        public PropertyTree()
        {
            treeView = new TreeView();
            splitter = new Splitter();
            panePanel = new Panel();

            treeView.Dock = DockStyle.Left;
            treeView.Width = 145;
            treeView.HideSelection = false;
            treeView.BeforeSelect += new TreeViewCancelEventHandler(treeView_BeforeSelect);
            treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);

            splitter.Dock = DockStyle.Left;
            splitter.Width = 4;
            splitter.BackColor = SystemColors.AppWorkspace;

            panePanel.Dock = DockStyle.Fill;

            // Docked controls are laid out in reverse order of adding: the fill panel first.
            this.Controls.Add(panePanel);
            this.Controls.Add(splitter);
            this.Controls.Add(treeView);

            paneNodes = new PaneNodeCollection(this);
        }

        internal TreeView NavigationTree
        {
            get { return treeView; }
        }

        /// <summary>
        /// The top-level nodes.
        /// </summary>
        [Browsable(false)]
        public PaneNodeCollection PaneNodes
        {
            get { return paneNodes; }
        }

        /// <summary>
        /// The node whose pane is shown; null shows none.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public PaneNode SelectedPaneNode
        {
            get { return selectedPaneNode; }
            set
            {
                if (value == null)
                {
                    ShowPane(null);
                    treeView.SelectedNode = null;
                }
                else
                {
                    // Selecting the tree node runs the same path as a click.
                    treeView.SelectedNode = value.TreeNode;
                }
            }
        }

        /// <summary>
        /// When set, a node whose pane has no controls of its own shows its first child
        /// instead, and the first node is shown when the tree appears with nothing selected.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoNavigate
        {
            get { return autoNavigate; }
            set { autoNavigate = value; }
        }

        /// <summary>
        /// Default image index of the tree nodes.
        /// </summary>
        [DefaultValue(-1)]
        public int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                imageIndex = value;
                if (treeView.ImageList != null)
                    treeView.ImageIndex = value;
            }
        }

        /// <summary>
        /// Image list of the tree nodes.
        /// </summary>
        [DefaultValue(null)]
        public ImageList ImageList
        {
            get { return treeView.ImageList; }
            set
            {
                treeView.ImageList = value;
                if (value != null && imageIndex >= 0)
                    treeView.ImageIndex = imageIndex;
            }
        }

        /// <summary>
        /// Indent of child nodes in pixels.
        /// </summary>
        public int Indent
        {
            get { return treeView.Indent; }
            set { treeView.Indent = value; }
        }

        /// <summary>
        /// Draws lines between the nodes.
        /// </summary>
        public bool ShowLines
        {
            get { return treeView.ShowLines; }
            set { treeView.ShowLines = value; }
        }

        /// <summary>
        /// Draws plus/minus buttons at nodes with children.
        /// </summary>
        public bool ShowPlusMinus
        {
            get { return treeView.ShowPlusMinus; }
            set { treeView.ShowPlusMinus = value; }
        }

        /// <summary>
        /// Draws lines between the top-level nodes.
        /// </summary>
        public bool ShowRootLines
        {
            get { return treeView.ShowRootLines; }
            set { treeView.ShowRootLines = value; }
        }

        /// <summary>
        /// Colour of the splitter between tree and pane.
        /// </summary>
        public Color SplitterColor
        {
            get { return splitter.BackColor; }
            set { splitter.BackColor = value; }
        }

        /// <summary>
        /// Width of the tree, i.e. the splitter's position from the left.
        /// </summary>
        public int SplitterLeft
        {
            get { return treeView.Width; }
            set { treeView.Width = value; }
        }

        /// <summary>
        /// Suspends layout while the designer code sets the properties.
        /// </summary>
        public void BeginInit()
        {
            this.SuspendLayout();
        }

        /// <summary>
        /// Resumes layout after the designer code.
        /// </summary>
        public void EndInit()
        {
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the first node when nothing is selected yet (AutoNavigate).
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (autoNavigate && selectedPaneNode == null && paneNodes.Count > 0)
                SelectedPaneNode = paneNodes[0];
        }

        private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            PaneNode newNode = e.Node == null ? null : e.Node.Tag as PaneNode;
            if (selectedPaneNode != null && newNode != selectedPaneNode && PaneDeactivating != null)
            {
                PaneSelectionEventArgs psea = new PaneSelectionEventArgs(selectedPaneNode, newNode);
                PaneDeactivating(this, psea);
                if (psea.Cancel)
                    e.Cancel = true;
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            PaneNode node = e.Node == null ? null : e.Node.Tag as PaneNode;
            if (autoNavigate && node != null && node.PropertyPane != null
                && node.PropertyPane.Controls.Count == 0 && node.PaneNodes.Count > 0)
            {
                // An empty category page leads on to its first sub-page.
                e.Node.Expand();
                treeView.SelectedNode = node.PaneNodes[0].TreeNode;
                return;
            }
            ShowPane(node);
        }

        private void ShowPane(PaneNode node)
        {
            PaneNode old = selectedPaneNode;
            if (old == node)
                return;
            selectedPaneNode = node;

            panePanel.SuspendLayout();
            if (old != null && old.PropertyPane != null)
            {
                old.PropertyPane.Visible = false;
                panePanel.Controls.Remove(old.PropertyPane);
            }
            if (node != null && node.PropertyPane != null)
            {
                PropertyPane pane = node.PropertyPane;
                pane.Dock = DockStyle.Fill;
                panePanel.Controls.Add(pane);
                pane.Visible = true;
                pane.BringToFront();
            }
            panePanel.ResumeLayout(true);

            if (PaneActivated != null)
                PaneActivated(this, new PaneSelectionEventArgs(old, node));
        }
    }
}
