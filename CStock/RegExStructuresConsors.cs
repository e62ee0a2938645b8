/*
 * Holds a page address prefix and regular expression patterns for reading a quote page: last
 * price, a reduced price cell, date and time, bid and ask each with a quantity, last trade volume
 * and daily volume. Only the constructor fills the fields, and any of them can be replaced through
 * the settable properties. A struct made with default or the parameterless constructor has every
 * field null.
 */
using System;

namespace CStock
{
    public struct RegExStructuresConsors
    {
        private String uRL;

        private String quote;
        private String quoteReduced;
        private String time;
        private String bid;
        private String ask;
        private String volume;
        private String volumeTotal;


        /// <summary>
        /// Every pattern returns its values in numbered groups: group 1 is the main value, and
        /// group 2, where present, is the second field. In the bid and ask patterns, group 2 is
        /// read from the cell after the Anzahl label.
        /// </summary>
        public RegExStructuresConsors(int i)
        {
            // as of 20.5.2008

            this.uRL = @"http://info.consors.de/financeinfos/search.do?pattern=";

            // Each '.' matches any single character, so attributes match whether they are quoted
            // or not. Without Singleline, '.*' stops at a line end, which is why the patterns
            // spell out line breaks as \n.
            this.quote = "vAlign=center align=middle><FONT .*\n. color=.........><strong>(?<1>.*)</STRONG></FONT></TD>";
            //<td align="center" class=text bgcolor=#6699CC nowrap>
            // 131.11
            //</td>
            this.quoteReduced = "<td align=.center. class=.text. bgcolor=......... nowrap>.*\n\\s*(?<1>\\S+).*\n.*</td>";

            // Captures two consecutive centered cells into groups 1 and 2, and matches only where
            // they close a row that is directly followed by the row opening shown at the end of
            // the pattern.
            this.time = "valign=.middle. align=.center.>(?<1>.*)</td>.*\n.*<td valign=.middle. align=.center.>(?<2>.*)</td>.*\n.*</tr>.*\n.*<tr bgcolor=.#ffffff.>";

            //<td valign="middle" align="center" class="h2">Bid</td>
           //<td valign="middle" align="center" class="h2">6,51</td>
           //<td valign="middle" align="center">06.11.2009</td>
           //<td valign="middle" align="center">22:59</td>
           //<td valign="middle" align="center" class="h2">Anzahl</td>
            this.bid = "<td valign=.middle. align=.center. class=.h2.>Bid</td>.*\n.*<td valign=.middle. align=.center. class=.h2.>(?<1>.*)</td>.*\n.*\n.*\n.*>Anzahl</td>.*\n.*<td valign=.middle. align=.center.>(?<2>.*)</td>";
            //<td valign="middle" align="center" class="h2">Ask</td>
           // <td valign="middle" align="center" class="h2">6,59</td>
            //<td valign="middle" align="center">06.11.2009</td>
            //<td valign="middle" align="center">22:59</td>
            //<td valign="middle" align="center" class="h2">Anzahl</td>
            this.ask = "<td valign=.middle. align=.center. class=.h2.>Ask</td>.*\n.*<td valign=.middle. align=.center. class=.h2.>(?<1>.*)</td>.*\n.*\n.*\n.*>Anzahl</td>.*\n.*<td valign=.middle. align=.center.>(?<2>.*)</td>";
            // letzter Umsatz
            this.volume = @"Letzter Umsatz</span>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;(?<1>.*)</td>";
            // volume heute:
            this.volumeTotal = @"Tagesumsatz</span>&nbsp;&nbsp;&nbsp;&nbsp;(?<1>.*)</td>";
        }


        public String URL
        {
            get { return uRL; }
            set { uRL = value; }
        }

        public String Quote
        {
            get { return quote; }
            set { quote = value; }
        }

        public String QuoteReduced
        {
            get { return quoteReduced; }
            set { quoteReduced = value; }
        }

        public String Time
        {
            get { return time; }
            set { time = value; }
        }

        public String Bid
        {
            get { return bid; }
            set { bid = value; }
        }

        public String Ask
        {
            get { return ask; }
            set { ask = value; }
        }

        public String Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        public String VolumeTotal
        {
            get { return volumeTotal; }
            set { volumeTotal = value; }
        }
    }
}
