/*
 * Fetches web pages over raw TCP sockets by writing HTTP/1.1 requests by hand and reading the
 * reply until the server closes the connection. A full URL goes through ExtractInternetParameters,
 * which first applies RedirectURL. GetPageFromInternet then resolves the host with
 * CreateIPEndPoint, builds the request bytes with CreateGETArray and hands both to ReceiveBytes.
 * The only shared state is the static QuoteServer setting, which also reaches other classes that
 * pass their URLs through RedirectURL. Failures come back as an empty string.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Diagnostics; 
using System.Configuration;

namespace CStock
{
    public class SocketDownload
    {
        /// <summary>
        /// Read when the class is first used, and null when the appSettings key is absent;
        /// RedirectURL treats null like an empty value.
        /// </summary>
        private static string quoteServer = ConfigurationManager.AppSettings["QuoteServer"];

        public SocketDownload()
        {
        }

        /// <summary>
        /// host:port of a stand-in quote server (appSettings key "QuoteServer"). When set, every web
        /// request goes there as http://QuoteServer/original-host/path; unset, the named hosts are asked.
        /// </summary>
        public static string QuoteServer
        {
            get { return quoteServer; }
            set { quoteServer = value; }
        }

        /// <summary>
        /// The URL as it is, or, with QuoteServer set, the same request to the stand-in server.
        /// </summary>
        public static string RedirectURL(string url)
        {
            if (String.IsNullOrEmpty(quoteServer))
                return url;
            return Regex.Replace(url, @"^\w+://", "http://" + quoteServer + "/");
        }


        /// <summary>
        /// Pairs the host's first resolved address with the port; any failure, including an empty
        /// address list, yields null instead of an exception.
        /// </summary>
        private static IPEndPoint CreateIPEndPoint_proxyServer(string proxyServer, int port)
        {
            try
            {
                IPHostEntry host = Dns.GetHostEntry(proxyServer);
                IPAddress ipAddress = host.AddressList[0];
                IPEndPoint endPoint = new IPEndPoint(ipAddress, port);
                return endPoint;
            }catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an endpoint for the first IPv4 address of server, or the first address of any
        /// family when none is IPv4; post and uri only go into a status text. A failed DNS lookup
        /// returns null.
        /// </summary>
        private static IPEndPoint CreateIPEndPoint(string server, string portnummer, string post, string uri)
        {
            IPHostEntry myHostEntry;
            IPAddress[] myIPaddresses;
            string hostname;
            try
            {
                myHostEntry = Dns.GetHostEntry(server);
                hostname = myHostEntry.HostName;
                myIPaddresses = myHostEntry.AddressList;
            }
            catch (Exception e)
            {
                string strStatus = string.Empty;
                strStatus += "Error in DNS.Resolve of " + server + " \"" + e.Message + "\"";
                strStatus += "server: " + server + " port: " + portnummer + " url: " + uri;
                return null;
            }
            int portNo = 80;
            if (!int.TryParse(portnummer, out portNo))
                portNo = 80;
            // The choice here also fixes the socket's address family, since GetPageFromInternet
            // creates the socket from EPhost.AddressFamily.
            IPAddress chosen = Array.Find(myIPaddresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? myIPaddresses[0];
            IPEndPoint EPhost = new IPEndPoint(chosen, portNo);

            return EPhost;
        }

        // server = what computer name
        // uri    = specific server the computer serves
        // post   = argument used for "post"
        private static byte[] CreateGETArray(string server, string post, string uri)
        {
            Encoding encodeASCII = Encoding.ASCII;

            string getString;
            string POST = "\r\n\r\n"; //"get"
            int postlen;

            // A non-empty post turns the request into a POST with the body after the blank line.
            // Content-Length counts characters, and ASCII encoding sends one byte per character,
            // so the count matches the bytes sent. Example: post "a=1" gives "Content-Length: 3",
            // a blank line, then "a=1".
            if ((postlen = post.Length) > 0)
            { //"post"
                getString = "POST ";
                POST = "Content-Length: " + postlen + POST + post;
            }
            else
                getString = "GET ";

            // Connection: Close makes the server end the connection after its reply, which is what
            // lets the read loop in ReceiveBytes stop once Receive returns 0.
            getString += uri + " HTTP/1.1\r\nHost: " + server
                + "\r\nConnection: Close\r\n" + POST;

            byte[] GetRequest = encodeASCII.GetBytes(getString);

            return GetRequest;
        }

        /// <summary>
        /// Connects, sends the request and appends received chunks until the peer closes, returning
        /// the raw reply including status line and headers. Each 256-byte chunk is decoded on its
        /// own; ASCII maps every byte to one character, so no character is split between chunks.
        /// Any exception shows a message box and returns an empty string.
        /// </summary>
        public static string ReceiveBytes(Socket socket, IPEndPoint EPhost, byte[] GetRequest)
        {
            Encoding encodeASCII = Encoding.ASCII;

            byte[] bytes = new byte[256];
            string strBuf = string.Empty;

            try
            {
                socket.Connect(EPhost);
                if (!socket.Connected)
                {
                    strBuf = "Unable to connect to host";
                    return strBuf;
                }
                socket.Send(GetRequest, GetRequest.Length, 0);

                int nBytes;

                while ((nBytes = socket.Receive(bytes, bytes.Length, 0)) > 0)
                    strBuf += encodeASCII.GetString(bytes, 0, nBytes);
                return strBuf;
            }
            catch (Exception e)
            {
                string strErr = "Error connecting to internet - Do you have a proxy server? Error is: " + e.Message;
                MessageBox.Show(strErr);
                return string.Empty;
            }
        }

        // server  ="finance.yahoo.com"
        // uri     ="/q?s=MSFT&d=v1"
        public static string GetPageFromInternet(string server, string portnummer, string post, string uri)
        {

            // create the socket
            IPEndPoint EPhost = CreateIPEndPoint(server, portnummer, post, uri);
            // A DNS failure ends the call here with an empty page and no message box, unlike
            // connection errors in ReceiveBytes.
            if (EPhost == null)
                return string.Empty;

            string strBuf = string.Empty;

            // The socket uses the address family of the resolved endpoint.
            Socket socket = new Socket(EPhost.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            byte[] GetRequest = CreateGETArray(server, post, uri);
            string returnString = ReceiveBytes(socket, EPhost, GetRequest);
            return returnString;
        }

        // primarily used as a "ping" test
        private static Socket TestSockets()
        {
            // Tries port 80 on each address of the local machine's own host name and returns the
            // first socket that connects, left open for the caller. It returns null when none
            // connects or when an exception hits the debug assertion.
            try
            {
                string strName;

                int port = 80;
                strName = Dns.GetHostName();

                Socket mySock = null;
                IPHostEntry myHost = null;

                myHost = Dns.GetHostEntry(strName);

                foreach (IPAddress addr in myHost.AddressList)
                {
                    IPEndPoint ep = new IPEndPoint(addr, port);
                    Socket s = new Socket(ep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    s.Connect(ep);
                    if (s.Connected)
                    {
                        mySock = s;
                        break;
                    }
                }
                return mySock;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error connecting to internet : " + e.Message);
                return null;
            }
        }

        public static string GetInternetPage(string completeURL)
        {
            string server, portnummer, uri;
            ExtractInternetParameters(completeURL, out server, out portnummer, out uri);
            return GetPageFromInternet(server, portnummer,"", uri);
        }

        // Parse a url and return its constituent pieces.
        public static void ExtractInternetParameters(string p_url, out string p_server, out string port, out string uri)
        {
            // Redirecting first means that, with QuoteServer set, the parsed host and port are
            // QuoteServer's, and the original host becomes the first path segment.
            p_url = RedirectURL(p_url);
            Regex r = new System.Text.RegularExpressions.Regex(@"^\w+://(?<1>[^:/]+)(?<2>:\d*)?(?<3>.*)");
            p_server = ""; port = ""; uri = "";
            if (r.IsMatch(p_url))
            {
                p_server = r.Match(p_url).Result("${1}");
                port = r.Match(p_url).Result("${2}");
                uri = r.Match(p_url).Result("${3}");
                r = new System.Text.RegularExpressions.Regex(@":(?<1>.*)");
                if (r.IsMatch(port))
                {
                    port = r.Match(port).Result("${1}");
                }
                else
                {
                    port = "80";
                }
            }
        }

        // returns result in string
        // server = url of target server
        // uri = portion of url unique to server
        // portnummmer = "80"
        public static string GetQuote(string server, string portnummer, string uri, string post)
        {
            return GetPageFromInternet(server, portnummer, post, uri);
        }

        // returns result in string, save to file if bSavePage is true
        // server = url of target server
        // uri = portion of url unique to server
        // portnummmer = "80"
        public static string GetQuote(string server, string portnummer, string uri, string post, bool bSavePage, string shareName, string shareID)
        {
            // The page is written to "shareName - shareID.txt" relative to the current directory.
            // A failed write is ignored, and the downloaded text is still returned.
            string strResult = GetPageFromInternet(server, portnummer, post, uri);
            // Save web page to file, if checked.
            TextWriter tWrite = null;
            if (bSavePage)
            {
                try
                {
                    tWrite = new StreamWriter(shareName + " - " + shareID + ".txt");
                    tWrite.Write(strResult);
                    tWrite.Close();
                }
                catch
                {
                    if (tWrite != null)
                        tWrite.Close();
                }
            }

            return strResult;
        }
    }

 }
