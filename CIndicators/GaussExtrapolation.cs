/*
 * Fits a straight line to (x, y) points by least squares and evaluates it at a given x; a separate
 * helper builds a line through two dated points. GaussExtrapolationAdapted and GaussParameters
 * copy a window of a series into the shared static xPoints and yPoints lists. They use the bar
 * index as x for intraday data and the OLE date rounded to a whole day otherwise.
 * GaussExtrapolationParameters computes slope and intercept from those lists and leaves them, with
 * Σx² and (Σx)², in static fields. GaussExtrapolationError reads those fields and the same lists,
 * so it only matches a fit when it is called after that fit on the same points.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using CUtil;
using CStock;
using System.Collections;

namespace CIndicators
{
    public class GaussExtrapolation
    {
        /// <summary>
        /// After a fit, Alpha holds the intercept and Beta the slope. The two error fields hold
        /// their standard errors once GaussExtrapolationError has run.
        /// </summary>
        public static Double Alpha = 0;
        public static Double Beta = 0;
        public static Double AlphaError = 0;
        public static Double BetaError = 0;
        public static IList<Double> xPoints = null;
        public static IList<Double> yPoints = null;
        /// <summary>
        /// Σx² and (Σx)² from the last fit, kept for the error calculation.
        /// </summary>
        public static Double PX2 = 0;
        public static Double PXTo2 = 0;

        /// <summary>
        /// both values have to be values to be valid. The two points are the two last trendpoints in a short time.
        /// </summary>
        /// <param name="x1">first trend point</param>
        /// <param name="x2">second trend point</param>
        /// <param name="y1">first trend value</param>
        /// <param name="y2">second trend value</param>
        /// <param name="xSought">position of sought value before - or after - values x1 and x2</param>
        /// <returns>sought y-value according to trend line</returns>
        public static Double CalcYFromLine(
            ref System.DateTime x1
            , ref System.DateTime x2
            , ref Double y1
            , ref Double y2
            , ref System.DateTime xSought
            )
        {
            Double y = 0;
            try
            {
                // -1000 is returned when both dates are equal or the date arithmetic throws.
                y = -1000;

                Double vx = 0;
                Double vy = 0;

                // The slope is the value change per day, since OLE dates count days, and the line
                // is anchored at the second point. Day 100 with value 10 and day 102 with value 14
                // give slope 2 and intercept 14 − 204 = −190, so day 105 gives 20.
                if (System.DateTime.FromOADate(x2.ToOADate() - x1.ToOADate()) != System.DateTime.FromOADate(0))
                {
                    vx = (y2 - y1) / (System.DateTime.FromOADate(x2.ToOADate() - x1.ToOADate())).ToOADate();

                    vy = y2 - vx * x2.ToOADate();

                    y = vy + vx * xSought.ToOADate();
                }
            }
            catch
            {
                Debug.WriteLine("Line error"
                    + x1
                    + x2
                    + y1
                    + y2
                    + xSought
                    );
            }
            return y;
        }

        public static Double GaussExtrapolationTest(
              int x1
            , IList<Double> colX
            , IList<Double> colY
            , int iStart
            , int iValuesFromPast
            )
        {
            Double y1 = 0;

            // Ten fixed sample pairs are appended to the shared lists, which must already exist,
            // and the fit is then evaluated at x = 50.
            xPoints.Add(10.600000381469727);
            yPoints.Add(8.600000381469727);

            xPoints.Add(14);
            yPoints.Add(11.5);

            xPoints.Add(18.100000381469727);
            yPoints.Add(12.399999618530273);

            xPoints.Add(23.200000762939453);
            yPoints.Add(15.600000381469727);

            xPoints.Add(25);
            yPoints.Add(15.100000381469727);

            xPoints.Add(26.399999618530273);
            yPoints.Add(17.700000762939453);

            xPoints.Add(30.5);
            yPoints.Add(18.899999618530273);

            xPoints.Add(32.5);
            yPoints.Add(18.600000381469727);

            xPoints.Add(36.599998474121094);
            yPoints.Add(21.299999237060547);

            xPoints.Add(40.099998474121094);
            yPoints.Add(24.299999237060547);

            x1 = 50;

            Double h = 0;

            y1 = GaussExtrapolation_Value(ref x1, ref h, ref xPoints, ref yPoints
                );

            // Fills AlphaError and BetaError for the points just fitted.
            GaussExtrapolationError();

            return y1;
        }

        public static Double GaussExtrapolationAdapted(
              int x1
            , IListQuotes colX
            , IList<Double> colY
            , int iStart
            , int iValuesFromPast
            , bool intraday
            )
        {
            Double y1;

            int iMin = 0;

            xPoints = new List<Double>();
            yPoints = new List<Double>();

            // When fewer past points exist than were asked for, the window shrinks to start at
            // index 0. If nothing lies before iStart, colY[0] is returned without a fit.
            if ((iStart - iValuesFromPast) < 0)
            {
                iValuesFromPast = iStart;
            }

            if (iValuesFromPast < 1)
            {
                y1 = colY[0];
                return y1;
            }

            // The window from iStart − iValuesFromPast to iStart is inclusive: iStart 5 with 3
            // past values gives indices 2 to 5, four points.
            iMin = iStart - iValuesFromPast;

            while (iMin <= iStart)
            {
                System.DateTime li = new DateTime();

                Quote qu = colX[iMin] as Quote;

                li = qu.DATE;

                Double liT = 0;

                // Intraday x is the position in the series. Daily x is the OLE date, a day count,
                // rounded to the nearest whole number by Convert.ToInt32, so x1 must be given in
                // the same units.
                int iIntraday = 0;
                if (intraday)
                {
                    iIntraday = iMin;
                }
                else
                {
                    liT = li.ToOADate();
                    iIntraday = Convert.ToInt32(liT);
                }

                xPoints.Add(iIntraday);
                yPoints.Add(colY[iMin]);
                iMin++;
            }


            Double h = 0;

            // h only receives the result, which is also returned.
            y1 = GaussExtrapolation_Value(ref x1, ref h, ref xPoints, ref yPoints
                );

            return y1;
        }

        public static object GaussParameters(
              IList<System.DateTime> colX
            , IList<Double> colY
            , int iStart
            , int iValuesFromPast
            , bool intraday
            , ref Double m
            , ref Double y0
            )
        {
            int iMin = 0;

            xPoints = new List<Double>();
            yPoints = new List<Double>();

            // The window rules are the same as in GaussExtrapolationAdapted. With too few points,
            // 0 is returned and m and y0 keep the values passed in; otherwise slope and intercept
            // come back through m and y0.
            if ((iStart - iValuesFromPast) < 0)
            {
                iValuesFromPast = iStart;
            }

            if (iValuesFromPast < 1)
            {
                return 0;
            }

            iMin = iStart - iValuesFromPast;

            while (iMin <= iStart)
            {
                System.DateTime li = new DateTime();

                li = colX[iMin];

                Double liT = 0;

                int iIntraday = 0;
                if (intraday)
                {
                    iIntraday = iMin;
                }
                else
                {
                    liT = li.ToOADate();
                    iIntraday = Convert.ToInt32(liT);
                }

                xPoints.Add(iIntraday);
                yPoints.Add(colY[iMin]);
                iMin++;
            }

            return GaussExtrapolationParameters(
                  ref xPoints
                , ref yPoints
                , ref m
                , ref y0
                );
        }

        public static Double GaussExtrapolation_Value(
              ref int x1
            , ref Double y1
            , ref IList<Double> xPoints
            , ref IList<Double> yPoints)
        {
            Double returnValue = 0;

            try
            {
                Double y0 = 0;
                Double m = 0;

                GaussExtrapolationParameters(
                      ref xPoints
                    , ref yPoints
                    , ref m
                    , ref y0
                    );

                // y1 receives the line's value at x1 as well as the return value; on an exception
                // 0 is returned.
                y1 = y0 + m * x1;

                returnValue = y1;
            }
            catch
            {
                Debug.WriteLine("Extrapolation Error");
                Debug.Assert(false, "Error in GaussExtrapolation ");
            }
            return returnValue;
        }

        public static object GaussExtrapolationParameters(
              ref IList<Double> xPoints
            , ref IList<Double> yPoints
            , ref Double m
            , ref Double y0
            )
        {
            try
            {
                int nN = 0;

                nN = xPoints.Count;

                // With fewer than two points no line is fitted, m and y0 keep their incoming
                // values, and null comes back. Every path returns null, so results travel only
                // through the ref parameters and static fields.
                if (nN < 1)
                {
                    return null;
                }

                if (nN == 1)
                {
                    return null;
                }

                int I = 0;

                Double X = 0;
                Double Y = 0;
                Double X_Y = 0;
                Double XTo2 = 0;
                Double A = 0;

                Double B = 0;

                X = 0;
                PX2 = 0;
                Y = 0;
                X_Y = 0;

                // One pass collects Σx, Σx², Σy and Σxy; Σx² stays in the shared PX2 for the error
                // calculation.
                for (I = 0; I <= (nN - 1); I++)
                {
                    X += Convert.ToDouble(xPoints[I]);
                    PX2 += Convert.ToDouble(xPoints[I]) * Convert.ToDouble(xPoints[I]);
                    Y += Convert.ToDouble(yPoints[I]);
                    X_Y += Convert.ToDouble(xPoints[I]) * Convert.ToDouble(yPoints[I]);
                }

                PXTo2 = X * X;
                XTo2 = Y * Y;

                // The slope is (nΣxy − ΣxΣy) / (nΣx² − (Σx)²) and the intercept is mean(y) −
                // slope·mean(x). Points (1,2), (2,4), (3,6) give (84 − 72) / (42 − 36) = 2 and 4 −
                // 2·2 = 0. When all x are equal the denominator is 0, and double division yields
                // infinity or NaN instead of throwing.
                A = (X_Y * nN - X * Y) / (PX2 * nN - PXTo2);
                B = Y / nN - A * X / nN;
                m = A;
                y0 = B;
                Alpha = B;
                Beta = A;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Extrapolation Error: ");
                Debug.Assert(false, "Error in GaussExtrapolation : " + ex.Message);
            }
            return null;
        }

        public static void GaussExtrapolationError()
        {
            int N = 0;

            N = xPoints.Count;

            Double sum = 0;
            Double yCalculated = 0;
            int I = 0;
            sum = 0;

            for (I = 0; I <= N - 1; I++)
            {
                yCalculated = Alpha + Beta * Convert.ToDouble(xPoints[I]);
                Double dif = Convert.ToDouble(yPoints[I]) - yCalculated;
                sum += dif * dif;
            }
            // This is the residual standard deviation with N − 2 degrees of freedom, so three or
            // more points are needed for a finite value.
            sum = Math.Sqrt(sum / (N - 2));
            // AlphaError briefly holds the denominator nΣx² − (Σx)². BetaError has to be computed
            // before that value is overwritten with the intercept's error.
            AlphaError = N * PX2 - PXTo2;
            BetaError = sum * Math.Sqrt(N / AlphaError);
            AlphaError = sum * Math.Sqrt(PX2 / AlphaError);
        }
    }
}
