/*
 * Connects a trade system's buy and sell conditions to indicator series of a data class and
 * evaluates those conditions for one date. SetIndicatorsInTradeStep runs first: it loads the
 * indicators, then stores them in the trade step's IndicatorsBuy and IndicatorsSell. Each list
 * holds every condition's own indicator in condition order, followed by any threshold indicators.
 * EvaluateSingleTradeCondition reads a condition's indicator by that position and its threshold
 * indicator by name, compares the value at the step's DateIndex with the threshold, and writes
 * display values back into the step. Failures surface through Debug.Assert, sentinel return values
 * and the shared static Abort flag.
 */
using System;
using System.Diagnostics;
using System.Collections;
using CUtil;
using CStock;

namespace CIndicators
{
    public class TradeSystemStaticFunctions
    {
        /// <summary>
        /// Set on any failed threshold lookup or evaluation exception; nothing in this class clears
        /// it.
        /// </summary>
        public static bool Abort = false;

        public static bool IndicatorsEvaluated = false;

        static private bool SetInitials(IDataItem myDataItem, TradeMoneyType myTradeType)
        {
            IDataClass dci = myDataItem.DataClass;
            bool intraday = myDataItem.TradeStep.Intraday;
            ITradeSystem ts = myDataItem.TradeStep.TradeSystem;

            Debug.Assert(ts != null);
            if (ts == null) return false;

            // Loads the indicators the trade system needs into the data class, so the name lookups
            // that follow can find them. It then resets the step's dates from the quotes, and
            // either step failing ends with false.
            bool state2 = dci.Get_Indicators_ForTradeSystem(true, ts);

            if (state2 == false) return false;

            if (!myDataItem.TradeStep.ResetDatesFromQuotes(false, dci, myTradeType)) return false;

            return true;
        }

        static public bool SetIndicatorsInTradeStep(IDataItem myDataItem, TradeMoneyType myTradeType)
        {
            try
            {
                ITradeSystem myTradeSystem = myDataItem.TradeStep.TradeSystem;
                IDataClass dci = myDataItem.DataClass;

                Indicators myIndicatorsBuy = new Indicators();

                bool statef = SetInitials(myDataItem, myTradeType);
                if (statef == false) return false;

                // Each condition's indicator, named IndicatorName_Period (X with period 14 gives
                // X_14), is added first and in condition order. Position i in IndicatorsBuy
                // therefore matches condition i, which GetIndicator relies on. Any missing
                // indicator ends the whole setup with false.
                foreach (ITradeCondition tc in myTradeSystem.BuyConditionsCollection)
                {
                    string indNameI = tc.IndicatorName + "_" + tc.Period;
                    IIndicator myIndicatorI = dci.Get_Indicator_ByName(indNameI);
                    if (myIndicatorI == null) return false;
                    myIndicatorsBuy.Add(myIndicatorI);
                }

                // Threshold indicators, named ThresholdValueOrIndicator_PeriodIndicator2, go after
                // all condition indicators so they do not shift those positions; they are later
                // found by name.
                foreach (ITradeCondition tc in myTradeSystem.BuyConditionsCollection)
                {
                    if (tc.ThresholdIsIndicator)
                    {
                        System.String xyz = tc.ThresholdValueOrIndicator + "_" + tc.PeriodIndicator2;
                        IIndicator ii = dci.Get_Indicator_ByName(xyz);
                        if (ii == null) return false;
                        myIndicatorsBuy.Add(ii);
                    }
                }

                // IndicatorsBuy is assigned before the sell list is built, so a failed sell lookup
                // still leaves the new buy list in the step.
                myDataItem.TradeStep.IndicatorsBuy = myIndicatorsBuy;

                Indicators myIndicatorsSell = new Indicators();
                foreach (ITradeCondition tc in myTradeSystem.SellConditionsCollection)
                {
                    string indNameI = tc.IndicatorName + "_" + tc.Period;
                    IIndicator myIndicatorI;
                    myIndicatorI = dci.Get_Indicator_ByName(indNameI);
                    if (myIndicatorI == null) return false;
                    myIndicatorsSell.Add(myIndicatorI);
                }

                foreach (ITradeCondition tc in myTradeSystem.SellConditionsCollection)
                {
                    if (tc.ThresholdIsIndicator)
                    {
                        string xyz = tc.ThresholdValueOrIndicator + "_" + tc.PeriodIndicator2;
                        IIndicator ii = dci.Get_Indicator_ByName(xyz);
                        if (ii == null) return false;
                        myIndicatorsSell.Add(ii);
                    }
                }

                myDataItem.TradeStep.IndicatorsSell = myIndicatorsSell;

                return true;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in SetIndicatorsInTradeStep: " + ex.Message);
                return false;
            }
        }


        public static ArrayList GetIndicatorsNeededForTradeSystem(ITradeSystem tradeSystem, IDataClass dc, bool intraday)
        {
            // Only the conditions' own indicators are collected, not threshold indicators. An
            // indicator used by several conditions appears once, and null is returned as soon as
            // one name is missing.
            ArrayList indList = new ArrayList();

            foreach (ITradeCondition tc in tradeSystem.BuyConditionsCollection)
            {
                string indicatorName = tc.IndicatorName + "_" + tc.Period;

                IIndicator indicator = dc.Get_Indicator_ByName(indicatorName);
                if (indicator == null) return null;
                if (!indList.Contains(indicator))
                {
                    indList.Add(indicator);
                }

            }


            foreach (ITradeCondition tc in tradeSystem.SellConditionsCollection)
            {
                string indicatorName = tc.IndicatorName + "_" + tc.Period;

                IIndicator indicator = dc.Get_Indicator_ByName(indicatorName);
                if (indicator == null) return null;
                if (!indList.Contains(indicator))
                {
                    indList.Add(indicator);
                }

            }

            return indList;
        }

        static public NameObjectCollection GetIndicatorValues(int MyDateIndex, ITradeSystem tradeSystem, IDataClass dc, bool intraday)
        {
            NameObjectCollection values = new NameObjectCollection();

            string sValue = String.Empty;

            ArrayList indList = GetIndicatorsNeededForTradeSystem(tradeSystem, dc, intraday);
            // A missing indicator yields an empty collection rather than null.
            if (indList == null) return values;

            for (int i = 0; i < indList.Count; i++)
            {
                IIndicator ind = indList[i] as IIndicator;

                System.Collections.Generic.IList<double> val = ind.ValuesFloat;

                // Each value at MyDateIndex is rounded to three decimals and stored as text under
                // the indicator's name, so indicators that share a name keep only the last value.
                double fValue = val[MyDateIndex];

                fValue = Math.Round(fValue, 3);
                sValue = fValue.ToString();
                values[ind.Name] = sValue;
            }

            return values;
        }

        static public void SetIndicatorsString_InTradeStep(ITradeStep ts, ITradeSystem myTradeSystem)
        {
            // AllBuySellValues evaluates every condition, which can append to IndicatorsString
            // through Set_OutputValues. This assignment then replaces all of that with the
            // bracketed values.
            string allValues = AllBuySellValues(ts, myTradeSystem);
            ts.IndicatorsString = allValues;
        }

        static public void SetLimitIndicatorsString_InTradeStep(ITradeStep ts, ITradeSystem myTradeSystem)
        {
            // Builds the thresholds of all buy conditions, then all sell conditions, as
            // "(t1)(t2)…", so thresholds 30 and 70 give "(30)(70)". The result replaces the step's
            // IndicatorsString.
            string limits = String.Empty;

            System.Collections.ArrayList conditions = myTradeSystem.BuyConditionsCollection;
            for (int index = 0; index < conditions.Count; index++)
            {
                ITradeCondition condition = conditions[index] as ITradeCondition;
                limits = limits + "(" + condition.ThresholdValueOrIndicator + ")";
            }

            conditions = myTradeSystem.SellConditionsCollection;
            for (int index = 0; index < conditions.Count; index++)
            {
                ITradeCondition condition = conditions[index] as ITradeCondition;
                limits = limits + "(" + condition.ThresholdValueOrIndicator + ")";
            }

            ts.IndicatorsString = limits;
        }

        static public void SetTradeConditionsInTradeStep(ITradeStep ts, ITradeSystem myTradeSystem)
        {
            // Builds the same "(threshold)" string as SetLimitIndicatorsString_InTradeStep, buy
            // conditions first.
            string sValue = "";

            System.Collections.ArrayList c = myTradeSystem.BuyConditionsCollection;
            for (int i = 0; i < c.Count; i++)
            {
                ITradeCondition tc = c[i] as ITradeCondition;
                sValue = sValue + "(" + tc.ThresholdValueOrIndicator + ")";
            }
            c = myTradeSystem.SellConditionsCollection;
            for (int i = 0; i < c.Count; i++)
            {
                ITradeCondition tc = c[i] as ITradeCondition;
                sValue = sValue + "(" + tc.ThresholdValueOrIndicator + ")";
            }

            ts.IndicatorsString = sValue;

        }


        static public bool Static_BuyCondition(ITradeStep myTradeStep, ITradeSystem tradeSystem)
        {
            // A failing condition only decides the result when its AndOrOr is "And"; failing
            // conditions with any other value are passed over. An empty list, or no failing
            // And-condition, yields true. The loop index also serves as the indicator's position
            // in IndicatorsBuy.
            for (int i = 0; i < tradeSystem.BuyConditionsCollection.Count; i++)
            {
                ITradeCondition tc = tradeSystem.BuyConditionsCollection[i] as ITradeCondition;
                double fIndicatorValue;
                if (!EvaluateSingleTradeCondition(true, i, tc, tradeSystem, myTradeStep, out fIndicatorValue) && (tc.AndOrOr == "And"))
                {
                    return false;
                }
            }

            return true;
        }

        static public bool Static_SellCondition(ITradeStep myTradeStep, ITradeSystem tradeSystem)
        {
            // IndicatorsString is cleared so it ends up holding only what Set_OutputValues appends
            // for the sell conditions.
            myTradeStep.IndicatorsString = "";

            for (int i = 0; i < tradeSystem.SellConditionsCollection.Count; i++)
            {
                ITradeCondition tc = tradeSystem.SellConditionsCollection[i] as ITradeCondition;

                double fIndicatorValue;
                if (!EvaluateSingleTradeCondition(false, i, tc, tradeSystem, myTradeStep, out fIndicatorValue) && (tc.AndOrOr == "And"))
                {
                    return false;
                }

            }

            return true;
        }

        static public string AllBuySellValues(ITradeStep myTradeStep, ITradeSystem tradeSystem)
        {
            string strV = String.Empty;

            // Every condition is evaluated regardless of outcome. Its indicator value is truncated
            // to one digit and appended as "[v]", so a condition that fails before any value is
            // read shows its -999 placeholder after truncation.
            for (int i = 0; i < tradeSystem.BuyConditionsCollection.Count; i++)
            {
                ITradeCondition tc = tradeSystem.BuyConditionsCollection[i] as ITradeCondition;
                double fIndicatorValue = -1;
                EvaluateSingleTradeCondition(true, i, tc, tradeSystem, myTradeStep, out fIndicatorValue);
                fIndicatorValue = FormatNumbers.TruncateFloatWithDigits(fIndicatorValue, 1);
                strV = strV + "[" + fIndicatorValue.ToString() + "]";
            }

            for (int i = 0; i < tradeSystem.SellConditionsCollection.Count; i++)
            {
                ITradeCondition tc = tradeSystem.SellConditionsCollection[i] as ITradeCondition;

                double fIndicatorValue = -1;
                bool state = EvaluateSingleTradeCondition(false, i, tc, tradeSystem, myTradeStep, out fIndicatorValue);
                fIndicatorValue = FormatNumbers.TruncateFloatWithDigits(fIndicatorValue, 1);
                strV = strV + "[" + fIndicatorValue.ToString() + "]";

            }

            return strV;
        }

        static private IIndicator GetIndicator(bool buy, int indexIndicator, ITradeStep myTradeStep)
        {
            try
            {
                IIndicator myInd;
                if (buy)
                {
                    // Lookup is by position: index i is expected to be condition i's own indicator
                    // as placed by SetIndicatorsInTradeStep. An index out of range lands in the
                    // catch and returns null.
                    myInd = myTradeStep.IndicatorsBuy[indexIndicator];
                }
                else
                {
                    myInd = myTradeStep.IndicatorsSell[indexIndicator];
                }

                return myInd;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error getting indicator for share: " + ex.Message);
                return null;
            }
        }

        static private double GetThresholdValue(bool buy, ITradeStep myTradeStep, ITradeCondition tc)
        {
            double isFloat;
            IIndicator indThresh = null;
            System.String nameIndThresh = tc.ThresholdValueOrIndicator + "_" + tc.PeriodIndicator2;

            if (buy)
            {
                // Threshold indicators are found by name in the step's lists, matching how
                // SetIndicatorsInTradeStep added them.
                indThresh = myTradeStep.IndicatorsBuy[nameIndThresh];
            }
            else
            {
                indThresh = myTradeStep.IndicatorsSell[nameIndThresh];
            }


            Debug.Assert(indThresh != null);
            if (indThresh == null)
            {
                // A missing threshold indicator sets Abort and returns the -1000000 sentinel,
                // which the Get_ThresholdValue callers check for.
                Abort = true;
                isFloat = -1000000;
                return isFloat;
            }

            isFloat = indThresh.Values[myTradeStep.DateIndex].CLOSEc;

            return isFloat;
        }

        static private double GetThresholdValue(bool buy, IIndicator indThresh, ITradeCondition tc, int mydateIndex)
        {
            double isFloat;
            System.String nameIndThresh = tc.ThresholdValueOrIndicator + "_" + tc.PeriodIndicator2;

            // Works like the overload above, but takes the threshold indicator as an argument and
            // reads it at mydateIndex.
            Debug.Assert(indThresh != null);
            if (indThresh == null)
            {
                Abort = true;
                isFloat = -1000000;
                return isFloat;
            }

            isFloat = indThresh.Values[mydateIndex].CLOSEc;

            return isFloat;
        }

        static private double Get_ThresholdValue(bool buy, int indexIndicator, ITradeCondition tc, ITradeStep myTradeStep)
        {
            // -10000 comes back when the indicator is missing or an exception is caught.
            double isFloat = -10000;

            try
            {
                IIndicator oIndicator = GetIndicator(buy, indexIndicator, myTradeStep);
                if (oIndicator == null) return isFloat;

                System.Collections.Generic.IList<double> values = oIndicator.ValuesFloat;

                Debug.Assert(myTradeStep.DateIndex < values.Count, " Indicator array not OK - items vs. index is: " + values.Count + "; " + myTradeStep.DateIndex);


                // As a side effect, the step's IndicatorValue is set, narrowed to float, from the
                // indicator's value at DateIndex; EvaluateSingleTradeCondition reads it from
                // there.
                myTradeStep.IndicatorValue = Convert.ToSingle(values[myTradeStep.DateIndex]);

                if (tc.ThresholdIsIndicator)
                {
                    // With DateIndex 0 or 1, no threshold indicator is read and -1000000 is used.
                    if ((myTradeStep.DateIndex - 1) <= 0)
                    {
                        isFloat = -1000000;
                    }
                    else
                    {
                        isFloat = GetThresholdValue(buy, myTradeStep, tc);

                        if (isFloat == -1000000) return isFloat;
                    }
                }
                else
                {
                    // A numeric threshold is parsed as a float with the American culture, so "0.5"
                    // uses a decimal point. A non-numeric string throws and ends in the catch with
                    // -10000.
                    isFloat = (Double)Convert.ToSingle(tc.ThresholdValueOrIndicator, CUtil.Conversions.CultureAmerican);
                }

                return isFloat;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error getting indicator threshold value: " + ex.Message);
                return isFloat;
            }
        }

        static private double Get_ThresholdValue(bool buy, ITradeCondition tc, IIndicator ind, int myDateIndex)
        {
            double isFloat = -10000;

            try
            {
                // Unlike the trade-step overload, this one leaves no value in a trade step and
                // reads the threshold at any date index. A null indicator returns -10000.
                if (ind == null) return isFloat;

                System.Collections.Generic.IList<double> values = ind.ValuesFloat;

                if (tc.ThresholdIsIndicator)
                {
                    // The threshold indicator is looked up by name beside the condition's own.
                    IDataClass dc = ind.Parent as IDataClass;
                    // When the parent is not an IDataClass, null is passed on, which ends with
                    // Abort set and -1000000 returned.
                    isFloat = GetThresholdValue(buy, dc == null ? null : dc.Get_Indicator_ByName(tc.ThresholdValueOrIndicator + "_" + tc.PeriodIndicator2), tc, myDateIndex);

                    if (isFloat == -1000000) return isFloat;
                }
                else
                {
                    isFloat = (Double)Convert.ToSingle(tc.ThresholdValueOrIndicator, CUtil.Conversions.CultureAmerican);
                }

                return isFloat;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error getting indicator threshold value: " + ex.Message);
                return isFloat;
            }
        }

        static private void Set_OutputValues(ITradeStep myTradeStep)
        {
            // Output is only written in BuySell write mode: the indicator value rounded to one
            // decimal is appended as "(v)", and Prognosis gets it rounded to two.
            if (myTradeStep.TradeWriteMode == TradeWriteModes.BuySell)
            {
                Double currentFloat = (Double)Math.Round(myTradeStep.IndicatorValue, 1);

                myTradeStep.IndicatorsString = myTradeStep.IndicatorsString + "(" + currentFloat + ")";
                myTradeStep.Prognosis = (Double)Math.Round(myTradeStep.IndicatorValue, 2);

            }
        }


        static private bool Compare_Ind_With_Threshold(double fIndicatorValue, double thresholdValue, ITradeCondition tc)
        {
            // An operator string outside the five handled ones, or a failed comparison, gives
            // false. "=" is exact double equality, so 30.0 against 30.0000001 fails.
            switch (tc.GreaterOrLess)
            {
                case ">":
                    if (fIndicatorValue > thresholdValue)
                    {
                        return true;
                    }
                    break;
                case "<":
                    if (fIndicatorValue < thresholdValue)
                    {
                        return true;
                    }
                    break;
                case "=":
                    if (fIndicatorValue == thresholdValue)
                    {
                        return true;
                    }
                    break;
                case ">=":
                    if (fIndicatorValue >= thresholdValue)
                    {
                        return true;
                    }
                    break;
                case "<=":
                    {
                        if (fIndicatorValue <= thresholdValue)
                        {
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }



        static public bool EvaluateSingleTradeCondition(bool buy, int indexIndicator, ITradeCondition tc,
            ITradeSystem tradeSystem, ITradeStep myTradeStep, out double fIndicatorValue)
        {
            fIndicatorValue = -999;

            try
            {
                // Both lists must have been set by SetIndicatorsInTradeStep, even when only one
                // side is evaluated.
                if ((myTradeStep.IndicatorsBuy == null) || (myTradeStep.IndicatorsSell == null))
                {
                    Debug.Assert(false, "Error evaluating trade condition - no indicators set in Trade Step");
                    return false;
                }

                // Get_ThresholdValue must run first because it stores this date's indicator value
                // in the step. If it returns early for a missing indicator, IndicatorValue still
                // holds the previous condition's value.
                double thresholdValue = Get_ThresholdValue(buy, indexIndicator, tc, myTradeStep);

                Set_OutputValues(myTradeStep);

                fIndicatorValue = myTradeStep.IndicatorValue;

                // The threshold is compared as returned, so a sentinel such as -1000000 takes part
                // like any other value.
                bool state = Compare_Ind_With_Threshold(fIndicatorValue, thresholdValue, tc);

                return state;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Trade System contains invalid condition ", ex.Message);
                Abort = true;
                return false;
            }
        }


        static public bool EvaluateSingleTradeCondition(bool buy, IIndicator myind, int myDateIndex, ITradeCondition tc)
        {
            try
            {
                // Evaluates directly on a given indicator and date, without a trade step: the
                // indicator value is its CLOSEc at myDateIndex rather than a ValuesFloat entry.
                double thresholdValue = Get_ThresholdValue(buy, tc, myind, myDateIndex);

                double indicatorValue = myind.Values[myDateIndex].CLOSEc;

                bool state = Compare_Ind_With_Threshold(indicatorValue, thresholdValue, tc);

                return state;
            }
            catch (Exception ex)
            {
                // Exceptions, such as a date index beyond the indicator's values, set Abort and
                // give false.
                Debug.Assert(false, "Trade System contains invalid condition ", ex.Message);
                Abort = true;
                return false;
            }
        }
    }

}
