/*
 * Counts how an underlying indicator's value moves between fixed bands over PrognosisInterval
 * bars. The constructor builds descending band edges and a square table of zero counts. Evaluate
 * reads the ShareE indicator for the current Interval and finds the band of each bar's value
 * PrognosisInterval bars earlier, which picks a row. It then adds one to the column for the bar's
 * current band. The indexer returns the row for a bar's band, and ItemsCollection turns one column
 * of those rows into percentages of NumberOfItemsEvaluated, so Evaluate must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using CUtil;
using CStock;

namespace CIndicators
{
    public class Historical: Indicator, IHistorical
    {
        /// <summary>
        /// Lag, in bars, between the value that picks the row and the value whose band is counted;
        /// it is 5 by default.
        /// </summary>
        int prognosisInterval;

        /// <summary>
        /// Denominator used by ItemsCollection. Evaluate adds the full length of Values on every
        /// call, including bars that were not counted, and never resets it.
        /// </summary>
        int numberOfItemsEvaluated;

        /// <summary>
        /// Band edges in descending order: band j holds values v where edge[j+1] &lt;= v &lt;
        /// edge[j]. Example: 7.5 fails bands 0 and 1 and lands in band 2, between 5 and 50, while
        /// exactly 100 lands in band 0.
        /// </summary>
        IList<double> resultCollection;
        /// <summary>
        /// Count table: entry j is the row list for start band j. Rows are created once and never
        /// cleared, so counts add up over repeated Evaluate calls.
        /// </summary>
        System.Collections.ArrayList resultDoublePercentageCollection;
        /// <summary>
        /// Refers to whichever row was last selected by Evaluate or the indexer, so it is the same
        /// list object as that table row.
        /// </summary>
        IList<double> resultPercentage;
        IList<double> itemsCollection;
        public Historical()
            : base()
        {

            NameBase = "Historical";
            this.indicatorSubTypes = IndicatorSubTypes.Decreasing10percent | IndicatorSubTypes.Determination;
            this.rangeType = RangeType.NoRange;
            this.indicatorsNecessaryNames = new ArrayList();
            this.indicatorsNecessaryNames.Add("ShareE");
            prognosisInterval = 5;
            numberOfItemsEvaluated = 0;
            resultCollection = new List<double>();
            resultPercentage = new List<double>();
            resultDoublePercentageCollection = new ArrayList();
            resultCollection.Add(int.MaxValue);
            resultCollection.Add(100);
            resultCollection.Add(50);
            resultCollection.Add(5);
            resultCollection.Add(0);
            resultCollection.Add(-5);
            resultCollection.Add(-50);
            resultCollection.Add(-100);
            resultCollection.Add(int.MinValue);
            // Builds one row per edge, each with one slot per edge. With nine edges there are only
            // eight bands, so the last row and column are never reached.
            for (int iPerc = 0; iPerc < resultCollection.Count; iPerc++)
            {
                resultPercentage = new List<double>();
                for (int jPerc = 0; jPerc < resultCollection.Count; jPerc++)
                {
                    resultPercentage.Add(0);
                }
                resultDoublePercentageCollection.Add(resultPercentage);
            }
        }
        /// <summary>
        /// For each bar, looks up the row for its band and reads the count in column index,
        /// truncated to an integer. It scales that count to a percentage of numberOfItemsEvaluated,
        /// so a count of 12 with 400 items evaluated gives 3. When no items have been evaluated,
        /// the list is returned empty.
        /// </summary>
        public IList<double> ItemsCollection(int index)
        {
            itemsCollection = new List<double>();
            Debug.Assert(this.numberOfItemsEvaluated != 0);
            if (this.numberOfItemsEvaluated != 0)
            {
                for (int i = 0; i < this.values.Count; i++)
                {
                    IList<double> tempEval = this[i];
                    double tempEvalIndex = (int)tempEval[index];
                    tempEvalIndex = tempEvalIndex * 100 / numberOfItemsEvaluated;
                    itemsCollection.Add(tempEvalIndex);
                }
            }
            return itemsCollection;
        }
        /// <summary>
        /// Maps the bar's CLOSEc to a band with the same test that Evaluate uses. It returns that
        /// band's live row and also stores it in resultPercentage. A value that matches no band,
        /// such as NaN, triggers the assert and yields null.
        /// </summary>
        public IList<double> this[int index]
        {
            get
            {
                double endPrice = this.values[index].CLOSEc;
                for (int j = 0; j < resultCollection.Count - 1; j++)
                {
                    int lowerValue = (int)resultCollection[j];
                    int higherValue = (int)resultCollection[j + 1];
                    if ((endPrice < lowerValue) && (endPrice >= higherValue))
                    {
                        resultPercentage = resultDoublePercentageCollection[j] as IList<double>;
                        return resultPercentage;
                    }

                }
                Debug.Assert(false, "Error getting item " + index);
                return null;
            }
        }
        public int PrognosisInterval
        {
            get
            {
                return prognosisInterval;
            }
            set
            {
                prognosisInterval = value;
            }
        }
        public int NumberOfItemsEvaluated
        {
            get
            {
                return numberOfItemsEvaluated;
            }
            set
            {
                numberOfItemsEvaluated = value;
            }
        }
        [XmlIgnore]
        public IList<double> ResultCollection
        {
            get
            {
                return resultCollection;
            }
            set
            {
                resultCollection = value;
            }
        }
        [XmlIgnore]
        public IList<double> ResultPercentage
        {
            get
            {
                return resultPercentage;
            }
            set
            {
                resultPercentage = value;
            }
        }
        [XmlIgnore]
        public System.Collections.ArrayList ResultDoublePercentageCollection
        {
            get
            {
                return resultDoublePercentageCollection;
            }
            set
            {
                resultDoublePercentageCollection = value;
            }
        }
        public override bool Evaluate(DateTime MystartDate)
        {
            // The dependent indicators are evaluated once, so the ShareE instance is ready before
            // its values are read.
            if (!this.indicatorsEvaluated)
                EvaluateHelpIndicators();
            CanShowOnChart = 2;
            ((IList<QuoteBase>)values).Clear();
            NameBase = "Historical";
            // The lookup key joins the needed indicator's name with this indicator's Interval, as
            // "ShareE_" followed by the interval text.
            IIndicator indicator = indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + Interval.ToString()] as IIndicator;
            IListQuotesBase valuesOfmIndicator = indicator.Values;
            // From here on, values refers to the ShareE indicator's own list, so the Clear above
            // only emptied the list held before.
            values = valuesOfmIndicator;
            // The loop stops at i = prognosisInterval + 1, so bar 0 never picks a row.
            for (int i = values.Count - 1; i > prognosisInterval; i--)
            {
                // If the earlier value matches no band, the row selected on the previous pass
                // stays in use.
                double startPrice = valuesOfmIndicator[i - prognosisInterval].CLOSEc;
                for (int j = 0; j < resultCollection.Count - 1; j++)
                {
                    int lowerValue = (int)resultCollection[j];
                    int higherValue = (int)resultCollection[j + 1];
                    if ((startPrice < lowerValue) && (startPrice >= higherValue))
                    {
                        resultPercentage = resultDoublePercentageCollection[j] as List<double>;
                        break;
                    }
                }
                // Example with PrognosisInterval 5: a value of 7.5 at bar 10 and 60 at bar 15 add
                // one to row 2, column 1.
                startPrice = valuesOfmIndicator[i].CLOSEc;
                for (int j = 0; j < resultCollection.Count - 1; j++)
                {
                    int lowerValue = (int)resultCollection[j];
                    int higherValue = (int)resultCollection[j + 1];
                    if ((startPrice < lowerValue) && (startPrice >= higherValue))
                    {
                        // Counts are held as doubles but are passed through int on every
                        // increment.
                        resultPercentage[j] = (double)((int)resultPercentage[j]+1);
                        break;
                    }
                }
            }
            numberOfItemsEvaluated += this.Values.Count;
            isEvaluated = true;
            Serialize();
            return true;
        }
        public override string HelpStringTip
        {
            get
            {
                string toBeReturned = string.Empty;
                toBeReturned += "this is the indicator of the known results - for comparison reasons";
                return toBeReturned;
            }
        }
        public override string HelpStringShort
        {
            get
            {
                string toBeReturned = string.Empty;
                toBeReturned += "this is the indicator of the known results - for comparison reasons";
                return toBeReturned;
            }
        }
        public override string HelpStringLong
        {
            get
            {
                string toBeReturned = string.Empty;
                toBeReturned += "this is the indicator of the known results - for comparison reasons";
                return toBeReturned;
            }
        }
    }
}
