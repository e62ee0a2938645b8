using System.Linq;

namespace CUtil.Win32
{
    /// <summary>
    /// Reply codes a control returns from WM_MOUSEACTIVATE; the values match the Win32 MA_* codes,
    /// so they must not be renumbered.
    /// </summary>
    public class MouseActivateMessageReturnCode
    {
        #region Code
        public const int MA_ACTIVATE = 1;
        /// <summary>
        /// Activates the window and discards the mouse message.
        /// </summary>
        public const int MA_ACTIVATEANDEAT = 2;
        public const int MA_NOACTIVATE = 3;
        public const int MA_NOACTIVATEANDEAT = 4;     //This code prevents your control from activating, and your control does not process this message. This code is relevant if a parent window handles the WM_MOUSEACTIVATE message.
        #endregion

        #region Constructor

        #endregion

        #region Private fields
        #endregion

        #region Public interface

        #endregion

        #region Implementation

        #endregion
    }
}
