using System.Security;
using System.Windows.Forms;

namespace CUtil
{
    /// <summary>
    /// Constants of the Excel binary file format
    /// According to
    /// http://msdn.microsoft.com/en-us/library/cc313154.aspx
    /// </summary>
    namespace Excel
    {
        /// <summary>
        /// Storage types of the compound file directory entries
        /// </summary>
        public enum STGTY : byte
        {
            /// <summary>stgty_invalid</summary>
            STGTY_INVALID = 0x00,
            /// <summary>stgty_storage</summary>
            STGTY_STORAGE = 0x01,
            /// <summary>stgty_stream</summary>
            STGTY_STREAM = 0x02,
            /// <summary>stgty_lockbytes</summary>
            STGTY_LOCKBYTES = 0x03,
            /// <summary>stgty_property</summary>
            STGTY_PROPERTY = 0x04,
            /// <summary>stgty_root</summary>
            STGTY_ROOT = 0x05
        }

        /// <summary>
        /// Color constants for The color of this node in the red-black tree.
        /// </summary>
        public enum DECOLOR : byte
        {
            /// <summary>DE_RED</summary>
            DE_RED = (byte)0,
            /// <summary>DE_BLACK</summary>
            DE_BLACK = (byte)1
        }

        /// <summary>
        /// These constants are used in Sector Chains
        /// </summary>
        public enum FATMARKERS : uint
        {
            /// <summary>End of a chain</summary>
            FAT_EndOfChain = 0xFFFFFFFE,
            /// <summary>Unallocated sector</summary>
            FAT_FreeSpace = 0xFFFFFFFF,
            /// <summary>Sector belongs to FAT</summary>
            FAT_FatSector = 0xFFFFFFFD,
            /// <summary>Sector belongs to DIFAT</summary>
            FAT_DifSector = 0xFFFFFFFC
        }

        /// <summary>
        /// BIFFTYPE Constants 
        /// </summary>
        public enum BIFFTYPE : ushort
        {
            /// <summary>Workbook Globals</summary>
            WorkbookGlobals = 0x0005,
            /// <summary>Module of VBA</summary>
            VBModule = 0x0006,
            /// <summary>Local BIFF8+ worksheets</summary>
            Worksheet = 0x0010,
            /// <summary>Local BIFF8+ chart</summary>
            Chart = 0x0020,
            /// <summary>Local 4.0-version macrosheet</summary>
            v4MacroSheet = 0x0040,
            /// <summary>Global 4.0-version macros</summary>
            v4WorkbookGlobals = 0x0100
        }

        /// <summary>
        /// Excel Error Ids for formula errors
        /// </summary>
        public enum FORMULAERROR : byte
        {
            /// <summary>#NULL</summary>
            NULL = 0,
            /// <summary>#DIV/0!</summary>
            DIV0 = 7,
            /// <summary>#VALUE!</summary>
            VALUE = 15,
            /// <summary>#REF!</summary>
            REF = 23,
            /// <summary>#NAME?</summary>
            NAME = 29,
            /// <summary>#NUM!</summary>
            NUM = 36,
            /// <summary>#N/A</summary>
            NA = 42
        }
    }
}
