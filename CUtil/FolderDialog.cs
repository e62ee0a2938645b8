/*
 * Holds a text passed to the constructor and a path that callers get and set. Neither value is
 * checked, and nothing else in the class reads them.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.IO;

namespace CUtil
{
    public class FolderDialog
    {
        #region Declarations

        private string m_Text;

        #endregion

        #region c_tor

        /// <summary>
        /// The text is stored exactly as passed. Path starts as null until it is set.
        /// </summary>
        public FolderDialog(string text)
        {
            m_Text = text;
        }
        #endregion

        #region Properties
        #region Path

        private string m_Path;

        /// <summary>
        /// Gets/Sets the current path.
        /// </summary>
        public string Path
        {
            get { return m_Path; }
            set { m_Path = value; }
        }
        #endregion
        #endregion
 
    }
}
