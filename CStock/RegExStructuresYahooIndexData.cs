using System;

namespace CStock
{
    /// <summary>
    /// Patterns for index overview pages; each named group 1 captures one value.
    /// </summary>
    public class RegExStructuresYahooIndexData
    {
        private String indexName;
        private String indexDetails;

        /// the whole block containing the data
        private String tableBlock;
        /// change in percent
        private String changeInPercent;

        public RegExStructuresYahooIndexData()
        {
            //<td nowrap="nowrap" align="left" colspan="2"><div class="mod"><table class="yfnc_tableout1" cellpadding="0" cellspacing="0" border="0" width="100%"><table cellpadding="1" border="0" width="100%" cellspacing="0"><tr><td width="25%" nowrap="nowrap" align="left" class="yfnc_tablehead1">5 Tage<br/>Wochenhoch</td><td width="25%" nowrap="nowrap" align="left" class="yfnc_tablehead1">5 Tage<br/>Wochentief</td><td width="25%" nowrap="nowrap" align="left" class="yfnc_tablehead1">52-Wochen<br/>Hoch</td><td width="25%" nowrap="nowrap" align="left" class="yfnc_tablehead1">52-Wochen<br/>Tief</td></tr><tr><td width="25%" nowrap="nowrap" align="left" class="yfnc_tabledata1">245,93</td><td width="25%" nowrap="nowrap" align="left" class="yfnc_tabledata1">243,32</td><td width="25%" nowrap="nowrap" align="left" class="yfnc_tabledata1">244,56 </td><td width="25%" nowrap="nowrap" align="left" class="yfnc_tabledata1">201,06<small> 11 Apr</small></td></tr></table></table></div></td>
            this.tableBlock = @"(?s)<tr><td.nowrap=.nowrap..align=.left..colspan=.2.>(?<1>.*?)</tr></table></td></tr></table><";

            // Greedy ".*" runs to the last closing td on the same line; apply it to single cells
            // or lines rather than the whole block.
            this.indexName = @"<td.width=.25...nowrap=.nowrap..align=.left..class=.yfnc_tabledata1.>(?<1>.*)</td>";

            this.indexDetails = @"<b>(?<1>.*)</b>";
            // Captures everything between "(" and "%", e.g. "(-1,25%)" gives "-1,25", with German
            // decimal comma.
            this.changeInPercent = @"\((?<1>.*)%";
        }

        public String IndexName
        {
            get { return indexName; }
            set { indexName = value; }
        }


        public String TableBlock
        {
            get { return tableBlock; }
            set { tableBlock = value; }
        }


        public String IndexDetails
        {
            get { return indexDetails; }
            set { indexDetails = value; }
        }

        public String ChangeInPercent
        {
            get { return changeInPercent; }
            set { changeInPercent = value; }
        }





    }
}
