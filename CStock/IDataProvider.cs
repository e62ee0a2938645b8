/*
 * Declares a source of quote series and indicators. Quotes exist both as an IListQuotes and as
 * separate open, high, low, close, time and volume lists. Indicators are kept in several
 * IIndicators sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface of a provider of quote series and indicators
	/// </summary>
	public interface IDataProvider : IStockObjectBase, IXMLSerializable
	{
		IDataClassIntraday DataClassIntraday {get; set;}

		IIndicator CreateIndicator(string indNameWithInterval);

		/// <summary>
		/// Intraday has only a getter, so callers cannot switch a provider between daily and
		/// intraday through this interface.
		/// </summary>
		bool Intraday {get;}

		IList<double> SeriesOpen {get; set;}

		IList<double> SeriesClose {get; set;}

		IList<DateTime> SeriesTime {get; set;}

		IList<double> SeriesHigh {get; set;}

		IList<double> SeriesLow {get; set;}

		IList<long> SeriesVolume {get; set;}

		IListQuotes QuoteCollection {get; set;}

		/// <summary>
		/// QuotesChart takes the configuration, so its result can depend on those settings, unlike
		/// the plain QuoteCollection property.
		/// </summary>
		IListQuotes QuotesChart(IConfiguration config);

		bool DeSerialize_IntradayPart();

		bool SetSeriesFromQuoteCollection(IListQuotes quColl);

		IDataItem Parent {get; set;}

		ArrayList IndicatorNames {get; set;}

		ArrayList IndicatorIntradayNames {get; set;}

		IIndicators IndicatorsUnchecked {get; set;}

		IIndicators IndicatorsJustGetEm {get; set;}

		IIndicators IndicatorsChecked {get; set;}

		IIndicator TradeSystemIndicator {get; set;}

		IIndicators IndicatorsIntraday {get; set;}
	}
}
