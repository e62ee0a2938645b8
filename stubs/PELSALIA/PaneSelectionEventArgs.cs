// Stand-in for the PELSALIA property-pane library (PELSALIA.Windows.Forms), which is not served
// anywhere: only the members GalriNix calls, written from its callers (CSettingsUI).
using System;

namespace PELSALIA.Windows.Forms
{
    /// <summary>
    /// Arguments of a pane change in a PropertyTree: the node whose pane is being left, the node
    /// about to be shown, and Cancel to stay on the current pane.
    /// </summary>
    public class PaneSelectionEventArgs : EventArgs
    {
        private PaneNode paneNode;
        private PaneNode newPaneNode;
        private bool cancel;

        /// <summary>
        /// Creates the arguments for leaving paneNode for newPaneNode.
        /// </summary>
        public PaneSelectionEventArgs(PaneNode paneNode, PaneNode newPaneNode)
        {
            this.paneNode = paneNode;
            this.newPaneNode = newPaneNode;
        }

        /// <summary>
        /// The node whose pane is being deactivated (null when no pane was shown).
        /// </summary>
        public PaneNode PaneNode
        {
            get { return paneNode; }
        }

        /// <summary>
        /// The node whose pane is about to be shown.
        /// </summary>
        public PaneNode NewPaneNode
        {
            get { return newPaneNode; }
        }

        /// <summary>
        /// Set by a handler to keep the current pane.
        /// </summary>
        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }
    }
}
