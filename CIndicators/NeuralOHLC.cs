/*
 * Trains a back-propagation network on the parent's close series to predict whether the next close
 * rises, then writes a close series scaled up or down by that prediction as its values. Evaluate
 * calls TrainNetwork, which configures the network, builds the training patterns with
 * CreateLearnPatterns and starts training. When the network raises LearningFinished,
 * OnLearningFinished turns the training results into values, marks the indicator evaluated and
 * serializes it. Inputs are min-max scaled over the whole series, and the up/down target of +1/−1
 * is scaled to 1/0.
 */
using System;
using System.Collections.Generic;
using CUtil;
using CStock;
using CNeural; //own class
using System.Collections;
using System.Diagnostics;

namespace CIndicators
{
    public class NeuralOHLC : Indicator
    {
        protected int updateInterval;

        /// <summary>
        /// The quote fields scale network inputs from the close range to 0..1. The result fields
        /// map targets between −1..1 and 0..1.
        /// </summary>
        protected NetworkBackPropagation network;
        protected double quoteMin, quoteMax, quoteRange;
        protected double resultMin, resultMax, resultRange;
        protected int neuralValuesFromPast;

        protected bool isDisposed = false;

        public NeuralOHLC() : base()
        {
            NameBase = "NeuralOHLC";
            indicatorSubTypes = IndicatorSubTypes.Neural;
            rangeType = RangeType.Absolute;
        }

        private void TrainNetwork()
        {
            network = new NetworkBackPropagation();
            // The handler is attached before training starts, so the results are processed when
            // learning ends.
            network.LearningFinished += new EventHandler(OnLearningFinished);
            // neuralValuesFromPast (20) and intervalPrognosis (1) must be set before
            // CreateLearnPatterns, which uses both for the window length and the target offset.
            neuralValuesFromPast = 20;
            intervalPrognosis = 1;
            network.NumberOfHiddenLayers = 1;
            network.InitializeNewNetwork(neuralValuesFromPast, neuralValuesFromPast * 10, 1);
            network.ErrorLimit = 0.00000000001f;
            network.Momentum = 0.1f;
            network.LearnRate = 0.90f;
            network.MaximumIterations = 100;
            network.Connect();
            this.CreateLearnPatterns();
            network.TrainNetwork();
        }

        private void OnLearningFinished(object sender, EventArgs e)
        {
            Debug.WriteLine("Training finished.", "Information");
            ArrayList trainer=network.GetTrainingResults();
            Debug.WriteLine("TrainingIterations " + network.LearnIterations.ToString());
            IList<double> c = Parent.SeriesClose;
            // Copies the first 22 closes, indexes 0 to 21 inclusive (20 + 1), unchanged, because
            // no pattern produces a prediction for them.
            for (int i = 0; i <= neuralValuesFromPast + intervalPrognosis; i++)
            {
                values.Add(new QuoteBase(DataClassDates[i],c[i]));
            }
            double res;
            NeuralPattern test;
            // Result i belongs to the window ending at index i+20, whose target is index i+21.
            // Starting at 1 continues the values right after index 21. A denormalized result above
            // 0 multiplies that close by 1.2, otherwise by 0.8. For example, raw 0.7 gives 0.7*2−1
            // = 0.4, so a close of 50 becomes 60.
            for(int i=1;i<trainer.Count;i++)
            {
                test = network.TrainingPatterns[i]as NeuralPattern;     
                res=(double)trainer[i];
                res = DeNormalizeResult(res);
                double tmp = c[i + neuralValuesFromPast + intervalPrognosis];
                if (res > 0)
                {
                    tmp = tmp * 1.2f;
                    values.Add(new QuoteBase(DataClassDates[i + neuralValuesFromPast + intervalPrognosis], tmp));
                }
                else
                {
                    tmp = tmp * 0.8f;
                    values.Add(new QuoteBase(DataClassDates[i + neuralValuesFromPast + intervalPrognosis], tmp));
                }                
                Debug.WriteLine("TrainingResults, desired " + c[i + neuralValuesFromPast + intervalPrognosis] +" --computed : " + res + " ;test: "+test.Output[0].ToString());
            }     
            isEvaluated = true;
            Serialize();
        }

        private void CreateLearnPatterns()
        {
            NeuralPatternList list = new NeuralPatternList();
            IList<double> series = Parent.SeriesClose;
            ArrayList neuralInputValues;
            ArrayList neuralOutputValues;
            NeuralPattern pattern;
            double tmp;
            quoteMin = 1000;
            quoteMax = -1000;
            // Scans every close to find the input range that Normalize uses.
            for(int i=0;i<Parent.SeriesTime.Count;i++)//finding the min/max of the Neural Input Ranges
            {
                tmp = series[i];
                if (tmp < quoteMin) quoteMin = tmp ;
                if (tmp > quoteMax) quoteMax = tmp ;                
            }
            resultMin = -1;
            resultMax = 1;
            resultRange = resultMax - resultMin;
            quoteRange = quoteMax - quoteMin;

            // For each i from 20 to Count−2, the inputs are the 20 closes k = i−19..i. The target
            // is +1 if the close at i+1 is higher than at i, else −1, so an unchanged close counts
            // as down. Scaled, these become NormalizeResult(1) = 1 and NormalizeResult(−1) = 0.
            for (int i = neuralValuesFromPast;i < Parent.SeriesTime.Count-intervalPrognosis;i++)
            {
                neuralInputValues=new ArrayList();
                for (int k = i - neuralValuesFromPast + 1; k <= i; k++)
                {
                    tmp = series[k];
                    tmp = Normalize(tmp);
                    neuralInputValues.Add(tmp);                   
                }
                neuralOutputValues=new ArrayList();
                tmp = series[i + intervalPrognosis];
                if (tmp > series[i])
                {
                    tmp = 1;
                }
                else
                {
                    tmp = -1;
                }
                tmp = NormalizeResult(tmp);
                neuralOutputValues.Add(tmp);              
                pattern= new NeuralPattern(neuralInputValues, neuralOutputValues);
                list.Add(pattern);
            }
            network.TrainingPatterns = list;
        }
        
        /// <summary>
        /// Computes (v − min) / range, mapping min to 0 and max to 1. The division is skipped when
        /// v equals min, so a flat series (range 0) gives 0 instead of NaN.
        /// </summary>
        private double Normalize(double fV)
        {            
            fV =fV- quoteMin;
            if (fV != 0) fV = fV / quoteRange;
            return fV;
        }

        private double DeNormalize(double fV)
        {            
            fV =fV*quoteRange;
            fV = fV+quoteMin;
            return fV;
        }

        private double NormalizeResult(double fV)
        {
            fV =fV - resultMin;
            if (fV != 0) fV = fV / resultRange;
            return fV;
        }

        /// <summary>
        /// Inverse of NormalizeResult: 0..1 maps back to −1..1, so 0.25 becomes −0.5.
        /// </summary>
        private double DeNormalizeResult(double fV)
        {            
            fV =fV*resultRange;
            fV = fV+resultMin;
            return fV;
        }

        /// <summary>
        /// Returns false when EvaluateStart declines. Otherwise it enables chart display and
        /// returns true once training has been started.
        /// </summary>
        public override bool Evaluate(DateTime MystartDate)
        {
            if (!EvaluateStart("NeuralOHLC"))
                return false;
            
            CanShowOnChart = 1;
            this.TrainNetwork();
            return true;
        }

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
                String hTS = String.Empty;
                hTS += "The second derivative of a quote series";
                return hTS;
            }
        }

        public override string HelpStringLong
        {
            get
            {
                String hTS = String.Empty;
                return hTS;
            }
        }
    }
}
