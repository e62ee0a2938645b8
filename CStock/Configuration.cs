/*
 * Holds the program-wide settings: stop rules, chart and intraday options, program mode, and the
 * Dates and Directories objects from which the asset and deposit collections take their load
 * paths. The constructor takes the base path from ProgramContext.Instance, then SetNewPath builds
 * fresh Dates and Directories for it and restores defaults, so the context must exist first.
 * Properties marked XmlIgnore stay out of XML serialization, while
 * IndicatorsToShowOnChartSerialized carries the chart indicator list as a string array. Some
 * setters call RaiseObjectChangedEvent so listeners can react to chart and intraday changes.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using CUtil;

namespace CStock
{
    /// <summary>
    /// Configuration must be first Serialized in ProgramContext
    /// </summary>
    public class Configuration : StockObjectBase, IConfiguration
    {
        #region private Parameters
        private const string DefaultConfigurationFileName = "StockGraphOptions.Xml";
        private const string DefaultXmlNodeNameRoot = "StockGraphConfiguration";
        private const string DefaultXmlNodeNameDateStart = "GraphDateStart";
        private const string DefaultXmlNodeNameDateEnd = "GraphDateEnd";

        /// <summary>
        /// Both are replaced by SetNewPath, so references taken earlier keep pointing at the
        /// previous objects.
        /// </summary>
        private Directories directories;
        private Dates dates;
        private bool showTradeEventsOnChart;
        private bool webUpdate_Only200;
        private int chartInterval;
        private bool terminateAction;
        private ProgramModes programMode;
        private bool showIndicatorsToShowOnChart;
        private bool tradeShortSellAllowed;
		private bool tradeStopLoss;
		private bool tradeStopWin;
		private int stopLossPercentage;
		private int stopWinPercentage;
        private bool showTradeSystemIndicator;
        private DateTime lastQuoteUpdate;
        // String not serialized
        private String webUpdateFileName;
        private Boolean tradeShortSellOtherFile;
        private Int32 intradayDataSaveInterval;
        private Boolean intradayModus;
        private Boolean futuresTrade;
        private Int32 tradeStopWinLossDynamicPercentage;
        private Boolean tradeStopWinLossDynamic;
        /// <summary>
        /// Holds the chart indicator entries; IndicatorsToShowOnChartSerialized reads and writes
        /// this list as String[].
        /// </summary>
        private ArrayList indicatorsOnChart;
        // not Serialized
        private ArrayList indicatorsIntradayOnChart;

        private TradeMoneyType tradeMoneyType;
        #endregion

        #region Properties

        public Configuration()
        {
            // The path must come from the context before SetNewPath builds Directories from it.
            ResetPathFromConfiguration();

            // Hint: Setting the Path Propterty initializes programfiles and directories
            SetNewPath(path);

            // setting iD for Serialize
            iD = "Configuration";
            webUpdate_Only200 = false;

            // Both lists start empty rather than null, so the serialized-array getter works at
            // once.
            indicatorsOnChart = new ArrayList();
            indicatorsIntradayOnChart = new ArrayList();
            programMode = ProgramModes.DEPOT;
            tradeMoneyType = TradeMoneyType.SECUTIRITYTYPE_MONEY;
        }

        /// <summary>
        /// Replaces dates and directories with new objects for newPath and resets only the values
        /// in DefaultRest. Other flags, such as the stop switches and chart options, keep their
        /// values. The result is DefaultRest's, which is false only if one of its assignments
        /// throws.
        /// </summary>
        public bool SetNewPath(string newPath)
        {
			path = newPath;  
            dates = new Dates();
            directories = new Directories(path);
            
			// Init with Default Values
			dates.Defaults();
			return DefaultRest();
        }
        bool DefaultRest()
        {
            try
            {
                 // Stop percentages 0, save interval 300, web update file Quotes.zip and intraday
                 // mode off are the values every path change starts from.
                 stopLossPercentage = 0;
                 stopWinPercentage = 0;
                 intradayDataSaveInterval = 300;
                 WebUpdateFileName = "Quotes.zip";
                 intradayModus = false;
            }
            catch(Exception e)
            {
                Debug.Assert(false, "Configuration - Error initilizing Configuration: ", e.Message);
                return false;
            }
            return true;
        }
        public override bool ResetPathFromConfiguration()
        {
            ProgramContext pci = ProgramContext.Instance;
            Debug.Assert(pci != null, "Initialize ProgramContext first ...");
            if (pci != null)
                path = (ProgramContext.Instance as XMLSerializable).Path;

            return true;
        }

        public Dates Dates
        {
            get
            {
                return dates;
            }
            set
            {
                dates = value;
            }
        }
        public Directories Directories
        {
            get
            {
                return directories;
            }
            set
            {
                directories = value;
            }
        }
        /// <summary>
        /// SetNewPath sets this to 300, and no range is checked on assignment.
        /// </summary>
        public Int32 IntradayDataSaveInterval
        {
            get 
            {
                return intradayDataSaveInterval;
            }
            set
            {
                intradayDataSaveInterval = value;
            }
        }
        public TradeMoneyType TradeMoneyType
        {
            get
            {
                return tradeMoneyType;
            }
            set
            {
                tradeMoneyType = value;
            }
        }
        /// <summary>
        /// This is a run-time flag only; XmlIgnore keeps it out of the XML form.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool TerminateAction
        {
            get 
            { 
                return terminateAction; 
            }
            set 
            {
                terminateAction = value; 
            }
        }

        public bool ShowTradeEventsOnChart
        {
            get 
            {
                return showTradeEventsOnChart;
            }
            set
            {
                showTradeEventsOnChart = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool ShowTradeSystemIndicator
        {
            get
            {
                return showTradeSystemIndicator;
            }
            set
            {
                showTradeSystemIndicator = value;
            }
        }
        /// <summary>
        /// Backed by showIndicatorsToShowOnChart; the property and field names differ.
        /// </summary>
        public Boolean IntradayIndicators
        {
            get
            {
                return showIndicatorsToShowOnChart;
            }
            set
            {
                showIndicatorsToShowOnChart = value;
            }
        }
        public int ChartInterval
        {
            get 
            {
                return chartInterval;
            }
            set 
            {          
                // First call base event handling
                RaiseObjectChangedEvent(this, "ChartInterval", chartInterval, value); 
				// The event gets the old value because it is raised before the field changes, e.g.
				// going from 5 to 10 passes 5 and 10.
				chartInterval = value; 
            }
        }
        public String[] IndicatorsToShowOnChartSerialized
        {
            // ToArray(typeof(String)) throws InvalidCastException if a non-string entry was added
            // through IndicatorsToShowOnChart.
            get
            {
                // th array list indicatorsOnChart will be filled during load
                return (String[])indicatorsOnChart.ToArray(typeof(String));
            }
            set
            {
                // The setter clears the list and copies each string in, keeping the same list
                // object; a null array throws at value.Length.
                indicatorsOnChart.Clear();
                for (int idxo = 0; idxo < value.Length; idxo++)
                {
                    indicatorsOnChart.Add(value[idxo]);
                }
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public ArrayList IndicatorsIntradayOnChart
        {
            get
            {
                return indicatorsIntradayOnChart;
            }
            set
            {
                indicatorsIntradayOnChart = value;
            }
        }
        /// <summary>
        /// Exposes the same ArrayList that IndicatorsToShowOnChartSerialized reads, so assigning a
        /// new list here changes what is serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ArrayList IndicatorsToShowOnChart
        {
            get
            {
                return indicatorsOnChart;
            }
            set
            {
                indicatorsOnChart = value;
            }
        }
        public Boolean IntradayModus
        {
            get
            {
                return intradayModus;
            }
            set
            {
                intradayModus = value;
                // The event is raised after the field is assigned, so its old-value and new-value
                // arguments are both the new setting.
                RaiseObjectChangedEvent(this, "Intraday", intradayModus, value); 
            }
        }
        /// <summary>
        /// Writes the same field as IntradayModus but raises no event, so listeners are not
        /// notified.
        /// </summary>
        public Boolean IntradayModusSilent
        {
            get
            {
                return intradayModus;
            }
            set
            {
                intradayModus = value;
            }
        }
        public Boolean FuturesTrade
        {
            get
            {
                return futuresTrade;
            }
            set
            {
                futuresTrade = value;
            }
        }
        public Boolean WebUpdate_Only200
        {
            get 
            {
                return webUpdate_Only200;
            }
            set 
            {
                webUpdate_Only200 = value;
            }
        }
        /// <summary>
        /// Not part of the XML form; it starts as DEPOT from the constructor.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ProgramModes ProgramMode
        {
            get 
            {
                return programMode;
            }
            set 
            {
                programMode = value;
            }
        }
        /// <summary>
        /// The getter always returns false. Any assignment, true or false, raises a ChartChanged
        /// event with null as the old value and true as the new one.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ChartChanged
        {
            get 
            {
                return false;
            }
            set 
            {
                RaiseObjectChangedEvent(this, "ChartChanged", null, true); 
            }
        }
        
        public bool TradeShortSellAllowed
        {
            get 
            {
                return tradeShortSellAllowed; 
            }
            set 
            {
                tradeShortSellAllowed = value; 
            }
        }

        public bool TradeShortSellOtherFile
        {
            get 
            {
                return tradeShortSellOtherFile; 
            }
            set 
            {
                tradeShortSellOtherFile = value; 
            }
        }
        public bool TradeStopLoss
        {
            get 
            {
                return tradeStopLoss; 
            }
            set 
            {
                tradeStopLoss = value; 
            }
        }
        public bool TradeStopWin
        {
            get 
            {
                return tradeStopWin; 
            }
            set 
            {
                tradeStopWin = value; 
            }
        }
        /// <summary>
        /// Backed by tradeStopWinLossDynamic; TradeStopLossDynamicPercentage likewise uses
        /// tradeStopWinLossDynamicPercentage.
        /// </summary>
        public bool TradeStopLossDynamic
        {
            get 
            {
                return tradeStopWinLossDynamic; 
            }
            set 
            {
                tradeStopWinLossDynamic = value; 
            }
        }
        public Int32 TradeStopLossDynamicPercentage
        {
            get 
            {
                return tradeStopWinLossDynamicPercentage; 
            }
            set 
            {
                tradeStopWinLossDynamicPercentage = value; 
            }
        }
        /// <summary>
        /// Maps to stopLossPercentage, which SetNewPath resets to 0; TradeStopWinPercentage does
        /// the same with stopWinPercentage.
        /// </summary>
        public int TradeStopLossPercentage
        {
            get 
            {
                return stopLossPercentage; 
            }
            set 
            {
                stopLossPercentage = value; 
            }
        }
        public int TradeStopWinPercentage
        {
            get 
            {
                return stopWinPercentage; 
            }
            set 
            {
                stopWinPercentage = value; 
            }
        }
        public DateTime LastQuoteUpdate
        {
            get
            {
                return lastQuoteUpdate; 
            }
            set 
            {
                lastQuoteUpdate = value; 
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public String WebUpdateFileName
        {
            get
            {
                return webUpdateFileName;
            }
            // SetNewPath puts Quotes.zip back here on every path change.
            set
            {
                webUpdateFileName = value;
            }
        }
        #endregion
    }
}
