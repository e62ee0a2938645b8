/*
 * Builds a series that holds, for each date of the parent's quotes, the bond yield the parent
 * computes for that date.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CStock;
using CUtil;

namespace CIndicators
{
  public class BondYield : Indicator
  {
    #region BondYield

    #region Constructor
    public BondYield()
    {
      NameBase = "BondYield";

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

      for (int i = 0; i < closeArr.Count; i++)
      {
        DateTime dt = dateArr[i];

        // The parent is cast to IDataClass on every bar; a parent that does not implement it
        // yields null, and the call below then throws.
        IDataClass s = Parent as IDataClass;
        // BondYield calc
        double bondYield = s.CalculateBondYield(dt);

        // The yield is looked up by the SeriesTime date but stored under DataClassDates[i], so
        // both lists must be aligned and at least as long as the close series.
        values.Add( new QuoteBase( DataClassDates[i], bondYield));
      }

      EvaluateEnd();
      return true;

    }

    #endregion BondYield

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
        s += "The first derivateve of a quote series";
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
