using System;
using System.Diagnostics;
using System.Net;

namespace CStock
{
	/// <summary>
	/// Summary description for WebFile.
	/// </summary>
	public class WebFile
	{
		public WebFile()
		{
		}


        
        public static void GetFile(string webFile, string localFile)
        {
            // The client is never disposed here.
            WebClient Client = new WebClient();
            try 
            {
                // The target file is overwritten; errors assert in debug builds and are then
                // passed on to the caller.
                Client.DownloadFile(webFile, localFile);
            }
            catch( Exception ex )
            {
                Debug.Assert(false, "Error downloading file  " + webFile , ex.Message );
                throw;
            }

        }

    }
}
