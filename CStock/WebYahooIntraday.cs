/*
 * Records intraday prices for a list of shares: AddShareToList registers each share with an
 * append-mode file writer and a last price, and rebuilds one URL for all symbols. StartDownload
 * starts a one-second timer whose ticks fetch that URL and write each changed, non-zero price to
 * the share's file and intraday quote collection. StopDownload stops the timer, closes the
 * writers, serializes the quotes and clears the lists. The four lists are parallel: index i in
 * each belongs to the same share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Windows.Forms;

using System.Text;
using System.IO;
using System.Globalization;
using System.Xml.Serialization;

using CUtil;
using CIndicators;
using CStock;

namespace CStock
{
	public class WebYahooIntraday : WebClientFeed
	{
		string		url_excelSheet						= null;
		IList<string>	shareListSymbols		;
		IList<IDataItem> shareList					;
		IList<StreamWriter> streamWriters;
		IList<double>	quotesOld					;
		/// <summary>
		/// Set during a download so that a tick arriving before it ends skips its own download.
		/// </summary>
		bool		downloadInProgress					= false;

		System.Windows.Forms.Timer timerSaveQuotes	= null;

		public WebYahooIntraday()
		{
			timerSaveQuotes							= new System.Windows.Forms.Timer();
			timerSaveQuotes.Interval				= 1000;	// 1 sec

			shareListSymbols						= new List<string>();
			shareList								= new List<IDataItem>();
			streamWriters							= new List<StreamWriter>();
			quotesOld								= new List<double>();
		}

		public IList<string> ShareListSymbols
		{
			get { return shareListSymbols; }
			set { shareListSymbols = value;}
		}

		/// <summary>
		/// Opens Path\ID.txt of the share's intraday data in append mode, creating the folder
		/// first, so earlier recordings stay in the file.
		/// </summary>
		StreamWriter CreateFile(IDataItem di)
		{
			if (!Directory.Exists(di.DataClass.DataClassIntraday.Path))
				Directory.CreateDirectory(di.DataClass.DataClassIntraday.Path);

			string sFile							= di.DataClass.DataClassIntraday.Path + "\\" + di.DataClass.DataClassIntraday.ID + ".txt";
			StreamWriter StreamWriter				= new StreamWriter(sFile, true);
			
			return StreamWriter;
		}
		/// <summary>
		/// Returns false for a share without a symbol. A symbol already listed is not added twice,
		/// but the URL is rebuilt either way.
		/// </summary>
		public bool AddShareToList(IDataItem di)
		{
			string symbol = di.Symbol;
			if (String.IsNullOrEmpty(symbol))
				return false;

			if (!shareListSymbols.Contains(symbol))
			{
				// The share's stored intraday quotes are read first, so the recorded prices add to them.
				if (di.DataClass.DataClassIntraday.QuoteCollection.Count < 1)
					di.DataClass.DeSerialize_IntradayPart();
				shareListSymbols					.Add(symbol);
				shareList							.Add(di);
				StreamWriter StreamWriter			= CreateFile(di);
				streamWriters						.Add(StreamWriter);
				quotesOld							.Add(0.0);
			}

			CreateDownloadURL();
			return true;
		}

		public bool StartDownload()
		{
			timerSaveQuotes.Tick					+= new EventHandler(timerSaveQuotes_Tick);
			timerSaveQuotes.Start();
			return true;
		}
		public bool StopDownload()
		{
			timerSaveQuotes.Tick					-= new EventHandler(timerSaveQuotes_Tick);
			timerSaveQuotes.Stop();

			// Close errors are ignored so that every writer and share is still handled.
			for (int i=0; i<streamWriters.Count; i++)
				try { streamWriters[i].Close(); } catch {}

			// The recorded prices are kept as the shares' intraday quotes.
			for (int i=0; i<shareList.Count; i++)
				shareList[i].DataClass.DataClassIntraday.Serialize();

			// The next start records the shares again, each with a new writer.
			shareListSymbols.Clear();
			shareList.Clear();
			streamWriters.Clear();
			quotesOld.Clear();
			url_excelSheet							= null;
			return true;
		}

		/// <summary>
		/// Private and called only from AddShareToList after a non-empty symbol is listed, so there
		/// is always a trailing comma to remove: A and B give "A,B".
		/// </summary>
		bool CreateDownloadURL()
		{
			DateTime dateNow						= DateTime.Now;

			url_excelSheet							= "http://download.finance.yahoo.com/d/quotes.csv?s=";

			StringBuilder sb						= new StringBuilder();

			for (int i=0; i<shareListSymbols.Count; i++)
			{
				string symbol						= shareListSymbols[i];
				if (!String.IsNullOrEmpty(symbol))
				{
					sb								. Append(symbol + ",");
				}
			}

			string str								= sb.ToString();
			str										= str.Remove (str.Length - 1, 1);
			url_excelSheet						    += str;
			url_excelSheet							+= @"&f=st5l9c6p4b1a3&e=.csv";
			return true;
		}

		/// <summary>
		/// Line i of the response is matched to share i, so the lines must come one per share in
		/// the order of the symbols in the URL.
		/// </summary>
		bool DownloadIntradayQuotes()
		{
			downloadInProgress						= true;
			StringCollection strCollection			= WebClientFeed.ReadPage_ToStringCollection(url_excelSheet);
			
			if (strCollection == null || strCollection.Count == 0)
			{
				downloadInProgress					= false;
				return false;
			}

			for (int i=0; i<strCollection.Count; i++)
			{
				double close						= ReadIntradayLine(strCollection[i]);
				
				// A 0 means no price was read; an unchanged price is not written again, and Flush
				// puts each line on disk at once.
				if (close != 0.0)
				if (close != quotesOld[i])
				{
					quotesOld[i]					= close;
					string strQuote					= CreateQuoteString(close);
					streamWriters[i]				.WriteLine(strQuote);
					streamWriters[i].Flush();
					shareList[i].DataClass.DataClassIntraday.QuoteCollection.Add(new Quote(DateTime.Now, close));
				}
			}
			
			downloadInProgress													= false;
			return true;
		}

		/// <summary>
		/// Same hour.minute.second&amp;price format, but the price is written in invariant culture,
		/// e.g. "9.5.7&amp;12.5".
		/// </summary>
		string CreateQuoteString(double fClose)
		{
			string sQuote								=	string.Empty;

			sQuote										=	sQuote + 
															System.DateTime.Now.Hour.ToString() + 
															"." + 
															System.DateTime.Now.Minute.ToString() + 
															"." +
															System.DateTime.Now.Second.ToString() +
															"&" +
															Convert.ToString(fClose,	CultureInfo.InvariantCulture)	;
			return sQuote;
		}

		double ReadIntradayLine(string line)
		{
			double close = 0;

			try
			{
				string[] splittext						= line.Split(',');	
				
				close									= Convert.ToDouble(splittext[2], CUtil.Conversions.CultureAmerican);
					
				return close;
			}
			catch
			{
				return close;
			}		

		}



		/// <summary>
		/// Windows Forms timer ticks run on the UI thread; a tick during a running download does
		/// nothing.
		/// </summary>
		private void timerSaveQuotes_Tick(object sender, EventArgs e)
		{
			if (downloadInProgress==false)
				DownloadIntradayQuotes();
		}
	}		
}
