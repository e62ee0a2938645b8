// Stand-in for the Core class of the TA-Lib .NET library (namespace TicTacTec.TA.Library),
// which no package registry here serves. It holds only the functions GalriNix calls (Sma, Ema,
// Wma, Dema, Tema, Trix, T3, Mfi) and computes them in TA-Lib's output convention: the function
// works on the input range startIdx..endIdx, skips the warm-up ("lookback") values it cannot
// compute, writes its results packed from outReal[0], and reports in outBegIdx the input index of
// outReal[0] and in outNBElement the number of results written.
using System;

namespace TicTacTec.TA.Library
{
    /// <summary>
    /// Technical analysis functions (moving averages, TRIX, money flow index).
    /// </summary>
    public class Core
    {
        /// <summary>
        /// Largest time period TA-Lib accepts.
        /// </summary>
        private const int MaxPeriod = 100000;

        #region Moving averages

        /// <summary>
        /// Simple moving average: the mean of the last optInTimePeriod values.
        /// </summary>
        public static RetCode Sma(int startIdx, int endIdx, double[] inReal, int optInTimePeriod,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            int lookback = optInTimePeriod - 1;
            RetCode rc = Begin(ref startIdx, endIdx, optInTimePeriod, 2, lookback, out outBegIdx, out outNBElement, inReal, outReal);
            if (rc != RetCode.Success || startIdx > endIdx)
                return rc;

            double periodTotal = 0.0;
            int trailingIdx = startIdx - lookback;
            int i = trailingIdx;
            while (i < startIdx)
                periodTotal += inReal[i++];

            int outIdx = 0;
            while (i <= endIdx)
            {
                periodTotal += inReal[i++];
                double tempReal = periodTotal;
                periodTotal -= inReal[trailingIdx++];
                outReal[outIdx++] = tempReal / optInTimePeriod;
            }

            outBegIdx = startIdx;
            outNBElement = outIdx;
            return RetCode.Success;
        }

        /// <summary>
        /// Exponential moving average with k = 2 / (period + 1), seeded with the simple average of
        /// the first optInTimePeriod values.
        /// </summary>
        public static RetCode Ema(int startIdx, int endIdx, double[] inReal, int optInTimePeriod,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            return Combine(startIdx, endIdx, inReal, optInTimePeriod, new double[] { 1.0 },
                out outBegIdx, out outNBElement, outReal);
        }

        /// <summary>
        /// Weighted moving average: the newest of the last optInTimePeriod values weighs
        /// optInTimePeriod, the oldest 1.
        /// </summary>
        public static RetCode Wma(int startIdx, int endIdx, double[] inReal, int optInTimePeriod,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            int lookback = optInTimePeriod - 1;
            RetCode rc = Begin(ref startIdx, endIdx, optInTimePeriod, 2, lookback, out outBegIdx, out outNBElement, inReal, outReal);
            if (rc != RetCode.Success || startIdx > endIdx)
                return rc;

            double divider = (optInTimePeriod * (optInTimePeriod + 1)) / 2.0;
            int outIdx = 0;
            for (int today = startIdx; today <= endIdx; today++)
            {
                double sum = 0.0;
                int first = today - lookback;
                for (int j = 0; j < optInTimePeriod; j++)
                    sum += (j + 1) * inReal[first + j];
                outReal[outIdx++] = sum / divider;
            }

            outBegIdx = startIdx;
            outNBElement = outIdx;
            return RetCode.Success;
        }

        /// <summary>
        /// Double exponential moving average: 2 * EMA - EMA(EMA).
        /// </summary>
        public static RetCode Dema(int startIdx, int endIdx, double[] inReal, int optInTimePeriod,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            return Combine(startIdx, endIdx, inReal, optInTimePeriod, new double[] { 2.0, -1.0 },
                out outBegIdx, out outNBElement, outReal);
        }

        /// <summary>
        /// Triple exponential moving average: 3 * EMA - 3 * EMA(EMA) + EMA(EMA(EMA)).
        /// </summary>
        public static RetCode Tema(int startIdx, int endIdx, double[] inReal, int optInTimePeriod,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            return Combine(startIdx, endIdx, inReal, optInTimePeriod, new double[] { 3.0, -3.0, 1.0 },
                out outBegIdx, out outNBElement, outReal);
        }

        /// <summary>
        /// Tillson's T3: six chained exponential averages combined with the volume factor
        /// optInVFactor (0..1).
        /// </summary>
        public static RetCode T3(int startIdx, int endIdx, double[] inReal, int optInTimePeriod, double optInVFactor,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            outBegIdx = 0;
            outNBElement = 0;
            if (optInVFactor < 0.0 || optInVFactor > 1.0)
                return RetCode.BadParam;

            double v2 = optInVFactor * optInVFactor;
            double c1 = -(v2 * optInVFactor);
            double c2 = 3.0 * (v2 - c1);
            double c3 = (-6.0 * v2) - (3.0 * (optInVFactor - c1));
            double c4 = 1.0 + (3.0 * optInVFactor) - c1 + (3.0 * v2);
            return Combine(startIdx, endIdx, inReal, optInTimePeriod, new double[] { 0.0, 0.0, c4, c3, c2, c1 },
                out outBegIdx, out outNBElement, outReal);
        }

        #endregion

        #region Momentum and volume

        /// <summary>
        /// TRIX: the one-day rate of change, in percent, of a triple exponential smoothing.
        /// </summary>
        public static RetCode Trix(int startIdx, int endIdx, double[] inReal, int optInTimePeriod,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            int lookback = optInTimePeriod - 1;
            RetCode rc = Begin(ref startIdx, endIdx, optInTimePeriod, 1, (lookback * 3) + 1, out outBegIdx, out outNBElement,
                inReal, outReal);
            if (rc != RetCode.Success || startIdx > endIdx)
                return rc;

            // The smoothing starts a day early: each rate of change needs the day before.
            double[] third = EmaStages(startIdx - 1, endIdx, inReal, optInTimePeriod, 3)[2];
            int outIdx = 0;
            for (int i = 1; i < third.Length; i++)
            {
                double previous = third[i - 1];
                outReal[outIdx++] = previous != 0.0 ? ((third[i] / previous) - 1.0) * 100.0 : 0.0;
            }

            outBegIdx = startIdx;
            outNBElement = outIdx;
            return RetCode.Success;
        }

        /// <summary>
        /// Money flow index: 100 * positive money flow / total money flow over the last
        /// optInTimePeriod typical-price changes; money flow = typical price * volume.
        /// </summary>
        public static RetCode Mfi(int startIdx, int endIdx, double[] inHigh, double[] inLow, double[] inClose,
            double[] inVolume, int optInTimePeriod, out int outBegIdx, out int outNBElement, double[] outReal)
        {
            RetCode rc = Begin(ref startIdx, endIdx, optInTimePeriod, 2, optInTimePeriod, out outBegIdx, out outNBElement,
                inHigh, inLow, inClose, inVolume, outReal);
            if (rc != RetCode.Success || startIdx > endIdx)
                return rc;

            double[] positive = new double[optInTimePeriod];
            double[] negative = new double[optInTimePeriod];
            int circIdx = 0;
            double posSumMF = 0.0;
            double negSumMF = 0.0;

            int today = startIdx - optInTimePeriod;
            double prevValue = (inHigh[today] + inLow[today] + inClose[today]) / 3.0;
            today++;

            int outIdx = 0;
            for (int i = optInTimePeriod; i > 0; i--)
            {
                AddMoneyFlow(inHigh, inLow, inClose, inVolume, today++, ref prevValue, positive, negative, circIdx,
                    ref posSumMF, ref negSumMF);
                circIdx = (circIdx + 1) % optInTimePeriod;
            }
            outReal[outIdx++] = MfiValue(posSumMF, negSumMF);

            while (today <= endIdx)
            {
                posSumMF -= positive[circIdx];
                negSumMF -= negative[circIdx];
                AddMoneyFlow(inHigh, inLow, inClose, inVolume, today++, ref prevValue, positive, negative, circIdx,
                    ref posSumMF, ref negSumMF);
                outReal[outIdx++] = MfiValue(posSumMF, negSumMF);
                circIdx = (circIdx + 1) % optInTimePeriod;
            }

            outBegIdx = startIdx;
            outNBElement = outIdx;
            return RetCode.Success;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Checks the range, the arrays and the period, sets no result yet and moves startIdx past
        /// the warm-up (lookback). Nothing is left to compute when startIdx then lies after endIdx.
        /// </summary>
        private static RetCode Begin(ref int startIdx, int endIdx, int optInTimePeriod, int minPeriod, int lookback,
            out int outBegIdx, out int outNBElement, params double[][] arrays)
        {
            outBegIdx = 0;
            outNBElement = 0;
            if (startIdx < 0)
                return RetCode.OutOfRangeStartIndex;
            if (endIdx < 0 || endIdx < startIdx)
                return RetCode.OutOfRangeEndIndex;
            foreach (double[] array in arrays)
            {
                if (array == null)
                    return RetCode.BadParam;
            }
            if (optInTimePeriod < minPeriod || optInTimePeriod > MaxPeriod)
                return RetCode.BadParam;
            if (startIdx < lookback)
                startIdx = lookback;
            return RetCode.Success;
        }

        /// <summary>
        /// Sum of factors[s] times the exponential stage s (stage 0 the EMA of the input, each
        /// further stage the EMA of the one before), from the day all stages are warmed up.
        /// </summary>
        private static RetCode Combine(int startIdx, int endIdx, double[] inReal, int optInTimePeriod, double[] factors,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            int stages = factors.Length;
            int lookback = optInTimePeriod - 1;
            RetCode rc = Begin(ref startIdx, endIdx, optInTimePeriod, 2, lookback * stages, out outBegIdx, out outNBElement,
                inReal, outReal);
            if (rc != RetCode.Success || startIdx > endIdx)
                return rc;

            double[][] stage = EmaStages(startIdx, endIdx, inReal, optInTimePeriod, stages);
            int count = stage[stages - 1].Length;
            for (int j = 0; j < count; j++)
            {
                double sum = 0.0;
                for (int s = 0; s < stages; s++)
                    sum += factors[s] * stage[s][j + ((stages - 1 - s) * lookback)];
                outReal[j] = sum;
            }

            outBegIdx = startIdx;
            outNBElement = count;
            return RetCode.Success;
        }

        /// <summary>
        /// Chained exponential averages, stage 0 of the input, each further stage of the one
        /// before, each seeded with the simple average of its first values. Element j of stage s
        /// belongs to input index startIdx - (stages - 1 - s) * (period - 1) + j; startIdx must
        /// leave room for the warm-up of all stages.
        /// </summary>
        private static double[][] EmaStages(int startIdx, int endIdx, double[] inReal, int optInTimePeriod, int stages)
        {
            int lookback = optInTimePeriod - 1;
            double k = PerToK(optInTimePeriod);
            double[][] stage = new double[stages][];
            double[] source = inReal;
            int from = startIdx - ((stages - 1) * lookback);
            int to = endIdx;
            for (int s = 0; s < stages; s++)
            {
                stage[s] = new double[to - from + 1];
                int begIdx, nbElement;
                IntEma(from, to, source, optInTimePeriod, k, out begIdx, out nbElement, stage[s]);
                source = stage[s];
                from = lookback;
                to = nbElement - 1;
            }
            return stage;
        }

        private static double PerToK(int period)
        {
            return 2.0 / (period + 1);
        }

        /// <summary>
        /// The exponential average TA-Lib uses inside its functions: seeded with the simple
        /// average of the optInTimePeriod values ending at the first output index.
        /// </summary>
        private static RetCode IntEma(int startIdx, int endIdx, double[] inReal, int optInTimePeriod, double k,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            outBegIdx = 0;
            outNBElement = 0;
            int lookbackTotal = optInTimePeriod - 1;
            if (startIdx < lookbackTotal)
                startIdx = lookbackTotal;
            if (startIdx > endIdx)
                return RetCode.Success;

            int today = startIdx - lookbackTotal;
            double tempReal = 0.0;
            for (int i = optInTimePeriod; i > 0; i--)
                tempReal += inReal[today++];
            double prevMA = tempReal / optInTimePeriod;

            while (today <= startIdx)
                prevMA = ((inReal[today++] - prevMA) * k) + prevMA;

            int outIdx = 0;
            outReal[outIdx++] = prevMA;
            while (today <= endIdx)
            {
                prevMA = ((inReal[today++] - prevMA) * k) + prevMA;
                outReal[outIdx++] = prevMA;
            }

            outBegIdx = startIdx;
            outNBElement = outIdx;
            return RetCode.Success;
        }

        /// <summary>
        /// Adds the money flow of day "today" to the positive or negative sum, depending on whether
        /// its typical price rose or fell, and keeps it in slot circIdx.
        /// </summary>
        private static void AddMoneyFlow(double[] inHigh, double[] inLow, double[] inClose, double[] inVolume,
            int today, ref double prevValue, double[] positive, double[] negative, int circIdx,
            ref double posSumMF, ref double negSumMF)
        {
            double typical = (inHigh[today] + inLow[today] + inClose[today]) / 3.0;
            double change = typical - prevValue;
            prevValue = typical;
            double moneyFlow = typical * inVolume[today];
            positive[circIdx] = 0.0;
            negative[circIdx] = 0.0;
            if (change < 0)
            {
                negative[circIdx] = moneyFlow;
                negSumMF += moneyFlow;
            }
            else if (change > 0)
            {
                positive[circIdx] = moneyFlow;
                posSumMF += moneyFlow;
            }
        }

        private static double MfiValue(double posSumMF, double negSumMF)
        {
            double total = posSumMF + negSumMF;
            if (total < 1.0)
                return 0.0;
            return 100.0 * (posSumMF / total);
        }

        #endregion
    }
}
