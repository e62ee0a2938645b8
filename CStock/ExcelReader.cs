/*
 * Loads a workbook through the base reader into m_dataSetExcel and turns its worksheets into
 * trading objects: the central bank settings, traders, orders, assets, deposits and portfolios,
 * plus share quotes read from one workbook per share. Each reader looks a worksheet up by name,
 * takes its first row as the header row through Get_Excel_ColumnHeaders, and finds every column by
 * the position of its header text. The field columnHeaders holds the header row of the sheet being
 * read, and FindObjectFromRow and GetTradeSystemTemplate consult it, so they give correct columns
 * only after the calling method has set it for the same sheet. GetEconomy runs the main path:
 * central bank sheet, then Traders, then Portfolios, where each portfolio sheet is read and every
 * listed share's StockData_<ID>.xls is opened, read and serialized. UpdateShares writes those
 * per-share workbooks back in the column layout the quote reader expects.
 */
using System;
using System.Collections.Generic;
using CStock;
using CUtil;
using CIndicators;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.IO;
using CUtil.Excel;
using CUtil.Win32;


namespace CStock
{
    /// <summary>
    /// Every lookup here goes through m_dataSetExcel from the base class, so a workbook has to be
    /// loaded with ReadExcelFile_SetDataSet before any of the Get methods runs; otherwise there are
    /// no tables to find.
    /// </summary>
    public class ExcelReader : CUtil.Excel.ExcelDataReader
    {
        #region Test
     
        /// <summary>
        /// Loads a fixed workbook path and gives back the same success flag that
        /// ReadExcelFile_SetDataSet returns.
        /// </summary>
        public bool Read_C_book1_xls()
        {
            const string filenameTest = @"C:\book1.xls";
            if ( ReadExcelFile_SetDataSet(filenameTest)){
                return true;
            }
            return false;
        }
        #endregion Test

        #region ImportExcelFile

        /// <summary>
        /// Open Excel file and read into given Dataset
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool ReadExcelFile_SetDataSet(string filename)
        {
            // The base reader's result is passed through unchanged. On success m_dataSetExcel
            // holds one DataTable per worksheet, and every other method here finds those tables by
            // worksheet name.
            if ( base.ReadExcelFile(filename)){
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when the worksheet is absent (after telling the user) or has no rows at
        /// all. Returns an empty collection when the first cell of row 0 is blank. Otherwise it
        /// returns the text of every cell in row 0, and callers then use IndexOf on it, which gives
        /// -1 for a header that is not present.
        /// </summary>
        private StringCollection Get_Excel_ColumnHeaders(string tableName)
        {
            // The DataTableCollection indexer returns null for a name it does not hold, which is
            // how a missing worksheet is detected here.
            DataTable dataTableTemp = m_dataSetExcel.Tables[tableName];
            if (dataTableTemp == null)
            {
                MessageBox.Show("Worksheet not in Excel file: " + tableName);
                return null;
            }
            StringCollection schCol = new StringCollection();
            if (m_dataSetExcel != null)
            {
                if (dataTableTemp.Rows.Count < 1)
                    return null;
                // Row 0 is taken as the header row; this is why the data loops below either start
                // at index 1 or skip the row whose first cell equals the first header.
                DataRow row = dataTableTemp.Rows[0];
                string firstValue = row[0].ToString();

                if (!String.IsNullOrEmpty(firstValue))
                {
                    // GetUpperBound(0) is the last index, so the loop runs up to and including it
                    // and the last cell of the header row is added too.
                    for (int i = 0; i <= (row.ItemArray.GetUpperBound(0)); i++)
                    {
                        // The "as string" cast turns any non-text header cell into a null entry,
                        // so a header stored as a number or date can never be matched by IndexOf.
                        schCol.Add(row[i] as string);
                    }
                }
            }
            return schCol;
        }

        #endregion ImportExcelFile

        #region CreateStock_ReadShareValues

         /// <summary>
         /// Replaces all six price series with new empty lists, so a repeated read into the same
         /// data class starts from nothing. Equity, EarningPerShare, CashFlow and
         /// ReturnOfInvestment are not reset here.
         /// </summary>
         private static void PrepareShare(IDataClass dc)
        {
            dc.SeriesClose = new List<double>();
            dc.SeriesHigh = new List<double>();
            dc.SeriesLow = new List<double>();
            dc.SeriesOpen = new List<double>();
            dc.SeriesVolume = new List<long>();
            dc.SeriesTime = new List<DateTime>();
        }

         /// <summary>
         /// Accepts either an eight-character text, read as four digits of year, two of month and
         /// two of day (the layout UpdateShares writes with "yyyyMMdd"), or anything
         /// Convert.ToDateTime can handle. On a failed conversion it returns default(DateTime),
         /// DateTime.MinValue, after a debug assertion, so the row is still used with that date.
         /// </summary>
         private static DateTime GetDateValue(object o)
         {
             string dateParsed = o.ToString();
             DateTime dt = new DateTime();

             if (dateParsed.Length == 8)
             {
                 dt = new DateTime();
                 try
                 {
                     // Non-digit characters make ToInt32 throw, and a month above 12 or a day past
                     // the month's end makes the DateTime constructor throw; both land in the
                     // catch below.
                     dt = new DateTime(System.Convert.ToInt32(dateParsed.Substring(0, 4)), System.Convert.ToInt32(dateParsed.Substring(4, 2)), System.Convert.ToInt32(dateParsed.Substring(6, 2)));
                 }
                 catch (Exception exp)
                 {
                     dt = new DateTime();
                     System.Diagnostics.Debug.Assert(false, " Quote :- createDate(): Error creating Date \n ", exp.Message);
                     System.Diagnostics.Debug.WriteLine(" Quote :- createDate(): Error creating Date \n " + exp.Message);
                 }
             }
             else
             {

                 try
                 {
                     // A cell already holding a DateTime passes through as is; text is parsed with
                     // the current thread culture, not with Conversions.CultureAmerican.
                     dt = System.Convert.ToDateTime(o);
                 }
                 catch (Exception exp)
                 {
                     
                     System.Diagnostics.Debug.Assert(false, "Error reading date in Excel: " + dateParsed + " ; " + exp.Message);
                 }
                 
             }
             return dt;
         }

         /// <summary>
         /// Builds a fresh daily data class named after the share and fills it from the worksheet
         /// of the same name. The result of ReadShareQuotes is not checked, so a missing sheet
         /// still gives back this object, with empty series.
         /// </summary>
         public IDataClass CreateDataClassAndReadValues(string shareName)
         {
             IDataClass dc = new DataClassDaily();
             dc.ID = shareName;
             
             ReadShareQuotes(shareName, dc);
             return dc;

         }

         /// <summary>
         /// Returns null when the sheet has no usable header row, and returns dc both on success
         /// and after a caught exception. In the exception case dc holds whatever rows were read
         /// before the failure.
         /// </summary>
         private IDataClass ReadShareQuotes(string tableName, IDataClass dc)
         {
            PrepareShare(dc);
            
            //==========================
            try
            {
                // The headers go into tempColumnHeaders rather than columnHeaders, so reading
                // quotes leaves the header list used by FindObjectFromRow untouched.
                tempColumnHeaders = Get_Excel_ColumnHeaders(tableName);
                if (tempColumnHeaders == null || tempColumnHeaders.Count < 1)
                    return null;

                DataTable dt = m_dataSetExcel.Tables[tableName];


                if (dt != null)
                {
                    // IndexOf gives -1 for an absent header. Time and Close are read for every
                    // row, and Open, High, Low and Volume for every row that has both, all without
                    // a range check, so a sheet lacking any of these six headers throws on the
                    // first such row and ends in the catch below.
                    int open = tempColumnHeaders.IndexOf("Open");
                    int close = tempColumnHeaders.IndexOf("Close");
                    int volume = tempColumnHeaders.IndexOf("Volume");
                    int time = tempColumnHeaders.IndexOf("Time");
                    int high = tempColumnHeaders.IndexOf("High");
                    int low = tempColumnHeaders.IndexOf("Low");
                    // The four fundamental columns are optional; their positions are tested
                    // against -1 further down before use.
                    int equity = tempColumnHeaders.IndexOf("Equity");
                    int epsPerShare = tempColumnHeaders.IndexOf("EarningPerShare");
                    int cashFlowIndex = tempColumnHeaders.IndexOf("CashFlow");
                    int returnOfInvestmentIndex = tempColumnHeaders.IndexOf("ReturnOfInvestment");
 
                    // Index 0 is the header row, so data starts at 1. A row without a time is
                    // skipped for both the price and the fundamental blocks.
                    for (int i = 1; i < dt.Rows.Count; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        // An empty cell held as DBNull has an empty ToString(), which is what the
                        // String.Empty tests below catch alongside null.
                        object val2 = dr[time];

                        object val1 = dr[close];
                        DateTime dateVal;
                        // A row is added to the price series only when it has both a time and a
                        // close, so SeriesClose and SeriesTime always grow together and stay the
                        // same length. The time goes first: a series read while SeriesTime is
                        // empty renews all series, which would drop a close added before.
                        if (val2 != null && val2.ToString() != String.Empty && val1 != null && val1.ToString() != String.Empty)
                        {
                            dateVal = GetDateValue(val2);
                            // Conversions.CultureAmerican fixes the decimal point, so a cell text
                            // such as "12.5" becomes 12.5 whatever the machine's own number format
                            // is.
                            double valDouble = Convert.ToDouble(val1.ToString(), Conversions.CultureAmerican);
                            dc.SeriesTime.Add(dateVal);
                            dc.SeriesClose.Add(valDouble);

                            // Open, high, low and volume are added for every row, 0 for a blank
                            // cell, so these series stay aligned with SeriesTime.
                            val1 = dr[open];
                            if (val1 != null && val1.ToString() != String.Empty)
                            {
                                valDouble = Convert.ToDouble(val1.ToString(), Conversions.CultureAmerican);
                                dc.SeriesOpen.Add(valDouble);
                            }
                            else dc.SeriesOpen.Add(0);
                            val1 = dr[high];
                            if (val1 != null && val1.ToString() != String.Empty)
                            {
                                 // This overload converts the cell object itself with the American
                                 // culture; a cell that is already a number is converted directly
                                 // and text is parsed as above.
                                 valDouble = Convert.ToDouble(val1, Conversions.CultureAmerican);
                                 dc.SeriesHigh.Add(valDouble);
                            }
                            else dc.SeriesHigh.Add(0);
                            val1 = dr[low];
                            if (val1 != null && val1.ToString() != String.Empty)
                            {
                                valDouble = Convert.ToDouble(val1, Conversions.CultureAmerican);
                                dc.SeriesLow.Add(valDouble);
                            }
                            else dc.SeriesLow.Add(0);
                            val1 = dr[volume];
                             if (val1 != null && val1.ToString() != String.Empty)
                                 {
                                      // Volume goes through a 32-bit conversion with the current
                                      // culture before being stored in the long series; a value
                                      // beyond Int32 range throws OverflowException and ends the
                                      // whole read in the catch below.
                                      int volume2 = Convert.ToInt32(val1);
                                    dc.SeriesVolume.Add(volume2);
                                 }
                             else dc.SeriesVolume.Add(0);
                        }

                    
                        // This block is separate from the price block, so a row that has a time
                        // but a blank close still contributes fundamentals; the date is parsed
                        // again for it.
                        if (val2 != null && val2.ToString() != String.Empty)
                        {
                            dateVal = GetDateValue(val2);
                            // Only the Equity column decides whether fundamentals are read.
                            // A missing EarningPerShare, CashFlow or ReturnOfInvestment column is
                            // skipped.
                            if (equity > -1)
                            {
                                // Equity is read only when the cell is not blank, so a row may add
                                // to some fundamental series and not to others.
                                val1 = dr[equity];
                                if (val1 != null && val1.ToString() != String.Empty)
                                {
                                    double valDouble = Convert.ToDouble(val1, Conversions.CultureAmerican);
                                    dc.Equity.Add(dateVal, valDouble);
                                }

                                // The ternary keeps an absent column (-1) from being used as a row
                                // index and treats it like a blank cell.
                                val1 = epsPerShare > -1 ? dr[epsPerShare] : null;
                                if (val1 != null && val1.ToString() != String.Empty)
                                {
                                    double valDouble = Convert.ToDouble(val1, Conversions.CultureAmerican);
                                    dc.EarningPerShare.Add(dateVal, valDouble);
                                }

                                val1 = cashFlowIndex > -1 ? dr[cashFlowIndex] : null;
                                if (val1 != null && val1.ToString() != String.Empty)
                                {
                                    double valDouble = Convert.ToDouble(val1, Conversions.CultureAmerican);
                                    dc.CashFlow.Add(dateVal, valDouble);
                                }

                                val1 = returnOfInvestmentIndex > -1 ? dr[returnOfInvestmentIndex] : null;
                                if (val1 != null && val1.ToString() != String.Empty)
                                {
                                    double valDouble = Convert.ToDouble(val1, Conversions.CultureAmerican);
                                    dc.ReturnOfInvestment.Add(dateVal, valDouble);
                                }
                            }
                        }
                    }
                }
                Debug.WriteLine(tableName + " -- DataClass read - quotes created");
                return dc;
            }
            catch (Exception exp)
            {
                // After this message the partly filled dc is returned. If the failure came while
                // reading Open, High, Low or Volume, SeriesTime and SeriesClose already hold that
                // row while the later series do not, so their lengths differ by one.
                MessageBox.Show("CreateDataClassAndReadValues: Error reading share values for " + tableName + "; " + exp.Message);
                return dc;
            }
        }
        #endregion CreateStock_ReadShareValues

        #region Portfolios

        /// <summary>
        /// Fills given portfolio with data from the Portfolio page of Excel File
        /// </summary>
        /// <param name="portfolioNameShares"></param>
        /// <returns></returns>
        public IDataItems GetDataItems_CreatePortfolio(string portfolioNameShares)
        {
            // The portfolio name given here must equal a worksheet name, since GetPortfolioContent
            // finds the sheet through the portfolio's Name.
            PortfolioFactory portFactory = new PortfolioFactory();
            portFactory.Create(portfolioNameShares);
            Portfolio portTemp = portFactory.StockObjectBase as Portfolio;
            IDataItems dataItems = null;
           
            // DataItems is handed out only when GetPortfolioContent reports success; otherwise
            // null is returned.
            if (this.GetPortfolioContent(portTemp ))
                dataItems = portTemp.DataItems;
            return dataItems;
        }

        /// <summary>
        /// Add all item (share wagons) to the portfolio given; i.e. every row on the 
        /// Excel worksheet with a given portfolio name
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="portf"></param>
        /// <param name="shareID"></param>
        /// <returns></returns>
        private bool AddDataItemToPortfolio(DataTable dt, IPortfolio portf, string shareID)
        {
            // Returns false only for a missing table; every other path returns true, whatever
            // PopulateDataItem reported for single rows.
            IDataItems dataItems = new DataItems();
            if (dt == null)
            {
                MessageBox.Show("Portfolio missing in input file");
                return false;
            }

            // Row 0 is the header row. Reading stops at the first row whose first cell is blank,
            // so rows placed after an empty line are not read.
            if (dt != null)
                for (int i = 1; i < dt.Rows.Count; i++)
                {
                    // all the values of a single "wagon"
                    IDataItem dataItem = new DataItem();
                    
                    // The parent link is set before population, so the item already knows its
                    // portfolio when PopulateDataItem serializes it.
                    dataItem.Parent = portf;
                    DataRow dr = dt.Rows[i];
                    // The first column is taken as the share identifier and only decides whether
                    // the row is read; the item's own ID comes from the "ID" column inside
                    // PopulateDataItem.
                    shareID = dr[0].ToString();
                    if (!String.IsNullOrEmpty(shareID))
                    {
                        // The boolean from PopulateDataItem is not checked, so an item is added to
                        // the portfolio even when one of its cells failed to convert.
                        PopulateDataItem(dr, dataItem, shareID);

                        dataItems.Items.Add(dataItem);
                        portf.DataItems.Items.Add(dataItem);
                    }
                    else
                    {
                        break;
                    }
                }

            return true;
        }
        
        /// <summary>
        /// Gets portfolio from the Excel Portfolio page using the portfolio name - which is its worksheet name
        /// </summary>
        /// <param name="portf"></param>
        /// <returns></returns>
        public bool GetPortfolioContent(IPortfolio portf)
        {
            // Sets the columnHeaders field to the portfolio sheet's header row; PopulateDataItem
            // depends on that through FindObjectFromRow. It returns false only when that header
            // row is missing; after a caught exception it still returns true.
            string shareID = string.Empty;

            try
            {
                columnHeaders = Get_Excel_ColumnHeaders(portf.Name);

                if (this.columnHeaders == null || this.columnHeaders.Count < 1)
                {
                    Debug.Assert(false, "Error in Excel file - no column headers");
                    return false;
                }
                DataTable dt = m_dataSetExcel.Tables[portf.Name];
                // The portfolio is serialized only after all its rows have been added, so the
                // stored portfolio already holds every item read.
                this.AddDataItemToPortfolio(dt, portf, shareID);
                portf.Serialize();
            }
            catch (Exception exp)
            {
                MessageBox.Show(shareID + "GetDataItems_CreatePortfolio:  --- Error reading share - please check syntax of Excel worksheet " + exp.Message);
                return true;
            }

            return true;
        }

        /// <summary>
        /// Each column is optional: FindObjectFromRow returns null for an absent header or a blank
        /// cell, and the matching property then keeps its default. The item and its new daily data
        /// class are linked in both directions before any value is set. The method returns the
        /// item's own Serialize result, or false after a conversion error.
        /// </summary>
        private bool PopulateDataItem(DataRow dr, IDataItem di, string shareName)
        {
            try
            {
                DataClassDaily dc = new DataClassDaily();
                di.DataClass = dc;
                dc.Parent = di;
                
                object val = null;
                //=============== Share Data
                val = FindObjectFromRow(dr, "ID");
                if (val != null)
                {
                    di.ID =  val.ToString();
                }

                val = FindObjectFromRow(dr, "Name");
                if (val != null)
                {
                    // The Name text is kept only in the local shareName, which is used in the
                    // error message below; the data class takes the item ID, and only when a Name
                    // cell is present.
                    shareName = val.ToString();
                    dc.ID = di.ID;
                    
                }

                val = FindObjectFromRow(dr, "Symbol");
                if (val != null)
                {
                    di.Symbol =  val.ToString();
                }

                val = FindObjectFromRow(dr, "BuyDate");
                if (val != null)
                {
                    // Date cells are converted through their text with the American culture, so a
                    // month/day/year text is expected.
                    DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                    di.SetBuyDate(dt);
                }

                val = FindObjectFromRow(dr, "Number");
                double x;
                if (val != null)
                {
                     // The count is read as a double and then rounded, so "10.6" becomes 11, while
                     // "10.5" becomes 10 because Convert.ToInt32 rounds halves to the even number.
                     x = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);
                     di.Number = Convert.ToInt32(x);
                }

                val = FindObjectFromRow(dr, "BuyQuote");
                if (val != null)
                {
                    di.BuyQuote_Set(Convert.ToDouble(val, Conversions.CultureAmerican));
                }
                val = FindObjectFromRow(dr, "Exchange");
                if (val != null)
                {
                    di.Exchange = val.ToString();
                }

                val = FindObjectFromRow(dr, "TotalNumberOverall");
                if (val != null)
                {
                    x = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);
                    // Same two-step conversion as Number: a fractional text is parsed first and
                    // then rounded to the nearest integer, with halves going to the even number.
                    di.DataClass.TotalNumberOverall = Convert.ToInt32(x, Conversions.CultureAmerican);
                }

                // Bond type
                val = FindObjectFromRow(dr, "BondType");
                if (val != null)
                {
                   // Only the exact text "TRUE" sets the flag; "true", "FALSE" or anything else
                   // leaves it unchanged. The four bond fields are still read whenever the
                   // BondType cell is not blank.
                   if (val.ToString() == "TRUE")
                        di.DataClass.BondType = true; 
                    val = FindObjectFromRow(dr, "BondInterestRate");
                    if (val != null)
                    {
                        di.DataClass.BondInterestRate = Convert.ToDouble(val, Conversions.CultureAmerican); 
                    }
                    val = FindObjectFromRow(dr, "BondIssuePrice");
                    if (val != null)
                    {
                        di.DataClass.BondIssuePrice = Convert.ToDouble(val, Conversions.CultureAmerican); 
                    }

                    val = FindObjectFromRow(dr, "BondIssueDate");
                    if (val != null)
                    {
                        DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                        di.DataClass.BondIssueDate = dt;
                    }

                    val = FindObjectFromRow(dr, "BondExpiryDate");
                    if (val != null)
                    {
                        DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                        di.DataClass.BondExpiryDate = dt;
                    }
                    
                }
                
                
                // Serialization happens per item right here, so each row is stored as soon as it
                // has been populated.
                return di.Serialize();
            }
            catch (Exception exp)
            {
                Debug.Assert(false, "Error setting data item value for " + shareName, exp.Message);
                return false;
            }
        }

        #endregion Portfolios

   
        #region GetShareData

        /// <summary>
        /// Reads in Excel file and sets the Quotes for each share, as well as serializing the 
        /// object for each share
        /// </summary>
        /// <param name="mydataItem"></param>
        /// <param name="shareDirectoryPath"></param>
        /// <returns></returns>
        public static bool GetShareData(IDataItem mydataItem,  string shareDirectoryPath)
        {
            // Each share's quotes live in their own workbook "<directory>\StockData_<ID>.xls", and
            // a new reader is created for it so that its data set does not replace the one of this
            // reader.
            string fileName = shareDirectoryPath + "\\StockData_" + mydataItem.ID + ".xls";
            ExcelReader xlReader = new ExcelReader();
            if (xlReader.ReadExcelFile_SetDataSet(fileName))
                return xlReader.GetShareData_Helper(mydataItem);
            return false;
        }

        /// <summary>
        /// Fills the item's existing data class from the worksheet named after the item ID and
        /// serializes it. If that sheet is missing it asserts in debug builds and still returns
        /// true without reading anything; false comes only from an exception.
        /// </summary>
        public bool GetShareData_Helper(IDataItem mydataItem)
        {
            try
            {
                string tableName = string.Empty;
                tableName = mydataItem.ID;
                IDataClass dc = mydataItem.DataClass as IDataClass;

                // The worksheet name has to match the item ID exactly for the table to be found.
                DataTable dt = m_dataSetExcel.Tables[ mydataItem.ID ];
                
                Debug.Assert(dt != null, "Data Table not set for this share " + mydataItem.ID);
                if (dt != null)
                {
                    if (!String.IsNullOrEmpty(tableName))
                    {
                        // ReadShareQuotes renews the series of the existing data class, so earlier
                        // quotes in it are replaced, not extended; its return value is not used.
                        ReadShareQuotes(tableName, dc);
                        dc.ID = tableName;
                        dc.Parent = mydataItem;
                        mydataItem.DataClass.Serialize();
                        Debug.WriteLine("-------- Serialized : " + tableName);
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                Debug.Assert(false, "Error getting share data " + mydataItem.ID + "; " + exp.Message );
                return false;
            }

        }
        
        /// <summary>
        ///  Reads the Excel sheet and gets the values, serializing each file in Config
        /// </summary>
        /// <param name="dataItems"></param>
        /// <param name="shareDirectoryPath"></param>
        public static bool GetQuotes_And_Serialize(IDataItems dataItems, string shareDirectoryPath)
        {
            // shareID is updated before each read so the error message can name the share that
            // caused the exception.
            string shareID = string.Empty;
            try
            {
                for (int i = 0; i < dataItems.Count; i++)
                {
                    IDataItem dataItem = dataItems[i];
                    shareID = dataItem.ID;
                    // The return value of GetShareData is ignored, so a share whose workbook
                    // cannot be read does not stop the loop; only an exception does, and then the
                    // method returns false.
                    ExcelReader.GetShareData(dataItem, shareDirectoryPath);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(shareID + " Get_Quotes_And_Serialize: --- Error reading share - please check syntax of Excel worksheet " + exp.Message);
                return false;
            }   
        
            return true;
        }

        #endregion GetShareData
        
        #region GetEconomy

        /// <summary>
        /// Builds a new trade economy from the "CentralBank" sheet. Every row except blank ones and
        /// the header row (first cell "ID") writes into the same object, so with several data rows
        /// the last non-blank value of each column wins. The ID, Money_Current and Date_Start
        /// headers must exist, as their positions are used without a -1 check and an absent one
        /// throws to the caller.
        /// </summary>
        public ITradeEconomy GetEconomy_WithoutTraders_Etc()
        {
            DataTable dataTableTemp = m_dataSetExcel.Tables["CentralBank"];
            columnHeaders = Get_Excel_ColumnHeaders("CentralBank");

            // Assigning the field here is what the TradeEconomy property later returns, even when
            // this method is called without GetEconomy.
            tradeEconomy = new TradeEconomy();
            // Needed so Traders will find their TradeSystems
            Indicator.StaticApplicationPath = ProgramContext.Instance.Configuration.Directories.ApplicationPath;

            if (dataTableTemp != null)
            {
                for (int i = 0; i < dataTableTemp.Rows.Count; i++)
                {
                    DataRow dr = dataTableTemp.Rows[i];
                    string firstValue = dr[0].ToString();
                    if ( firstValue != String.Empty && firstValue != "ID")
                    {
                        object val = dr[columnHeaders.IndexOf("ID")];
                        if ( val != null && val.ToString() != String.Empty )
                            tradeEconomy.ID = val.ToString();

                        val = dr[columnHeaders.IndexOf("Money_Current")];
                        if (val != null && val.ToString() != String.Empty)
                            tradeEconomy.Money_Current = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);

                        val = dr[columnHeaders.IndexOf("Date_Start")];
                        if (val != null && val.ToString() != String.Empty)
                        {
                            DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                            tradeEconomy.Date_Start = dt;
                            // The current date starts equal to the start date.
                            tradeEconomy.Date_Current = dt;
                        }

                        // Each of the four trade-system slots is null when its column is missing
                        // or its cell is blank.
                        tradeEconomy.TradeSystem1 = GetTradeSystemTemplate(dr, "TradeSystem1");
                        tradeEconomy.TradeSystem2 = GetTradeSystemTemplate(dr, "TradeSystem2");
                        tradeEconomy.TradeSystem3 = GetTradeSystemTemplate(dr, "TradeSystem3");
                        tradeEconomy.TradeSystem4 = GetTradeSystemTemplate(dr, "TradeSystem4");
                    }
                }
            }
            return tradeEconomy;
        }

        /// <summary>
        /// Reads the "Orders" sheet, whose first column holds the trader ID and whose header row is
        /// recognised by the first cell "TraderID". Column positions are used without a -1 check,
        /// so every header read below must exist; exceptions are not caught here.
        /// </summary>
        public IOrders GetOrders()
        {
            DataTable dataTableTemp = m_dataSetExcel.Tables["Orders"];
            columnHeaders = Get_Excel_ColumnHeaders("Orders");

            Orders orders = new Orders();
            if (dataTableTemp != null)
            {
                for (int i = 0; i < dataTableTemp.Rows.Count; i++)
                {
                    DataRow dr = dataTableTemp.Rows[i];
                    string firstValue = dr[0].ToString();
                    // Skipping by content rather than by index means the header row is dropped
                    // wherever it sits, and so is every row with a blank first cell.
                    if (firstValue != String.Empty && firstValue != "TraderID")
                    {
                        Order order = new Order();
                        order.TraderID = firstValue;

                        object val = dr[columnHeaders.IndexOf("ID")];
                        if (val != null && val.ToString() != String.Empty)
                            order.ID = val.ToString();

                        val = dr[columnHeaders.IndexOf("BidOnIndicator")];
                        if (val != null && val.ToString() != String.Empty)
                            order.BidOnIndicator = val.ToString();

                        val = dr[columnHeaders.IndexOf("BidOnIndicatorValue")];
                        if (val != null && val.ToString() != String.Empty)
                            order.BidOnIndicatorValue = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);

                        val = dr[columnHeaders.IndexOf("Bid")];
                        if (val != null && val.ToString() != String.Empty)
                            order.Bid = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);

                        val = dr[columnHeaders.IndexOf("OrderType")];
                        // OrderType is not checked for null or empty; an empty cell falls through
                        // to the default case. The text is mapped to the type the trade economy
                        // sorts orders by (TradeEconomy.CreateOrderColections).
                        switch (val.ToString())
                        {
                            // Several texts share a type: "Buy_Asset" and "Buy_Asset_CB" both give
                            // IssueAssetSellBuy, and "Sell_Asset" and "Sell_Asset_CB" both give
                            // IssueAssetSellSell, while the deposit texts split into trader and
                            // bank variants.
                            case "Buy_Asset":
                                order.OrderType = OrderType.IssueAssetSellBuy;
                                break;
                            case "Sell_Asset":
                                order.OrderType = OrderType.IssueAssetSellSell;
                                break;
                            case "Buy_Deposit":
                                order.OrderType = OrderType.IssueTraderDepositBuy;
                                break;
                            case "Sell_Deposit":
                                order.OrderType = OrderType.IssueTraderDepositSell;
                                break;
                            case "Buy_Stock":
                                order.OrderType = OrderType.BuyOpen;
                                break;
                            case "Sell_Stock":
                                order.OrderType = OrderType.SellClose;
                                break;
                            case "Buy_Bond":
                                order.OrderType = OrderType.OfferCBonds;
                                break;
                            case "Sell_Bond":
                                order.OrderType = OrderType.IssueCBBondsSell;
                                break;
                            case "Buy_Asset_CB":
                                order.OrderType = OrderType.IssueAssetSellBuy;
                                break;
                            case "Sell_Asset_CB":
                                order.OrderType = OrderType.IssueAssetSellSell;
                                break;
                            case "Buy_Deposit_CB":
                                order.OrderType = OrderType.IssueBankDepositBuy;
                                break;
                            case "Sell_Deposit_CB":
                                order.OrderType = OrderType.IssueBankDepositSell;
                                break;
                            // Unknown text falls back to an asset buy, even though the message to the
                            // user says BuyStock.
                            default:
                                MessageBox.Show("Order type not set - default is : BuyStock");
                                order.OrderType = OrderType.IssueAssetSellBuy;
                                break;
                        }

                        val = dr[columnHeaders.IndexOf("DateOrder")];
                        if (val != null && val.ToString() != String.Empty)
                        {
                            DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                            order.DateOrder = dt;
                        }
                        val = dr[columnHeaders.IndexOf("DateDue")];
                        if (val != null && val.ToString() != String.Empty)
                        {
                            DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                            order.DateDue = dt;
                        }
                        
                        val = dr[columnHeaders.IndexOf("NumberOfItems")];
                        // Unlike the other columns, NumberOfItems is converted without a blank
                        // check and with the current culture, so an empty cell makes
                        // Convert.ToInt32("") throw and "5.0" throws as well.
                        order.NumberOfItems = Convert.ToInt32(val.ToString());

                        orders.Add(order);
                    }
                }
            }
            return orders;
        }

        /// <summary>
        /// Reads the "Assets" sheet in the same way as the orders, skipping blank rows and the
        /// header row whose first cell is "ID"; all headers read below must exist.
        /// </summary>
        public IAssets GetAssets()
        {
            DataTable dataTableTemp = m_dataSetExcel.Tables["Assets"];
            columnHeaders = Get_Excel_ColumnHeaders("Assets");

            Assets assets = new Assets();
            if (dataTableTemp != null)
            {
                for (int i = 0; i < dataTableTemp.Rows.Count; i++)
                {
                    DataRow dr = dataTableTemp.Rows[i];
                    string firstValue = dr[0].ToString();
                    if (firstValue != String.Empty && firstValue != "ID")
                    {
                        Asset asset = new Asset();
                        // The first column gives the asset a provisional ID, which a non-blank
                        // Name cell then overwrites.
                        asset.ID = firstValue;

                        object val = dr[columnHeaders.IndexOf("Name")];
                        if (val != null && val.ToString() != String.Empty)
                            asset.ID = val.ToString();

                        val = dr[columnHeaders.IndexOf("OwnerID")];
                        if (val != null && val.ToString() != String.Empty)
                            asset.OwnerID = val.ToString();

                        val = dr[columnHeaders.IndexOf("DateBuy")];
                        if (val != null && val.ToString() != String.Empty)
                        {
                            DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                            asset.DateBuy = dt;
                        }

                        val = dr[columnHeaders.IndexOf("Value_Initial")];
                        if (val != null && val.ToString() != String.Empty)
                            asset.Value_Initial = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);

                        val = dr[columnHeaders.IndexOf("ValueBuy")];
                        if (val != null && val.ToString() != String.Empty)
                            asset.ValueBuy = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);

                        val = dr[columnHeaders.IndexOf("Value_Current")];
                        if (val != null && val.ToString() != String.Empty)
                            asset.Value_Current = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);

                        val = dr[columnHeaders.IndexOf("Number")];
                        if (val != null && val.ToString() != String.Empty)
                            asset.Number = Convert.ToInt32(val.ToString());

                        assets.Items.Add(asset);
                    }
                }
            }
            return assets;
        }

        /// <summary>
        /// Reads the "Deposits" sheet with the same row rules as assets; the deposit ID comes from
        /// the first column.
        /// </summary>
        public IDeposits GetDeposits()
        {
            DataTable dataTableTemp = m_dataSetExcel.Tables["Deposits"];
            columnHeaders = Get_Excel_ColumnHeaders("Deposits");

            Deposits deposits = new Deposits();
            if (dataTableTemp != null)
            {
                for (int i = 0; i < dataTableTemp.Rows.Count; i++)
                {
                    DataRow dr = dataTableTemp.Rows[i];
                    string firstValue = dr[0].ToString();
                    if (firstValue != String.Empty && firstValue != "ID")
                    {
                        Deposit deposit = new Deposit();
                        deposit.ID = firstValue;

                        object val = dr[columnHeaders.IndexOf("DateContract")];
                        if (val != null && val.ToString() != String.Empty)
                        {
                            DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                            deposit.DateContract = dt;
                        }

                        val = dr[columnHeaders.IndexOf("DateExpire")];
                        if (val != null && val.ToString() != String.Empty)
                        {
                            DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                            deposit.DateExpire = dt;
                        }

                        val = dr[columnHeaders.IndexOf("DateBuy")];
                        if (val != null && val.ToString() != String.Empty)
                        {
                            DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                            deposit.DateBuy = dt;
                        }

                        val = dr[columnHeaders.IndexOf("Value_Initial")];
                        // The sheet's Value_Initial column fills the deposit's ValueBuy property.
                        if (val != null && val.ToString() != String.Empty)
                            deposit.ValueBuy = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);

                        val = dr[columnHeaders.IndexOf("Value_Current")];
                        if (val != null && val.ToString() != String.Empty)
                            deposit.Value_Current = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);

                        val = dr[columnHeaders.IndexOf("OwnerID")];
                        if (val != null && val.ToString() != String.Empty)
                            deposit.OwnerID = val.ToString();

                        val = dr[columnHeaders.IndexOf("InterestRateInitial")];
                        if (val != null && val.ToString() != String.Empty)
                            deposit.InterestRateInitial = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);

                        val = dr[columnHeaders.IndexOf("InterestRateCurrent")];
                        if (val != null && val.ToString() != String.Empty)
                            deposit.InterestRateCurrent = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);

                        val = dr[columnHeaders.IndexOf("Number")];
                        if (val != null && val.ToString() != String.Empty)
                            deposit.Number = Convert.ToInt32(val.ToString());

                        deposits.Items.Add(deposit);
                    }
                }
            }
            return deposits;
        }

        /// <summary>
        /// Looks the column up in the columnHeaders field, so it reads against whichever sheet last
        /// set that field. A blank cell also gives null, so callers cannot tell an absent column
        /// from an empty value.
        /// </summary>
        private Object FindObjectFromRow(DataRow dr, string columnString)
        {
            int column = columnHeaders.IndexOf(columnString);
            // A missing name (-1) is treated as absent; a name in the first column (0) is read
            // like any other.
            if (column > -1)
            {
                object val = dr[columnHeaders.IndexOf(columnString)];
                if (val != null && val.ToString() != String.Empty)
                {
                    return val;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Reads the "Traders" sheet. ID is indexed directly and must have a header; the other
        /// columns go through FindObjectFromRow and may be missing.
        /// </summary>
        public ITraders GetTraders()
        {
            DataTable dataTableTemp = m_dataSetExcel.Tables["Traders"];
            columnHeaders = Get_Excel_ColumnHeaders("Traders");

            Traders objs = new Traders();
            if (dataTableTemp != null)
            {
                for (int i = 0; i < dataTableTemp.Rows.Count; i++)
                {
                    DataRow dr = dataTableTemp.Rows[i];
                    string firstValue = dr[0].ToString();
                    if (firstValue != String.Empty && firstValue != "ID")
                    {
                        Trader trader = new Trader();
                        object val = dr[columnHeaders.IndexOf("ID")];
                        if (val != null && val.ToString() != String.Empty)
                            trader.ID = val.ToString();

                        val = FindObjectFromRow(dr, "Money_Current");
                        if (val != null)
                        {
                            trader.Money_Current = Convert.ToDouble(val.ToString(), Conversions.CultureAmerican);
                        }
                        val = FindObjectFromRow(dr, "TradeBreaks");
                        if (val != null)
                        {
                            // The count is parsed as an integer text, so a fractional text such as
                            // "2.5" throws instead of being rounded.
                            trader.TradeBreaks = Convert.ToInt32(val.ToString(), Conversions.CultureAmerican);
                        }

                        val = FindObjectFromRow(dr, "TradeStart");
                        if (val != null)
                        {
                            DateTime dt = Convert.ToDateTime(val.ToString(), Conversions.CultureAmerican);
                            trader.TradeStart = dt;
                        }

                        val = FindObjectFromRow(dr, "TradeEnd");
                        if (val != null)
                        {
                            // TradeEnd is kept as text, not converted to a date like TradeStart.
                            trader.TradeEnd = val.ToString();
                        }

                        trader.TradeSystem1 = GetTradeSystemTemplate(dr, "TradeSystem1");
                        trader.TradeSystem2 = GetTradeSystemTemplate(dr, "TradeSystem2");
                        trader.TradeSystem3 = GetTradeSystemTemplate(dr, "TradeSystem3");
                        trader.TradeSystem4 = GetTradeSystemTemplate(dr, "TradeSystem4");

                        objs.Add(trader);
                        
                    }
                }
            }
            return objs;
        }

        /// <summary>
        /// Turns the trade-system name in the cell into the path
        /// "&lt;TradeSystemsTemplatesPath&gt;\&lt;name&gt;.xml" and loads that template. It returns
        /// null for a missing column or a blank cell.
        /// </summary>
        private ITradeSystem GetTradeSystemTemplate(DataRow dr, string strTradeSystem)
        {
            object val = null;
            ITradeSystem tradeSystem = null;
            
            int headerIndex = columnHeaders.IndexOf(strTradeSystem);
            if (headerIndex > -1)
            {
                val = dr[headerIndex];
                if (val != null && val.ToString() != String.Empty)
                {
                    string tsName = val.ToString();
                    string tsPath = ProgramContext.Instance.Configuration.Directories.TradeSystemsTemplatesPath + @"\" + tsName + ".xml";
                    
                    tradeSystem = TradeSystem.GetTradeSystemTemplate(tsPath);

                }
                return tradeSystem;
            }
            return null;
        }

        /// <summary>
        /// Builds one portfolio per data row of the "Portfolios" sheet, fills it from the worksheet
        /// of the same portfolio and then reads and serializes the quotes of every share it holds.
        /// It returns null when no portfolio was built or an exception occurred.
        /// </summary>
        public IPortfolios GetPortfolios(string shareDirectoryPath)
        {
            try
            {
                DataTable dataTableTemp = m_dataSetExcel.Tables["Portfolios"];
                // This local list shadows the columnHeaders field and is used only for OwnerID;
                // GetPortfolioContent below then sets the field to each portfolio sheet's own
                // headers.
                StringCollection columnHeaders = Get_Excel_ColumnHeaders("Portfolios");
                if (dataTableTemp != null)
                {
                    // The collections are only renewed when the sheet exists; without it the
                    // portfolios from an earlier call are what the check at the end sees and may
                    // return.
                    portfolioNames = new StringCollection();
                    portfolios = new Portfolios();
                    for (int i = 0; i < dataTableTemp.Rows.Count; i++)
                    {
                        DataRow dr = dataTableTemp.Rows[i];
                        string firstValue = dr[0].ToString();
                        if (firstValue != String.Empty && firstValue != "ID")
                        {
                            IPortfolio oPortfolio = new Portfolio();
                            oPortfolio.ID = firstValue;

                            // Only null is tested here, so a blank OwnerID cell held as DBNull
                            // gives an empty owner text.
                            object val = dr[columnHeaders.IndexOf("OwnerID")]; 
                            if ( val != null )
                                oPortfolio.OwnerID = val.ToString();

                            IDataItems dataItems = null;
                            // GetPortfolioContent finds the portfolio's sheet through its Name,
                            // while this row sets only its ID.
                            if (this.GetPortfolioContent(oPortfolio))
                                dataItems = oPortfolio.DataItems;

                            // Creates and read in share worksheets and serializes the Data Classes so they can be used
                            //==== Reads in Excel share files
                            if (dataItems != null && dataItems.Count > 0)
                            {
                                // The quote reads run per portfolio, once its items are known, so
                                // each share's StockData workbook is opened while this portfolio
                                // is being built.
                                bool quotesRead = ExcelReader.GetQuotes_And_Serialize(dataItems, shareDirectoryPath);
                                Debug.Assert(quotesRead);
                            }

                            portfolios.Items.Add(oPortfolio);
                            // portfolioNames grows in step with portfolios.Items, so the same
                            // index refers to the same portfolio in both.
                            portfolioNames.Add(firstValue);
                        }
                    }

                }
                if (portfolios != null && portfolios.Items.Count > 0)
                    return portfolios;
                return null;
                
            }
            catch (Exception exp)
            {
                Debug.Assert(false, "Error in setting Portfolios: " + exp.Message);
                return null;
            }
        }

		// FIELDS

        private IPortfolios portfolios;
        /// <summary>
        /// First-column values of the Portfolios sheet, in the order the portfolios were added.
        /// </summary>
        private StringCollection portfolioNames;
        /// <summary>
        /// Header row of the sheet currently being read; each Get method resets it before its row
        /// loop, and FindObjectFromRow and GetTradeSystemTemplate depend on it.
        /// </summary>
        private StringCollection columnHeaders;
        /// <summary>
        /// Header row of the share quote sheet last read by ReadShareQuotes, kept apart from
        /// columnHeaders.
        /// </summary>
        private StringCollection tempColumnHeaders;

        private ITradeEconomy tradeEconomy = null;
        /// <summary>
        /// Returns the economy built by the last GetEconomy or GetEconomy_WithoutTraders_Etc call,
        /// and null before either has run.
        /// </summary>
        public  ITradeEconomy TradeEconomy
        {
            get { return tradeEconomy; }
        }

        /// <summary>
        /// The order matters: the first call creates the economy object that traders and portfolios
        /// are then attached to. The first portfolio becomes the selected one. Any exception along
        /// the way gives an assertion in debug builds and a null result.
        /// </summary>
        public ITradeEconomy GetEconomy(string shareDirectoryPath)
        {
            try
            {
                tradeEconomy = GetEconomy_WithoutTraders_Etc();
                tradeEconomy.Traders = GetTraders();

                tradeEconomy.Portfolios = GetPortfolios(shareDirectoryPath);
                tradeEconomy.Portfolio_Selected = tradeEconomy.Portfolios[0];

                return tradeEconomy;
            }
            catch (Exception exp)
            {
                Debug.Assert(false, "Error getting TradeEconomy", exp.Message);
                return null;
            }

        }

        /// <summary>
        /// For every data item of every portfolio, replaces the workbook
        /// "&lt;path&gt;\StockData_&lt;ID&gt;.xls" with one that holds the item's current quotes.
        /// Exceptions are not caught here, and the result is true whenever the loops finish.
        /// </summary>
        public static bool UpdateShares(ITradeEconomy tradeEconomy, string path)
        {
            for (int i = 0; i < tradeEconomy.Portfolios.Items.Count; i++)
            {
                IPortfolio port = tradeEconomy.Portfolios[i];
                for (int j = 0; j < port.DataItems.Count; j++)
                {
                    IDataClass dc = port.DataItems[j].DataClass;
                    string fileName = path + "\\StockData_" + dc.ID + ".xls";
                    ExcelWriter xlWriter = new ExcelWriter();
                    if (File.Exists(fileName))
                    {
                        // The old file is removed first so CreateFile starts a new workbook
                        // instead of meeting an existing one.
                        File.Delete(fileName);
                    }
                    xlWriter.CreateFile(fileName);
                    // The workbook gets the share's quotes in a sheet named after the share, as
                    // GetShareData reads them.
                    DataTable dt = new DataTable(dc.ID);
                    // These column names are the headers ReadShareQuotes looks up; Equity and the
                    // other fundamentals are not written.
                    foreach (string column in new string[] { "Time", "Open", "High", "Low", "Close", "Volume" })
                        dt.Columns.Add(column);
                    // Dates are written as "yyyyMMdd", eight characters, so GetDateValue reads
                    // them back through its fixed-layout branch, and prices use the same American
                    // culture the reader parses with.
                    foreach (IQuote q in dc.QuoteCollection)
                        dt.Rows.Add(q.DATE.ToString("yyyyMMdd"), q.OPENc.ToString(Conversions.CultureAmerican), q.HIGH.ToString(Conversions.CultureAmerican),
                            q.LOW.ToString(Conversions.CultureAmerican), q.CLOSEc.ToString(Conversions.CultureAmerican), q.VOLUME.ToString());
                    xlWriter.GenerateWorksheet(dt, dc.ID);
                    xlWriter.CloseFile();
                }
            }
            return true;

           
        }

        #endregion GetEconomy
    }
}
