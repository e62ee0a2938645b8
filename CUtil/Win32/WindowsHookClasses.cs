 
namespace CUtil.Win32
{
    /// <summary>
    /// This class makes it easier to work with the Windows mouse and keyboard 
    /// hook mechanisms.
    /// </summary>
    /// <remarks>
    /// See the Hooks structure in the Windows API for further information.
    /// </remarks>
    public struct HookTypes
    {
        /// <summary>Windows object: WH_MSGFILTER</summary>
        internal const int WH_MSGFILTER = -1;

        /// <summary>Windows object: WH_JOURNALRECORD</summary>
        internal const int WH_JOURNALRECORD = 0;

        /// <summary>Windows object: WH_JOURNALPLAYBACK</summary>
        internal const int WH_JOURNALPLAYBACK = 1;

        /// <summary>Windows object: WH_KEYBOARD</summary>
        internal const int WH_KEYBOARD = 2;

        /// <summary>Windows object: WH_GETMESSAGE</summary>
        internal const int WH_GETMESSAGE = 3;
 
        /// <summary>Windows object: WH_CALLWNDPROC</summary>
        internal const int WH_CALLWNDPROC = 4;
 
        /// <summary>Windows object: WH_CBT</summary>
        internal const int WH_CBT = 5;

        /// <summary>Windows object: WH_SYSMSGFILTER</summary>
        internal const int WH_SYSMSGFILTER = 6;

        /// <summary>Windows object: WH_MOUSE</summary>
        internal const int WH_MOUSE = 7;

        /// <summary>Windows object: WH_HARDWARE</summary>
        internal const int WH_HARDWARE = 8;

        /// <summary>Windows object: WH_DEBUG</summary>
        internal const int WH_DEBUG = 9;
 
        /// <summary>Windows object: WH_SHELL</summary>
        internal const int WH_SHELL = 10;

        /// <summary>Windows object: WH_FOREGROUNDIDLE</summary>
        internal const int WH_FOREGROUNDIDLE = 11;
    }

    /// <summary>
    /// This class makes it easier to work with the Windows mouse and keyboard 
    /// hook mechanisms.
    /// </summary>
    /// <remarks>
    /// See the Hooks structure in the Windows API for further information.
    /// </remarks>
    public struct HookCodes
    {
        /// <summary>HC_ACTION</summary>
        internal const int HC_ACTION = 0;

        /// <summary>HC_GETNEXT</summary>
        internal const int HC_GETNEXT = 1;

        /// <summary>HC_SKIP</summary>
        internal const int HC_SKIP = 2;

        /// <summary>HC_NOREMOVE</summary>
        internal const int HC_NOREMOVE = 3;
 
        /// <summary>HC_SYSMODALON - for hooks</summary>
        internal const int HC_SYSMODALON = 4;
 
        /// <summary>HC_SYSMODALOFF - for hooks</summary>
        internal const int HC_SYSMODALOFF = 5;
    }
}
