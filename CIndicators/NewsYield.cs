/*
 * Computes, for each close of the parent series, the percent change from the close Interval bars
 * earlier. While fewer than Interval bars precede it, the first close is used as the base instead.
 * Each result is rounded to three decimals and stored as a dated quote. Evaluate returns false
 * when EvaluateStart refuses; otherwise it fills values and calls EvaluateEnd. A lazily created
 * shared instance is exposed through Instance, and setting TradeEconomy also sets the indicator's
 * path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using CStock;

using CNeural;

using CUtil;

namespace CIndicators
{
    [Indicator("News", "News indicator")]
    public class NewsYield : Indicator, CStock.IIndicatorEconomyGlobal
    {
        ITradeEconomy tradeEconomy;

        #region constructor

        public NewsYield()
        {
            NameBase = "NewsYield";
            indicatorSubTypes = IndicatorSubTypes.TrendIndicator;
            rangeType = RangeType.OnChart;
        }
        #endregion

        #region singleton implementation
        /// <summary>
        /// Static, so every caller of Instance gets the same object, built by the parameterless
        /// constructor on first read.
        /// </summary>
        static CStock.IIndicatorEconomyGlobal instance;

        [XmlIgnore]
        public static CStock.IIndicatorEconomyGlobal Instance
        {
            get
            {
                // Created lazily on first access.
                if (instance == null)
                    instance = new NewsYield();
                return instance;
            }
        }
        #endregion
        #region overrides

        public override bool Evaluate(DateTime MystartDate)
        {
            if (!EvaluateStart("NewsYield"))
                return false;

            CanShowOnChart = 2; 

            int n = Interval;

            ArrayList al = new ArrayList();

            IList<double> arrf = Parent.SeriesClose;

            // One value per close, dated from DataClassDates at the same index, so DataClassDates
            // needs at least as many entries as SeriesClose.
            for (int i = 0; i < arrf.Count; i++)
            {
                double y = 0.0f;
                // Example with Interval 5: at i = 7 with close 110, and close 100 at i = 2, y =
                // (110 - 100) * 100 / 100 = 10, a ten percent rise. Before bar 5 the first close
                // is the base, so bar 0 is always 0.
                if (i >= n)
                {
                    y = arrf[i] - arrf[i - n];
                    y = y * 100 / arrf[i - n];
                }
                else
                {
                    y = arrf[i] - arrf[0];
                    y = y * 100 / arrf[0];
                }
                double val = Math.Round(y, 3);

                values.Add(new QuoteBase(DataClassDates[i], val));
            }
            EvaluateEnd();
            return true;
        }
        #endregion

        #region Properties

        public override string HelpStringTip
        {
            get
            {
                return "BUY- : if negative and starts growing ; SELL if positive and falling";
            }
        }


        public override string HelpStringShort
        {
            get
            {
                string ret = String.Empty ;
                ret += "The first derivateve of a quote series";
                return ret;
            }
        }

        public override string HelpStringLong
        {
            get
            {
                string ret = String.Empty ;

                return ret;
            }
        }
        #endregion
        #region IIndicatorEconomyGlobal Members

        [XmlIgnore]
        public ITradeEconomy TradeEconomy
        {
            get
            {
                return tradeEconomy;
            }
            set
            {
                // The new economy must not be null, because its Path is read right away; the
                // indicator path becomes that path followed by \Indicators.
                tradeEconomy = value;
                path = tradeEconomy.Path + @"\Indicators";
            }
        }
        #endregion
    }
}
