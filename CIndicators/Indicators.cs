/*
 * Keeps an untyped list of indicator objects with lookups by ID, by name and by index, and
 * provides static helpers that work out which indicators a trade system needs and evaluate them
 * against a data provider. EvaluatesForTradeSystem drives the flow.
 * GetIndicatorsNecessaryForTradeSystem builds "name_period" keys from the buy and sell conditions.
 * Get_Indicators_Calculated_NamesToEvaluateForTradeSystem optionally drops the keys the provider
 * already lists, each remaining key is evaluated, and then every needed key is evaluated again to
 * fill a new Indicators list. A missing indicator or any exception makes the whole evaluation
 * return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CUtil;
using CStock;
using System.Collections;
using System.Diagnostics;

namespace CIndicators
{
    public class Indicators : ArrayList, IIndicators
	{
		public Indicators()
		{
        }

        /// <summary>
        /// The getter returns the first item whose ID equals the key, or null. The setter instead
        /// compares Name and replaces every item whose Name equals the key.
        /// </summary>
        public new IIndicator this[string myID]
        {
            get
            {
                for (int i = 0; i < Count; i++)
                {
                    IIndicator ind = (IIndicator)this[i];
                    if (ind.ID == myID)
                        return ind;
                }
                return null;
            }
            set
            {
                for (int i = 0; i < Count; i++)
                {
                    IIndicator ind = (IIndicator)this[i];
                    if (ind.Name == myID)
                        this[i] = value;
                }
            }

        }

        /// <summary>
        /// Finds an item by the Name of the given object. It returns null when o is not an
        /// Indicator or when no item has that name.
        /// </summary>
        public new IIndicator this[object o]
        {
            get
            {
                IIndicator ind = o as Indicator;
                Debug.Assert(ind != null, "Indicator searched is null");
                if (ind != null)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        // Because i is an int, this call resolves to the int indexer below rather
                        // than to the object indexer.
                        IIndicator myInd = this[i];
                        if (myInd.Name == ind.Name)
                            return myInd;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// An out-of-range index returns null instead of throwing, and an item that is not an
        /// IIndicator also reads as null through the as-cast. The setter silently ignores
        /// out-of-range indexes.
        /// </summary>
        public new IIndicator this[int index]
        {
            get
            {
                try
                {
                    if (index >= 0 && index < base.Count)
                    {
                        object o = base[index];
                        return o as IIndicator;
                    }
                    else
                        return null;
                }
                catch
                {
                    Debug.Assert(false, "error getting IIndicator");//considered a very serious error
                    return null;
                }
            }
            set
            {
                if (index >= 0 && index < base.Count)
                {
                    base[index] = value;
                }
            }
        }

        /// <summary>
        /// Casts to the concrete Indicator type, so any other object raises InvalidCastException,
        /// which is rethrown. The cast value then goes to the typed Add overload.
        /// </summary>
        public override int Add(object obj)
        {
            try
            {
                IIndicator myInd = (Indicator)obj;
                return this.Add(myInd);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Appends at the end of the list. Both branches return 0, not the index of the new item.
        /// </summary>
        public int Add(IIndicator obj)
        {
            try
            {
                if (this.Count == 0)
                {
                    base.Add(obj);
                    return 0;
                }

                base.Add(obj);
                return 0;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Casts to Indicator, so the call below binds to the more specific Remove(IIndicator)
        /// overload and does not recurse into this one.
        /// </summary>
        public override void Remove(object obj)
        {
            Indicator ob = (Indicator)obj;
            this.Remove(ob);
        }
        /// <summary>
        /// Removes an indicator
        /// </summary>
        /// <param name="obj"> The indicator to be removed</param>
        public void Remove(IIndicator obj)
        {
            // Contains uses Equals, so an item that is not in the list is left alone.
            if (this.Contains(obj))
            {
                base.Remove(obj);
            }
        }

        /// <summary>
        /// Reset : clears the list
        /// </summary>
        public void Reset()
        {
            this.Clear();
        }

        #region Tools for Indicators

        /// <summary>
        /// Updates all the indicators for a trade sytem - calls EvaluatesForTradeSystem.
        /// </summary>
        /// <param name="doNotRecalcIfThere">Recalc or take the existing values</param>
        /// <param name="dc"></param>
        /// <param name="ts"></param>
        /// <returns></returns>
        public static IIndicators UpdateForTradeSystem(bool doNotRecalcIfThere, IDataClass dc, ITradeSystem ts)
        {
            return EvaluatesForTradeSystem(doNotRecalcIfThere, dc, ts);
        }
        
        /// <summary>
        /// Sets up and  evaluates for a trade system
        /// if doNoRecalcIfThere == true : Calculates only new, non existing indicators
        /// for a trade system
        /// </summary>
        /// <param name="doNotRecalcIfThere"></param>
        /// <param name="dc"></param>
        /// <param name="ts"></param>
        /// <returns></returns>
        public static IIndicators EvaluatesForTradeSystem(bool doNotRecalcIfThere, IDataProvider dc, ITradeSystem ts)
        {
            try
            {
                Debug.Assert(dc != null, "DataClass = null");

                // With no provider, or a provider with no quotes, nothing is evaluated and null is
                // returned.
                if (dc == null || dc.QuoteCollection==null || dc.QuoteCollection.Count < 1)
                    return null;

                //create the list of indicators from the trade system
                ArrayList indicatorsNecessary = GetIndicatorsNecessaryForTradeSystem(doNotRecalcIfThere, ts);

                //create only the new indicators
                ArrayList indicatorsCalculatedNames = Get_Indicators_Calculated_NamesToEvaluateForTradeSystem(indicatorsNecessary, doNotRecalcIfThere, dc);
                // This is null when the trade system was null, because
                // GetIndicatorsNecessaryForTradeSystem then returned null.
                if (indicatorsCalculatedNames == null)
                {
                    return null;
                }
                IIndicator ind = null;
                // First pass: evaluates only the keys still to be calculated. A single failure
                // aborts the whole call with null.
                foreach(string name in indicatorsCalculatedNames)
                {
                    ind = Indicator.IndicatorEvaluate(name, dc);
                    if (ind == null)
                        return null;
                }

                IIndicators indicators = new Indicators();
                // Second pass: evaluates every needed key, including those skipped above, and
                // collects the results in the order the keys were first found. An unavailable key
                // asserts in debug builds and returns null.
                foreach (String name in indicatorsNecessary)
                {
                    ind = Indicator.IndicatorEvaluate(name, dc);
                    if (ind != null)
                    {
                        indicators.Add(ind);
                    }
                    else
                    {
                        Debug.Assert(false, "Indicator is not available : " + name);
                        return null;
                    }
                }
                Debug.WriteLine("Evaluating indicators for : " + dc.Name);
                // Logs each collected indicator with its value count. It is debug output only.
                for (int i = 0; i < indicators.Count; i++)
                {
                    ind = indicators[i];
                    Debug.WriteLine(" -- indicator found : " + ind.Name + " ; Values: " + ind.Values.Count);
                }

                return indicators;
            }
            catch (Exception e)
            {
                // Any exception during evaluation is asserted in debug builds and becomes a null
                // result.
                Debug.Assert(false, "Error in Indicators.EvaluatesForTradeSystem ; " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// checks necessary indicators for tradesystem
        /// Important: uses underscore
        /// </summary>
        /// <param name="doNotRecalcIfThere"></param>
        /// <param name="ts"></param>
        /// <returns></returns>
        public static ArrayList GetIndicatorsNecessaryForTradeSystem(bool doNotRecalcIfThere, ITradeSystem ts)
        {
            Debug.Assert(ts != null, "TradeUserControl: TradeSystem = null");
            if (ts == null)
            {
                return null;
            }
            //----create list of needed indicators---------------
            ArrayList indicatorsNecessary = new ArrayList();
            // Keys are collected in this order: buy indicator names, buy threshold indicators,
            // sell indicator names, sell threshold indicators. Contains compares string values, so
            // duplicates are added once. For example, IndicatorName "RSI" with Period 14 gives
            // "RSI_14".
            foreach (ITradeCondition tc in ts.BuyConditionsCollection)
            {
                string nam = tc.IndicatorName + "_" + tc.Period;
                if (!indicatorsNecessary.Contains(nam))
                {
                    indicatorsNecessary.Add(nam);
                }
            }
            foreach (ITradeCondition tc in ts.BuyConditionsCollection)
            {
                // The threshold side is included only when it names an indicator. It uses
                // ThresholdValueOrIndicator together with PeriodIndicator2 instead of Period.
                if (tc.ThresholdIsIndicator)
                {
                    string nam = tc.ThresholdValueOrIndicator + "_" + tc.PeriodIndicator2;
                    if (!indicatorsNecessary.Contains(nam))
                    {
                        indicatorsNecessary.Add(nam);
                    }
                }
            }
            foreach (ITradeCondition tc in ts.SellConditionsCollection)
            {
                string nam = tc.IndicatorName + "_" + tc.Period;
                if (!indicatorsNecessary.Contains(nam))
                {
                    indicatorsNecessary.Add(nam);
                }
            }
            foreach (ITradeCondition tc in ts.SellConditionsCollection)
            {
                if (tc.ThresholdIsIndicator)
                {
                    string nam = tc.ThresholdValueOrIndicator + "_" + tc.PeriodIndicator2;
                    if (!indicatorsNecessary.Contains(nam))
                    {
                        indicatorsNecessary.Add(nam);
                    }
                }
            }
            return indicatorsNecessary;
        }

        /// <summary>
        /// checks which names in all necessary indicators are not calculated yet 
        /// // create list of new ones to calculate
        /// </summary>
        /// <param name="indicatorsNecessary"></param>
        /// <param name="doNotRecalcIfThere"></param>
        /// <param name="dc"></param>
        /// <returns></returns>
        public static ArrayList Get_Indicators_Calculated_NamesToEvaluateForTradeSystem(ArrayList indicatorsNecessary, bool doNotRecalcIfThere, IDataProvider dc)
        {
            if (indicatorsNecessary == null)
                return null;
            // Starts from a copy of every needed key, so without doNotRecalcIfThere all keys are
            // returned. For example, with needed {RSI_14, MACD_12} and the provider listing
            // RSI_14, the flag yields {MACD_12}. When everything is already present, the result is
            // an empty list rather than null.
            ArrayList calculatedNames = new ArrayList();
            foreach (String str in indicatorsNecessary)
            {
                calculatedNames.Add(str);
            }
            if (doNotRecalcIfThere)
            {
                if (dc != null && dc.IndicatorNames != null)
                {
                    foreach (String str in dc.IndicatorNames)
                    {
                        if (indicatorsNecessary.Contains(str))
                        {
                            calculatedNames.Remove(str);
                        }
                    }
                }
            }
            return calculatedNames;
        }
        #endregion //tools

	}
	
}
