/*
 * Compares the project's moving-average indicators with TA-Lib's Core functions over a data class
 * built by DataClassTest's setup. EvaluateMA5 only evaluates an exponential average of interval 5.
 * EvaluateTAInd loads closes 0 to 9, evaluates a weighted average of interval 4 and prints
 * TA-Lib's simple, weighted and exponential results beside the indicator's values, asserting
 * nothing.
 */
namespace TestCases.Indicators
{
    using System.Diagnostics;

    using CIndicators;

    using CStock;

    using NUnit.Framework;

    using TestCases.StockData;

    using TicTacTec.TA.Library;

    [TestFixture]
    public class TALIB_Test
    {
        #region Fields

        private IIndicator indicator;

        private IDataClass dataClass;

        #endregion

        #region Public Methods and Operators

        [SetUp]
        public void Init()
        {
            DataClassTest dataClassTest = new DataClassTest();
            dataClassTest.DataClassTestSetup();
            // The factory's object is taken as IDataClass; an object of another type would leave
            // dataClass null.
            this.dataClass = ((IFactory)dataClassTest.DataClassFactory).StockObjectBase as IDataClass;
        }

        #endregion

        #region Methods

        [Test]
        public void EvaluateMA5()
        {
            this.indicator = new MovingAverageExponential();
            this.indicator.Interval = 5;
            this.indicator.Parent = this.dataClass;
            this.indicator = IndEvaluator.Indicator_XMLOrEvaluate(this.indicator);
        }

        [Test]
        public void EvaluateTAInd()
        {
            int n = 10;
            IListQuotes listQuotes = new ListQuotes();
            double[] dArr = new double[n];
            double[] outRealMA = new double[n];
            double[] outRealWMA = new double[n];
            double[] outRealEMA = new double[n];

            int begin;
            int length;
            for (int i = 0; i < n; i++)
            {
                IQuote quote = new Quote();
                // The closes are 0, 1, ..., 9, so the averages are easy to check by hand.
                quote.CLOSEc = i;
                dArr[i] = i;
                listQuotes.Add(quote);
            }

            this.dataClass.SetSeriesFromQuoteCollection(listQuotes);

            this.indicator = new MovingAverageWeighted();
            this.indicator.Interval = 4;
            this.indicator.Parent = this.dataClass;
            this.indicator = IndEvaluator.Indicator_XMLOrEvaluate(this.indicator);
            int last = n - 1;
            // TA-Lib fills its output from index 0 and sets begin to the first input index
            // covered: for period 4, begin is 3 and outRealMA[0] is (0+1+2+3)/4 = 1.5.
            Core.Sma(0, last, this.indicator.CloseArr, this.indicator.Interval, out begin, out length, outRealMA);

            // Weighted with weights 1 to 4: (0·1+1·2+2·3+3·4)/10 = 2 in outRealWMA[0]; each call
            // overwrites begin and length.
            Core.Wma(0, last, this.indicator.CloseArr, this.indicator.Interval, out begin, out length, outRealWMA);
            Core.Ema(0, last, this.indicator.CloseArr, this.indicator.Interval, out begin, out length, outRealEMA);

            for (int i = this.indicator.Interval; i < n; i++)
            {
                Debug.WriteLine(
                    "IND " + outRealWMA[i - this.indicator.Interval] + " ; " + outRealMA[i - this.indicator.Interval] + " ; "
                    + outRealEMA[i - this.indicator.Interval] + " ; ");
                Debug.WriteLine("WMA " + this.indicator.ValuesFloat[i]);
            }
        }

        #endregion
    }
}
