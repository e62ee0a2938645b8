/*
 * Carries the state of one download: a 1024-byte read buffer, the request, the response stream, a
 * progress callback and the received data, held in a byte array or a list.
 */
using System.Collections;
using System.IO;
using System.Net;

namespace CStock
{
	public class DownloadInfo
	{
			private const int	BufferSize			= 1024;
			
			public byte[]		BufferRead;
			public bool			useFastBuffers;
			public byte[]		dataBufferFast;
			public ArrayList	dataBufferSlow;
			public int			dataLength;
			public int			bytesProcessed;
			public WebRequest	Request;
			public Stream		ResponseStream;

			public DownloadProgressHandler ProgressCallback;

		public DownloadInfo()
		{
			BufferRead								= new byte[BufferSize];
			Request									= null;
			// Starts at -1, a value no real length can have.
			dataLength								= -1;
			bytesProcessed							= 0;
			useFastBuffers							= true;
		}		
	}
}
