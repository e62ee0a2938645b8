/*
 * Trains a back-propagation network with one hidden layer to read 20-value windows of the first
 * helper indicator and learn whether the second helper is positive, then stores the network's
 * denormalized outputs as this indicator's values. Evaluate registers the two helper names, runs
 * EvaluateStart and the helper evaluation, looks up both helpers and calls TrainNetwork.
 * TrainNetwork configures a new network, calls CreateLearnPatterns to fill its TrainingPatterns
 * and starts training. When the network raises LearningFinished, OnLearningFinished fills values
 * and serializes. The range fields are set only by CreateLearnPatterns, and the normalize methods
 * depend on them.
 */
using System;
using System.Collections.Generic;
using CUtil;
using CStock;
using CNeural; //own class
using System.Collections;
using System.Diagnostics;
using System.Xml.Serialization;

namespace CIndicators
{
    /// <summary>
    /// Trains a network on 20-value windows of the MovingAverageE helper to predict the sign of the
    /// AResult helper.
    /// </summary>
    public class NeuralSignal : Indicator
    {
        protected int updateInterval;

        /// <summary>
        /// Created anew by each TrainNetwork call; OnLearningFinished reads its results and
        /// training patterns.
        /// </summary>
        protected NetworkBackPropagation network;
        /// <summary>
        /// Set by CreateLearnPatterns from the first helper's closes and used by Normalize and
        /// DeNormalize.
        /// </summary>
        protected double quoteMin, quoteMax, quoteRange;
        protected double resultMin, resultMax, resultRange;
        /// <summary>
        /// indicatorHelp2 supplies the targets and indicatorHelp1 the inputs; Evaluate assigns both
        /// before TrainNetwork runs.
        /// </summary>
        protected IIndicator indicatorHelp2;
        protected IIndicator indicatorHelp1;
        /// <summary>
        /// Zero until TrainNetwork sets it to 20, and pattern building and result placement depend
        /// on it.
        /// </summary>
        protected int neuralValuesFromPast;

        protected bool isDisposed = false;

        public NeuralSignal() : base()
        {
            NameBase = "NeuralSignal";
            indicatorSubTypes = IndicatorSubTypes.Neural;
            rangeType = RangeType.Absolute;
        }

        private void TrainNetwork()
        {
            network = new NetworkBackPropagation();
            // Subscribed before training starts, so the handler is already attached when
            // LearningFinished is raised.
            network.LearningFinished += new EventHandler(OnLearningFinished);
            network.NumberOfHiddenLayers = 1;
            neuralValuesFromPast = 20;
            intervalPrognosis = 1;
            // Input count equals the window length, the hidden layer has ten times that (200
            // nodes), and a single output carries the sign.
            network.InitializeNewNetwork(neuralValuesFromPast, neuralValuesFromPast * 10, 1);
            network.ErrorLimit = 0.000000001f;
            network.Momentum = 0.1f;
            network.LearnRate = 0.90f;
            network.MaximumIterations = 100;
            network.Connect();
            // Writes the patterns into the network object created above and sets the range fields
            // that OnLearningFinished later uses to denormalize.
            this.CreateLearnPatterns();
            network.TrainNetwork();
        }

        private void OnLearningFinished(object sender, EventArgs e)
        {
            Debug.WriteLine("Training finished.", "Information");
            // The loop below treats trainer[i] as the output for TrainingPatterns[i], so the two
            // lists share one order.
            ArrayList trainer=network.GetTrainingResults();
            Debug.WriteLine("TrainingIterations " + network.LearnIterations.ToString());
            IList<double> c = Parent.SeriesClose;
            // Copies 21 leading closes, one fewer than NeuralOHLC, before the trained results.
            for (int i = 0; i <neuralValuesFromPast+intervalPrognosis; i++)
            {
                values.Add(new QuoteBase(DataClassDates[i], c[i]));
            }
            double res;
            NeuralPattern test;
            // With 100 bars there are 79 patterns; result k is dated DataClassDates[k + 21], so
            // results fill indexes 21 to 99 after the leading copies at 0 to 20.
            for (int i = 0; i < trainer.Count; i++)
            {
                test = network.TrainingPatterns[i] as NeuralPattern;     
                res=(double)trainer[i];
                // A raw output of 0.75 becomes 0.75 * 2 - 1 = 0.5.
                res = DeNormalizeResult(res);
                // Stores the denormalized output, between -1 and 1, rather than a scaled close.
                values.Add(new QuoteBase(DataClassDates[i + neuralValuesFromPast + intervalPrognosis], res));
                // The helper value printed is 21 steps after the one used as target.
                Debug.WriteLine("TrainingResults, desired " + indicatorHelp2.Values[i + neuralValuesFromPast + intervalPrognosis].CLOSEc.ToString() + " --computed : " + res);
            }            
            
            isEvaluated = true;
            Serialize();
        }

        private void CreateLearnPatterns()
        {
            NeuralPatternList list = new NeuralPatternList();
            double tmp;
            quoteMin = 1000;
            quoteMax = -1000;
            // The loop runs to the parent's time count, so the first helper needs at least that
            // many values.
            for (int i = 0; i < Parent.SeriesTime.Count; i++)//finding the min/max of the Neural Input Ranges
            {
                tmp = indicatorHelp1.Values[i].CLOSEc;
                if (tmp < quoteMin) quoteMin = tmp;
                if (tmp > quoteMax) quoteMax = tmp;
            }
            quoteRange = quoteMax - quoteMin;
            // The min and max found in the following loop are overwritten just after by the fixed
            // range -1 to 1.
            resultMin = 1000;
            resultMax = -1000;
            IListQuotesBase res=indicatorHelp2.Values;
            for (int i = 0; i < res.Count; i++)//finding the min/max of the Neural Input Ranges
            {
                tmp = res[i].CLOSEc;
                if (tmp < resultMin) resultMin = tmp;
                if (tmp > resultMax) resultMax = tmp;
            }
            resultMin = -1;
            resultMax = 1;
            resultRange = resultMax - resultMin;

            // ValuesFloat of the same helper; Normalize scales it with the range found from its
            // Values closes above.
            IList<double> series = indicatorHelp1.ValuesFloat;
            ArrayList neuralInputValues;
            ArrayList neuralOutputValues;            
            NeuralPattern pattern;           
            
            // With 100 bars, i runs from 20 to 98, and each window needs the 20 values ending at
            // i.
            for(int i=neuralValuesFromPast; i < Parent.SeriesTime.Count-intervalPrognosis; i++)
            {
                neuralInputValues=new ArrayList();
                neuralOutputValues = new ArrayList();
                for (int k = i - neuralValuesFromPast + 1; k <= i; k++)
                {
                    tmp = series[k];
                    tmp = Normalize(tmp);
                    neuralInputValues.Add(tmp);                   
                }
                
                // The target is the sign of AResult at index i itself, not one step ahead.
                tmp = indicatorHelp2.Values[i].CLOSEc;
                // A value of exactly zero counts as -1.
                if (tmp > 0)
                {
                    tmp=1;
                }
                else
                {
                    tmp=-1;
                }                
                // Maps 1 to (1 + 1) / 2 = 1; -1 becomes 0, and the division is skipped.
                tmp = NormalizeResult(tmp);
                neuralOutputValues.Add(tmp);              
                pattern= new NeuralPattern(neuralInputValues, neuralOutputValues);
                list.Add(pattern);
            }
            network.TrainingPatterns = list;
        }

        /// <summary>
        /// With quoteMin 10 and quoteRange 40, a value of 30 gives (30 - 10) / 40 = 0.5; a value
        /// equal to quoteMin returns 0 without dividing.
        /// </summary>
        private double Normalize(double fV)
        {            
            fV =fV- quoteMin;
            if (fV != 0) fV = fV / quoteRange;
            return fV;
        }

        /// <summary>
        /// Reverses Normalize: 0.5 gives 0.5 * 40 + 10 = 30 with the same range.
        /// </summary>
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
        /// Reverses NormalizeResult: 0 gives -1 and 1 gives 1.
        /// </summary>
        private double DeNormalizeResult(double fV)
        {            
            fV =fV*resultRange;
            fV = fV+resultMin;
            return fV;
        }

        public override bool Evaluate(DateTime MystartDate)
        {
            // Helper names must be set before EvaluateStart; their order matches the index use
            // below.
            indicatorsNecessaryNames = new ArrayList();
            Debug.Assert(indicatorsNecessaryNames != null);

            if (indicatorsNecessaryNames != null)
            {
                indicatorsNecessaryNames.Add("MovingAverageE");
                indicatorsNecessaryNames.Add("AResult");
            }

            if (!EvaluateStart("NeuralSignal"))
                return false;
            CanShowOnChart = 2;
            // One interval per helper, in the same order as indicatorsNecessaryNames.
            int[] iV = new int[2];
            iV[0] = Interval;
            iV[1] = Interval;
            // Helpers are evaluated only while indicatorsEvaluated is false; otherwise the helpers
            // already held in indicatorsNecessary are used.
            if (!indicatorsEvaluated)
            {
                this.EvaluateHelpIndicators(iV);
            }
            // Looked up as "Name_Interval", both helpers using this indicator's own Interval.
            indicatorHelp1 = indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + iV[0].ToString() ] as IIndicator;
            indicatorHelp2 = indicatorsNecessary[indicatorsNecessaryNames[1] + "_" + iV[1].ToString()] as IIndicator;
            // Evaluate returns true once TrainNetwork returns; values themselves are added in
            // OnLearningFinished.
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
