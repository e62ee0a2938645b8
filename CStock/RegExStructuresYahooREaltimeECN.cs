using System;

namespace CStock
{
    /// <summary>
    /// 
	///  www.Last.Trade:</td><td.class=.yfnc_tabledata1.id=yfs_l90_db.>6,35</span></td></tr><tr><td.class=.yfnc_tablehead1.>Trade.Time:</td><td.class=.yfnc_tabledata1.id=yfs_t53_db.>3:30pm</td></tr><tr><td.class=.yfnc_tablehead1.></td><td.class=.yfnc_tabledata1.id=yfs_c63_b.></td></tr></table></td></tr></table></div></td></tr></table><table.border=.0.cellpadding=.0.cellspacing=.0.width=.260.>
	//
	//  change overall
	//  '<td.class=.yfnc_tabledata1.>(?<1>.*)*\.<small><b>(?<2>.*)*\.</b></small></td>'
	//
    /// </summary>
    public class RegExStructuresYahooREaltimeECN
    {
        /// <summary>
        /// Regex patterns whose named group 1 captures the value; "." in the patterns stands for
        /// any single character such as a quote or space.
        /// </summary>
        private String lastTrade;
        private String tradetime;
        private String bid;
        private string ask;

        public RegExStructuresYahooREaltimeECN()
        {
            //Last.Trade.Price.Only:</td><td.class=.yfnc_tabledata1.>33.14
            this.lastTrade = @"Last.Trade:</td><td.class=.yfnc_tabledata1.yfi_last_trade.><span.id=.yfs_l90_db.>(?<1>.*)</span></td></tr><tr><td.class=.yfnc_tablehead1.>Trade.Time:";
            // Each assignment overwrites the previous one, so only the last pattern for lastTrade
            // is used.
            this.lastTrade = @"yfs_l90_";
            // The lazy group stops at the first closing td after the marker.
            this.lastTrade = @"yfi_last_trade.>(?<1>.*?)</td>";
            // This is generic enough to match the first tabledata1 cell on the page, so which time
            // it returns depends on the cell order.
            this.tradetime = @"yfnc_tabledata1.>(?<1>.*?)</td>";

            // Bid/Ask = nominal
            //-------------------------------------------------------------

            // alte Version:
            // <table cellspacing="4" cellpadding="0" border="0">
            //<tr><th class="yfnc_tabledata1" nowrap="nowrap" align="right" width="45" valign="top"><small><b>Bid</b></small></th>
            //<th class="yfnc_tabledata1" nowrap="nowrap" align="right" width="70" valign="top"><small><b>Ask</b></small></th></tr><tr>
            //<td datum_id="3088102" openTag="<price currency=USD precision=2>" closeTag="</price>" field_type="b" sid="" align="right" class="yfnc_tabledata1">136.45</td><td datum_id="3088104" openTag="<price currency=USD precision=2>" closeTag="</price>" field_type="a" sid="" align="right" class="yfnc_tabledata1">136.50</td>
            //</tr>
            //</table>
            this.bid = @" datum_id=.b.0.>(?<1>.*?)</price>";
        }

        public String LastTrade
        {
            get { return lastTrade; }
            set { lastTrade = value; }
        }

        public String Tradetime
        {
            get { return tradetime; }
            set { tradetime = value; }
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



    }
}
