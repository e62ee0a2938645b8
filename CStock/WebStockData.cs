/*
 * Declares callback signatures for download progress and completion, plus a performance type enum.
 */
using CUtil;

namespace CStock
{
    public delegate void DownloadProgressHandler(int bytesRead, int totalBytes);
    public delegate void DownloadCompleteHandler(byte[] dataDownloaded);

    public enum PerformanceType { Relative, Normal, Share }
}
