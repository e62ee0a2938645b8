/*
 * Derives a series from the triple exponential moving average help indicator by applying the base
 * class's Indicator_Expectation at each index and rounding to three digits. Evaluate makes sure
 * the help indicators are evaluated and looks the needed one up by name and interval. It then
 * marks and serializes the result itself instead of going through EvaluateStart and EvaluateEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using CStock;
using CUtil;


namespace CIndicators
{
  /// <summary>
  ///  Variation E of the triple exponential moving average, computed from the
  ///  MovingAverageTripleExponential help indicator.
  /// </summary>
  public class MovingAverageTripleExponentialE : Indicator
  {
    #region MovingAverageTripleExponentialE

    #region constructor
    public MovingAverageTripleExponentialE()
    {
      NameBase = "MovingAverageTripleExponentialE";
      rangeType = RangeType.Higher;

      indicatorSubTypes = IndicatorSubTypes.IndicatorSubTypes_Performance2;

      // The lookup in Evaluate builds its key from the first name in this list.
      indicatorsNecessaryNames = new ArrayList();
      indicatorsNecessaryNames.Add("MovingAverageTripleExponential");
    }
    #endregion constructor


    override public bool Evaluate(DateTime MystartDate)
    {
      CanShowOnChart = 2;

      values.Clear();

      NameBase = "MovingAverageTripleExponentialE";

      // Evaluate help indicators
      bool pFlag = indicatorsEvaluated;

      // Help indicators are evaluated only while indicatorsEvaluated is false.
      if (pFlag == false)
        EvaluateHelpIndicators();


      Debug.Assert(Parent.SeriesTime != null, "Indicator, quotes = null");
      Debug.Assert(Interval > 1, "Moving average - the interval must be > 1 ");


      // Adjust start time before computing the indicator
      if (StartTime >= Parent.SeriesTime[0])
        StartTime = Parent.SeriesTime[0];


      // Get help indicator for specific timespan ( interval )
      IIndicator hind = indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + Interval.ToString()] as IIndicator;

      // The key joins name and interval, so Interval 20 looks up
      // MovingAverageTripleExponential_20. An entry that is not an IIndicator gives null through
      // as.
      if (hind != null)
      {
        IList<double> arr = hind.ValuesFloat;
        for (int i = 0; i < arr.Count; i++)
        {
          // do computations
          double value = Indicator_Expectation(i, Interval, arr, Intraday);
          value = (double) Math.Round(value, 3); // 3 digits
          // Values are dated from DataClassDates, so the help series must not be longer than the
          // date list.
          values.Add(new QuoteBase(DataClassDates[i], value));
        }
      }
      else
      {
        // Without the help indicator the series stays empty, yet it is still marked evaluated and
        // saved, and true is returned.
        Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
      }

      isEvaluated = true;
      this.Serialize();
      return true;
    }

    #endregion MovingAverageTripleExponentialE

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
