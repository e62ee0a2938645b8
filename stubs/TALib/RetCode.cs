// Stand-in for the RetCode enum of the TA-Lib .NET library (namespace TicTacTec.TA.Library),
// which no package registry here serves. Only the codes the stand-in Core returns are present.
namespace TicTacTec.TA.Library
{
    /// <summary>
    /// Result of a TA-Lib function call.
    /// </summary>
    public enum RetCode
    {
        /// <summary>
        /// The function computed its output.
        /// </summary>
        Success,

        /// <summary>
        /// A parameter is null or outside its allowed range.
        /// </summary>
        BadParam,

        /// <summary>
        /// The start index is negative.
        /// </summary>
        OutOfRangeStartIndex,

        /// <summary>
        /// The end index is negative or before the start index.
        /// </summary>
        OutOfRangeEndIndex
    }
}
