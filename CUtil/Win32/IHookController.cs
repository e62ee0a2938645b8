using System;
 
namespace CUtil.Win32
{
    /// <summary>
    /// This interface must be implemented by all classes providing hook
    /// functionality.
    /// </summary>
    public interface IHookController
    {
        /// <summary>
        /// This method gets called before global hook message processing.
        /// </summary>
        /// <param name="Msg">Message</param>
        /// <param name="HWnd">Window handle</param>
        /// <param name="WParam">WParam.</param>
        /// <param name="LParam">LParam.</param>
        /// <returns>False to allow other applications to see the message, True to
        /// prevent it.</returns>
        bool InternalPreFilterMessage(int Msg, IntPtr HWnd, 
                                      IntPtr WParam, IntPtr LParam);
 
        /// <summary>
        /// This method gets called when global hook processing is finished.
        /// </summary>
        /// <param name="Msg">Message</param>
        /// <param name="HWnd">Window handle</param>
        /// <param name="WParam">WParam.</param>
        /// <param name="LParam">LParam.</param>
        /// <returns>False to allow other applications to see the message, True to
        /// prevent it.</returns>
        bool InternalPostFilterMessage(int Msg, IntPtr HWnd, 
                                       IntPtr WParam, IntPtr LParam);
    }

    /// <summary>
    /// Mouse hook handler delegate.
    /// </summary>
    public delegate IntPtr MouseHook_Delegate(int nCode, IntPtr wParam, ref _MouseHookStruct hookStruct);
    
    /// <summary>
    /// Keyboard hook handler delegate.
    /// </summary>
    internal delegate bool KeyboardHook_Delegate(int nCode);
}
