using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;

namespace CStock
{
    /// <summary>
    /// Downloads one URL into memory with progress reports. Download() blocks until the page is
    /// read (run it on its own thread) and then hands the bytes to CompleteCallback;
    /// ProgressCallback gets the running byte count and the total (-1 while unknown).
    /// ReplaceInvalidCharacters cleans downloaded names and pages for use as item IDs.
    /// </summary>
    public class WebDownload
    {
        private string downloadUrl = string.Empty;
        private ManualResetEvent allDone = new ManualResetEvent(false);

        /// <summary>
        /// Gets the byte count and total while the download runs.
        /// </summary>
        public event DownloadProgressHandler ProgressCallback;

        /// <summary>
        /// Gets all bytes read once the download has finished (an empty array after a failure).
        /// </summary>
        public event DownloadCompleteHandler CompleteCallback;

        public WebDownload()
        {
        }

        /// <summary>
        /// The URL to download.
        /// </summary>
        public string DownloadUrl
        {
            get { return downloadUrl; }
            set { downloadUrl = value; }
        }

        /// <summary>
        /// Replaces the characters that a file name cannot hold ('/', '\', '"', '*', '?', '|')
        /// by '.'. Names become item IDs and so file names; pages keep their tags ('&lt;', '&gt;'
        /// and ':' stay), and the patterns run over them match those places with '.'.
        /// </summary>
        public static string ReplaceInvalidCharacters(string text)
        {
            if (text == null)
                return text;
            char[] invalid = new char[] { '/', '\\', '"', '*', '?', '|' };
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                    chars[i] = '.';
            }
            return new string(chars);
        }

        /// <summary>
        /// Reads DownloadUrl asynchronously in 1024-byte blocks, reports progress per block and
        /// calls CompleteCallback with the data when the stream ends. Returns when done.
        /// </summary>
        public void Download()
        {
            DownloadInfo info = new DownloadInfo();
            info.ProgressCallback = this.ProgressCallback;
            allDone.Reset();
            try
            {
                info.Request = WebRequest.Create(downloadUrl);
                info.Request.BeginGetResponse(new AsyncCallback(ResponseCallback), info);
                allDone.WaitOne();
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Download failed for " + downloadUrl + ": " + ex.Message);
                Finish(info, false);
                return;
            }
        }

        private void ResponseCallback(IAsyncResult ar)
        {
            DownloadInfo info = (DownloadInfo)ar.AsyncState;
            try
            {
                WebResponse response = info.Request.EndGetResponse(ar);
                long length = response.ContentLength;
                if (length > 0 && length <= int.MaxValue)
                {
                    info.dataLength = (int)length;
                    info.useFastBuffers = true;
                    info.dataBufferFast = new byte[info.dataLength];
                }
                else
                {
                    // Unknown length: the blocks are collected and joined at the end.
                    info.dataLength = -1;
                    info.useFastBuffers = false;
                    info.dataBufferSlow = new ArrayList();
                }
                info.ResponseStream = response.GetResponseStream();
                info.ResponseStream.BeginRead(info.BufferRead, 0, info.BufferRead.Length,
                    new AsyncCallback(ReadCallback), info);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Download failed for " + downloadUrl + ": " + ex.Message);
                Finish(info, false);
            }
        }

        private void ReadCallback(IAsyncResult ar)
        {
            DownloadInfo info = (DownloadInfo)ar.AsyncState;
            try
            {
                int bytesRead = info.ResponseStream.EndRead(ar);
                if (bytesRead > 0)
                {
                    if (info.useFastBuffers && info.bytesProcessed + bytesRead <= info.dataLength)
                    {
                        Array.Copy(info.BufferRead, 0, info.dataBufferFast, info.bytesProcessed, bytesRead);
                    }
                    else
                    {
                        if (info.useFastBuffers)
                        {
                            // More data than announced: continue with the block list.
                            info.dataBufferSlow = new ArrayList();
                            for (int i = 0; i < info.bytesProcessed; i++)
                                info.dataBufferSlow.Add(info.dataBufferFast[i]);
                            info.useFastBuffers = false;
                        }
                        for (int i = 0; i < bytesRead; i++)
                            info.dataBufferSlow.Add(info.BufferRead[i]);
                    }
                    info.bytesProcessed += bytesRead;
                    if (info.ProgressCallback != null)
                        info.ProgressCallback(info.bytesProcessed, info.dataLength);

                    info.ResponseStream.BeginRead(info.BufferRead, 0, info.BufferRead.Length,
                        new AsyncCallback(ReadCallback), info);
                }
                else
                {
                    info.ResponseStream.Close();
                    Finish(info, true);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Download failed for " + downloadUrl + ": " + ex.Message);
                Finish(info, false);
            }
        }

        private void Finish(DownloadInfo info, bool ok)
        {
            byte[] data;
            if (!ok)
            {
                data = new byte[0];
            }
            else if (info.useFastBuffers)
            {
                data = new byte[info.bytesProcessed];
                Array.Copy(info.dataBufferFast, data, info.bytesProcessed);
            }
            else
            {
                data = new byte[info.dataBufferSlow.Count];
                for (int i = 0; i < data.Length; i++)
                    data[i] = (byte)info.dataBufferSlow[i];
            }
            try
            {
                if (CompleteCallback != null)
                    CompleteCallback(data);
            }
            finally
            {
                allDone.Set();
            }
        }
    }
}
