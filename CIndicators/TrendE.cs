/*
 * Combines the TrendMin and TrendMax help indicators into one series. At each index the base
 * class's Indicator_Expectation is applied to both, and the max-based value wins when it is
 * positive; otherwise the min-based one is kept. Evaluate starts through EvaluateStart and
 * evaluates the help indicators while indicatorsEvaluated is false. It then looks them up by name
 * and interval and marks and serializes the result itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using CUtil;
using CStock;

namespace CIndicators
{
  public class TrendE : Indicator
  {
    #region TrendE

    #region constructor
    public TrendE()
    {
      NameBase = "TrendE";
      rangeType = RangeType.Higher;

      indicatorSubTypes = IndicatorSubTypes.IndicatorSubTypes_Performance2;

      indicatorsNecessaryNames = new ArrayList();
      indicatorsNecessaryNames.Add("TrendMin");
      indicatorsNecessaryNames.Add("TrendMax");
    }
    #endregion constructor

    override public bool Evaluate(DateTime MystartDate)
    {
      CanShowOnChart = 2;

      if (!base.EvaluateStart(NameBase))
        return false;

      // Cleared after EvaluateStart so that a repeated run replaces the old series.
      values.Clear();

      // Evaluate help indicators
      bool pFlag = indicatorsEvaluated;

      if (pFlag == false)
        EvaluateHelpIndicators();

      Debug.Assert(Parent.SeriesTime != null, "Indicator, quotes = null");
      Debug.Assert(Interval > 1, "TrendE - the interval must be > 1 ");


      // Adjust start time before computing the indicator
      if (StartTime >= Parent.SeriesTime[0])
        StartTime = Parent.SeriesTime[0];


      // Get help indicators for specific timespan ( interval )
      IIndicator indMin = indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + Interval.ToString()] as IIndicator;
      // Keys join name and interval, so Interval 10 looks up TrendMin_10 and TrendMax_10.
      IIndicator indMax = indicatorsNecessary[indicatorsNecessaryNames[1] + "_" + Interval.ToString()] as IIndicator;

      if (indMin != null && indMax != null)
      {
        IList<double> arrMin = indMin.ValuesFloat;
        IList<double> arrMax = indMax.ValuesFloat;

        // The loop runs over the TrendMin length and indexes TrendMax and DataClassDates with the
        // same i, so both must be at least as long.
        for (int i = 0; i < arrMin.Count; i++)
        {

          // do computations
          double valueMin = Indicator_Expectation(i, Interval, arrMin, Intraday);
          double valueMax = Indicator_Expectation(i, Interval, arrMax, Intraday);

          double value = valueMin;
          // A max value of 0.4 beats a min value of -0.2, while a max value of 0 or -0.1 leaves
          // the min value in place.
          if (valueMax > 0)
          {
            value = valueMax;
          }
          value = (double)Math.Round(value, 3); // 3 digits
          values.Add(new QuoteBase(DataClassDates[i], value));
        }
      }
      else
      {
        // If either help indicator is missing, the series stays empty but is still marked
        // evaluated, serialized and reported as true.
        Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
      }
      isEvaluated = true;
      this.Serialize();
      return true;
    }

    #endregion TrendE

    #region HelpText
    /// <summary>
    ///  Help text for this indicator.
    /// </summary>

    public override string HelpStringTip
    {
      get
      {
        return "BUY- : if negative or small poistive value and starts growing ; SELL if it starts to fall";
      }
    }

    override public string HelpStringShort
    {
      get
      {
        string s = string.Empty;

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
