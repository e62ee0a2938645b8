using System;

namespace Quarovan.Controls.Properties
{
    /// <summary>
    /// Button captions of MessageBoxEx (English, with the mnemonic marked by '&amp;').
    /// </summary>
    internal class Resources
    {
        /// <summary>Caption of the Abort button.</summary>
        internal static string buttonTextAbort { get { return "&Abort"; } }
        /// <summary>Caption of the Cancel button.</summary>
        internal static string buttonTextCancel { get { return "&Cancel"; } }
        /// <summary>Caption of the Ignore button.</summary>
        internal static string buttonTextIgnore { get { return "&Ignore"; } }
        /// <summary>Caption of the No button.</summary>
        internal static string buttonTextNo { get { return "&No"; } }
        /// <summary>Caption of the OK button.</summary>
        internal static string buttonTextOK { get { return "&OK"; } }
        /// <summary>Caption of the Retry button.</summary>
        internal static string buttonTextRetry { get { return "&Retry"; } }
        /// <summary>Caption of the Try Again button.</summary>
        internal static string buttonTextTryAgain { get { return "&Try Again"; } }
        /// <summary>Caption of the Yes button.</summary>
        internal static string buttonTextYes { get { return "&Yes"; } }
    }
}
