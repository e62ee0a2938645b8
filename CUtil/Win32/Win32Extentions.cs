/*
 * Declares a mouse notification handler that receives only the pointer position.
 */
using System.Drawing;
using System.Reflection.Emit;
using System.Windows.Forms;

namespace CUtil.Win32
{
    #region mouse events
    public delegate void MouseNotifyEventHandler(System.Drawing.Point ptMouse);
    #endregion
}
