/*
 * Exports daily quotes as delimited text lines and builds update files for the shares in every
 * portfolio. WriteQuotesToFile opens the target file, WriteQuotesToStream walks the quote
 * collection, and GetQuoteAsString formats each quote as one line. CreateAllUpdates copies a date
 * window of each share's quotes into a clone and writes that clone. UpdateQuotes locates a
 * "QuoteUpdate" directory and rebuilds the update context there; UpdateAll then reads update
 * quotes into clones, appends the newer ones to each share and rewrites its file. The update
 * context is created in the constructor and replaced by UpdateQuotes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Writes quotes to files and creates quote updates.
	/// </summary>
	public class QuoteWriter
	{
		/// <summary>
		/// Context whose trade economy supplies the portfolios and shares that are exported and
		/// updated.
		/// </summary>
		private IProgramContext programContext; 
        /// <summary>
        /// Context rooted at the update location; set in the constructor and replaced in
        /// UpdateQuotes before the update run.
        /// </summary>
        private IProgramContext programContextUpdate ;
        /// <summary>
        /// Separator placed between the six fields of every exported line.
        /// </summary>
        private static char defaultExportDelimiter = ',';

		public QuoteWriter( IProgramContext programContext)
		{
            this.programContext = programContext; 
            // Points the update context at the Data\QuoteUpdate folder below the application path.
            this.programContextUpdate = ProgramContext.CreateProgramContext(programContext.Configuration.Directories.ApplicationPath + "\\Data\\" + "QuoteUpdate" , "QuoteUpdate", false);
		}

        public IProgramContext ProgramContextUpdate
        {
            get { return this.programContextUpdate; }
        }

        #region Export to File 

        /// <summary>
        /// Writes a list of quotes to file
        /// </summary>
        /// <param name="dci">The data class with quotes</param>
        public static  void WriteQuotesToFile(IDataClass dci)
        {
            // Only daily data classes can be written; any other kind fails the assertion in debug
            // builds and is then skipped without a result.
            DataClassDaily dc = dci as DataClassDaily;
            Debug.Assert(dc != null, "Error writing quotes with " + dci.ID );
            if (dc == null)
                return;

            StreamWriter swriter=null;
            try
            {
                // check for directory
                string path = dc.Path + "\\" + dc.ID;
                // Takes the last path segment as the file name. For Path "C:\Q" and ID "ABC", the
                // name is "ABC" and dir becomes "C:\Q\", keeping its trailing separator.
                string[] parts = path.Split(new char[] { '\\' }, 100);
                string tFileName = parts[parts.GetLength(0) - 1];
                string dir = path.Remove(path.Length - tFileName.Length, tFileName.Length);
                
                if (dir != string.Empty)
                {
                    // Creates the target folder first, so that opening the writer below does not
                    // fail on a missing directory.
                    CUtil.DirectoryUtil.CreateDirectory(dir);
                }
                // start
                string filePath = dc.Path + "\\" + dc.ID;
                // The second argument, false, overwrites any existing file instead of appending to
                // it.
                swriter = new StreamWriter(filePath, false);
                WriteQuotesToStream(dc, swriter);
            }
            catch (Exception ex)
            {
                // Errors are asserted in debug builds only; the method does not report failure to
                // its caller.
                Debug.Assert(false,
                    "Error writing ExportShareContent" + ex.Message);
            }
            // Because the catch swallows the exception, this close runs both after success and
            // after a failure that happened once the writer existed.
            if (swriter != null)
            {
                swriter.Close();
            }

        }

        /// <summary>
        /// Writes the data class to the stream
        /// </summary>
        /// <param name="swriter">The stream</param>
        public static void WriteQuotesToStream(DataClassDaily dc, StreamWriter swriter)
        {
            try
            {
                IListQuotes quoteList = dc.QuoteCollection;
                // Writes one line per quote in collection order; null entries are skipped rather
                // than written as blank lines.
                for (int j = 0; j < quoteList.Count; j++)
                {
                    IQuote qu = quoteList[j];
                    if (qu != null)
                    {
                        string logLine = GetQuoteAsString(qu);
                        swriter.WriteLine(logLine);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure mid-loop is only logged, so the lines already written stay in the
                // stream.
                Debug.WriteLine("Error creating ExportQuoteListContent: " + ex.Message);
            }
        }
        /// <summary>
        /// Builds one line: a date string made of a four-digit year, a two-digit month and a
        /// two-digit day, then open, high, low, close and volume. Each number is formatted with the
        /// current culture, and the fields are separated by the export delimiter.
        /// </summary>
        public static  string GetQuoteAsString(IQuote qu)
        {
            string logLine = string.Empty;
            string dateVal = CUtil.DateTimeUtil.CreateYearStringFourDigit(qu.DATE) + CUtil.DateTimeUtil.CreateMonthStringTwoDigit(qu.DATE) + CUtil.DateTimeUtil.CreateDayStringTwoDigit(qu.DATE);
            logLine += dateVal;
            string openVal = qu.OPENc.ToString(Conversions.CultureCurrent);
            logLine += QuoteWriter.defaultExportDelimiter;
            logLine += openVal;
            string highVal = qu.HIGH.ToString(Conversions.CultureCurrent);
            logLine += QuoteWriter.defaultExportDelimiter;
            logLine += highVal;
            string lowVal = qu.LOW.ToString(Conversions.CultureCurrent);
            logLine += QuoteWriter.defaultExportDelimiter;
            logLine += lowVal;
            string closeVal = qu.CLOSEc.ToString(Conversions.CultureCurrent);
            logLine += QuoteWriter.defaultExportDelimiter;
            logLine += closeVal;
            string volVal = qu.VOLUME.ToString(Conversions.CultureCurrent);
            logLine += QuoteWriter.defaultExportDelimiter;
            logLine += volVal;

            return logLine;
        }
        #endregion

        /// <summary>
        /// For each portfolio, refreshes its share data and then writes an update file covering
        /// dateStart to dateEnd for each data item.
        /// </summary>
        public void CreateAllUpdates( DateTime dateStart, DateTime dateEnd)
        {
            for (int i=0;i<this.programContext.TradeEconomy.Portfolios.Items.Count;i++)
            {
                IPortfolio port = this.programContext.TradeEconomy.Portfolios[i];
                port.RefreshShareData();

                for (int j = 0; j < port.DataItems.Count; j++)
                {
                    // The cast yields null for non-daily data classes, and that null is passed on
                    // unchanged.
                    DataClassDaily dcCurrent = port.DataItems[j].DataClass as DataClassDaily;
                    CreateSingleShareUpdateDaily(dcCurrent, dateStart, dateEnd);
                }
            }
        }

        /// <summary>
        /// Same walk as CreateAllUpdates, but merges newly read quotes into each share; always
        /// returns true.
        /// </summary>
        private bool UpdateAll()
        {
            for (int i = 0; i < this.programContext.TradeEconomy.Portfolios.Items.Count; i++)
            {
                IPortfolio port = this.programContext.TradeEconomy.Portfolios[i];
                port.RefreshShareData();

                for (int j = 0; j < port.DataItems.Count; j++)
                {
                    DataClassDaily dcCurrent = port.DataItems[j].DataClass as DataClassDaily;
                    Debug.WriteLine("Updating " + dcCurrent.Name);

                    UpdateShareDailiy(dcCurrent);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the update quotes into a clone, appends to dcCurrent every clone quote later than
        /// the last quote dcCurrent already holds, and rewrites dcCurrent's file.
        /// </summary>
        private void UpdateShareDailiy(DataClassDaily dcCurrent)
        {
            // deep copy
            DataClassDaily dcActual = dcCurrent.Clone() as DataClassDaily;
            dcActual.Name = dcCurrent.Name;

            // Loads the update data into the clone rather than into dcCurrent, so the existing
            // series stay untouched until the merge below.
            ReadUpdateQuotes(dcActual);

            // -1 means no newer quote was found. dcCurrent must hold at least one quote, since its
            // last date is read next.
            int indActual = -1;
            // get last date of data
            DateTime lastDay = ((QuoteBase)dcCurrent.QuoteCollection[dcCurrent.QuoteCollection.Count - 1]).DATE;
            // look for actual data
            for (int i = 0; i < dcActual.QuoteCollection.Count; i++)
            {
                // Finds the first clone quote at or after the last existing date, comparing only
                // the day of month for equality. If the existing series ends on the 5th and the
                // clone holds the 4th, 5th and 6th, index 1 matches on the same day, so copying
                // starts at index 2 with the 6th.
                if (dcActual.SeriesTime[i] >= lastDay)
                {
                    // if day is equal, start with next
                    if (dcActual.SeriesTime[i].Day == lastDay.Day)
                    {
                        indActual = i + 1;
                    }
                    else
                    {
                        // day differs
                        indActual = i;
                    }
                    break;
                }
            }
            // get list
            IListQuotes quoteList = dcActual.QuoteCollection;
            // Either nothing is newer or the match was the clone's last quote, so nothing is
            // appended or written.
            if (indActual < 0 || indActual >= dcActual.SeriesTime.Count)
                return;



            // Appends the volume, time, high, low and close of each newer quote to dcCurrent's
            // series.
            for (int i = indActual; i < dcActual.SeriesTime.Count; i++)
            {
                IQuote qu = quoteList[i];

                dcCurrent.SeriesVolume.Add(qu.VOLUME);
                dcCurrent.SeriesTime.Add(qu.DATE);
                dcCurrent.SeriesHigh.Add(qu.HIGH);
                dcCurrent.SeriesLow.Add(qu.LOW);
                dcCurrent.SeriesClose.Add(qu.CLOSEc);
            }

            // write

            string toBeUpdated;
            try
            {
                toBeUpdated = this.programContext.Configuration.Directories.QuotesDataPath;
                toBeUpdated += "\\" + this.programContext.TradeEconomy.Portfolios[0].Name;

                // Rewrites the share's file with its extended quote list.
                QuoteWriter.WriteQuotesToFile(dcCurrent);

                Debug.WriteLine("Create update file for share : " + dcCurrent.Name);
            }
            catch (Exception ex)
            {
                Debug.Assert(false,
                    "Could not serialize share update " + dcActual.Name , ex.Message);
            }
        }

        /// <summary>
        /// Deserializes into the given object. On failure it only shows a message, and the caller
        /// goes on with whatever the clone then holds.
        /// </summary>
        private static void ReadUpdateQuotes(DataClassDaily dc)
        {
            object obj = dc;
            if (!dc.DeSerialize(ref obj))
            {
                MessageBox.Show("Could not update quotes for " + dc.Name + "; no data");
            }
        }
        

        /// <summary>
        /// Copies the quotes in the window from dateStart to dateEnd into a clone with freshly
        /// emptied series, then writes the clone.
        /// </summary>
        private void CreateSingleShareUpdateDaily(DataClassDaily dcCurrent, DateTime dateStart, DateTime dateEnd)
        {
            // deep copy
            DataClassDaily dcUpdate = dcCurrent.Clone() as DataClassDaily;
            dcUpdate.Name = dcCurrent.Name;
			dcUpdate.SeriesTime = new List<DateTime>();
			dcUpdate.SeriesHigh = new List<double>();
			dcUpdate.SeriesLow = new List<double>();
			dcUpdate.SeriesClose = new List<double>();
			dcUpdate.SeriesLow = new List<double>();
			dcUpdate.SeriesVolume = new List<long>();
            // Each index stays -1 when no quote lies before its bound.
            int indexStart = -1;
            int indexEnd = -1;
            // get list
            IListQuotes quoteList = dcCurrent.QuoteCollection;
            int i = 0;
            // Scans backwards for the last quote before dateEnd. If that quote shares dateEnd's
            // day of month, it ends the window; otherwise the following quote does. With quotes on
            // the 1st to 4th at midnight and dateEnd at midnight on the 3rd, index 1 (the 2nd) is
            // found; the days differ, so indexEnd is 2 and the 3rd is included.
            for (i = (quoteList.Count - 1); i >= 0; i--)
            {
                if (quoteList[i].DATE < dateEnd)
                {
                    // if day is equal, start with next
                    if (quoteList[i].DATE.Day == dateEnd.Day)
                    {
                        indexEnd = i;
                    }
                    else
                    {
                        // day differs
                        indexEnd = i + 1;
                    }
                    break;
                }
            }
            // When the found quote was the last one, i + 1 runs past the end and is pulled back to
            // the final index.
            if (indexEnd >= quoteList.Count)
                indexEnd = quoteList.Count - 1;

            // The start follows the same rule. With dateStart at midnight on the 2nd, index 0 is
            // found; the days differ, so indexStart is 1 and the window begins with the 2nd.
            for (i = (quoteList.Count - 1); i >= 0; i--)
            {
                if (quoteList[i].DATE < dateStart)
                {
                    // if day is equal, start with next
                    if (quoteList[i].DATE.Day == dateStart.Day)
                    {
                        indexStart = i;
                    }
                    else
                    {
                        // day differs
                        indexStart = i + 1;
                    }
                    break;
                }
            }
            // If no quote lies before dateStart, the window starts at the first quote.
            if (indexStart < 0)
                indexStart = 0;
            if (indexStart >= quoteList.Count)
                indexStart = quoteList.Count - 1;

            // The range is inclusive; if indexEnd stayed -1, no quote is copied.
            for (i = indexStart; i <= indexEnd; i++)
            {
                IQuote qu = quoteList[i];

                dcUpdate.SeriesVolume.Add(qu.VOLUME);
                dcUpdate.SeriesTime.Add(qu.DATE);
                dcUpdate.SeriesHigh.Add(qu.HIGH);
                dcUpdate.SeriesLow.Add(qu.LOW);
                dcUpdate.SeriesClose.Add(qu.CLOSEc);
            }

            // write
            string toBeUpdated;
            try
            {
                toBeUpdated = this.programContextUpdate.Configuration.Directories.QuotesDataPath;
                toBeUpdated += "\\" + this.programContext.TradeEconomy.Portfolios[0].Name;

                // The clone is written to the file location derived from its own Path and ID.
                QuoteWriter.WriteQuotesToFile(dcUpdate);

                Debug.WriteLine("Create update file for share : " + dcUpdate.Name);
            }
            catch (Exception ex)
            {
                Debug.Assert(false,
                    "Could not serialize share update " + dcUpdate.Name, ex.Message);
            }
        }

        /// <summary>
        /// Searches the subdirectories of dir depth-first for the first one named exactly
        /// "QuoteUpdate". Returns its full path, or an empty string when none exists below dir.
        /// </summary>
        private string FindDir(DirectoryInfo dir)
        {
            // Loop all sub directories of given directory.
            foreach (DirectoryInfo di in dir.GetDirectories())
            {
                if (di.Name == "QuoteUpdate")
                {
                    return di.FullName;
                }
                // The search descends into each child before moving to its next sibling, so a
                // deeper match in an earlier folder wins over a shallower one in a later folder.
                string strFind = FindDir(di);
                if (string.IsNullOrEmpty(strFind) == false)
                {
                    return strFind;
                }
            }
            return string.Empty;
        }

        private string FindShareDirectory()
        {
            // The search starts at the application path of the current update context.
            DirectoryInfo dir = new DirectoryInfo(this.programContextUpdate.Configuration.Directories.ApplicationPath);
            return FindDir(dir);
        }

        /// <summary>
        /// Updates shares
        /// </summary>
        public bool UpdateQuotes(DateTime dateEnd)
        {
            // find dir
            string dir = FindShareDirectory();
            // If no directory is found, the update is abandoned and false is returned.
            if (String.IsNullOrEmpty(dir))
            {
                MessageBox.Show("No directory found with update information " );
                return false;
            }
            // overwrite context
            string toBeUpdated = dir + @"\QuoteUpdate";

            // Replaces the update context so that later steps use the new location.
            programContextUpdate = ProgramContext.CreateProgramContext(toBeUpdated, "QuoteUpdate", false);
            // the update
            return UpdateAll();
        }



    }

}
