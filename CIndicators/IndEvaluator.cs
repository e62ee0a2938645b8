#define DEBUG
#define TRACE
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using CStock;
using CUtil;
using System.Diagnostics;


namespace CIndicators
{
    public class IndEvaluator
    {
        private static System.DateTime lastLog;
        private static IndEvaluator instance;
        private static Assembly builtInIndicatorAssembly;
        private static ArrayList indicatorsAvailable;
        private static IList<string> indicatorsAvailableNames;
        private static ArrayList indicatorsAvailableFunction;
        private static ArrayList indicatorsAvailableFunctionNames;
        private static ArrayList indicatorsComposed;

        public IndEvaluator()
        {
            Instance = this;
        }

        public static IList<string> IndicatorsAvailableNames
        {
            // returns names of the the indicators as strings
            get
            {
                
                if (indicatorsAvailableNames != null)
                {
                    return indicatorsAvailableNames;
                }
                indicatorsAvailableNames = new List<string>();
                for (int i = 0; i < IndicatorsAvailable.Count; i++)
                {
                    IIndicator ind = indicatorsAvailable[i] as IIndicator;
                    indicatorsAvailableNames.Add(ind.NameBase);
                }
                
                indicatorsAvailableNames = CollectionUtils.SortListOfStrings(indicatorsAvailableNames);
                return indicatorsAvailableNames;
            }
        }

        public static ArrayList IndicatorsAvailableFunctionNames
        {
            // returns names of the the indicatorsAvailable as strings
            get
            {
                if (indicatorsAvailableFunctionNames != null)
                {
                    return indicatorsAvailableFunctionNames;
                }
                indicatorsAvailableFunctionNames = new ArrayList();

               
                for (int i = 0; i < IndicatorsAvailableFunction.Count; i++)
                {
                    IIndicator ind = indicatorsAvailableFunction[i] as IIndicator;
                    indicatorsAvailableFunctionNames.Add(ind.NameBase);
                }
                
                indicatorsAvailableFunctionNames = CollectionUtils.SortArrayList(indicatorsAvailableFunctionNames);
                return indicatorsAvailableFunctionNames;
            }
        }



        public static ArrayList IndicatorsAvailable
        {
            // returns ArrayList of the the indicatorsAvailable as objects
            get
            {
                if (indicatorsAvailable != null)
                {
                    return indicatorsAvailable;
                }
                indicatorsAvailable = new ArrayList();
                // add  in Indicator
                Indicator my = new Indicator();
                my.NameBase = "OPEN";
                my.IndicatorType = IndicatorType.ohlcv;
                my.IndicatorSubTypes = IndicatorSubTypes.Default | IndicatorSubTypes.Save;
                indicatorsAvailable.Add(my);

                my = new Indicator();
                my.NameBase = "CLOSE";
                my.IndicatorType = IndicatorType.ohlcv;
                my.IndicatorSubTypes = IndicatorSubTypes.Default | IndicatorSubTypes.Save;
                indicatorsAvailable.Add(my);

                my = new Indicator();
                my.NameBase = "HIGH";
                my.IndicatorType = IndicatorType.ohlcv;
                my.IndicatorSubTypes = IndicatorSubTypes.Default | IndicatorSubTypes.Save;
                indicatorsAvailable.Add(my);

                my = new Indicator();
                my.NameBase = "LOW";
                my.IndicatorType = IndicatorType.ohlcv;
                my.IndicatorSubTypes = IndicatorSubTypes.Default | IndicatorSubTypes.Save;
                indicatorsAvailable.Add(my);

                my = new Indicator();
                my.NameBase = "VOLUME";
                my.IndicatorType = IndicatorType.ohlcv;
                my.IndicatorSubTypes = IndicatorSubTypes.Default | IndicatorSubTypes.Save;
                indicatorsAvailable.Add(my);

                ArrayList builtInIndicator = GetIndicatorsBuiltIn();
                for (int i = 0; i < builtInIndicator.Count; i++)
                {
                    indicatorsAvailable.Add(builtInIndicator[i]);
                }

                var indComposed = GetIndicatorsComposed();
                for (int i = 0; i < indComposed.Count; i++)
                {
                    indicatorsAvailable.Add(indComposed[i]);
                }

                indicatorsAvailable = StockObjectBase.SortObjects(indicatorsAvailable);
                return indicatorsAvailable;
            }
            set 
            {
                indicatorsAvailable = value;
                indicatorsAvailableNames = null;
                indicatorsAvailableFunction = null;
            }
        }

        public static ArrayList IndicatorsAvailableFunction
        {
            // returns ArrayList of the the indicatorsAvailableFunction as objects
            get
            {
                if (indicatorsAvailableFunction != null)
                {
                    return indicatorsAvailableFunction;
                }
                indicatorsAvailableFunction = new ArrayList();
                ArrayList retIndAv = GetIndicatorsFunction();
                for (int i = 0; i < retIndAv.Count; i++)
                {
                    indicatorsAvailableFunction.Add(retIndAv[i]);
                }
                return indicatorsAvailableFunction;
            }
            set
            {
                indicatorsAvailable = null;
                indicatorsAvailableNames = null; 
                indicatorsAvailableFunction = value;
            }
        }
       // -----------------------------------------------------------------------------
        // --------------- indicators in directories  ----------------------------------
        // -----------------------------------------------------------------------------
        public static IList<IIndicator> GetIndicatorsComposed()
        {
            IList<IIndicator> ret = new List<IIndicator>();
            string path = Indicator.StaticApplicationPath + "\\" + "IndicatorsComposed";
            ArrayList arr = DirectoryUtil.GetXMLFiles(path);
            for (int i = 0; i < arr.Count; i++)
            {
                string name = arr[i] as string;
                IIndicator ind = new Indicator();
                ind.NameBase = IOUtil.ExtractNameFromShortFileName(name);
                ind.IndicatorType = IndicatorType.composed;
                ind.IndicatorSubTypes = IndicatorSubTypes.Evaluate | IndicatorSubTypes.Default;
                ret.Add(ind);
            }

            return ret;
        }

        static IndicatorComposed DeserializeIndicatorComposed(IndicatorComposed indComp)
        {
            object obj = indComp;
            if (indComp.DeSerialize(ref obj))
            {
                indComp = obj as IndicatorComposed;
                return indComp;
            }

            return null;
        }



        public static ArrayList GetIndicatorsBuiltIn()
        {
            ArrayList ret = new ArrayList();
            try
            {
                Assembly myAssembly = Assembly.GetExecutingAssembly();
                Type[] types = myAssembly.GetTypes();

                foreach (Type type in types)
                {
                    if (type.BaseType == null)
                        continue;
                    string strname = type.BaseType.Name;

                    if (type.BaseType == typeof(Indicator))
                    {
                        object obj = Activator.CreateInstance(type);
                        IIndicator ind = obj as Indicator;
                        ind.NameBase = type.Name;

                        MethodInfo[] methodInfos = type.GetMethods();
                        if (type.GetMethod("FunctionOf") != null)
                        {
                            // this is an indicator function of
                            continue;
                        }

                        ind.IndicatorType = IndicatorType.built_in_base;
                        ret.Add(ind);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error getting built in indicators", ex.Message);
            }

            return ret;
        }
       
        private static ArrayList GetIndicatorsFunction()
        {
            ArrayList ret = new ArrayList();
            Assembly myAssembly = Assembly.GetCallingAssembly();

            Type[] types = myAssembly.GetTypes();

            foreach (Type type in types)
            {
                if (type.BaseType == null)
                    continue;
                string strname = type.BaseType.Name;

                if (type.BaseType == typeof(Indicator) || type.BaseType != null && type.BaseType.BaseType == typeof(Indicator))
                {
                    object obj = Activator.CreateInstance(type);
                    IIndicator ind = obj as Indicator;
                    ind.NameBase = type.Name;

                    MethodInfo[] methodInfos = type.GetMethods();
                    if (type.GetMethod("FunctionOf") != null)
                    {
                        // this is an indicator function of
                        ind.IndicatorType = IndicatorType.built_in_function_of;
                        ret.Add(ind);
                    }
                }
            }

            return ret;
        }
        public static ArrayList IndicatorsComposed
        {
            get
            {
                indicatorsComposed = new ArrayList();

                ArrayList files = DirectoryUtil.GetXMLFiles(Indicator.StaticApplicationPath + "\\" + "IndicatorsComposed");
                for (int i = 0; i < files.Count; i++)
                {
                    IndicatorComposed ind = null;
                    string filename = files[i] as string;
                    object obj = new IndicatorComposed();
                    XMLSerializable.DeSerializeObject(ref obj,  Indicator.StaticApplicationPath + "\\" + "IndicatorsComposed" + "\\" + filename);
                    
                    ind = obj as IndicatorComposed;
                    if (ind != null)
                    {
                        indicatorsComposed.Add(ind);
                    }
                }
                return indicatorsComposed;
            }
          
        }

        public static IndEvaluator Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new IndEvaluator();
                }
                return instance;
            }
            set { }
        }

        public Assembly GetExecutingAssembly()
        {
            Assembly test = Assembly.GetExecutingAssembly();
            return test;
        }

        public static Assembly BuiltInIndicatorAssembly
        {
            get
            {
                if (builtInIndicatorAssembly == null )
                {
                    IndEvaluator ieval = Instance;
                    builtInIndicatorAssembly = ieval.GetExecutingAssembly();
                }
                return builtInIndicatorAssembly;
            }
            set
            {
                builtInIndicatorAssembly = value;
            }
        }

        public static Assembly GetIndicatorAssemblx(string name)
        {
            builtInIndicatorAssembly = ReflectionClass.FindAssembly(Indicator.StaticApplicationPath, name);
            return builtInIndicatorAssembly;
        }

        public static IIndicator Indicator_Instance(string MyNameBase)
        {
            ArrayList indColl = IndicatorsAvailable;

            IIndicator ind = Indicator_InstanceHelper(MyNameBase, indColl);
            
            // try in function 
            if (ind == null)
            {
                indColl = IndicatorsAvailableFunction;
                ind = Indicator_InstanceHelper(MyNameBase, indColl);
            }

            return ind;
        }

        public static IIndicator Indicator_InstanceHelper(string MyNameBase, ArrayList indColl)
        {
            IIndicator ind = null;

            if (indColl != null && indColl.Count > 0)
            {
                for (int i = 0; i < indColl.Count; i++)
                {
                    ind = indColl[i] as IIndicator;
                    if (ind.NameBase == MyNameBase)
                    {
                        switch (ind.IndicatorType)
                        {
                            case IndicatorType.built_in_base:
                                object obj = ReflectionClass.CreateInstanceOfClassFromAssembly(BuiltInIndicatorAssembly, ind.NameBase);
                                IIndicator ret = obj as IIndicator;
                                return ret;

                            case IndicatorType.errornite:
                                ret = null;
                                if (MyNameBase == "InterestCB")
                                {
                                    ret = InterestCB.Instance;
                                }

                                if (MyNameBase == "NewsYield")
                                {
                                    ret = NewsYield.Instance;
                                }

                                return ret;

                            case IndicatorType.composed:
                                ret = Indicator_InstanceComposed(ind.NameBase);
                                ret.ID = ind.NameBase;
                                return ret;

                            case IndicatorType.built_in_function_of:

                                obj = ReflectionClass.CreateInstanceOfClassFromAssembly(BuiltInIndicatorAssembly, ind.NameBase);

                                ret = obj as IIndicator;
                                return ret;

                            case IndicatorType.ohlcv:
                                // For OHLCV - returns new and there is a saved XML afterwards?
                                ret = new Indicator();

                                ret.NameBase = MyNameBase;
                                ret.IndicatorType = IndicatorType.ohlcv;
                                return ret;

                            case IndicatorType.predefined:
                                obj = ReflectionClass.CreateInstanceOfClassFromAssembly(BuiltInIndicatorAssembly,
                                                                                          ind.NameBase);
                                ret = obj as IIndicator;
                                return ret;

                            default:
                                break;
                        }
                    }
                }
            }
            return null;
        }

        private static IIndicator GetComposed_Data_FromDisk(IIndicator ind)
        {
            object obj = ind;
            if (ind.DeSerialize(ref obj))
            {
                ind = obj as IIndicator;
                return ind;
            }
            return null;
        }
        

        private static bool GetComposed_Instance_FromDisk(ref IIndicator ind, ref IndicatorComposed indComp, IIndicator indTemplate)
        {
            foreach (IndicatorComposed i in IndicatorsComposed)
            {
                if (i.Name == indTemplate.NameBase)
                {
                    indComp = i as IndicatorComposed;
                    break;
                }
            }
            if (indComp == null)
            {
                MessageBox.Show("No Indicator composed template could be found for " + indTemplate.NameBase);
                ind = null;
                return false;
            }

            ind.IndicatorType = IndicatorType.composed;
            ind.SetDataFromTemplate(indTemplate);

            if (indComp.IsGlobal)
            {
                ind.SetPathForComposed(Indicator.StaticApplicationPath + @"\IndicatorsComposed\Results");
            }

            return true;
        }

        private static IIndicator GetComposed_Instance_FromDisk(string indName, IIndicator indTemplate)
        {
            IIndicator ind = new  Indicator();
            IndicatorComposed indComp = null;
            GetComposed_Instance_FromDisk(ref ind, ref indComp, indTemplate);
            
            return ind;
           
        }
        private static IIndicator GetOHLCV_Instance_FromDisk(string indName, IIndicator indTemplate)
        {
            IIndicator ind = new Indicator();
            
            ind.IndicatorType = IndicatorType.ohlcv;
            
            ind.SetDataFromTemplate(indTemplate);
            object obj = ind;
            if (ind.DeSerialize(ref obj))
            {
                ind = obj as IIndicator;
                return ind;
            }
            return null;
        }

        
        public static IIndicator EvaluateComposed(IIndicator indTemplate)
        {
            IIndicator ind = new Indicator();
            IndicatorComposed indComp = null;
            
            try
            {
                if (GetComposed_Instance_FromDisk(ref ind, ref indComp, indTemplate))
                {
                    if (Evaluate_Composed_DoWork(ind, indComp))
                    {
                            return ind;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    MessageBox.Show("Error getting indicator composed from disk : " + indTemplate.NameBase);
                    return null;
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error evaluating composed indicator " + ind.Name, e.Message);
                return ind;
            }
            
        }

        static IIndicator Indicator_Composed_XML_OrInstance(IIndicator indTemplate )
        {
            try
            {
                IIndicator ind = Indicator_InstanceComposed(indTemplate.NameBase);
                
                IIndicator ret = null;

                if (indTemplate.IndicatorType == IndicatorType.ohlcv)
                {
                    ind.IndicatorType = indTemplate.IndicatorType;
                    ret = GetOHLCV_Instance_FromDisk(indTemplate.NameBase, indTemplate);
                    return ret;
                }
                else
                {
                    ret = GetComposed_Instance_FromDisk(indTemplate.NameBase, indTemplate);
                    if (ret != null)
                    {
                        IIndicator retTemp = GetComposed_Data_FromDisk(ret);
                        if (retTemp != null)
                            ret = retTemp;
                    }
                }
                return ret;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error Indicator_XMLComposed for " + indTemplate.NameBase + "; " + e.Message);
                return null;
            }
        }

        public static IIndicator Indicator_InstanceComposed(string indName)
        {
            IIndicator ind = new Indicator();
            ind.IndicatorType = IndicatorType.composed;
            ind.CanShowOnChart = ShowOnChart.YScales;
            ind.Interval = Periodicity.Daily;


            ind.NameBase = indName;

            return ind;
        }

        

        static IIndicator EvaluateIndicatorComposed_BaseIndicator(IndicatorElement indEl, IIndicator indicatorTemplate)
        {
            IIndicator ind = new Indicator();
            string shorty = indEl.IndicatorOrShare + "_" + indEl.IndicatorInterval.ToString();
            
            ind.NameBase = IOUtil.GetNameBaseFromNameWithInterval(shorty);
            if (shorty == indicatorTemplate.Name)
            {
                MessageBox.Show("Error in indicator configuration - circular dependency - pls. reconfigure the custom indicator: " + shorty);
                return null;
            }

            ind.Interval = IOUtil.GetIntervalFromNameWithInterval(shorty);
            ind.Parent = indicatorTemplate.Parent;

            ind = Indicator_XMLOrEvaluate(ind);
            
            return ind;

        }

        static IIndicator Evaluate_FunctionOfBase(IndicatorElement indEl, IIndicator indBase, IIndicator indicatorTemplate, bool isShareType)
        {
            try
            {
                if (string.IsNullOrEmpty(indEl.IndicatorFunction) == false)
                {
                    string shorty = indEl.IndicatorFunction + "_" +
                                        indEl.IndicatorFunctionInterval.ToString();


                    indBase.Interval = indEl.IndicatorFunctionInterval;

                    IIndicator ind = IndicatorNew(shorty, indBase);
                    Debug.Assert(ind != null, "Could not create an instance of :  " + shorty);
                    if (ind == null)
                        return null;
                    IIndicatorFunctionOf funcOf = ind as IIndicatorFunctionOf;
                    if (funcOf != null)
                    {
                        funcOf.FunctionOf(indBase, isShareType);
                        return funcOf as IIndicator;
                    }
                    else
                    {
                        Debug.Assert(false, "The implementation of IIndicatorFunctionOf of this indicator is not correct:  " + indEl.IndicatorFunction);
                        return null;
                    }

                }
                else
                {
                    // double check that I have indBase data

                    if (indBase.ValuesUnchecked.Count == (indBase as Indicator).Parent.QuoteCollection.Count)
                    {
                        
                        // no worries
                    }
                    else
                    {
                        // have to recalculate it to double check
                        if (indBase.Recalculate() == false)
                            return null;
                    }

                    return indBase;

                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error in Evaluate_FunctionOfBase - " + indEl.IndicatorFunction + "; " + e.Message);
                return null;
                
            }

        }

        static IIndicator GetOtherShareAsIndicators(IDataItem di, IndicatorElement indEl)
        {
            IIndicator ind = di.GetOtherShareAsIndicator(indEl.IndicatorOrShare);
            
            if (ind == null)
                return null;

            if (ind.Parent.QuoteCollection.Count == 0)
                (ind.Parent as IXMLSerializable).DeSerialize();
            
            if (ind.Parent.QuoteCollection.Count == 0)
            {
                MessageBox.Show("Data not available for share " + (ind.Parent as IXMLSerializable).ID + "; Please download first");
                return null;
            }

            return ind;
        }

        static bool EvaluateIndicatorComposed_Element(IndicatorElement indEl, ArrayList indColl, IIndicator indicatorTemplate)
        {
            try
            {
                
                if (string.IsNullOrEmpty(indEl.IndicatorOrShare) == false)
                {
                    if (indEl.IsShare == true)
                    {
                        IDataItem di = indicatorTemplate.Parent.Parent;

                        IIndicator indShare = GetOtherShareAsIndicators(di, indEl);

                        IIndicator ind = Evaluate_FunctionOfBase(indEl, indShare, indicatorTemplate, true);

                        if (ind != null)
                            indColl.Add(ind);
                        else
                            return false;
                    }
                    else
                    {
                        IIndicator indBase = EvaluateIndicatorComposed_BaseIndicator(indEl, indicatorTemplate);
                        if (indBase != null)
                        {
                            IIndicator ind = Evaluate_FunctionOfBase(indEl, indBase, indicatorTemplate, false);

                            indColl.Add(ind);
                        }
                        else
                            return false;
                    }
                }
                else
                {
                    Debug.Assert(false, "Possible error in the composed indicator ? ");
                }
               
                return true;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error in EvaluateIndicatorComposed_Element: " + e.Message);
                return false;
            }
        }

        public static void WriteTime(string strToWrite)
        {
#if DEBUG

#if TRACE
            System.TimeSpan diff = System.DateTime.Now - IndEvaluator.lastLog;
            IndEvaluator.lastLog = System.DateTime.Now;

            string strOut = diff.TotalMilliseconds.ToString() + "(ms) ---- " + strToWrite;
            Debug.WriteLine(strOut);
#endif

#endif
        }

        public static 
        bool Evaluate_Composed_AllElements(IIndicator indTemplate, IndicatorComposed indComp, ArrayList indColl)
        {
            try
            {
                Debug.Assert(((Indicator)indTemplate).Parent.QuoteCollection != null, "I do not have share data for evaluating the indicator " + indTemplate.Name);

                indTemplate.IndicatorType = IndicatorType.composed;

                WriteTime("Before Evaluating composed elements ");

                for (int i = 0; i < indComp.IndicatorElements.Count; i++)
                {
                    IndicatorElement indElem = indComp.IndicatorElements[i];
                    bool r = IndEvaluator.EvaluateIndicatorComposed_Element(indElem, indColl, indTemplate);
                    if (r == false)
                        return false;
                }
                WriteTime("After Evaluating composed elements ");
                return true;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error in Evaluate_Composed_AllElements: " + e.Message);
                return false;
            }
            
        }

        public static bool Evaluate_Composed_DoFinal(IIndicator indTemplate, IndicatorComposed indComp)
        {
            Debug.WriteLine("After substracting lines ");
            indTemplate.NameBase = indComp.ID;
            if (indComp.IsGlobal)
            {
                indTemplate.SetPathForComposed(Indicator.StaticApplicationPath + @"\IndicatorsComposed\Results");
                indTemplate.IndicatorSubTypes = IndicatorSubTypes.Default | IndicatorSubTypes.Save | IndicatorSubTypes.IsGlobal;
            }
            indTemplate.Serialize();
            return true;
        }

        public static 
        bool Evaluate_Composed_DoWork(IIndicator indTemplate, IndicatorComposed indComp)
        {
            try
            {
                WriteTime("Composer Start");
                ArrayList indColl = new ArrayList();

                if (Evaluate_Composed_AllElements(indTemplate, indComp, indColl))
                {
                    if (IndicatorComposed_AddSubtract_AllLines(indColl, indTemplate, indComp))
                    {
                        return Evaluate_Composed_DoFinal(indTemplate, indComp);
                    }
                    return false; 
                }
                return false;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error evaluating indicator composed helper " + indTemplate.Name, e.Message);
                return false;
            }
        }
       
        static bool IndicatorComposed_AddSubtract_AllLines(ArrayList indColl, IIndicator indTemplate, IndicatorComposed indComp)
        {
            try
            {
                // add/ substract the lines
                int size = (indTemplate as Indicator).Parent.QuoteCollection.Count;

                // last one
                double[] newValues = new double[size];

                for (int i = 0; i < indColl.Count; i++)
                {
                    WriteTime("IndicatorComposed_AddSubtract_AllLines " + i.ToString());
                    IIndicator indE = indColl[i] as IIndicator;

                    IndicatorElement indEl = indComp.IndicatorElements[i];

                    // Pls. deserialize first!
                    Debug.Assert(indE.Parent.QuoteCollection.Count > 0, "SW Error - have to deserialize quotes first for: " + indE.Parent.ID);

                    bool r = IndicatorComposed_ApplySingleOperator(indEl, indE, indTemplate, newValues);
                    if (r == false)
                        return false;
                }

                IndicatorComposed_SetItems(indTemplate, newValues, size);
                WriteTime("After set items");
                return true;

            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error in IndicatorComposed_AddSubtract_AllLines: " + e.Message);
                return false;
            }
        }

        private static void IndicatorComposed_SetItems(IIndicator indTemplate, double[] newValues, int size)
        {
            ListQuotesBase qc = new ListQuotesBase();

            for (int i = 0; i < size; i++)
            {
                qc.Add(new QuoteBase(indTemplate.DataClassDates[i], newValues[i]));
            }
            indTemplate.Values = qc;
        }

        private static bool IndicatorComposed_ApplySingleOperator(IndicatorElement indicatorElement, IIndicator indicatorOfElement, IIndicator indTemplate, double[] newValues)
        {
            try
            {
                int size = (indTemplate as Indicator).Parent.QuoteCollection.Count;

                WriteTime("Apply Single operator Start");
                double valSub = 0;

                if (indicatorOfElement != null)
                {
                    for (int k = 0; k < size; k++)
                    {
                        if (indicatorElement.IsShare == true)
                        {
                            valSub = (double)indicatorOfElement.ValueOf(indTemplate.DataClassDates[k]);
                        }
                        else
                        {
                            // IND on IND
                            valSub = indicatorOfElement.Values[k].CLOSEc;
                        }


                        double valLocal = IndicatorComposed_OperatorOnValue(indicatorElement.OperatorFactor, indicatorElement.Factor, valSub);
                        newValues[k] = IndicatorComposed_OperatorOnValue(indicatorElement.OperatoR, newValues[k], valLocal);
                    }
                }
                else
                {
                    for (int k = 0; k < size; k++)
                    {
                        WriteTime("OPerator on value " + k.ToString());

                        double valLocal = IndicatorComposed_OperatorOnValue(indicatorElement.OperatoR, newValues[k], indicatorOfElement.ValuesFloat[k]);
                        newValues[k] += valLocal;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error in ApplySingleOperator : " + e.Message);
                return false;
            }
        }

        static double IndicatorComposed_OperatorOnValue(Operators op, double val1, double val2)
        {
            switch (op)
            {
                case Operators.Add:
                    return val1 + val2;
                case Operators.Subtract:
                    return val1 - val2;
                case Operators.Multiply:
                    return val1*val2;
                case Operators.Divide:
                    return val1/val2;
                default:
                    break;
            }
            return 0;
        }

        #region HelperMethods

        public static ArrayList GetBuiltIndicatorsByReflection(string path, ref ArrayList arrNames)
        {
            Type[] types = null;

            if (BuiltInIndicatorAssembly != null)
            {
                types = ReflectionClass.GetAvailableTypes(BuiltInIndicatorAssembly);
            }

            ArrayList retIndicators = new ArrayList();
            arrNames = new ArrayList();
            foreach (Type t in types)
            {
                if (t.GetInterface("IIndicator") == typeof(IIndicator))
                {
                    if (t.Name != "Indicator")
                    {
                        retIndicators.Add(t);
                        arrNames.Add(t.Name);
                    }
                }
            }

            return retIndicators;
        }

        /// Evaluates="Calculates all the indicators of an model"
        public static void Evaluates(string path, ArrayList indicatorNamesToEvaluate,
                                               IDataClass myDataClass, string indName, bool Intraday)
        {
            foreach (string indName2 in indicatorNamesToEvaluate)
            {
                IIndicator ind = new Indicator();
                ind.Parent = (IDataProvider)myDataClass;
                ind.NameBase = IOUtil.GetNameBaseFromNameWithInterval(indName2);
                ind.Interval = IOUtil.GetIntervalFromNameWithInterval(indName2);
                IIndicator ret = Indicator_XMLOrEvaluate(ind);   
            }

            return;
        }


        // okay creazted from the original method to be used also in the test project and without singleton constructs
        public static IIndicators Indicators_ComputedOfDataClass(IProgramContext MyProgramContext,
                                                            IDataClass myDataClass, bool Intraday)
        {
            ArrayList al = ((IDataProvider)myDataClass).IndicatorNames;
            Debug.Assert(al != null, "no indicator names could be found");

            if (al == null)
                return null;

            IIndicators indCalcs = new Indicators();
            foreach (string indName in al)
            {
                IIndicator ind = new Indicator();
                ind.Parent = (IDataProvider)myDataClass;
                ind.ID = indName;
                IIndicator retIndOrd = Indicator_XML_OrInstance(ind);

                if (retIndOrd != null && retIndOrd.Values.Count > 0)
                {
                    indCalcs.Add(retIndOrd);
                }
                else
                {
                    Debug.Assert(false, "Indicator is not available : " + indName);
                    return null;
                }
            }

            (myDataClass as IDataProvider).IndicatorsJustGetEm = indCalcs;
            return indCalcs;
        }

        public static IIndicators Indicators_Computed(IDataClass myDataClass)
        {
            ArrayList al = GetComputedIndicatorNamesWithIntervals(myDataClass);
            return Indicators_Computed(myDataClass as IDataProvider, al);
           
        }

        public static IIndicators Indicators_ComputedOfTradeSystems(IDataClass myDataClass)
        {
            ArrayList al = GetComputedIndicatorNamesWithIntervals(myDataClass);
            return Indicators_ComputedOfTradeSystems(myDataClass, al);

        }

        static IIndicator IndicatorInst(IIndicator ind, IIndicator indTemplate, IListQuotes qc)
        {
            try
            {
                switch (ind.IndicatorType)
                {
                    case IndicatorType.built_in_base:
                        Debug.Assert(qc != null);
                        ind = Indicator_XML_OrInstance(indTemplate);
                        break;

                    case IndicatorType.errornite:
                        Debug.Assert(qc != null);

                        if (ind.NameBase == "InterestCB")
                        {
                            ind = Indicator_XML_OrInstance(indTemplate);
                        }
                        if (ind.NameBase == "NewsYield")
                        {
                            ind = Indicator_XML_OrInstance(indTemplate);
                        }
                        break;

                    case IndicatorType.composed:
                        ind = Indicator_XML_OrInstance(indTemplate);
                        break;

                    case IndicatorType.ohlcv:
                        ind = Indicator_XML_OrInstance(indTemplate);
                        break;

                    case IndicatorType.built_in_function_of:
                        Debug.Assert(false, "This indicator should not be here ");
                        break;

                    case IndicatorType.predefined:
                        ind = Indicator_XML_OrInstance(indTemplate);
                        break;
                }
                return ind;
            }
            catch (Exception e)
            {  
                Debug.Assert(false, "Error in getting xml or instance of indicator " + ind.NameBase + "; " + e.Message);
                return null;
            }
        }
        public static IIndicators Indicators_Computed(IDataProvider myDataClass,
                                                          ArrayList computedIndicatatorNamesWithIntervals)
        {
            try
            {
                IIndicator indTemplate = new Indicator();
                indTemplate.Parent = myDataClass;

                IListQuotes qc = myDataClass.QuoteCollection;

                if (computedIndicatatorNamesWithIntervals == null)
                    return null;

                IIndicators indCalcs = new Indicators();

                foreach (string indName in computedIndicatatorNamesWithIntervals)
                {
                    string indNameNoInterval = IOUtil.GetNameBaseFromNameWithInterval(indName);
                    indTemplate.NameBase = indNameNoInterval;
                    
                    try
                    {
                        Periodicity interv = IOUtil.GetIntervalFromNameWithInterval(indName);
                        indTemplate.Interval = interv;
                    }
                    catch
                    {
                        Debug.Assert(false, "Indicator name is not valid " + indName);
                        indTemplate.Interval = Periodicity.Daily;

                    }



                    if (IndicatorsAvailableNames.Contains(indNameNoInterval))
                    {
                        IIndicator ind = Indicator_Instance(indNameNoInterval);

                        ind = IndicatorInst(ind, indTemplate, qc);

                        if (ind != null && ind.ValuesUnchecked.Count > 0)
                        {
                            indCalcs.Add(ind);
                        }
                    }
                    else
                    {
                        IIndicator ind = Indicator_Instance(indNameNoInterval);
                        if (ind != null)
                        {
                            IndicatorType t = ind.IndicatorType;
                            switch (t)
                            {
                                case IndicatorType.built_in_base:

                                    Debug.Assert(qc != null);
                                    ind = Indicator_XML_OrInstance(indTemplate);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            MessageBox.Show("This (saved) indicator is not implemented - pls. delete from disk " +
                                            indNameNoInterval);
                        }
                    }
                }
                return indCalcs;
            }
            catch(Exception e)
            {
                Debug.Assert(false, "Error in Indicators_Computed: " + e.Message);
                return null;
            }
        }


        public static IIndicators Indicators_ComputedOfTradeSystems(IDataClass myDataClass,
                                                          ArrayList computedIndicatatorNames)
        {
            IIndicator indTemplate = new Indicator();

            if (computedIndicatatorNames == null)
                return null;

            IIndicators indCalcs = new Indicators();

            foreach (string indName in computedIndicatatorNames)
            {
                indTemplate.ID = indName;


                IIndicator retIndicator = Indicator_XML_OrInstance(indTemplate);

                if (retIndicator != null && retIndicator.Values.Count > 0)
                {
                    indCalcs.Add(retIndicator);
                }
                else
                {
                    Debug.Assert(false, "Indicator is not available : " + indName);
                    return null;
                }
            }

            return indCalcs;

        }

        public static ArrayList GetSavedIndicators(IDataProvider myDataClass, string economyIndPath)
        {
            ArrayList indN = GetComputedIndicatorNamesWithIntervals(myDataClass);
            ArrayList indNEconomy = GetIndsFromPath(economyIndPath);
            for (int i = 0; i < indNEconomy.Count; i++)
            {
                indN.Add(indNEconomy[i]);
            }

            return indN;
        }
        public static ArrayList GetComputedIndicatorNamesWithIntervals(IDataProvider myDataClass)
        {

            string nameIn = null;
            if (myDataClass.Intraday)
            {
                nameIn = (myDataClass as IXMLSerializable).Path + "\\" + (myDataClass as IXMLSerializable).ID + "\\Intraday\\Indicators";
            }
            else
            {
                nameIn = (myDataClass as IXMLSerializable).Path + "\\" + (myDataClass as IXMLSerializable).ID + "\\Indicators\\";
            }

            
            return GetIndsFromPath(nameIn);
        }
        public static ArrayList GetIndsFromPath(string mypath)
        {
            ArrayList ret = new ArrayList();

            DirectoryInfo di = new DirectoryInfo(mypath);
            if (Directory.Exists(mypath) == false)
            {
                return ret;
            }
            FileInfo[] fi = di.GetFiles("*");

            for (int i = 0; i < fi.Length; i++)
            {
                FileInfo fi2 = fi[i];
                string nameShort = fi2.Name.Remove(fi2.Name.Length - 4, 4);
                ret.Add(nameShort);
            }
            return ret;
        }
        
        #endregion

        #region EvaluationHelper

        public static bool EvaluateShareType(IIndicator ind, IListQuotes sourceDate, string whichOnes)
        {
            try
            {
                ListCopy(ind.ValuesUnchecked, sourceDate, whichOnes);
                ind.IndicatorType = IndicatorType.ohlcv;
                if (whichOnes == "VOLUME")
                {
                    ind.CanShowOnChart = ShowOnChart.YScalesNotabe;
                }
                else
                {
                    ind.CanShowOnChart = ShowOnChart.Over; 
                }
                ind.Serialize();
                return true;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error evaluating share type indicator : " + ind.NameBase + "; Error is: " + e.Message);
                return false;
            }
        }
        // adapts quote to BaseQuote
        private static void ListCopy(IListQuotesBase arr, IListQuotes sourceData, string whichOnes)
        {
            int i;

            for (i = 0; i < sourceData.Count; i++)
            {
                Quote q = sourceData[i];
                double val;
                switch (whichOnes)
                {
                    case "OPEN":
                        val = q.OPENc;
                        if (val != 0)
                        {
                            arr.Add(new QuoteBase(q.DATE, val));
                        }
                        else
                        {
                            arr.Add(new QuoteBase(q.DATE, q.CLOSEc));
                        }
                        break;

                    case "CLOSE":
                        arr.Add(new QuoteBase(q.DATE, q.CLOSEc));
                        break;

                    case "HIGH":

                        val = sourceData[i].HIGH;
                        if (val != 0)
                        {
                            arr.Add(new QuoteBase(q.DATE, q.HIGH));
                        }
                        else
                        {
                            arr.Add(new QuoteBase(q.DATE, q.CLOSEc));
                        }
                        break;

                    case "LOW":

                        val = sourceData[i].LOW;
                        if (val != 0)
                        {
                            arr.Add(new QuoteBase(q.DATE, q.LOW));
                        }
                        else
                        {
                            arr.Add(new QuoteBase(q.DATE, q.CLOSEc));
                        }
                        break;

                    case "VOLUME":
                        arr.Add(new QuoteBase(q.DATE, q.VOLUME));
                        break;
                }
            }
        }
        private static void CollectionCopy(ArrayList arr, IListQuotes sourceData, string whichOnes)
        {
            int i;

            for (i = 0; i < sourceData.Count; i++)
            {
                double close = sourceData[i].CLOSEc;

                double val;
                switch (whichOnes)
                {
                    case "OPEN":
                        val = sourceData[i].OPENc;
                        if (val != 0)
                        {
                            arr.Add(val);
                        }
                        else
                        {
                            arr.Add(close);
                        }
                        break;

                    case "CLOSE":
                        arr.Add(sourceData[i].CLOSEc);
                        break;

                    case "HIGH":

                        
                        val = (sourceData[i] as IQuote).HIGH;
                        if (val != 0)
                        {
                            arr.Add(val);
                        }
                        else
                        {
                            arr.Add(close);
                        }
                        break;

                    case "LOW":

                        val = (sourceData[i] as IQuote).LOW;
                        if (val != 0)
                        {
                            arr.Add(val);
                        }
                        else
                        {
                            arr.Add(close);
                        }
                        break;

                    case "VOLUME":
                        arr.Add((sourceData[i] as IQuote).VOLUME);
                        break;

                }
            }
        }
        public static IIndicator IndicatorNew(string MyIndicatorName, IIndicator indTemplate)
        {
            DateTime MyStartTime = new DateTime(1900, 1, 1);
            string[] st = MyIndicatorName.Split(new char[] { '_' }, 100);
            string strInd = st[0].ToString(); // analysiert eine string der Art CCI_8; zu CCI
            int MyPeriod = System.Convert.ToInt32(st[st.GetLength(0) - 1].ToString());
            IIndicator indO = IndicatorNew_Helper(strInd, MyPeriod, MyStartTime, indTemplate);
            return indO;
        }
        private static IIndicator IndicatorNew_Helper(string MyIndicatorName, int MyPeriod, DateTime myStartTime, IIndicator indTemplate)
        {
            IIndicator mRetIOrd = null;

            mRetIOrd = Indicator_Instance(MyIndicatorName);

            if (mRetIOrd != null)
            {
                mRetIOrd.StartTime = myStartTime;

                mRetIOrd.SetDataFromTemplate(indTemplate);

                string indNoInter = IOUtil.GetNameBaseFromNameWithInterval(MyIndicatorName);
                mRetIOrd.NameBase = indNoInter;
            }


            return mRetIOrd;
        }

        public static bool RefreshIndicator(bool forcerefresh, ref IIndicator ind, IListQuotes sourceData)
        {
            {
                if (ind == null)
                {
                    return false;
                }

                if (forcerefresh || ind.Values == null
                   || ind.Values.Count != sourceData.Count)
                {
                    Debug.WriteLine("I have to update the saved indicator  : " + ind.Name + " for share  " + ((ind as Indicator).Parent as IXMLSerializable).ID);


                    if (ind.Recalculate() == false)
                        return false;
                }
            }

            return true;
        }


        private static bool GetStartData(IIndicator indInput, out DateTime myStartTime)
        {
            #region Localize

            myStartTime = new DateTime(1900, 1, 1);

            try
            {
                IListQuotes qc = (indInput as Indicator).Parent.QuoteCollection;

                Debug.Assert((indInput as Indicator).Parent.QuoteCollection.Count > 0,
                                    "No this.DataClassQuotes values when trying to get indicator values");

                if ((indInput as Indicator).Parent.QuoteCollection.Count < 1)
                    return false;


                myStartTime = qc[0].DATE;
                Periodicity ktype = IOUtil.GetIntervalFromNameWithInterval(indInput.Name);
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error getting start data from indicator " + e.Message);
                return false;
            }
            return true;

        #endregion
        }

        // liefert die Indicator ObjectInstance
        private static IIndicator SetOutputIndAfterInput(IIndicator indInput)
        {
            IIndicator indOutput = null;
            try
            {
                switch (indInput.IndicatorType)
                {

                    case IndicatorType.built_in_function_of:
                        indOutput = Indicator_Instance("Expectation");
                        indOutput.Parent = (indInput as Indicator).Parent;
                        indOutput.IndicatorType = IndicatorType.built_in_function_of;
                        indOutput.SetDataFromTemplate(indInput);

                        break;

                    case IndicatorType.errornite:
                        if (indInput.NameBase == "InterestCB")
                        {
                            indOutput = InterestCB.Instance;
                        }
                        if (indInput.NameBase == "NewsYield")
                        {
                            indOutput = NewsYield.Instance;
                        }
                        indOutput.Parent = (indInput as Indicator).Parent;
                        break;

                    default:
                        indOutput = Indicator_Instance(indInput.NameBase);
                        if (indOutput != null)
                        {
                          indOutput.SetDataFromTemplate(indInput);   
                        }
                        break;
                }
                return indOutput;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error setting IndOutput parameters: " + e.Message);
                return null;
            }
        }

        private static IIndicator Indicator_Evaluate(IIndicator indInput)
        {
            try
            {
                DateTime myStartTime;
                if (GetStartData(indInput, out myStartTime) == false)
                    return null;

                IIndicator indOutput = SetOutputIndAfterInput(indInput);

                if (indOutput == null)
                {
                    MessageBox.Show("Indicator name not valid: " + indInput.NameBase);
                    return null;
                }
                

                if(indOutput.Recalculate() == false)
                    return null;

                return indOutput;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error evaluating indicator " + e.Message);
                return null;
            }
        }



        public static IIndicator Indicator_XMLOrEvaluate(IIndicator indTemplate)
        {
            IIndicator indInst = Indicator_XML_OrInstance(indTemplate);

            if (indInst == null)
            {
                MessageBox.Show("SW Error - no instance could be created for: " + indTemplate.ID);
                return null;
            }
            if (indInst.ValuesUnchecked.Count < 1)
            {
                indInst = Indicator_Evaluate(indInst);
            }


            return indInst;
        }
        
        private static IIndicator Indicator_Instance(IIndicator indInput)
        {
            DateTime myStartTime;
            GetStartData(indInput, out myStartTime);

            IIndicator indOutput = null;

            if (indInput.NameBase == "InterestCB")
            {
                indOutput = InterestCB.Instance;
            }
            else 
            {
                if (indInput.NameBase == "NewsYield")
                {
                    indOutput = NewsYield.Instance;
                }
                else
                {
                    indOutput = Indicator_Instance(indInput.NameBase);
                }
            }

            if (indOutput == null)
                return null;

            indOutput.Parent = (indInput as Indicator).Parent;
            indOutput.Interval = indInput.Interval;

            indOutput.ID = indInput.ID;

            return indOutput;

        }

        // deserialize - hich replaces all parameters of indInstance
        private static IIndicator Deser(IIndicator indInstance)
        {
            IIndicator ind = null;
            object obj = indInstance.DeSerialize();
            if (obj == null)
            {
                Debug.WriteLine("Could not deserialize " + indInstance.Name);
                return indInstance;
            }
            ind = obj as Indicator;
            ind.Parent = indInstance.Parent;
            
            return ind;
        }

        private static IIndicator Indicator_XML_OrInstance(IIndicator indInput)
        {
            try
            {
                IIndicator indInst = Indicator_Instance(indInput);

                IIndicator ret = null;

                if (indInst != null)
                {
                    switch (indInst.IndicatorType)
                    {
                        case IndicatorType.built_in_base:
                            return Deser(indInst);

                        case IndicatorType.errornite:
                            return Deser(indInst);

                        case IndicatorType.composed:
                            ret = Indicator_Composed_XML_OrInstance(indInst);
                            if (ret != null)
                            {
                                ret.Parent = indInput.Parent;
                                return ret;
                            }
                            return null;

                        case IndicatorType.ohlcv:
                            ret = Indicator_Composed_XML_OrInstance(indInst);
                            if (ret != null)
                            {
                                ret.Parent = indInput.Parent;
                                return ret;
                            }
                            return indInst;

                        case IndicatorType.built_in_function_of:
                            Debug.Assert(false, "This indicator should not be here ");
                            if (indInst != null)
                            {
                                return indInst;
                            }
                            break;

                        case IndicatorType.predefined:
                            Debug.Assert(false, "This indicator should not be here ");

                            if (indInst != null)
                            {
                                return indInst;
                            }
                            break;
                    }
                }
                else
                {
                    return null;
                }

                return null;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error getting the indicator from xml", e.Message);
                return null;
            }
        }

        public static IIndicators IndicatorsForDataClass(IProgramContext MyProgramContext, IDataClass myDataClass,  bool Intraday)
        {
            IIndicator indTemplate = new Indicator();
            indTemplate.Parent = myDataClass;
            

            ArrayList configIndicatorNames = null;

            if (Intraday == true)
            {
                configIndicatorNames = (myDataClass as IDataProvider).IndicatorIntradayNames;
            }
            else
            {
                configIndicatorNames = (myDataClass as IDataProvider).IndicatorNames;
            }

            Debug.Assert(configIndicatorNames != null, "no configured indicator names could be found");

            if (configIndicatorNames == null)
                return null;

            IIndicators indCollExist = new Indicators();
            foreach (string indName in configIndicatorNames)
            {
                indTemplate.ID = indName;

                IIndicator ret = Indicator_XML_OrInstance(indTemplate);

                if (ret != null && ret.Values.Count > 0)
                {
                    indCollExist.Add(ret);
                    continue;
                }

                IListQuotes qc = null;

                qc = (myDataClass as IDataProvider).QuoteCollection;

                IIndicator indEim = new Indicator();
                if (ret != null)
                {
                    ret.NameBase = IOUtil.GetNameBaseFromNameWithInterval(ret.Name);
                    ret.Interval = IOUtil.GetIntervalFromNameWithInterval(ret.Name);

                    ret.Parent = indTemplate.Parent;

                    ret.IndicatorType = IndicatorType.built_in_base;
                    ret.IndicatorSubTypes = IndicatorSubTypes.Default;
                }
                ret = Indicator_Evaluate(ret);
                

                if (ret != null )
                {
                    indCollExist.Add(ret);
                    continue;
                }

                indTemplate.NameBase = IOUtil.GetNameBaseFromNameWithInterval(indName);
                indTemplate.Interval = IOUtil.GetIntervalFromNameWithInterval(indName);


                ret = Indicator_XMLOrEvaluate(indTemplate);
                if (ret != null)
                {
                    indCollExist.Add(ret);
                    continue;
                }

                Debug.Assert(false, "Indicator could not be calculated : " + indName);
            }
            if (Intraday == true)
            {
                (myDataClass as IDataProvider).IndicatorsIntraday = indCollExist;
            }
            else
            {
                (myDataClass as IDataProvider).IndicatorsJustGetEm = indCollExist;
            }
            return indCollExist;
        }
        #endregion
    }
}
