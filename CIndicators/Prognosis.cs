/*
 * Computes a rate-of-change signal for an indicator series by extrapolating the series forward
 * with GaussExtrapolation and comparing the result with the value at a given index. Callers
 * construct it with the indicator values, the quote series that supplies dates and an intraday
 * flag, then call PrognosisStandard or PrognosisAdvanced per index. Both store the result in
 * Signal, and the advanced form also copies the fit parameters and their errors.
 * GaussExtrapolation is used only through static members, so the advanced form reads whatever
 * state the preceding extrapolation left there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CStock;

namespace CIndicators
{
    /// <summary>
    /// Do not remove from Indicators !! 
    /// </summary>
    public class Prognosis : IPrognosis
    {
        private DateTime date = new DateTime();
        private DateTime dateIndex = new DateTime();
        private int numberOfColors;
        private double alpha;
        private double beta;
        private double alphaError;
        private double betaError;
        private int extrapolationInterval;
        private int valuesFromPast;
        private bool intraday;
        private IListQuotes sourceData;
        private IList<double> indicatorItems;
        private double signal;

        /// <summary>
        /// Defaults: extrapolate 10 steps ahead from 10 past values, with 200 colors.
        /// </summary>
        public Prognosis(IList<double> indicatorItems, IListQuotes sourceDat, bool intrada)
        {   intraday = intrada;
            extrapolationInterval = 10;
            valuesFromPast = 10;
            numberOfColors = 200;
            sourceData = sourceDat;
            this.indicatorItems = indicatorItems;
        }

        #region getFunctions
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public DateTime DateIndex
        {
            get { return dateIndex; }
            set { dateIndex = value; }
        }

        public int NumberOfColors
        {
            get { return numberOfColors; }
            set { numberOfColors = value; }
        }

        public double Alpha
        {
            get { return alpha; }
            set { alpha = value; }
        }

        public double Beta
        {
            get { return beta; }
            set { beta = value; }
        }

        public double AlphaError
        {
            get { return alphaError; }
            set { alphaError = value; }
        }

        public double BetaError
        {
            get { return betaError; }
            set { betaError = value; }
        }

        public int ExtrapolationInterval
        {
            get { return extrapolationInterval; }
            set { extrapolationInterval = value; }
        }

        public int ValuesFromPast
        {
            get { return valuesFromPast; }
            set { valuesFromPast = value; }
        }

        public double Signal
        {
            get { return signal; }
            set { signal = value; }
        }
        #endregion

        public double PrognosisStandard(int dateIndex)
        {
             // Uses the instance's extrapolationInterval and valuesFromPast, and the result is
             // also left in Signal.
             Prognosis_Indicator(dateIndex, extrapolationInterval, valuesFromPast, indicatorItems,intraday);            
            return signal;
        }

        public double PrognosisAdvanced(int dateIndex)
        {
            PrognosisStandard(dateIndex);    
            // Runs after the standard prognosis, so the alpha and beta values read below belong to
            // the fit just made. Convert.ToSingle reduces them to float precision.
            GaussExtrapolation.GaussExtrapolationError();
            alpha = Convert.ToSingle(GaussExtrapolation.Alpha);
            beta = Convert.ToSingle(GaussExtrapolation.Beta);
            alphaError = Convert.ToSingle(GaussExtrapolation.AlphaError);
            betaError = Convert.ToSingle(GaussExtrapolation.BetaError);
            return signal;
        }

        private double Prognosis_Indicator(int dateIndex, int valuesFromPast, IList<double> MyItems)
        {
            // This overload fixes the horizon at 10 whatever the instance field holds.
            int extrapolationInterval = 10;//pre defined to avoid anormal behaviour if something goes wrong 
            return Prognosis_Indicator(dateIndex, extrapolationInterval, valuesFromPast, MyItems,intraday);
        }

        private double Prognosis_Indicator(int dateIndex, int extrapolationInterval, int valuesFromPast, IList<double> MyItems, bool intraday)
        {
           double yAxisValuePrognosed;    
            int intervalX;
            DateTime endDate;
            // Daily mode uses the OLE date of the quote extrapolationInterval bars ahead when that
            // quote lies before the last one; otherwise it adds the interval in days to the date
            // at dateIndex. For example, with dateIndex 5 and interval 10, 100 quotes give the
            // date of quote 15, while 12 quotes give the date of quote 5 plus 10. Intraday mode
            // uses the bar position dateIndex + interval in both cases.
            if (dateIndex + extrapolationInterval < sourceData.Count - 1)
            {
                endDate = sourceData[dateIndex + extrapolationInterval].DATE;
                if(this.intraday)
                    intervalX=dateIndex+extrapolationInterval;
                else
                    intervalX = Convert.ToInt32(endDate.ToOADate());
            }
            else
            {
                 endDate = sourceData[dateIndex].DATE;
                if(this.intraday)
                    intervalX=dateIndex+extrapolationInterval;
                else
                    intervalX = Convert.ToInt32(endDate.ToOADate()) + extrapolationInterval;
            }
            yAxisValuePrognosed = 0;
            // Passes valuesFromPast − 1 as the history length, and the extrapolated value is
            // narrowed to float precision.
            yAxisValuePrognosed = Convert.ToSingle(GaussExtrapolation.GaussExtrapolationAdapted(intervalX, sourceData, MyItems, dateIndex, valuesFromPast - 1,intraday) );    
            double pastValue = (double)MyItems[dateIndex];
            // The signal is 0 at the first index or when the past value is 0, which avoids
            // division by zero. Otherwise it is the percentage change, so a prognosed 110 against
            // a past 100 gives 10, rounded to three decimals.
            if (pastValue == 0 || dateIndex==0) 
                signal = 0;
            else
                signal = (yAxisValuePrognosed - pastValue) * 100 / (pastValue); //calculate rate of change - approximately, but in time
            signal = Math.Round(signal, 3);
            return signal;
        }
    }
}
