/*
 * Computes an ADX-style trend-strength series from the parent's high, low and close series and
 * stores one value per date. Evaluate runs four passes in order, and each pass fills a list that
 * the next one reads by index: a smoothed true range, smoothed up and down moves, a DX ratio per
 * bar, and a final smoothing into the stored values. Interval is the smoothing length N, and the
 * finished series is serialized here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using CStock;
using System.Collections;
using CUtil;

namespace CIndicators
{
  /// <summary>
  /// ADX - Average Directional Movement Index.
  /// ADX helps to determine the strength of a trending move whether upward or downward.
  /// </summary>
  public class ADX : Indicator
  {

    #region ADX

    #region Constructor
    public ADX()
    {
      NameBase = "ADX";

      rangeType = RangeType.Higher;

      indicatorSubTypes = IndicatorSubTypes.IndicatorSubTypes_Trend;
    }
    #endregion

    override public bool Evaluate(DateTime MystartDate)
    {
      CanShowOnChart = 1;

      if (!base.EvaluateStart(NameBase))
        return false;

      values.Clear();

      Debug.Assert(Parent.SeriesTime != null, "Indicator, quotes = null");
      Debug.Assert(Interval > 1, "ADX - the interval must be > 1 ");

      // 1. Compute TR
      IList<double> closeArr = Parent.SeriesClose;
      IList<double> highArr = Parent.SeriesHigh;
      IList<double> lowArr = Parent.SeriesLow;

      double N = Interval;

      List<double> trList = new List<double>();
      double tr = Math.Abs(highArr[0] - lowArr[0]);
      trList.Add(tr);

      for (int i = 1; i < closeArr.Count; i++)
      {
        double val1 = Math.Abs(highArr[i] - lowArr[i]);
        double val2 = Math.Abs(highArr[i] - closeArr[i - 1]);
        double val3 = Math.Abs(closeArr[i - 1] - lowArr[i]);
        double val = Math.Max(val1, val2);
        val = Math.Max(val3, val);
        // Running smoothing that keeps (N-1)/N of the previous total and adds the new range. With
        // N = 14, a total of 28 and a new range of 3 give 28*13/14 + 3 = 29.
        tr = (tr * (N - 1)) / N + val;
        trList.Add(tr);
      }

      // 2. Smoothed up move and down move
      double UpDM = 0; double DownDM = 0;
      List<double> UpDMList = new List<double>();
      List<double> DownDMList = new List<double>();

      UpDMList.Add(tr);
      DownDMList.Add(tr);
      for (int i = 1; i < closeArr.Count; i++)
      {
        double val = (highArr[i] - highArr[i - 1]);
        double val2 = (lowArr[i - 1] - lowArr[i]);

        // reset
        double upmove = 0;
        double downmove = 0;

        // 1st
        if (val < 0 && val2 < 0 || val == val2)
        {
          upmove = 0; downmove = 0;
        }
        // 2nd
        else if (val > val2)
        {
          upmove = val; downmove = 0;
        }
        // 3rd
        else if (val < val2)
        {
          upmove = 0; downmove = val2;
        }
        UpDM = (UpDM * (N - 1)) / N + upmove;
        UpDMList.Add(UpDM);
        DownDM = (DownDM * (N - 1)) / N + downmove;
        DownDMList.Add(DownDM);
      }

      // 3. Calculate DX from DI+ and DI-
      List<double> DXList = new List<double>();

      for (int i = 0; i < closeArr.Count; i++)
      {
        // DI is 100 times the smoothed move divided by the smoothed range at the same index. When
        // that range is 0, the division is skipped and the raw 100*move is kept.
        double DownDI = 100 * DownDMList[i];
        double UpDI = 100 * UpDMList[i];
        // If TR is not zero then normalize the UpDM and DownDM
        if (trList[i] != 0)
        {
          DownDI /= trList[i];
          UpDI /= trList[i];
        }
        double DIsum = UpDI + DownDI;
        // DX carries no further factor of 100, so it lies between 0 and 1. UpDI 30 and DownDI 10
        // give 20/40 = 0.5, and a zero sum leaves DX at 0.
        double DX = Math.Abs(UpDI - DownDI);
        if (DIsum != 0)
        {
          DX /= DIsum;
        }
        DXList.Add(DX);
      }

      // 4. Smooth DX into ADX
      List<double> ADXL = new List<double>();
      // The first point is seeded with the first DX, with no smoothing and no rounding.
      ADXL.Add(DXList[0]);
      values.Add(new QuoteBase(DataClassDates[0], DXList[0]));

      for (int i = 1; i < closeArr.Count; i++)
      {
        // With N = 14, a previous 0.5 and a DX of 0.64 give (6.5 + 0.64) / 14 = 0.51.
        double adx = (ADXL[i - 1] * (N - 1) + DXList[i]) / N;
        ADXL.Add(adx);
        // Only the stored copy is rounded; ADXL keeps full precision for the next step.
        adx = (double)Math.Round(adx, 3); // 3 digits
        values.Add(new QuoteBase(DataClassDates[i], adx));
      }

      isEvaluated = true;
      this.Serialize();
      return true;
    }

    #endregion ADX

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
