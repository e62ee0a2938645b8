/*
 * Parses downloaded financial web pages with regular expressions and turns the text into portfolio
 * and fundamental-data objects. Index quotes pass from InterpretMatches through AdjustMatches,
 * which converts value and percent change, into AddDataItemToPortfolio, which builds a data item
 * holding one quote, serializes it and adds it to the portfolio. Yearly fundamentals are read in
 * two passes by GetMSN_FundamentalData: one page as a list of lines consumed table by table, with
 * ExtractFirstTable_1 and then ExtractSecondTable_1 working on the same list, and a second page
 * matched row by row. Quarterly figures come from three statement pages through GetQuartalsData,
 * which also projects an annual record from them. Every record is found or created per date
 * through GetFundamentalDataInstance, and most errors end in a debug assertion or message box with
 * zero values or a false result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using CUtil;
using System.Diagnostics;

namespace CStock
{
    public class WebQuotes
    {
        public WebQuotes()
        { 
            
        }

        protected static DateTime CreateDataNow()
        {
            // Today's date with the time of day set to midnight is what the method returns.
            DateTime dtNow = DateTime.Today;

            string strYear = dtNow.Year.ToString();
            string strMonth = dtNow.Month.ToString();
            string strDay = dtNow.Day.ToString();

            return dtNow;
        }

        /// <summary>
        /// Both outputs start at 0 and keep that value for whatever conversion fails, so a caller
        /// always gets a number; failures are reported by message box, not by exception, except for
        /// the trimming step below.
        /// </summary>
        protected static void AdjustMatches(string strcurrentValue, RegExStructuresYahooIndexData regExStruct,
            string strchange, string name, out double currentValue, out double change)
        {
            // The last three characters are cut off before parsing. A value string shorter than
            // three characters throws here, outside the try block below, so that exception reaches
            // the caller.
            strcurrentValue = strcurrentValue.Remove(strcurrentValue.Length - 3, 3);
            // Assigning the out parameters before any work keeps them definitely assigned on every
            // path, including the catch below.
            currentValue = 0;
            change = 0;
            MatchCollection change3 = Regex.Matches(strchange, regExStruct.ChangeInPercent);
            // Only group 1 of the first ChangeInPercent match is kept; with no match the raw
            // change text is passed on to conversion unchanged.
            if (change3.Count > 0)
                strchange = change3[0].Result("${1}");
            else
            {
                MessageBox.Show("Error matching values for " + name + "; " + strchange);
            }

            try
            {
                // If this conversion throws, the change conversion is never attempted and change
                // stays 0; if only the second one throws, currentValue keeps its parsed value.
                currentValue = Convert.ToDouble(
                    strcurrentValue, Conversions.CultureGerman);
                change = Convert.ToDouble(
                    strchange, Conversions.CultureGerman);
            }
            catch
            {
                MessageBox.Show("Error in converting values for " + name
                    + "; to convert: " + strcurrentValue + "; " + strchange);    
            }      
        }

        /// <summary>
        /// Block i is searched for every index name and every detail entry, and the j-th name is
        /// paired with three detail entries at a stride of four. Each parsed index is added to the
        /// portfolio at once, so items added before a stop stay in it. The method returns true
        /// whether or not the page could be read completely.
        /// </summary>
        protected static bool InterpretMatches(int i, RegExStructuresYahooIndexData regExStruct, MatchCollection matchesBlocks, IPortfolio portf)
        {
            string str3 = string.Empty;
            string str = matchesBlocks[i].Result("${1}");
            MatchCollection matchIndexName = Regex.Matches(str, regExStruct.IndexName);
            MatchCollection matchIndexDetails = Regex.Matches(str, regExStruct.IndexDetails);

            // Starting at -3 and adding 4 before use gives offsets 1, 5, 9, ...: name 0 uses
            // entries 1, 2, 3, name 1 uses 5, 6, 7. Entries 0, 4, 8 and so on are never read.
            int iterationValue = -3;
            for (int j = 0; j < matchIndexName.Count; j++)
            {
                iterationValue = iterationValue + 4;
                double currentValue = 0;
                double change = 0;
                string name = matchIndexName[j].Result("${1}");
                // The symbol, value and change entries (+0, +1, +2) must all be there.
                if (iterationValue + 2 >= matchIndexDetails.Count)
                {
                    // The loop stops at the first name whose entries run past the end, so later
                    // names in the block are not added.
                    MessageBox.Show("Internet page cannot be interpreted - for share " + name);
                    str3 = name;
                    string tableString = matchesBlocks[0].Result("${1}");
                    break;
                }

               

                string symbol = matchIndexDetails[iterationValue].Result("${1}");
                string strcurrentValue = matchIndexDetails[iterationValue + 1].Result("${1}");
                string strchange = matchIndexDetails[iterationValue + 2].Result("${1}");
                AdjustMatches(strcurrentValue, regExStruct, strchange, name,
                    out currentValue, out change);    
                // An item is added even when conversion failed, in which case its close and change
                // are 0.
                AddDataItemToPortfolio(portf, name, symbol, currentValue, change);
            }
            return true;
        }

        /// <summary>
        /// Builds a small object graph with links in both directions: the item points to the
        /// portfolio, the daily data class points back to the item, and one quote stamped with the
        /// current time is placed in the data class. It always returns true.
        /// </summary>
        protected static bool AddDataItemToPortfolio(IPortfolio portf, string name, string symbol, double currentValue, double change)
        {
            // The cleaned name is used for both the data class ID and the item ID, so the two stay
            // equal.
            name = WebDownload.ReplaceInvalidCharacters(name);
            IDataItem dataItem = new DataItem();
            dataItem.Parent = portf;
            IDataClass dataClass = new DataClassDaily();
            dataItem.DataClass = dataClass;
            dataClass.ID = name;
            dataClass.Parent = dataItem;
            IQuote quote = new Quote();
            quote.CLOSEc = currentValue;
            quote.Change = change;
            quote.DATE = System.DateTime.Now;

            dataItem.Symbol = symbol;
            dataItem.ID = name;

            // The quote is added before serializing, so the stored daily data already contains it.
            dataItem.DataClass.QuoteCollection.Add(quote);
            // A serialization error only raises a debug assertion; the item is still added to the
            // portfolio below.
            try
            {
                dataItem.DataClass.Serialize();
                dataItem.Serialize();
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error serializing data for " + name
                    + "; " + ex.Message);
            }

            portf.DataItems.Items.Add(dataItem);

            return true;
        }

        /// <summary>
        /// The symbol comes from group 1 of the Symbol pattern; the name is tried with Name, then
        /// NameCheck, and falls back to the symbol. When no symbol matches, symbol stays empty and
        /// the fallback below makes the name empty too. The method returns true in every case.
        /// </summary>
        protected static bool GetNameAndSymbol(Match m, RegExStructuresYahooStockSymbols_DE regExStruct,
            out string name, out string symbol)
        {
            name = string.Empty;
            symbol = string.Empty;
            string tableLine = m.Result("${1}");
            Regex regEx = new Regex(regExStruct.Symbol);

            if (!regEx.IsMatch(tableLine))
            {
                Debug.Assert(false, "Symbol not found for line " + tableLine);
            }
            else
            {
                symbol = regEx.Match(tableLine).Result("${1}");
                Regex regExName = new Regex(regExStruct.Name);

                if (!regExName.IsMatch(tableLine))
                {
                    // The second pattern is only a fallback, used when the primary Name pattern
                    // finds nothing in the row.
                    regExName = new Regex(regExStruct.NameCheck);
                    if (!regExName.IsMatch(tableLine))
                    {
                        MessageBox.Show("Did not find name for symbol : " + symbol 
                            + "; from: " + tableLine);
                        name = symbol;
                    }
                    else
                    {
                        name = regExName.Match(tableLine).Result("${1}");
                    }
                }
                else
                {
                    name = regExName.Match(tableLine).Result("${1}");
                }
            }

            // This also covers a pattern that matches with an empty group, and the no-symbol path
            // where name was never set.
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show("Could not load name for symbol : " + symbol);
                name = symbol;
            }
            name = WebDownload.ReplaceInvalidCharacters(name);

            return true;
        }

        #region FundamentalData
        /// <summary>
        /// Collects group 1 of every match in page order, or an empty list when nothing matches. No
        /// options are passed, so '.' in the pattern does not cross line breaks.
        /// </summary>
        protected static IList<string> MatchTableLines_FinancialData(string text, string matchTableLine)
        {
            IList<string> listRead = new List<string>();

            MatchCollection matchesFirstTableLine = Regex.Matches(text, matchTableLine);
            for (int j = 0; j < matchesFirstTableLine.Count; j++)
            {
                string tableString = matchesFirstTableLine[j].Result("${1}");
                listRead.Add(tableString);
            }
            return listRead;
        }

        /// <summary>
        /// Same collection as above but with Singleline, so '.' in the pattern also matches
        /// newlines inside the table line.
        /// </summary>
        protected static IList<string> MatchFinancialDataValues(string tableLine, string matchValue)
        {
            IList<string> listRead = new List<string>();

            MatchCollection matchesCollY = Regex.Matches(tableLine, 
                matchValue, RegexOptions.Singleline);

            for (int j = 0; j < matchesCollY.Count; j++)
            {
                string tableString = matchesCollY[j].Result("${1}");
                listRead.Add(tableString);
            }
            return listRead;
        }

        protected static double MatchMSNNegativeValue(string valRead, System.Globalization.CultureInfo culture)
        {
            // The greedy group spans from the first '>' to the last '<' on the line; for "<span
            // x>-1,5</span>" it captures "-1,5". A conversion error is not caught here and reaches
            // ConvertMSNValue.
            string regExpString = ">(?<1>.*)<";
            double val = -1;

            MatchCollection match = Regex.Matches(valRead, regExpString);
            if (match.Count > 0)
            {
                // Parsed with the culture the caller passed to ConvertMSNValue. The -1 default is
                // returned when no tag text is found.
                val= Convert.ToDouble(match[0].Result("${1}"), 
                    culture);
            }
            else
            {
                Debug.Assert(false, "Could not get negative value for html text: "
                    + valRead);
            }

            return val;
        }

        /// <summary>
        /// Reads "month.year", e.g. "12.2007" becomes 1 December 2007. Any parse failure returns
        /// the 1 January 1800 marker that GetFundamentalDataInstance_1 checks for.
        /// </summary>
        protected static DateTime GetDateFromMSNString_1(string stringDate)
        {
            try
            {
                string[] split = stringDate.Split('.');
                DateTime dt = new DateTime(Convert.ToInt32(split[1]), Convert.ToInt32(split[0]), 1);
                return dt;
            }
            catch
            {
                Debug.Assert(false, "Fundamental Data: String is not correct " + stringDate);
                return new DateTime(1800,1,1);
            }
        }

        /// <summary>
        /// Reads a two-digit year after the month and prefixes "20", e.g. "06.07" becomes 1 June
        /// 2007. There is no catch, so bad input throws to the caller.
        /// </summary>
        protected static DateTime GetDateFromMSNString_2(string stringDate)
        {
            string[] split = stringDate.Split('.');
            DateTime dt = new DateTime(Convert.ToInt32("20"+split[1]), Convert.ToInt32(split[0]), 1);

            return dt;
        }

        protected static DateTime GetDateFromMSNString_3(string stringDate)
        {
            // Expects "year quarter", e.g. "2007 Q3" gives 1 October 2007, and Q4 gives 31
            // December. A label other than Q1 to Q4 leaves the 1 January 1900 default, and a
            // string without a space throws on split[1].
            string[] split = stringDate.Split(' ');
            string strQ = split[1];

            DateTime dt = new DateTime(1900,1,1);

            switch (strQ)
            {
                case "Q1":
                    dt = new DateTime(Convert.ToInt32(split[0]), 4, 1);
                    break;
                case "Q2":
                    dt = new DateTime(Convert.ToInt32(split[0]), 7, 1);
                    break;
                case "Q3":
                    dt = new DateTime(Convert.ToInt32(split[0]), 10, 1);
                    break;
                case "Q4":
                    dt = new DateTime(Convert.ToInt32(split[0]), 12, 31);
                    break;
            }

            return dt;
        }

        /// <summary>
        /// For example 8 Mil converts to 8 000 000 and is stored in an integer.
        /// </summary>
        /// <param name="strRead"></param>
        /// <returns></returns>
        protected static long GetMSNInt(string strRead, System.Globalization.CultureInfo culture)
        {
            // Only a "Mil" unit yields a nonzero result: with an American culture "8.5 Mil" gives
            // 8 500 000. Any other unit returns 0, a single word throws on split[1] and ends in
            // the outer catch with 0, and an unparsable number becomes 0 before the unit check.
            long lret = 0;
            try
            {
                double value = 0;
                string[] split = strRead.Split(' ');
                if (split.GetLength(0) > 0)
                {
                    try
                    {
                        value = Convert.ToDouble(split[0], culture);
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine("Could not convert string to double " + strRead
                            + "; " + ex.Message);
                        value = 0;
                    }
                    if (split[1] == "Mil")
                    {
                        // Convert.ToInt64 rounds the product to the nearest whole number rather
                        // than truncating it.
                        lret = Convert.ToInt64(value * 1000000);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in converting integer: "
                    + strRead + "; Errir is: " + ex.Message);
            }
            return lret;
        }

        /// <summary>
        /// Text containing "span" is taken as markup around the number and parsed from between its
        /// tags; other text is parsed directly. Every failure path, including a null string that
        /// throws in Contains, ends with 0 from the outer catch, except that a failed tag match
        /// returns -1.
        /// </summary>
        protected static double ConvertMSNValue(string strRead, System.Globalization.CultureInfo culture)
        {
            double lret = 0;
            try
            {
                if (strRead.Contains("span"))
                {
                    lret = MatchMSNNegativeValue(strRead, culture);
                }
                else
                {
                    try
                    {
                        lret = Convert.ToDouble(strRead, culture);
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine("Could not convert string to double " + strRead
                            + "; " + ex.Message);
                        lret = 0;
                    }
                }
                return lret;
            }
            catch
            {
                return lret;
            }
        }

        /// <summary>
        /// On an empty list nothing happens; if no line holds the table end, the whole list is
        /// removed.
        /// </summary>
        protected static void RemoveOneTable(IList<string> listRead)
        {
            // The loop always inspects and removes the head of the list, up to and including the
            // first line holding the end of a table row and table.
            while (listRead.Count > 0)
            {
                if (listRead[0].Contains("</TR></TABLE>"))
                {
                    listRead.RemoveAt(0);
                    return;
                }
                {
                    // This block runs for every line that is not the table end, so it acts as the
                    // else path of the check above.
                    listRead.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// After the first table is dropped, each line without "&lt;/TR&gt;" is treated as one cell
        /// and passed to Extract2 with a per-row counter, while a line with "&lt;/TR&gt;" ends the
        /// row. It returns false on the first failed cell or on any exception, leaving the list
        /// partly consumed.
        /// </summary>
        protected static bool ExtractFirstTable_1(IList<string> listRead, IDataItem dataItem)
        {
            try
            {
                // The lines up to the first table end are discarded. The list is changed in
                // place, and ExtractSecondTable_1 depends on that when it reads the same list
                // afterwards.
                RemoveOneTable(listRead);
                // -1 makes the first cell of each row position 0, the date.
                int iterationValue = -1;
                IFundamentalData fd = null;
                for (int i = 0; i < listRead.Count; i++)
                {
                    // Reaching the table end removes lines from the head through the next line
                    // holding "</TR></TABLE>", so the list left for ExtractSecondTable_1 starts
                    // after this table.
                    if (listRead[i].Contains("</TABLE>"))
                    {
                        RemoveOneTable(listRead);
                        break;
                    }
                    else
                    {
                        if (!listRead[i].Contains("</TR>"))
                        {
                            if(!Extract2(listRead, dataItem, i, ref iterationValue, ref fd))
                                return false;
                        }
                        else
                        {
                            // Resetting here means a row whose date could not be read cannot write
                            // its values into the previous row's record.
                            iterationValue = -1;
                            fd = null;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in ExtractList : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The cell position selects the field: 0 is the date and finds or creates the record, 1 is
        /// PE, 2 is price per sales, 3 is price per book, later cells are ignored. When the date
        /// gave no record, fd is null and the rest of the row is skipped. A line with no tag text
        /// makes matchedValues[0] throw, which returns false.
        /// </summary>
        private static bool Extract2(IList<string> listRead, IDataItem dataItem, int i,
            ref int iterationValue, ref IFundamentalData fd)
        {
            try
            {
                // Merging adjacent tags lets the lazy pattern reach the text:
                // "<TD><B>12.2007</B></TD>" becomes "<TDB>12.2007</B/TD>", whose first capture is
                // "12.2007". The cleaned line is also written back into the list.
                listRead[i] = listRead[i].Replace("><", string.Empty);

                string valueString = @">(?<1>.*?)<";

                string line = listRead[i];

                IList<string> matchedValues = MatchFinancialDataValues(line, valueString);
                iterationValue = iterationValue + 1;
                switch (iterationValue)
                {
                    case 0: // date
                        fd = GetFundamentalDataInstance_1(matchedValues[0], dataItem, dataItem.FundamentalData);
                        break;
                    case 1:
                        if (fd != null)
                        {
                            fd.PE = ConvertMSNValue(matchedValues[0], Conversions.CultureGerman);
                        }
                        break;
                    case 2:
                        if (fd != null)
                        {
                            fd.PricePerSales = ConvertMSNValue(matchedValues[0], Conversions.CultureGerman);
                        }
                        break;
                    case 3: // Price to Book
                        if (fd != null)
                        {
                            fd.PricePerBook = ConvertMSNValue(matchedValues[0], Conversions.CultureGerman);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in ExtractList : " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the same row and cell scheme to what ExtractFirstTable_1 left in the list:
        /// position 0 is the date, 1 is BVPS, 3 is ROIC, and other positions are ignored. The list
        /// is changed by the tag merge but no lines are removed, and any exception returns false.
        /// </summary>
        protected static bool ExtractSecondTable_1(IList<string> listRead, IDataItem dataItem)
        {
            try
            {               
                int iterationValue = -1;
                IFundamentalData fd = null;
                for (int i = 0; i < listRead.Count; i++)
                {
                    // This stops at the first table end without consuming it, unlike the first
                    // table.
                    if (listRead[i].Contains("</TABLE>"))
                    {                        
                        break;
                    }
                    else
                    {
                        if (!listRead[i].Contains("</TR>"))
                        {
                            listRead[i] = listRead[i].Replace("><", string.Empty);

                            string valueString = @">(?<1>.*?)<";

                            string line = listRead[i];

                            IList<string> matchedValues = MatchFinancialDataValues(line, valueString);
                            iterationValue++;
                            switch (iterationValue)
                            {
                                case 0: // date
                                    fd = GetFundamentalDataInstance_1(matchedValues[0], dataItem, dataItem.FundamentalData);
                                    break;
                                case 1:
                                    if (fd != null)
                                        fd.BVPS = ConvertMSNValue(matchedValues[0], Conversions.CultureGerman);
                                    break;
                                case 3:
                                    if (fd != null)
                                        fd.ROIC = ConvertMSNValue(matchedValues[0], Conversions.CultureGerman);
                                    break;
                            }

                        }
                        else
                        {
                            iterationValue = -1;
                            fd = null;
                        }

                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in ExtractList : " + ex.Message);
                return false;
            }

        }

        /// <summary>
        /// The stored symbol is split into symbol and region, which the page query joins with a
        /// colon. Both tables must parse for a true result; an empty or null download returns false
        /// at once.
        /// </summary>
        protected static bool GetMSN_FundamentalData_FirstPart(IDataItem dataItem)
        {
            string symbol;
            string region;
            IOUtil.SplitSymbolAndRegion(dataItem.Symbol, out symbol, out region);

            string page = "http://de.moneycentral.msn.com/investor/invsub/results/compare.asp?Page=TenYearSummary&Symbol=" + region + ":" + symbol;
            IList<string> listRead = WebClientFeed.ReadPage_ToList(page);
            if (listRead != null && listRead.Count > 0)
            {
                if (ExtractFirstTable_1(listRead, dataItem))
                {
                    if(ExtractSecondTable_1(listRead, dataItem))
                        return true;
                }
            }
            return false;
        }
        #endregion FundamentalData

        /// <summary>
        /// Fetches the whole page as one string; only a non-empty result is cleaned, while null or
        /// empty is returned unchanged for the caller to test.
        /// </summary>
        protected static string GetInternetPageForFundamentalData_1(IDataItem dataItem)
        {
            string symbol;
            string region;
            IOUtil.SplitSymbolAndRegion(dataItem.Symbol, out symbol, out region);

            string page = "http://de.moneycentral.msn.com/investor/invsub/results/compare.asp?Page=TenYearSummary&Symbol=" + region + ":" + symbol;
            string result = WebClientFeed.GetInternetPage(page);
            if (result != null && result != string.Empty)
            {
                result = WebDownload.ReplaceInvalidCharacters(result);
            }
            return result;
        }

        /// <summary>
        /// Same as the method above for the annual statement page, where "%3a" is the URL-encoded
        /// colon between region and symbol.
        /// </summary>
        protected static string GetInternetPageForFundamentalData_2(IDataItem dataItem)
        {
            string symbol;
            string region;
            IOUtil.SplitSymbolAndRegion(dataItem.Symbol, out symbol, out region);
            string page = "http://moneycentral.msn.com/investor/invsub/results/statemnt.aspx?Symbol=" + region + "%3a" + symbol
                + "&lstStatement=10YearSummary&stmtView=Ann";
            string result = WebClientFeed.GetInternetPage(page);
            if (result != null && result != string.Empty)
            {
                result = WebDownload.ReplaceInvalidCharacters(result);
            }
            return result;
        }

        /// <summary>
        /// Gets fundamental data from MSN Finance pages.
        /// In ExtractFirstTable() numeric error values are converted to zero.
        /// The reason is that in this page the reason for missing values is not clear.
        /// </summary>
        /// <param name="dataItem"></param>
        /// <returns></returns>
        public static bool GetMSN_FundamentalData(IDataItem dataItem)
        {
            // The second page is only read after the first part succeeds, and both must succeed
            // for a true result; values written by the first part stay in the item even when the
            // second part fails.
            if (GetMSN_FundamentalData_FirstPart(dataItem))
            {
                if (GetMSN_FundamentalData_SecondPart(dataItem))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A row with exactly five values is read as date, PE, price per sales and price per book
        /// with the German culture; any other count is read as date, BVPS and ROIC (index 3) with
        /// the American culture. A bad date yields a null record here, and the field assignment
        /// then throws to the caller.
        /// </summary>
        protected static void ExtractFirstPartFromLine(string tableLine, string matchValue, IDataItem dataItem)
        {
            IList<string> matchedValues = MatchFinancialDataValues(tableLine, matchValue);
            string dateString;
            IFundamentalData fd;

            if (matchedValues.Count == 5)
            {
                dateString = matchedValues[0];
                fd = GetFundamentalDataInstance_1(matchedValues[0], dataItem, dataItem.FundamentalData);
                fd.PE = ConvertMSNValue(matchedValues[1], Conversions.CultureGerman);
                fd.PricePerSales = ConvertMSNValue(matchedValues[2], Conversions.CultureGerman);
                fd.PricePerBook = ConvertMSNValue(matchedValues[3], Conversions.CultureGerman);
            }
            else
            {
                dateString = matchedValues[0];
                fd = GetFundamentalDataInstance_1(matchedValues[0], dataItem, dataItem.FundamentalData);
                fd.BVPS = ConvertMSNValue(matchedValues[1], Conversions.CultureAmerican);
                fd.ROIC = ConvertMSNValue(matchedValues[3], Conversions.CultureAmerican);
            }
        }

        /// <summary>
        /// Cuts the page string into blocks and passes each to ExtractFirstPartFromLine. An
        /// exception aborts the remaining blocks and returns false, but blocks already handled keep
        /// their values; a page with no blocks returns true.
        /// </summary>
        private static bool GetMSN_FundamentalData_FirstPart_OldMethod(IDataItem dataItem)
        {
            try
            {
                string internetPage = GetInternetPageForFundamentalData_1(dataItem);
                if (internetPage == null || internetPage == string.Empty)
                    return false;

                string matchTableBlock = @"TD.ALIGN=LEFT.NOWRAP.WIDTH=6(?<1>.*?)<TR.ALIGN=";
                IList<string> listTables = MatchTableLines_FinancialData(internetPage, matchTableBlock);
                if (listTables.Count > 0)
                {
                    for (int i = 0; i < listTables.Count; i++)
                    {
                        string matchValue = @"% >(?<1>.*?)<.TD";
                        string tableLine = listTables[i];

                        ExtractFirstPartFromLine(tableLine, matchValue, dataItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in GetMSN_FundamentalData: " + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up a record by date and, when none exists, creates one owned by the item's ID and
        /// inserts it before the first entry of an earlier year. With years [2008, 2006] a new 2007
        /// record goes to index 1, giving [2008, 2007, 2006]; with no earlier year it is appended.
        /// Only years are compared, so same-year records keep their creation order. Any exception
        /// returns null.
        /// </summary>
        protected static IFundamentalData GetFundamentalDataInstance(DateTime dt, IDataItem dataItem, List<IFundamentalData> listFundamentalData)
        {
            try
            {
                IFundamentalData fd = FundamentalData.GetItemFromListPerDate(dt,
                                    listFundamentalData);

                if (fd == null)
                {
                    fd = new FundamentalData(dataItem.ID);
                    fd.Date = dt;

                    for (int i = 0; i < listFundamentalData.Count; i++)
                    {
                        IFundamentalData fund = listFundamentalData[i];
                        if (fd.Date.Year > fund.Date.Year)
                        {
                            listFundamentalData.Insert(i, fd);
                            return fd;
                        }
                    }
                    listFundamentalData.Add(fd);
                    return fd;
                }
                else
                {
                    return fd;
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Could not get fundamental data instance per date - string is incorrect: "
                    + ex.Message);
                return null;
            }
        }

        protected static IFundamentalData GetFundamentalDataInstance_1(string dateString, IDataItem dataItem, List<IFundamentalData> listFundamentalData)
        {
            DateTime dt = GetDateFromMSNString_1(dateString);
            // 1800 is the failure marker from GetDateFromMSNString_1, so an unreadable date gives
            // null instead of a record.
            if (dt.Year == 1800)
                return null;
            return GetFundamentalDataInstance(dt, dataItem, listFundamentalData);
        }

        protected static IFundamentalData GetFundamentalDataInstance_2(string dateString, IDataItem dataItem, List<IFundamentalData> listFundamentalData)
        {
            // Unlike the variant above there is no marker check; a bad date throws from
            // GetDateFromMSNString_2.
            DateTime dt = GetDateFromMSNString_2(dateString);
            return GetFundamentalDataInstance(dt, dataItem, listFundamentalData);
        }

        /// <summary>
        /// A row whose second value is "Current Assets" starts the balance section, and its index
        /// is kept in indexSecondTable, shared by ref across calls. Rows before it fill income
        /// fields (date, sales, EBIT, depreciation, net income, EPS, tax rate at indices 0 to 6);
        /// rows after it fill balance fields, skipping index 3 and reading shares at index 4 in
        /// millions. Too few values throw and return false.
        /// </summary>
        protected static bool ExtractSecondPartFromLine(string tableLine, string matchValue, IDataItem dataItem, ref int indexSecondTable, int i)
        {
            try
            {
                IList<string> matchedValues = MatchFinancialDataValues(tableLine, matchValue);
                IFundamentalData fd = null;

                if (matchedValues.Count > 0)
                {
                    if (matchedValues[1] == "Current Assets")
                    {
                        indexSecondTable = i;
                        return true;
                    }
                    if (indexSecondTable < 0)
                    {
                        fd = GetFundamentalDataInstance_2(matchedValues[0], dataItem, dataItem.FundamentalData);
                        fd.Sales = ConvertMSNValue(matchedValues[1], Conversions.CultureAmerican);
                        fd.EBIT = ConvertMSNValue(matchedValues[2], Conversions.CultureAmerican);
                        fd.Depreciations = ConvertMSNValue(matchedValues[3], Conversions.CultureAmerican);
                        fd.IncomeNet = ConvertMSNValue(matchedValues[4], Conversions.CultureAmerican);
                        fd.EPS = ConvertMSNValue(matchedValues[5], Conversions.CultureAmerican);
                        fd.TaxRate = ConvertMSNValue(matchedValues[6], Conversions.CultureAmerican);
                    }
                    else
                    {
                        fd = GetFundamentalDataInstance_2(matchedValues[0], dataItem, dataItem.FundamentalData);
                        fd.Assets = ConvertMSNValue(matchedValues[1], Conversions.CultureAmerican); 
                        fd.LiabilitiesAll = ConvertMSNValue(matchedValues[2], Conversions.CultureAmerican);
                        fd.NoShares = GetMSNInt(matchedValues[4], Conversions.CultureAmerican);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in ExtractSecondPartFromLine: "
                    + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// indexSecondTable starts at -1, meaning income rows, until ExtractSecondPartFromLine
        /// meets the balance header. The result of each row is not checked, so one bad row does not
        /// stop the others, and true is returned unless the page is empty or an exception escapes
        /// here.
        /// </summary>
        private static bool GetMSN_FundamentalData_SecondPart(IDataItem dataItem)
        {
            try
            {
                string internetPage = GetInternetPageForFundamentalData_2(dataItem);
                if (internetPage == null || internetPage == string.Empty)
                    return false;

                string matchTableBlock = @"padding-right:5px;vertical-align:bottom.(?<1>.*?).td><.tr>";
                IList<string> listTables = MatchTableLines_FinancialData(internetPage, matchTableBlock);
                int indexSecondTable = -1;
                if (listTables.Count > 0)
                {                    
                    // The lines containing financial data begin at 1
                    for (int i = 1; i < listTables.Count; i++)
                    {
                        // The tag merge lets the lazy value pattern capture cell text instead of
                        // the empty gaps between adjacent tags.
                        listTables[i] = listTables[i].Replace("><", string.Empty);
                        string matchValue = @">(?<1>.*?)<";
                        string tableLine = listTables[i];

                        ExtractSecondPartFromLine(tableLine, matchValue, dataItem, 
                            ref indexSecondTable, i);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in GetMSN_FundamentalData: "
                    + ex.Message);
                return false;
            }
            return true;
        }

        #region Quartals

        /// <summary>
        /// Returns the whole first match, group 0 rather than group 1, so the label and the
        /// trailing "&lt;tr class=" are part of the text; with no match it returns an empty string.
        /// </summary>
        private static string GetLineMatch(string tableLine, string matchValue)
        {
            MatchCollection matchesCollY = Regex.Matches(tableLine,
                matchValue, RegexOptions.Singleline);
            string ret = string.Empty;

            if (matchesCollY.Count > 0)
                ret = matchesCollY[0].Result("${0}");
        
            return ret;
        }

        /// <summary>
        /// Each cell text is parsed as a quarter label and a matching record is found or created in
        /// FundamentalData_Quartals. Labels that are not Q1 to Q4 all map to 1 January 1900 and so
        /// share one record. This must run before ExtractListOfDoubles, which sizes its result by
        /// the number of quarter records.
        /// </summary>
        private static void CreateQuartalInstances(string line, IDataItem dataItem)
        {            
            string val = @">(?<1>.*?)<.td>";

            IList<string> listValues = MatchTableLines_FinancialData(line, val);
            for (int i = 0; i < listValues.Count; i++)
            {
                string str = listValues[i];
                DateTime dt = GetDateFromMSNString_3(str);
                GetFundamentalDataInstance(dt, dataItem, 
                    dataItem.FundamentalData_Quartals);
            }
        }

        /// <summary>
        /// Produces one value per existing quarter record, taken in cell order and parsed with the
        /// American culture. Fewer cells than records make listValues[i] throw.
        /// </summary>
        private static IList<double> ExtractListOfDoubles(string line,
            IDataItem dataItem)
        {
            IList<double> vals = new List<double>();
            
            string val = @">(?<1>.*?)<.td>";
            IList<string> listValues = MatchTableLines_FinancialData(line, val);
            for (int i = 0; i < dataItem.FundamentalData_Quartals.Count; i++)
            {
                if (i == 0)
                {
                    // The first cell still holds the row label's markup, so everything through the
                    // first ".>" is cut off; e.g. "label.>1,234.5" leaves "1,234.5", which parses
                    // as 1234.5. Without ".>" IndexOf gives -1 and only the first character is
                    // removed.
                    string str = listValues[0];
                    int ind = str.IndexOf(".>", 0);
                    str = str.Remove(0, ind +2);

                    vals.Add(ConvertMSNValue(str, Conversions.CultureAmerican));
                }
                else
                {
                    vals.Add(ConvertMSNValue(listValues[i], Conversions.CultureAmerican));
                }
            }

            return vals;
        }

        /// <summary>
        /// Reads the income page: quarter records are created from the period header row, then
        /// revenue, income before tax and net income rows are read. Values are assigned by
        /// position, so the column order must match the record order. Exceptions are caught here,
        /// and records created before a failure remain.
        /// </summary>
        private static void AdaptQuartals_1(string inputHTML, IDataItem dataItem)
        {
            try
            {
                string line = @";text-align:right.(?<1>.*?)<.tr><tr class=.fh.><td style=.width:230px;text-align:left.>Period End Date";
                string val = GetLineMatch(inputHTML, line);

                // Record creation has to come first, because each ExtractListOfDoubles call below
                // yields one value per record and would return an empty list otherwise.
                CreateQuartalInstances(val, dataItem);
                line = @"Total Revenue(?<1>.*?)<tr class=";
                val = GetLineMatch(inputHTML, line);
                IList<double> vals = ExtractListOfDoubles(val, dataItem);

                line = @"Income Before Tax(?<1>.*?)<tr class=";
                val = GetLineMatch(inputHTML, line);
                IList<double> vals2 = ExtractListOfDoubles(val, dataItem);

                line = @"Net Income<(?<1>.*?)<tr class=";
                val = GetLineMatch(inputHTML, line);
                IList<double> vals3 = ExtractListOfDoubles(val, dataItem);

                for (int i = 0; i < dataItem.FundamentalData_Quartals.Count; i++)
                {
                    IFundamentalData fd = dataItem.FundamentalData_Quartals[i];
                    fd.Sales = vals[i];
                    fd.IncomeNet = vals3[i];                    
                    // Income before tax is what fills the EBIT field here.
                    fd.EBIT =vals2[i];
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in AdaptQuartals_1 for " + dataItem.ID
                    + " :  " + ex.Message);
            }
        }

        /// <summary>
        /// Reads assets, liabilities, equity and shares outstanding from the balance page. There is
        /// no catch here, so an exception reaches GetQuartalsData, which returns false and skips
        /// the cash-flow page and saving.
        /// </summary>
        private static void AdaptQuartals_2(string inputHTML, IDataItem dataItem)
        {
            string line = @"Total Assets(?<1>.*?)<tr class=";
            string val = GetLineMatch(inputHTML, line);
            IList<double> vals = ExtractListOfDoubles(val, dataItem);

            line = @"Total Liabilities(?<1>.*?)<tr class=";
            val = GetLineMatch(inputHTML, line);
            IList<double> vals2 = ExtractListOfDoubles(val, dataItem);

            line = @"Total Equity<(?<1>.*?)<tr class=";
            val = GetLineMatch(inputHTML, line);
            IList<double> vals3 = ExtractListOfDoubles(val, dataItem);

            line = @"Total Common Shares Outstanding<(?<1>.*?)<tr class=";
            val = GetLineMatch(inputHTML, line);
            IList<double> vals4 = ExtractListOfDoubles(val, dataItem);

            for (int i = 0; i < dataItem.FundamentalData_Quartals.Count; i++)
            {
                IFundamentalData fd = dataItem.FundamentalData_Quartals[i];
                fd.Assets = vals[i];
                fd.LiabilitiesAll = vals2[i];
                fd.Equity = vals3[i];
                // Shares outstanding are given in millions and stored as a full count, e.g. 12.5
                // becomes 12 500 000.
                fd.NoShares = Convert.ToInt64( vals4[i] * 1000000);
            }
        }

        /// <summary>
        /// Reads operating cash flow from the cash-flow page into the existing quarter records,
        /// with no catch of its own.
        /// </summary>
        private static void AdaptQuartals_3(string inputHTML, IDataItem dataItem)
        {
            string line = @"Cash from Operating Activities(?<1>.*?)<tr class=";
            string val = GetLineMatch(inputHTML, line);
            IList<double> vals = ExtractListOfDoubles(val, dataItem);

            for (int i = 0; i < dataItem.FundamentalData_Quartals.Count; i++)
            {
                IFundamentalData fd = dataItem.FundamentalData_Quartals[i];
                fd.CashFlow = vals[i];
            }
        }

        /// <summary>
        /// Downloads the income, balance and cash-flow pages in that order; the income page must
        /// come first because it creates the quarter records that the other two fill. After the
        /// annual projection the item's parent is serialized. Any exception before saving returns
        /// false, and earlier updates stay in memory.
        /// </summary>
        public static bool GetQuartalsData(IDataItem dataItem)
        {
            try
            {
                string symbol;
                string region;
                IOUtil.SplitSymbolAndRegion(dataItem.Symbol, out symbol, out region);

                string page = "http://moneycentral.msn.com/investor/invsub/results/statemnt.aspx?Symbol=" + region + "%3a" + symbol
                    + "&lstStatement=Income&stmtView=Qtr";
                string inputHTML = SocketDownload.GetInternetPage(page);
                inputHTML = WebDownload.ReplaceInvalidCharacters(inputHTML);

                AdaptQuartals_1(inputHTML, dataItem);
                
                page = "http://moneycentral.msn.com/investor/invsub/results/statemnt.aspx?Symbol=" + region + "%3a" + symbol
                    + "&lstStatement=Balance&stmtView=Qtr";
                inputHTML = SocketDownload.GetInternetPage(page);
                inputHTML = WebDownload.ReplaceInvalidCharacters(inputHTML);

                AdaptQuartals_2(inputHTML, dataItem);

                page = "http://moneycentral.msn.com/investor/invsub/results/statemnt.aspx?Symbol=" + region + "%3a" + symbol
                    + "&lstStatement=CashFlow&stmtView=Qtr";
                inputHTML = SocketDownload.GetInternetPage(page);
                inputHTML = WebDownload.ReplaceInvalidCharacters(inputHTML);
                AdaptQuartals_3(inputHTML, dataItem);

                // The result is not checked; with no quarter records this only returns false and
                // nothing else changes.
                CreateFundamentalDataFromQuartals(dataItem);
                try
                {
                    // Serialization errors are swallowed, so true is returned even when nothing
                    // was written.
                    dataItem.Parent.Serialize();
                }
                catch
                { }

                return true;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in GetQuartalsData for : " + dataItem.ID +
                    "; Message is: " + ex.Message);

                return false;
            }
        }

        /// <summary>
        /// Create a data set based upon four quartals
        /// </summary>
        /// <param name="dataItem"></param>
        private static bool CreateFundamentalDataFromQuartals(IDataItem dataItem)
        {            
            // Projects an annual record dated 31 December of the first quarter record's year. Flow
            // values (cash flow, depreciation, net income, sales, EBIT) are multiplied by four, so
            // quarterly sales of 250 give 1000; stock values (assets, liabilities, equity, shares)
            // are copied. It returns false when there are no quarter records or an exception
            // occurs.
            try
            {
                if (dataItem.FundamentalData_Quartals.Count > 0)
                {
                    DateTime dt = new DateTime(dataItem.FundamentalData_Quartals[0].Date.Year, 12, 31);
                    // Index 0 is simply the first record in the list; when the list is built by
                    // GetFundamentalDataInstance, later years come first and same-year records
                    // keep their creation order.
                    IFundamentalData fdSource = dataItem.FundamentalData_Quartals[0];

                    IFundamentalData fdTarget = GetFundamentalDataInstance(dt, 
                        dataItem, dataItem.FundamentalData);

                    fdTarget.Assets = fdSource.Assets;
                    fdTarget.LiabilitiesAll = fdSource.LiabilitiesAll;
                    fdTarget.CashFlow = fdSource.CashFlow * 4;
                    fdTarget.Depreciations = fdSource.Depreciations * 4;
                    fdTarget.Equity = fdSource.Equity;
                    fdTarget.IncomeNet = fdSource.IncomeNet * 4;
                    fdTarget.Sales = fdSource.Sales * 4;
                    fdTarget.EBIT = fdSource.EBIT * 4;
                    fdTarget.NoShares = fdSource.NoShares;
                    // BV is the assets less the liabilities set above. A zero BV gives infinity or
                    // NaN, because double division does not throw.
                    fdTarget.ROIC = fdTarget.IncomeNet / fdTarget.BV * 100;

                    double lastprice = dataItem.PriceLast;
                    // The per-share figures scale totals, held in millions, by one million before
                    // dividing by the share count. With EBIT 200, 100 000 000 shares and a last
                    // price of 30, EPS is 2 and PE is 15. Zero shares or a zero price skips them
                    // all, leaving the earlier values of these fields in place.
                    if (fdTarget.NoShares > 0 && lastprice != 0)
                    {
                        fdTarget.EPS = 1000 * 1000 * fdTarget.EBIT 
                            / fdTarget.NoShares;
                        fdTarget.PE = lastprice /
                            (1000 * 1000 * fdTarget.EBIT / fdTarget.NoShares);
                        fdTarget.PricePerSales = lastprice /
                            (1000 * 1000 * fdTarget.Sales / fdTarget.NoShares);
                        fdTarget.PricePerBook = lastprice /
                            (1000 * 1000 * fdTarget.BV / fdTarget.NoShares);
                        fdTarget.BVPS = 1000 * 1000 * fdTarget.BV / fdTarget.NoShares;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in CreateFundamentalDataFromQuartals: "
                    + ex.Message);
                return false;
            }            
        }

        #endregion Quartals
    }
}
