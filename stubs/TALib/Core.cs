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
            outBegIdx = 0;
            outNBElement = 0;
            RetCode rc = CheckRange(startIdx, endIdx);
            if (rc != RetCode.Success)
                return rc;
            if (inReal == null || outReal == null || optInTimePeriod < 2 || optInTimePeriod > MaxPeriod)
                return RetCode.BadParam;

            int lookback = optInTimePeriod - 1;
            if (startIdx < lookback)
                startIdx = lookback;
            if (startIdx > endIdx)
                return RetCode.Success;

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
            outBegIdx = 0;
            outNBElement = 0;
            RetCode rc = CheckRange(startIdx, endIdx);
            if (rc != RetCode.Success)
                return rc;
            if (inReal == null || outReal == null || optInTimePeriod < 2 || optInTimePeriod > MaxPeriod)
                return RetCode.BadParam;

            return IntEma(startIdx, endIdx, inReal, optInTimePeriod, PerToK(optInTimePeriod),
                out outBegIdx, out outNBElement, outReal);
        }

        /// <summary>
        /// Weighted moving average: the newest of the last optInTimePeriod values weighs
        /// optInTimePeriod, the oldest 1.
        /// </summary>
        public static RetCode Wma(int startIdx, int endIdx, double[] inReal, int optInTimePeriod,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            outBegIdx = 0;
            outNBElement = 0;
            RetCode rc = CheckRange(startIdx, endIdx);
            if (rc != RetCode.Success)
                return rc;
            if (inReal == null || outReal == null || optInTimePeriod < 2 || optInTimePeriod > MaxPeriod)
                return RetCode.BadParam;

            int lookback = optInTimePeriod - 1;
            if (startIdx < lookback)
                startIdx = lookback;
            if (startIdx > endIdx)
                return RetCode.Success;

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
            outBegIdx = 0;
            outNBElement = 0;
            RetCode rc = CheckRange(startIdx, endIdx);
            if (rc != RetCode.Success)
                return rc;
            if (inReal == null || outReal == null || optInTimePeriod < 2 || optInTimePeriod > MaxPeriod)
                return RetCode.BadParam;

            int lookbackEma = optInTimePeriod - 1;
            int lookbackTotal = lookbackEma * 2;
            if (startIdx < lookbackTotal)
                startIdx = lookbackTotal;
            if (startIdx > endIdx)
                return RetCode.Success;

            double k = PerToK(optInTimePeriod);
            double[] firstEma = new double[endIdx - startIdx + 1 + lookbackTotal];
            int firstBeg, firstNb;
            rc = IntEma(startIdx - lookbackEma, endIdx, inReal, optInTimePeriod, k, out firstBeg, out firstNb, firstEma);
            if (rc != RetCode.Success || firstNb == 0)
                return rc;

            double[] secondEma = new double[firstNb];
            int secondBeg, secondNb;
            rc = IntEma(0, firstNb - 1, firstEma, optInTimePeriod, k, out secondBeg, out secondNb, secondEma);
            if (rc != RetCode.Success || secondNb == 0)
                return rc;

            int firstIdx = secondBeg;
            int outIdx = 0;
            while (outIdx < secondNb)
            {
                outReal[outIdx] = (2.0 * firstEma[firstIdx++]) - secondEma[outIdx];
                outIdx++;
            }

            outBegIdx = firstBeg + secondBeg;
            outNBElement = outIdx;
            return RetCode.Success;
        }

        /// <summary>
        /// Triple exponential moving average: 3 * EMA - 3 * EMA(EMA) + EMA(EMA(EMA)).
        /// </summary>
        public static RetCode Tema(int startIdx, int endIdx, double[] inReal, int optInTimePeriod,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            outBegIdx = 0;
            outNBElement = 0;
            RetCode rc = CheckRange(startIdx, endIdx);
            if (rc != RetCode.Success)
                return rc;
            if (inReal == null || outReal == null || optInTimePeriod < 2 || optInTimePeriod > MaxPeriod)
                return RetCode.BadParam;

            int lookbackEma = optInTimePeriod - 1;
            int lookbackTotal = lookbackEma * 3;
            if (startIdx < lookbackTotal)
                startIdx = lookbackTotal;
            if (startIdx > endIdx)
                return RetCode.Success;

            double k = PerToK(optInTimePeriod);
            double[] firstEma = new double[endIdx - startIdx + 1 + lookbackTotal];
            int firstBeg, firstNb;
            rc = IntEma(startIdx - (lookbackEma * 2), endIdx, inReal, optInTimePeriod, k, out firstBeg, out firstNb, firstEma);
            if (rc != RetCode.Success || firstNb == 0)
                return rc;

            double[] secondEma = new double[firstNb];
            int secondBeg, secondNb;
            rc = IntEma(0, firstNb - 1, firstEma, optInTimePeriod, k, out secondBeg, out secondNb, secondEma);
            if (rc != RetCode.Success || secondNb == 0)
                return rc;

            double[] thirdEma = new double[secondNb];
            int thirdBeg, thirdNb;
            rc = IntEma(0, secondNb - 1, secondEma, optInTimePeriod, k, out thirdBeg, out thirdNb, thirdEma);
            if (rc != RetCode.Success || thirdNb == 0)
                return rc;

            int firstIdx = thirdBeg + secondBeg;
            int secondIdx = thirdBeg;
            int outIdx = 0;
            while (outIdx < thirdNb)
            {
                outReal[outIdx] = (3.0 * firstEma[firstIdx++]) - (3.0 * secondEma[secondIdx++]) + thirdEma[outIdx];
                outIdx++;
            }

            outBegIdx = firstBeg + secondBeg + thirdBeg;
            outNBElement = outIdx;
            return RetCode.Success;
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
            RetCode rc = CheckRange(startIdx, endIdx);
            if (rc != RetCode.Success)
                return rc;
            if (inReal == null || outReal == null || optInTimePeriod < 2 || optInTimePeriod > MaxPeriod
                || optInVFactor < 0.0 || optInVFactor > 1.0)
                return RetCode.BadParam;

            int lookbackTotal = 6 * (optInTimePeriod - 1);
            if (startIdx <= lookbackTotal)
                startIdx = lookbackTotal;
            if (startIdx > endIdx)
                return RetCode.Success;

            int today = startIdx - lookbackTotal;
            double k = PerToK(optInTimePeriod);
            double oneMinusK = 1.0 - k;
            int i;

            // Each stage is seeded with the simple average of its first optInTimePeriod values.
            double tempReal = inReal[today++];
            for (i = optInTimePeriod - 1; i > 0; i--)
                tempReal += inReal[today++];
            double e1 = tempReal / optInTimePeriod;

            tempReal = e1;
            for (i = optInTimePeriod - 1; i > 0; i--)
            {
                e1 = (k * inReal[today++]) + (oneMinusK * e1);
                tempReal += e1;
            }
            double e2 = tempReal / optInTimePeriod;

            tempReal = e2;
            for (i = optInTimePeriod - 1; i > 0; i--)
            {
                e1 = (k * inReal[today++]) + (oneMinusK * e1);
                e2 = (k * e1) + (oneMinusK * e2);
                tempReal += e2;
            }
            double e3 = tempReal / optInTimePeriod;

            tempReal = e3;
            for (i = optInTimePeriod - 1; i > 0; i--)
            {
                e1 = (k * inReal[today++]) + (oneMinusK * e1);
                e2 = (k * e1) + (oneMinusK * e2);
                e3 = (k * e2) + (oneMinusK * e3);
                tempReal += e3;
            }
            double e4 = tempReal / optInTimePeriod;

            tempReal = e4;
            for (i = optInTimePeriod - 1; i > 0; i--)
            {
                e1 = (k * inReal[today++]) + (oneMinusK * e1);
                e2 = (k * e1) + (oneMinusK * e2);
                e3 = (k * e2) + (oneMinusK * e3);
                e4 = (k * e3) + (oneMinusK * e4);
                tempReal += e4;
            }
            double e5 = tempReal / optInTimePeriod;

            tempReal = e5;
            for (i = optInTimePeriod - 1; i > 0; i--)
            {
                e1 = (k * inReal[today++]) + (oneMinusK * e1);
                e2 = (k * e1) + (oneMinusK * e2);
                e3 = (k * e2) + (oneMinusK * e3);
                e4 = (k * e3) + (oneMinusK * e4);
                e5 = (k * e4) + (oneMinusK * e5);
                tempReal += e5;
            }
            double e6 = tempReal / optInTimePeriod;

            while (today <= startIdx)
            {
                e1 = (k * inReal[today++]) + (oneMinusK * e1);
                e2 = (k * e1) + (oneMinusK * e2);
                e3 = (k * e2) + (oneMinusK * e3);
                e4 = (k * e3) + (oneMinusK * e4);
                e5 = (k * e4) + (oneMinusK * e5);
                e6 = (k * e5) + (oneMinusK * e6);
            }

            tempReal = optInVFactor * optInVFactor;
            double c1 = -(tempReal * optInVFactor);
            double c2 = 3.0 * (tempReal - c1);
            double c3 = (-6.0 * tempReal) - (3.0 * (optInVFactor - c1));
            double c4 = 1.0 + (3.0 * optInVFactor) - c1 + (3.0 * tempReal);

            int outIdx = 0;
            outReal[outIdx++] = (c1 * e6) + (c2 * e5) + (c3 * e4) + (c4 * e3);
            while (today <= endIdx)
            {
                e1 = (k * inReal[today++]) + (oneMinusK * e1);
                e2 = (k * e1) + (oneMinusK * e2);
                e3 = (k * e2) + (oneMinusK * e3);
                e4 = (k * e3) + (oneMinusK * e4);
                e5 = (k * e4) + (oneMinusK * e5);
                e6 = (k * e5) + (oneMinusK * e6);
                outReal[outIdx++] = (c1 * e6) + (c2 * e5) + (c3 * e4) + (c4 * e3);
            }

            outBegIdx = startIdx;
            outNBElement = outIdx;
            return RetCode.Success;
        }

        #endregion

        #region Momentum and volume

        /// <summary>
        /// TRIX: the one-day rate of change, in percent, of a triple exponential smoothing.
        /// </summary>
        public static RetCode Trix(int startIdx, int endIdx, double[] inReal, int optInTimePeriod,
            out int outBegIdx, out int outNBElement, double[] outReal)
        {
            outBegIdx = 0;
            outNBElement = 0;
            RetCode rc = CheckRange(startIdx, endIdx);
            if (rc != RetCode.Success)
                return rc;
            if (inReal == null || outReal == null || optInTimePeriod < 1 || optInTimePeriod > MaxPeriod)
                return RetCode.BadParam;

            int emaLookback = optInTimePeriod - 1;
            int totalLookback = (emaLookback * 3) + 1;
            if (startIdx < totalLookback)
                startIdx = totalLookback;
            if (startIdx > endIdx)
                return RetCode.Success;

            double k = PerToK(optInTimePeriod);
            int count = (endIdx - startIdx) + 1 + totalLookback;
            double[] buffer = new double[count];
            int begIdx, nbElement;
            rc = IntEma(startIdx - totalLookback, endIdx, inReal, optInTimePeriod, k, out begIdx, out nbElement, buffer);
            if (rc != RetCode.Success || nbElement == 0)
                return rc;

            // The second and third smoothing work on the packed output of the one before.
            double[] second = new double[nbElement];
            rc = IntEma(0, nbElement - 1, buffer, optInTimePeriod, k, out begIdx, out nbElement, second);
            if (rc != RetCode.Success || nbElement == 0)
                return rc;
            double[] third = new double[nbElement];
            rc = IntEma(0, nbElement - 1, second, optInTimePeriod, k, out begIdx, out nbElement, third);
            if (rc != RetCode.Success || nbElement == 0)
                return rc;

            int outIdx = 0;
            for (int i = 1; i < nbElement; i++)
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
            outBegIdx = 0;
            outNBElement = 0;
            RetCode rc = CheckRange(startIdx, endIdx);
            if (rc != RetCode.Success)
                return rc;
            if (inHigh == null || inLow == null || inClose == null || inVolume == null || outReal == null
                || optInTimePeriod < 2 || optInTimePeriod > MaxPeriod)
                return RetCode.BadParam;

            int lookbackTotal = optInTimePeriod;
            if (startIdx < lookbackTotal)
                startIdx = lookbackTotal;
            if (startIdx > endIdx)
                return RetCode.Success;

            double[] positive = new double[optInTimePeriod];
            double[] negative = new double[optInTimePeriod];
            int circIdx = 0;
            double posSumMF = 0.0;
            double negSumMF = 0.0;

            int today = startIdx - lookbackTotal;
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

        private static RetCode CheckRange(int startIdx, int endIdx)
        {
            if (startIdx < 0)
                return RetCode.OutOfRangeStartIndex;
            if (endIdx < 0 || endIdx < startIdx)
                return RetCode.OutOfRangeEndIndex;
            return RetCode.Success;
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
