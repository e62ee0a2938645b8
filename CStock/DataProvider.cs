/*
 * Keeps a security's price history in two forms that are rebuilt from each other on demand: a list
 * of quote objects and seven index-aligned series (time, open, close, high, low, change, volume).
 * Reading the quote list while it is empty rebuilds it from the series, and reading any series
 * while the time series is empty fills all of them from the quote list. Deserialization reads the
 * stored quotes and then refills the series from them. On top of this data the class loads, caches
 * and recalculates indicators through an external evaluator, using the names of saved indicator
 * files, and creates an intraday companion object on first use. It also offers date-to-index
 * searches, a date-window slice for charts, and deletion of the stored files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using CIndicators;
using CUtil;

namespace CStock {
    /// <summary>
    /// Derived classes can override CheckQuoteCollection to change how the series are filled when
    /// they are first read while empty.
    /// </summary>
    public abstract class DataProvider : StockObjectBase, IDataProvider {
        #region private Variables not ascii sorted

        protected string intradayDateFileRead;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Picks the "Intraday" or "Daily" subfolder when saved indicator names are listed, and is
        /// what the Intraday property returns.
        /// </summary>
        protected bool b = false;
        protected IQuote lastTradedQuote = new Quote();

        /// <summary>
        /// Quote list that mirrors the series below; either side may be empty and is rebuilt from
        /// the other when it is read.
        /// </summary>
        [XmlIgnore] protected IListQuotes oHLC;

        // OHLC Object High, Low, Open, Close
        protected int totalNumberOverall;

        /// <summary>
        /// The seven series fields are parallel lists: entry i of each belongs to the same quote,
        /// so every method that appends adds one item to all seven.
        /// </summary>
        protected IList<double> seriesClose;

        protected IList<double> seriesOpen;
        protected IList<DateTime> seriesTime;
        protected IList<double> seriesHigh;
        protected IList<double> seriesLow;
        protected IList<double> seriesChange;
        protected IList<long> seriesVolume;

        protected ArrayList indicatorNames;
        protected ArrayList indicatorIntradayNames;

        /// <summary>
        /// Working indicator set; several properties below overwrite it, and it may become null
        /// when a computation finds nothing.
        /// </summary>
        protected IIndicators indicators; // Computed IIndicators
        protected IIndicators indicatorsIntraday;

        protected ITradeStep tradeStepUser;

        protected IIndicator tradeSystemIndicator;

        protected IDataClassIntraday dataClassIntraday;

        /// <summary>
        /// A fresh instance has an empty indicator set, an empty quote list owned by this provider
        /// and seven empty series, so none of the series getters meet a null list.
        /// </summary>
        public DataProvider() {
            indicators = new Indicators();
            oHLC = new ListQuotes();

            ResetCollections();
        }

        /// <summary>
        /// Has the same end state as ResetCollections: the quote list and all series are replaced
        /// by new empty lists.
        /// </summary>
        protected void ReinitializeStockData() {
            oHLC = null;
            SetNewCollections();
        }

        protected void SetNewCollections() {
            oHLC = new ListQuotes(this);
            seriesClose = new List<double>();
            seriesTime = new List<DateTime>();
            seriesHigh = new List<double>();
            seriesLow = new List<double>();
            seriesOpen = new List<double>();
            seriesChange = new List<double>();
            seriesVolume = new List<long>();
        }

        /// <summary>
        /// After this call the series getters, QuoteCurrent's neighbours and the index searches
        /// dereference null lists and throw until ResetCollections or SetNewCollections runs again.
        /// </summary>
        protected void DeleteAllCollections() {
            oHLC = null;
            seriesClose = null;
            seriesTime = null;
            seriesHigh = null;
            seriesLow = null;
            seriesOpen = null;
            seriesChange = null;
            seriesVolume = null;
            seriesTime = null;
        }

        #endregion

        #region Public Methods andProperties

        public Quote[] QuoteCollectionArray {
            get {
                // Yields null unless the quote list is a non-empty List<Quote>; any other
                // IListQuotes implementation also gives null.
                var list = QuoteCollection as List<Quote>;
                return list != null ? list.Count > 0 ? list.ToArray() : null : null;
            }

            set {
                // The setter only fills the series; the quote list is left empty by
                // ResetCollections and is rebuilt from the series on the next QuoteCollection
                // read. A null array throws at value.Length.
                ResetCollections();
                for (int i = 0; i < value.Length; i++) {
					IQuote q = value[i];
					seriesTime.Add(q.DATE);
					seriesOpen.Add(q.OPENc);
					seriesClose.Add(q.CLOSEc);
					seriesHigh.Add(q.HIGH);
					seriesLow.Add(q.LOW);
					seriesChange.Add(q.Change);
					seriesVolume.Add(q.VOLUME);
				}
			} // Set
		}

        public static bool DeSerialize(IDataProvider myDataClass, bool intraday) {
            // A null provider gives false, after a debug assertion.
            if (myDataClass == null) {
                Debug.Assert(myDataClass != null, "DataClass = null, no data can be read");
                return false;
            }

            if (intraday) {
                Debug.Assert(false, "Not yet consistent implemented");
                // The intraday path reads the intraday companion instead of the daily quotes.
                return myDataClass.DeSerialize_IntradayPart();
            }
            // The provider itself is passed as the target, so the override below sees o == this
            // and refills its series.
            object o = myDataClass;
            return ((IXMLSerializable) myDataClass).DeSerialize(ref o);
        }

        /// <summary>
        /// Reads the stored data into a new object handed back through o. Where o is this data
        /// provider (or null), as its callers pass it, this one takes the quotes read as well.
        /// </summary>
        public override bool DeSerialize(ref object o) {
            // The incoming target is saved first because base.DeSerialize may replace o with the
            // object it has read.
            object self = o;
            if (!base.DeSerialize(ref o)) return false;
            if (self == null || self == this) {
                // Clears the existing series so that SetSeriesFromQuoteCollection, which only
                // fills while the time series is empty, copies the freshly read quotes.
                ResetCollections();
                SetSeriesFromQuoteCollection(((IDataProvider) o).QuoteCollection);
            }
            return true;
        }

        public double QuoteCurrent {
            get {
                // Returns the last close, or -10000 when there are no closes or the close series
                // is null.
                if (seriesClose != null && seriesClose.Count > 0) {
                    return seriesClose[seriesClose.Count - 1];
                }
                return -10000;
            }
        }

        protected virtual void CheckQuoteCollection() {
            SetSeriesFromQuoteCollection(QuoteCollection);
        }

        /// <summary>
        /// Returns true only when the time series has entries; the rebuild itself does nothing if
        /// the quote list is already non-empty.
        /// </summary>
        protected bool RefreshOHLC() {
            if (seriesTime != null && seriesTime.Count > 0) {
                CreateQuoteCollectionFromDataSeries();
                return true;
            }
            return false;
        }

		/// <summary>
		/// HighPrices
		/// </summary>
		[XmlIgnore]
        public IList<double> SeriesHigh {
            get {
                // Each series getter works the same way: while the time series is empty, it first
                // fills all seven series from the quote list, so its emptiness stands for all of
                // them.
                if (seriesTime.Count == 0) CheckQuoteCollection();
                return seriesHigh;
            }
            set { seriesHigh = value; }
        }

		/// <summary>
		/// LowPrices
		/// </summary>
		[XmlIgnore]
        public IList<double> SeriesLow {
            get {
                if (seriesTime.Count == 0) CheckQuoteCollection();
                return seriesLow;
            }
            set { seriesLow = value; }
        }

		/// <summary>
		/// Date
		/// </summary>
		[XmlIgnore]
        public IList<DateTime> SeriesTime {
            get {
                if (seriesTime.Count == 0) CheckQuoteCollection();
                return seriesTime;
            }
            set { seriesTime = value; }
        }

		/// <summary> OpenPrices
		/// </summary>
		[XmlIgnore]
        public IList<double> SeriesOpen {
            get {
                if (seriesTime.Count == 0) CheckQuoteCollection();
                return seriesOpen;
            }
            set { seriesOpen = value; }
        }

		/// <summary>
		///  ClosingPrices
		/// </summary>
		[XmlIgnore]
        public IList<double> SeriesClose {
            get {
                if (seriesTime.Count == 0)
                    CheckQuoteCollection();
                return seriesClose;
            }
            set { seriesClose = value; }
        }

		/// <summary>
		/// List of price changes
		/// </summary>
		[XmlIgnore]
        public IList<double> SeriesChange {
            get {
                if (seriesTime.Count == 0) CheckQuoteCollection();
                return seriesChange;
            }
            set { seriesChange = value; }
        }

		/// <summary>
		/// List of volumes
		/// </summary>
		[XmlIgnore]
        public IList<long> SeriesVolume {
            get {
                if (seriesTime.Count == 0) CheckQuoteCollection();
                return seriesVolume;
            }
            set { seriesVolume = value; }
        }

        public IListQuotes QuotesChart(IConfiguration config) {
            IListQuotes ohlc;
            // In intraday mode the quotes come from the intraday companion; this needs the
            // provider to also implement IDataClassDaily, otherwise datC is null and the next line
            // throws.
            if (config.IntradayModus) {
                var datC = this as IDataClassDaily;
                Debug.Assert(datC != null, "Software error : dataClass Intraday conversion");
                ohlc = datC.DataClassIntraday.QuoteCollection;
                return ohlc;
            }
            ohlc = QuoteCollection;
            if (ohlc == null || ohlc.Count <= 0) return ohlc;

            if (config.IntradayModus) {
                return ohlc;
            }

            // Academic mode charts the whole history without a date window.
            if (ProgramContext.Instance.Configuration.ProgramMode == ProgramModes.Academic) {
                return ohlc;
            }

            //Trader program mode
            DateTime dtMin = config.Dates.DateMinChartSilent;
            DateTime dtMax = config.Dates.DateMaxChartCurrent;
            // The slice runs from the index of the minimum chart date to the index of the maximum
            // chart date, inclusive. A negative index for the start falls back to 0 and one for
            // the end falls back to the last quote. Example: 10 quotes, minimum date at index 3,
            // maximum date not found, gives indices 3 to 9, so 7 quotes. If the start index lies
            // after the end index, the result is empty.
            int indexMax = ohlc.IndexOf(dtMin);
            if (indexMax < 0)
                indexMax = 0;
            int indexMin = ohlc.IndexOf(dtMax);
            if (indexMin < 0)
                indexMin = ohlc.Count - 1;
            var listOHLC = new ListQuotes(this);

            for (int i = indexMax; i <= indexMin; i++) {
                listOHLC.Add((IQuote) ohlc[i]);
            }
            return listOHLC;
        }

		#region OHLC

		/// <summary>
		/// OHLC collection of quotes
		/// </summary>
		[XmlIgnore]
        public IListQuotes QuoteCollection {
            get {
                try {
                    // Lazy rebuild: an empty or null quote list is refilled from the series when
                    // the time series has entries.
                    if (oHLC == null || oHLC.Count <= 0) {
                        if (RefreshOHLC()) return oHLC;
                    }
                    return oHLC;
                }
                catch (Exception e) {
                    // Any exception during the rebuild is reported by a debug assertion, and
                    // whatever the field holds is returned.
                    Debug.Assert(false, "Error getting quotes for " + Name, e.Message);
                    return oHLC;
                }
            }
            set { oHLC = value; }
        }

        #endregion

        #region Methods

        public bool SetSeriesFromQuoteCollection(IListQuotes quColl) {
            // Fills the series only while the time series is empty; otherwise it changes nothing.
            // It returns true in every case that does not throw.
            if (seriesTime.Count == 0) {
                // ResetCollections also swaps the quote list field for a new empty list. quColl
                // still refers to the list passed in, so the copy works, but afterwards the field
                // is empty and is rebuilt from the series on the next QuoteCollection read.
                ResetCollections();
                // A null quColl throws here, after the collections have already been reset.
                for (int i = 0; i < quColl.Count; i++) {
                    IQuote q = quColl[i];
                    seriesTime.Add(q.DATE);
                    seriesOpen.Add(q.OPENc);
                    seriesClose.Add(q.CLOSEc);
                    seriesHigh.Add(q.HIGH);
                    seriesLow.Add(q.LOW);
                    seriesChange.Add(q.Change);
                    seriesVolume.Add(q.VOLUME);
                }
            }
            return true;
        }

        protected void ResetCollections() {
            oHLC = new ListQuotes(this);
            seriesTime = new List<DateTime>();
            seriesOpen = new List<double>();
            seriesClose = new List<double>();
            seriesHigh = new List<double>();
            seriesLow = new List<double>();
            seriesChange = new List<double>();
            seriesVolume = new List<long>();
        }

        #endregion

        public int IndexOf(DateTime dt) {
            int index = -1;
            // find index in oHLC.DateTimeValues
            for (index = oHLC.Count - 1; index > -1; index--) {
                if (oHLC[index].DATE == dt) {
                    return index;
                }
            }
            return index;
        }
        protected static int IndexFindGreaterThan(DateTime dt, IListQuotes qc) {
            int index = -1;
            // find index in oHLC.DateTimeValues
            for (index = 0; index < qc.Count; index++) {
                if (qc[index].DATE >= dt) {
                    return index;
                }
            }
            return index;
        }

        public int IndexFindGreaterThan(DateTime dt) {
            return IndexFindGreaterThan(dt, oHLC);
        }

        public int IndexFindSmallerThanStartEnd(DateTime dt) {
            return IndexFindSmallerThanStartEnd(dt, oHLC);
        }
        protected static int IndexFindSmallerThanStartEnd(DateTime dt, IListQuotes qc) {
            int index = -1;
            // find index in oHLC.DateTimeValues
            for (index = qc.Count - 1; index > -1; index--) {
                if (qc[index].DATE <= dt) {
                    return index;
                }
            }
            return index;
        }

        public DateTime DateOf(int index) {
            return DateOf(index, oHLC);
        }

        protected static DateTime DateOf(int index, IListQuotes qc) {
            // An empty list yields 1 January 1900. Otherwise the index is passed to the list
            // without a range check.
            if (qc.Count > 0) {
                return qc[index].DATE;
            }
            return new DateTime(1900, 1, 1);
        }

        protected void CheckIntradayQuoteCollection() {
            // Only acts when the series were nulled, for example by DeleteAllCollections, and
            // reloads the intraday companion.
            if (seriesTime == null) {
                DeSerialize_IntradayPart();
            }
        }

        /// <summary>
        /// Appends to all seven series together, which keeps them index-aligned.
        /// </summary>
        protected void AddSingleQuoteToSeries(IQuote q) {
            seriesOpen.Add(q.OPENc);
            seriesClose.Add(q.CLOSEc);
            seriesHigh.Add(q.HIGH);
            seriesLow.Add(q.LOW);
            seriesTime.Add(q.DATE);
            seriesChange.Add(q.Change);
            seriesVolume.Add(q.VOLUME);
        }

		/// <summary>
		/// Create the series out of OHLC
		/// - access the double Series 
		/// - makes only a copy of references to QuoteCollection
		/// - need to be updated after OHLC changes, i.e. DeSerialize?
		/// </summary>
		protected void CreateSeries_FromQuoteCollection() {
			// SetNewCollections replaces the quote list field as well as the series before oHLC is
			// tested below.
			SetNewCollections();

            if (oHLC == null || oHLC.Count == 0) {
                return;
            }
            for (int i = 0; i < oHLC.Count; i++) {
				IQuote q = oHLC[i];
				AddSingleQuoteToSeries(q);
			}
		}

        protected void CreateQuoteCollectionFromDataSeries() {
            // An existing non-empty quote list is kept as is, so the rebuild never duplicates
            // quotes.
            if (oHLC != null && oHLC.Count != 0) {
                return; // not worth 
            }
            IList<DateTime> times = seriesTime;
            if (times == null) {
                return;
            }
            for (int i = 0; i < times.Count; i++) {
                IQuote q = new Quote();

                // Each field is set only if its series reaches index i. With 3 times but only 2
                // volumes, the third quote keeps the volume a new Quote starts with.
                if (seriesClose.Count > i) q.CLOSEc = seriesClose[i];
                if (seriesTime.Count > i) q.DATE = seriesTime[i];
                if (seriesOpen.Count > i) q.OPENc = seriesOpen[i];
                if (seriesHigh.Count > i) q.HIGH = seriesHigh[i];
                if (seriesLow.Count > i) q.LOW = seriesLow[i];
                if (seriesChange.Count > i) q.Change = seriesChange[i];
                if (seriesVolume.Count > i) q.VOLUME = seriesVolume[i];

                oHLC.Add(q);
            }
        }

		/// <summary>
		/// Creates the quote collection from data series intraday.
		/// </summary>
		protected void CreateQuoteCollectionFromDataSeries_Intraday()
		{
            // Same guards as the daily rebuild, but only close, open and date are copied.
            if (oHLC != null && oHLC.Count != 0) {
                return; // not worth 
            }
            IList<DateTime> times = seriesTime; // copy reference
            if (times == null) {
                return;
            }
            for (int i = 0; i < times.Count; i++) {
                IQuote q = new Quote();
                // These indexes have no length check, so the close and open series must be at
                // least as long as the time series or this throws.
                q.CLOSEc = seriesClose[i];
                q.OPENc = seriesOpen[i];
                q.DATE = seriesTime[i];
                oHLC.Add(q);
            }
        }

		public bool Intraday {
            get { return b; }
        }

		#region Serialization

        /// <summary>
		/// DeSerializes intraday data, call only if ?
		/// </summary>
		/// <returns></returns>
        public bool DeSerialize_IntradayPart() {
            // The existing dataClassIntraday (made on demand by the property) reads the stored
            // data into the new instance. Only on success is the field replaced and re-parented
            // to this provider.
            var datMyIntra = new DataClassIntraday(this);
            // The new instance takes this provider's parent before it is read.
            datMyIntra.Parent = (IDataItem) parent;

            object o = datMyIntra;
            // Returns false and leaves the current intraday object in place when the read fails.
            if (((IXMLSerializable) DataClassIntraday).DeSerialize(ref o)) {
                dataClassIntraday = o as DataClassIntraday;
                dataClassIntraday.ResetParent(this);
            }
            else return false;

    		return true;
        }

		#endregion

        public IDataProvider Clone() {
            // A shallow copy: the clone shares the same quote list, series and indicator
            // collections with this instance, so changes to those lists show in both.
            return MemberwiseClone() as IDataProvider;
        }

		/// <summary>
		/// Sortors by name
		/// </summary>
		/// <param name="compareObject"></param>
		/// <returns></returns>
        public int CompareTo(object compareObject) {
            // Orders by Name. The argument must be a DataClass, or the cast throws, and a null
            // Name on this instance throws here.
            return ToString().CompareTo(((DataClass) compareObject).ToString());
        }

        public override string ToString() {
            return Name;
        }

        public override int GetHashCode() {
            // Hashes only the ID, so two providers with the same ID hash alike whatever their
            // names.
            return ("DataClass" + ID).GetHashCode();
        }

        public override bool Delete() {
            try {
                // Removes both the provider's XML file and its folder of the same ID with all
                // contents. File.Delete does not complain about a missing file, but a missing
                // folder makes Directory.Delete throw, so the result can be false after the file
                // is already gone.
                string s = path + "\\" + iD + ".xml";
                File.Delete(s);
                string d = path + "\\" + iD;
                Directory.Delete(d, true); // recursive
                return true;
            }
            catch (Exception e) {
                Debug.Assert(false, "Error deleting " + iD + "; " + e.Message);
                return false;
            }
        }

        [XmlIgnore]
        public IDataItem Parent {
            // Gives null when the stored parent is not an IDataItem.
            get { return parent as IDataItem; }
            set { parent = value; }
        }

        public int TotalNumberOverall {
            get { return totalNumberOverall; }
            set { totalNumberOverall = value; }
        }

        /// <summary>
		///  list of names of computed indicators
		/// </summary>
		[Browsable(false), XmlIgnore]
        public ArrayList IndicatorNames {
            get {
                // Loaded once from the saved indicator files. A null result, when the folder is
                // missing, is read again on the next call.
                if (indicatorNames == null) {
                    indicatorNames = Get_Indicators_Calculated_Names();
                }
                return indicatorNames;
            }
            set { indicatorNames = value; }
        }

		/// <summary>
		///  list of names of computed indicators
		/// </summary>
		[Browsable(false), XmlIgnore]
        public ArrayList IndicatorIntradayNames {
            get {
                if (indicatorIntradayNames == null) {
                    // Uses the same listing as IndicatorNames, so the folder it reads is chosen by
                    // the b field and not by this property.
                    indicatorIntradayNames = Get_Indicators_Calculated_Names();
                }
                return indicatorIntradayNames;
            }
            set { indicatorIntradayNames = value; }
        }

		[XmlIgnore]
        public IIndicators IndicatorsChecked {
            get {
                // Recomputes on every read and overwrites the working indicator set, which can
                // leave it null.
                indicators = Get_Indicators_Computed(this);
                return indicators;
            }
            set { indicators = value; }
        }

		[XmlIgnore]
        public IIndicators IndicatorsIntraday {
            get {
                if (indicatorsIntraday == null || indicatorsIntraday.Count < 1) {
                    // Computes the intraday set once, while it is null or empty, and puts the
                    // previous working set back into the indicators field afterwards.
                    IIndicators tmp = indicators;
                    indicators = Get_Indicators_Computed(this);
                    indicatorsIntraday = indicators;
                    indicators = tmp;
                }
                return indicatorsIntraday;
            }
            set { indicatorsIntraday = value; }
        }

        [XmlIgnore]
        public IIndicator TradeSystemIndicator {
            get { return tradeSystemIndicator; }
            set { tradeSystemIndicator = value; }
        }

        [XmlIgnore]
        public IIndicators IndicatorsJustGetEm {
            // Returns the working set as it stands, without computing anything.
            get { return indicators; }
            set { indicators = value; }
        }

		/// <summary>
		///  list of computed IIndicator objektes
		/// </summary>
		[XmlIgnore]
        public IIndicators IndicatorsUnchecked {
            get {
                // Computes only when the working set is null or empty; a null result is computed
                // again on the next read.
                if (indicators == null || indicators.Count < 1) {
                    indicators = Get_Indicators_Computed(this);
                }
                return indicators;
            }
            set { indicators = value; }
        }

        public IIndicator CreateIndicator(string indName) {
            var tmp = new Indicator();
            // The name is split by IOUtil into a base name and an interval before evaluation.
            int interval = IOUtil.GetIntervalFromNameWithInterval(indName);
            tmp.NameBase = IOUtil.GetNameBaseFromNameWithInterval(indName);
            tmp.Interval = interval;
            tmp.Parent = this;
            IIndicator myIndi = IndEvaluator.Indicator_XMLOrEvaluate(tmp);
            if (myIndi != null) {
                // The indicator set must not be null here. An indicator is added only if the set
                // does not already contain it, which avoids duplicates on repeated calls.
                if (!indicators.Contains(myIndi)) indicators.Add(myIndi);
            }
            return myIndi;
        }

        public bool ComputeIndicators_Profile(IProfile myprofile) {
            try {
                if (myprofile.ChartLine != null) {
                    // Shows one message box for each non-equity chart line whose indicator cannot
                    // be obtained, and still returns true. Only an exception gives false.
                    for (int i = 0; i < myprofile.ChartLine.Count; i++) {
                        ChartLine cL = myprofile.ChartLine[i];
                        if (!cL.IsEquity) {
                            string iname = cL.IndicatorOrShareName;

                            if (Get_Check_IndicatorByName(iname) == null) {
                                MessageBox.Show("Indicator configuration error: Indicator cannot be shown: " + iname);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception myEx) {
                Debug.Assert(false, "Error computing Indicators for Profile: " + myEx.Message);
                return false;
            }
        }

        protected IIndicator Get_Check_IndicatorByName(string name) {
            try {
                IIndicator indi = indicators[name];
                if (indi != null) {
                    // A cached indicator whose value count differs from the quote count is
                    // evaluated again. For example, 250 quotes and 249 values trigger
                    // re-evaluation. Names not in the set are created and added through
                    // CreateIndicator.
                    if (indi.ValuesUnchecked.Count != QuoteCollection.Count) {
                        indi = IndEvaluator.Indicator_XMLOrEvaluate(indi);
                    }
                }
                else {
                    indi = CreateIndicator(name);
                }

                return indi;
            }
            catch (Exception myEx) {
                // Failures are reported by a debug assertion and turn into a null result, which
                // the profile check treats as a missing indicator.
                Debug.Assert(false, "Error checking indicator: " + name + " ; " + myEx.Message);
                return null;
            }
        }

        private static IIndicators GetIndicators(IDataProvider mydataClass,
            ArrayList myComputedIndicatorNamesWithIntervals) {
            IIndicators inds = new Indicators();
            IIndicators indsComputed = IndEvaluator.Indicators_Computed(mydataClass, myComputedIndicatorNamesWithIntervals);
            if (indsComputed != null) {
                for (int i = 0; i < indsComputed.Count; i++) {
                    IIndicator indi = indsComputed[i];
                    // Only indicators whose value count differs from the quote count are
                    // recalculated; matching ones are added unchanged.
                    if (indi.Values.Count != mydataClass.QuoteCollection.Count) {
                        if( indi.NameBase == "InterestCB")
                        {
                            // For these two base names the shared singleton instances are
                            // recalculated and added in place of the evaluated objects.
                            indi = InterestCB.Instance;
                        }
                        if (indi.NameBase == "NewsYield")
                        {
                            indi = NewsYield.Instance;
                        }


                        // A single failed recalculation discards everything and returns null. If
                        // the evaluator returns null, the result is an empty collection instead.
                        if (indi.Recalculate() == false)
                            return null;
                    }
                    inds.Add(indi);
                }
            }
            return inds;
        }

		static protected IIndicators Get_Indicators_Computed(IDataProvider mydataClass) {
			try {
                // The names come from the "Indicators" folder under the trade economy's path. No
                // saved names, or any exception, gives null.
                ArrayList tmp = IndEvaluator.GetSavedIndicators(mydataClass, ((IXMLSerializable) ProgramContext.Instance.TradeEconomy).Path + "\\Indicators");
				if (tmp == null || tmp.Count == 0) {
					return null;
				}
				IIndicators inds = GetIndicators(mydataClass, tmp);
				return inds;
			}
			catch (Exception myE) {
				Debug.Assert(false, "Error getting computed indicators : " + myE.Message);
				return null;
            }
        }

        #region Indicators functions

        #region ReEvaluate

        public void ReEvaluates() {
            if (indicators == null || indicators.Count < 1) {
                return;
            }
            // Each indicator is refreshed against the current quote list; a failure shows a
            // message and the loop goes on to the next one.
            for (int i = 0; i < indicators.Count; i++) {
                IIndicator refreshed = indicators[i];
                if (IndEvaluator.RefreshIndicator(true, ref refreshed, oHLC) == false) {
                    MessageBox.Show("Error refreshing indicator " + refreshed.ID);
                }
            }
        }

        #endregion

		public IIndicator Get_Indicator_ByName(string indFullName) {
            if (indicators == null) return null;
            // Linear search returning the first indicator whose full name matches exactly, or
            // null.
            for (int i = 0; i < indicators.Count; i++) {
                IIndicator ind = indicators[i];
                if (ind.Name == indFullName) return ind;
            }
            return null;
        }

		/// <summary>
		/// Gets a list of saved indicator names in the data class folder
		/// </summary>
		/// <returns>ArrayList of strings</returns>
        protected ArrayList Get_Indicators_Calculated_Names() {
            ArrayList indicatorNamesLocal = new ArrayList();
            string path;
            // The b field selects the subfolder; a missing folder returns null rather than an
            // empty list.
            if (b) path = this.path + "\\Intraday"; else path = this.path + "\\Daily";
            if (!Directory.Exists(path)) {
                return null;
            }
            var di = new DirectoryInfo(path);
            FileInfo[] filearray = di.GetFiles("*.xml");
            for (int j = 0; j < filearray.Length; j++) {
                FileInfo fInfo = filearray[j];
                string indicatorName = fInfo.Name;
                // Strips the four-character extension, so "Momentum.xml" becomes "Momentum". The
                // names are then returned sorted.
                indicatorName = indicatorName.Remove(fInfo.Name.Length - 4, 4 /*".xml"*/);
                indicatorNamesLocal.Add(indicatorName);
            }
            indicatorNamesLocal = CollectionUtils.SortArrayList(indicatorNamesLocal);
            return indicatorNamesLocal;
        }

        /// <summary>
		/// Refreshes signals for trade system: from all available indicators
		/// 1. make sure tradeSystem parameters always fit current data class quotes: especially in intraday this would need 
		/// a new calculation of available buy sell signals!!
		/// 2. build Collection of referenced Indicators fitting to trade rule 
		/// </summary>
		/// <param name="refresh"></param>
		/// <param name="ts"></param>
		/// <returns></returns>
        public bool Get_Indicators_ForTradeSystem(bool refresh, ITradeSystem ts) {
            try {
                // Replaces the working indicator set with the trade system's indicators. A null or
                // empty result gives false, and so does an exception.
                indicators = Indicators.EvaluatesForTradeSystem(refresh, this, ts);
                if (indicators == null || indicators.Count < 1)
                    return false;
                return true;
            }
            catch (Exception myEx) {
                Debug.Assert(false, "Error getting indicators " + myEx.Message);
                return false;
            }
        }

		#endregion Indicators functions

		[XmlIgnore]
        public IDataClassIntraday DataClassIntraday {
            get {
                // Created on first read with this provider as its argument, then reused until
                // replaced by the setter or by DeSerialize_IntradayPart.
                if (dataClassIntraday == null) {
                    dataClassIntraday = new DataClassIntraday(this);
                }
                return dataClassIntraday;
            }
            set { dataClassIntraday = value; }
        }

        #endregion
    }
}
