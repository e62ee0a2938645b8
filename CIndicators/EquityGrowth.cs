/*
 * Maps the parent's equity-growth collection onto the quote dates. Each date gets the growth value
 * of the most recent entry keyed before it, or 0 when there is none.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CStock;
using CUtil;

namespace CIndicators
{
  public class EquityGrowth : Indicator
  {
    #region EquityGrowth

    #region Constructor
    public EquityGrowth()
    {
      NameBase = "EquityGrowth";

      indicatorSubTypes = IndicatorSubTypes.IndicatorSubTypes_Suggestion;

      rangeType = RangeType.Higher;
    }
    #endregion

    override public bool Evaluate(DateTime MystartDate)
    {
      if (!base.EvaluateStart(NameBase))
        return false;

      CanShowOnChart = 2;

      IList<double> closeArr;
      IList<DateTime> dateArr;

      closeArr = Parent.SeriesClose;
      dateArr = Parent.SeriesTime;

      IDataClass s = Parent as IDataClass;

      // The keys are read as dates and scanned from last to first, so the result is the latest
      // earlier entry only if the keys are in ascending date order.
      CUtil.NameObjectCollection c = s.EquityGrowthCollection;

      for (int i = 0; i < closeArr.Count; i++)
      {
        DateTime dt = dateArr[i];
        double FTSEGrowthHistPerf = 0;
        // Take the latest growth value dated before dt
        for (int j = c.Count-1; j >=0; j--)
        {
          DateTime dt2 = Convert.ToDateTime(c.Keys[j]);
          // The comparison is strict, so an entry keyed on the quote date itself is skipped. With
          // entries at d1 < d2, a quote dated d2 takes the value at d1.
          if (dt > dt2)
          {
            // Convert.ToSingle narrows the value to float before it is widened back to double.
            FTSEGrowthHistPerf = Convert.ToSingle(c[j]);
            break;
          }
        }
        values.Add(new QuoteBase(DataClassDates[i],  FTSEGrowthHistPerf));
      }

      EvaluateEnd();
      return true;

    }

    #endregion EquityGrowth

    #region HelpText
    /// <summary>
    ///  Help text for this indicator.
    /// </summary>

    public override string HelpStringTip
    {
      get
      {
        return "BUY- : if negative and starts growing ; SELL if positive and falling";
      }
    }

    override public string HelpStringShort
    {
      get
      {
        string s = string.Empty;
        s +="The first derivateve of a quote series";
        return s;
      }
    }

    override public string HelpStringLong
    {
      get
      {
        string s = string.Empty;

        return s;
      }
    }
    #endregion HelpText
  }
}
