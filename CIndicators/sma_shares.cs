/*
 * Derives helper series from other indicators or from the parent close series. Most classes name
 * one helper in indicatorsNecessaryNames and call EvaluateHelpIndicators when indicatorsEvaluated
 * is false. They then fetch the helper from indicatorsNecessary under its name plus "_" plus
 * Interval, so the helper must be registered under that same interval. MovingAverageLinearE,
 * MovingAverageE_Short, LeastSquaresE and MovingAverageE map each helper point to an expectation
 * value rounded to 3 decimals, and ShareE does the same on the close series. ShareDD takes
 * differences of ShareE, and MAETrend turns MovingAverageE into signed run lengths.
 */
#region References

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using CStock;

using CUtil;

#endregion

namespace CIndicators
{
    /// <summary>
    /// Smooths the MovingAverageLinear helper a second time, taking its expectation value over the
    /// same Interval that selects the helper.
    /// </summary>
    [Indicator("Moving Average", "Moving average")]
    [Serializable()]
    public class MovingAverageLinearE : Indicator
    {
        #region Constructors
        public MovingAverageLinearE()
        {
            NameBase = "MovingAverageLinearE";
            rangeType = RangeType.OnChart;
            indicatorSubTypes = IndicatorSubTypes.HelperIndicator; 
            // Evaluate reads only the first entry of this list and appends "_" and Interval to it
            // to build the lookup key.
            indicatorsNecessaryNames = new ArrayList();
            indicatorsNecessaryNames.Add("MovingAverageLinear"); 
        }
        #endregion
        #region Overrides

        public override bool Evaluate(DateTime MystartDate)
        {
            CanShowOnChart = 2;
            values.Clear();
            NameBase = "MovingAverageLinearE";

            // we evaluate the help indicators

            if (true == !indicatorsEvaluated)
                EvaluateHelpIndicators();

            Debug.Assert(Parent.SeriesTime != null, 
                "Indicator, quotes = null");

            // Debug.Assert checks only in debug builds; in other builds an Interval of 1 or less
            // is passed on to Indicator_Expectation unchanged.
            Debug.Assert(Interval > 1, 
                "Moving average - the interval must be > 1 ");

            // StartTime is clamped to the first parent quote, but the loop below does not use it;
            // it always covers every helper point from index 0.
            if (StartTime < Parent.SeriesTime[0])
                StartTime = Parent.SeriesTime[0];

            // The helper indicator is looked up by its name plus "_" plus the interval, e.g.
            // "MovingAverageLinear_5". Its values are read only when it is found.
            IIndicator indHelp = indicatorsNecessary[indicatorsNecessaryNames[0] +"_"+ Interval.ToString()] as IIndicator;
            // arrFloat stays null when the lookup misses, and it is read only inside the non-null
            // branch.
            IList<double> arrFloat = indHelp != null ? indHelp.ValuesFloat : null;

            if (indHelp != null)
            {
                for (int i = 0; i < arrFloat.Count; i++)
                {
                    // Each output point is the expectation value of the helper series over
                    // Interval points, rounded to 3 decimals.
                    double ap = Indicator_Expectation(i, Interval, arrFloat, Intraday);
                    ap = Math.Round(ap, 3);	 
                    // Helper point i is paired with date i, so DataClassDates must have at least
                    // as many entries as the helper series.
                    values.Add(new QuoteBase(DataClassDates[i], ap)); 
                }
            }
            else
            {
                // With the helper missing, the output stays empty after the Clear above. The
                // method still marks itself evaluated, serializes and returns true, so the return
                // value does not show this case.
                Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
            }
            isEvaluated = true;
            // isEvaluated is set first, so the saved state records the series as evaluated.
            this.Serialize();
            return true;
        }

        public override string HelpStringTip
        {
            get
            {
                return "BUY- : if negative or small poistive value and starts growing ; SELL if it starts to fall";
            }
        }

        public override string HelpStringShort
        {
            get
            {
                string ret = String.Empty ;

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

    } // End of class MovingAverageLinearE


    /// <summary>
    /// Reads the same MovingAverageExponential helper as MovingAverageE but with a fixed
    /// expectation period of 10. With Interval 20 the helper is still
    /// "MovingAverageExponential_20", while the smoothing covers 10 points.
    /// </summary>
    [Indicator("Moving Average", "Moving average")]
    [Serializable()]
    public class MovingAverageE_Short : Indicator
    {
        #region Constructors
        public MovingAverageE_Short()
        {
            NameBase ="MovingAverageE_Short";
            rangeType = RangeType.OnChart;
            indicatorSubTypes = IndicatorSubTypes.HelperIndicator; 
            indicatorsNecessaryNames = new ArrayList();
            indicatorsNecessaryNames.Add("MovingAverageExponential"); 
        }
        #endregion
        #region Overrides

        public override bool Evaluate(DateTime MystartDate)
        {
            CanShowOnChart = 2;
            values.Clear();
            // NameBase is set again on each evaluation, so the name is this class's own even if it
            // was changed after construction.
            NameBase = "MovingAverageE_Short";

            // we evaluate the help indicators

            if (true == !indicatorsEvaluated)
                EvaluateHelpIndicators();

            Debug.Assert(Parent.SeriesTime != null, 
                "Indicator, quotes = null");

            Debug.Assert(Interval > 1, 
                "Moving average - the interval must be > 1 ");

            if (StartTime < Parent.SeriesTime[0])
                StartTime = Parent.SeriesTime[0];

            // The helper is looked up with Interval, but the expectation uses a fixed period of
            // 10.
            IIndicator indHelp = indicatorsNecessary[indicatorsNecessaryNames[0] +"_" + Interval.ToString()] as IIndicator;
            IList<double> arrFloat = indHelp != null ? indHelp.ValuesFloat : null;

            if (indHelp != null)
            {
                for (int i = 0; i < arrFloat.Count; i++)
                {
                    double ap = Indicator_Expectation(i, 10, arrFloat, Intraday);
                    ap = Math.Round(ap, 3);	 
                    values.Add(new QuoteBase(DataClassDates[i], ap));
                }
            }
            else
            {
                // Without the helper, values stay empty and the method still returns true.
                Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
            }
            isEvaluated = true;
            this.Serialize();
            return true;
        }

        public override string HelpStringTip
        {
            get
            {
                return "BUY- : if negative or small poistive value and starts growing ; SELL if it starts to fall";
            }
        }


        public override string HelpStringShort
        {
            get
            {
                string ret = String.Empty;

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

    } // End of class MovingAverageE_Short


    /// <summary>
    /// Expectation value of the LeastSquares helper at the same Interval. Unlike the moving-average
    /// classes in this file, it runs EvaluateStart before anything else.
    /// </summary>
    [Indicator("Analytical Indicator", "LeastSquares indicator - expectation value")]
    [Serializable()]
    public class LeastSquaresE : Indicator
    {
        #region Constructors
        public LeastSquaresE()
        {
            NameBase ="LeastSquaresE";
            rangeType = RangeType.OnChart;
            indicatorSubTypes = IndicatorSubTypes.HelperIndicator; 
            indicatorsNecessaryNames = new ArrayList();
            indicatorsNecessaryNames.Add("LeastSquares"); 
        }
        #endregion
        #region Overrides

        public override bool Evaluate(DateTime MystartDate)
        {
            CanShowOnChart = 2;
           
            // A failed start check returns false before values are cleared, so the previous output
            // stays in place.
            if (!EvaluateStart("LeastSquaresE"))
                return false;

            // Values are cleared only after the start check has passed.
            values.Clear();
            // we evaluate the help indicators

            if (true == !indicatorsEvaluated)
                EvaluateHelpIndicators();

            Debug.Assert(Parent.SeriesTime != null, 
                "Indicator, quotes = null");

            Debug.Assert(Interval > 1, 
                "LeastSquares - the interval must be > 1 ");

            if (StartTime < Parent.SeriesTime[0])
                StartTime = Parent.SeriesTime[0];

            // Helper key is "LeastSquares_" plus the interval.
            IIndicator indHelp = indicatorsNecessary[indicatorsNecessaryNames[0] +"_"+ Interval.ToString()] as IIndicator;
            IList<double> arrFloat = indHelp != null ? indHelp.ValuesFloat : null;

            if (indHelp != null)
            {
                for (int i = 0; i < arrFloat.Count; i++)
                {
                    double ap = Indicator_Expectation(i, Interval, arrFloat, Intraday);
                    ap = Math.Round(ap, 3);	 
                    values.Add(new QuoteBase(DataClassDates[i], ap));
                }
            }
            else
            {
                Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
            }
            isEvaluated = true;
            this.Serialize();
            return true;
        }

        public override string HelpStringTip
        {
            get
            {
                return "BUY- : if negative or small poistive value and starts growing ; SELL if it starts to fall";
            }
        }


        public override string HelpStringShort
        {
            get
            {
                string ret = String.Empty ;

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

    }// End of class LeastSquaresE


    /// <summary>
    /// Turns the MovingAverageE helper into signed run lengths of rises and falls, as traced on
    /// Evaluate.
    /// </summary>
    [Indicator("Moving Average", "Moving average of a moving average indicator")]
    [Serializable()]
  public class MAETrend : Indicator
  {
      #region constructor

      public MAETrend()
    {
        NameBase = "MAETrend";
        rangeType = RangeType.OnChart;
        indicatorSubTypes = IndicatorSubTypes.HelperIndicator; 
        indicatorsNecessaryNames = new ArrayList();
        indicatorsNecessaryNames.Add("MovingAverageE"); 

    }
      #endregion


    #region overrides
    /// <summary>
    /// Counts consecutive rises as positive and falls as negative. For helper values 1, 2, 3, 2, 1,
    /// 4 the output is 0, 1, 2, -1, -2, 1.
    /// </summary>
    public   override bool Evaluate(DateTime MystartDate)
    { 
        // Only the counts of these lists are used. y holds the current run of rises and x the
        // current run of falls, and each is replaced by a new list when the other kind of step
        // occurs.
        ArrayList x,y;

        if (!EvaluateStart("MAETrend"))
            return false;

        CanShowOnChart = 2;

        // we evaluate the help indicators

        if (true == !indicatorsEvaluated)
            EvaluateHelpIndicators();

        // get the help indicator
        IIndicator indHelper = 
            indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + Interval.ToString()] as IIndicator;
        x = new ArrayList();
        y = new ArrayList();
        

        IList<double> arrFloat = indHelper.ValuesFloat;

        // Index 0 has no predecessor, so it gets 0, dated with the start date passed in.
        values.Add(new QuoteBase(MystartDate, 0));
        // Starts at 1 because each step compares a point with the one before it. A helper with one
        // point or none yields only the leading 0.
        for (int i = 1; i < arrFloat.Count ; i++)
        {
            // A NaN on either side fails both comparisons, so that index adds no output point and
            // both run lists stay as they were.
            if (arrFloat[i] >= arrFloat[i-1])
            {
                // A rise resets the fall counter and a fall resets the rise counter, so each count
                // is the length of the current run. Equal values count as a rise.
                x = new ArrayList();
                y.Add(arrFloat[i]);
                // The count includes the current point, so the first rise after a fall gives 1.
                double val = y.Count;
                values.Add(new QuoteBase(DataClassDates[i],val));
            }
            else if (arrFloat[i] < arrFloat[i-1])
            {
                y = new ArrayList();
                x.Add(arrFloat[i]);
                // Negated so that falls lie below zero; two falls in a row give -1, then -2.
                double val = -x.Count;
                values.Add(new QuoteBase(DataClassDates[i],val));
            }
        }
        isEvaluated = true;
        this.Serialize();
        return true;
    }
      #endregion
    #region Properties

    public override string HelpStringTip
    {
        get
        {
            return "BUY- : if at negative minumum ; SELL if at positive maximum";
        }
    }
        public override string HelpStringShort
        {
            get
            {
                string ret = String.Empty ;
                ret += "The second derivative of a quote series";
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
  } // End of class MAETrend

    /// <summary>
    /// Expectation value of the MovingAverageExponential helper over Interval points. MAETrend
    /// reads this class as its helper.
    /// </summary>
    [Indicator("Moving Average", "Moving average")]
    [Serializable()]
    public class MovingAverageE : Indicator
    {
        #region Constructors
        public MovingAverageE()
        {
            NameBase = "MovingAverageE";

            rangeType = RangeType.OnChart;

            this.indicatorSubTypes = IndicatorSubTypes.HelperIndicator; 

            // establish the names of the indicators that this one will need
            indicatorsNecessaryNames = new ArrayList();
            indicatorsNecessaryNames.Add("MovingAverageExponential"); 

        }
        #endregion
        #region Overrides

        public override bool Evaluate(DateTime MystartDate)
        {
            CanShowOnChart = 2;
            values.Clear();
            NameBase = "MovingAverageE";

            // we evaluate the help indicators

            if (true == !indicatorsEvaluated)
                EvaluateHelpIndicators();

            Debug.Assert(Parent.SeriesTime != null, "Indicator, quotes = null");
            Debug.Assert(Interval > 1, "Moving average - the interval must be > 1 ");

            if (StartTime < Parent.SeriesTime[0])
                StartTime = Parent.SeriesTime[0];

            // The key must match the name and interval under which the helper indicator is
            // registered, e.g. "MovingAverageExponential_10".
            IIndicator indHelp = indicatorsNecessary[indicatorsNecessaryNames[0] +"_" + Interval.ToString()] as IIndicator;
            IList<double> arrFloat = indHelp != null ? indHelp.ValuesFloat : null;

            if (indHelp != null)
            {
                for (int i = 0; i < arrFloat.Count; i++)
                {
                    double ap = Indicator_Expectation(i, Interval, arrFloat, Intraday);
                    // Rounded to 3 decimals like the other expectation series in this file, so
                    // 12.34567 is stored as 12.346.
                    ap = Math.Round(ap, 3);	
                    values.Add(new QuoteBase(DataClassDates[i], ap));
                }
            }
            else
            {
                // A missing helper leaves values empty, and the method still returns true.
                Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
            }
            isEvaluated = true;
            this.Serialize();
            return true;
        }

        public override string HelpStringTip
        {
            get
            {
                return "BUY- : if negative or small poistive value and starts growing ; SELL if it starts to fall";
            }
        }

        public override string HelpStringShort
        {
            get
            {
                string ret = String.Empty ;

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
    } // End of class MovingAverageE

    /// <summary>
    /// First difference of ShareE: each value is the change of the smoothed close from one point to
    /// the next.
    /// </summary>
    [Indicator("Moving Average", "Moving average of a quote series")]
    [Serializable()]
  public class ShareDD : Indicator
  {
      #region constructor

      public ShareDD()
      {
          NameBase = "ShareDD";
          indicatorSubTypes = IndicatorSubTypes.HelperIndicator; 
          rangeType = RangeType.OnChart;
          indicatorsNecessaryNames = new ArrayList();
          indicatorsNecessaryNames.Add("ShareE"); 
          
      }

      #endregion

      #region overrides
      public   override bool Evaluate(DateTime MystartDate)
    {
        ArrayList signal;
        // The start check comes before anything is added, so a failed start leaves values
        // untouched.
        if (!EvaluateStart("ShareDD"))
            return false;

        CanShowOnChart = 2;
          signal = new ArrayList();

          // we evaluate the help indicators

          if (true == !indicatorsEvaluated)
              EvaluateHelpIndicators(); 

          // get the help indicator
          IIndicator indHelper = 
              indicatorsNecessary[indicatorsNecessaryNames[0] +"_" + Interval.ToString()] as IIndicator;
          IList<double> arrFloat = indHelper != null ? indHelper.ValuesFloat : null;

          // The first point has no difference, so it gets 0, dated with MystartDate. Later points
          // are dated from DataClassDates.
          values.Add(new QuoteBase(MystartDate, 0));

          if (indHelper != null)
          {

              // Starts at 1 because point 0 has no predecessor. The output then has one entry per
              // helper point, and the first is the 0 added above.
              for (int i = 1; i < arrFloat.Count; i++)
              {
                  // First difference of the ShareE series. For 10.5 after 10.2 the value is 0.3.
                  double ap = (double)(arrFloat[i] - arrFloat[i-1]);
                  // The difference is rounded after subtracting, e.g. 10.123 - 10.1 gives 0.023.
                  ap = Math.Round(ap, 3);
                  values.Add(new QuoteBase(DataClassDates[i], ap));
              }
          }
          else
          {
              // Without the helper, values hold only the leading 0, and the method still returns
              // true.
              Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
          }
          isEvaluated = true;
          this.Serialize();
          return true;
    }
      #endregion

    #region Properties

    public override string HelpStringTip
    {
        get
        {
            return "BUY- : if at negative minumum ; SELL if at positive maximum";
        }
    }


    public override string HelpStringShort
    {
        get
        {
            string ret = String.Empty ;
            ret += "The second derivative of a quote series";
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


  }

    /// <summary>
    /// Reads the parent close series directly and lists no helper indicators, so it does not depend
    /// on EvaluateHelpIndicators. ShareDD uses it as its helper.
    /// </summary>
    [Indicator("Moving Average", "Moving average of a quote series")]
    [Serializable()]
    public class ShareE : Indicator
    {
        #region Constructors
        public ShareE()
        {
            NameBase = "ShareE";
            this.indicatorSubTypes = IndicatorSubTypes.HelperIndicator; 
            rangeType = RangeType.OnChart;
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Takes the expectation value of the close series over Interval points. It is the helper
        /// that ShareDD differentiates.
        /// </summary>
        public override bool Evaluate(DateTime MystartDate)
        {
            if (!EvaluateStart("ShareE"))
                return false;

            CanShowOnChart = 2;

            IList<double> arrFloat = Parent.SeriesClose;
            // A null close series leaves values without new points, but EvaluateEnd still runs and
            // the method returns true.
            if (arrFloat != null)
            {
                for (int i = 0; i < arrFloat.Count; i++)
                {
                    double ap = Indicator_Expectation(i,Interval, arrFloat,Intraday);
                    ap = Math.Round(ap, 3);	 
                    // Point i of the close series is dated with DataClassDates at the same index,
                    // so both must have the same length.
                    values.Add(new QuoteBase(DataClassDates[i],ap));
                }
            }
            else
            {
                Debug.Assert(false, "Could not convert quote array for indicator " + Name ); 
            }
            // Ends with EvaluateEnd, whereas the other classes in this file set isEvaluated and
            // call Serialize themselves.
            EvaluateEnd();
            return true;
        }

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

    } // End of class ShareE

}
