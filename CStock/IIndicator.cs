/*
 * Declares one indicator computed over an IDataProvider parent. It exposes the parent's quotes,
 * floats and dates, its own values by date, signals and a prognosis. It also declares methods to
 * evaluate, recalculate, load from XML and delete its file.
 */
using System;
using System.Collections.Generic;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface of an indicator.
	/// </summary>
	public interface IIndicator : IXMLSerializable
	{
		IDataProvider Parent {get; set;}

		IListQuotes DataClassQuotes {get;}

		IList<double> DataClassFloats {get;}

		IList<DateTime> DataClassDates {get;}

		/// <summary>
		/// Values is settable, while ValuesUnchecked, ValuesDateTime and ValuesFloat are get-only.
		/// </summary>
		IListQuotesBase Values {get; set;}

		IListQuotesBase ValuesUnchecked {get;}

		IList<DateTime> ValuesDateTime {get;}

		IList<double> ValuesFloat {get;}

		double ValueOf(DateTime dt);

		double[] CloseArr {get;}

		IndicatorSubTypes IndicatorSubTypes {get; set;}

		int CanShowOnChart {get; set;}

		bool Intraday {get;}

		bool Evaluate_Or_CheckIfUpToDate(bool evaluate);

		IPrognosis Prognosis {get; set;}

		string NameBase {get; set;}

		int Interval {get; set;}

		int ShowOnChartNumber {get; set;}

		int StartIndex {get; set;}

		/// <summary>
		/// Signals holds an array of doubles and Signal a single double; both are settable
		/// independently.
		/// </summary>
		double[] Signals {get; set;}

		double Signal {get; set;}

		DateTime StartTime {get; set;}

		DateTime StopTime {get; set;}

		IndicatorType IndicatorType {get; set;}

		RangeType RangeType {get; set;}

		bool Recalculate();

		IIndicator Get_FromXML_OrRecalc();

		/// <summary>
		/// Receives the data provider as an argument instead of relying on Parent, together with
		/// the trade system and money type.
		/// </summary>
		void Evaluate_ForTradeSystem(ITradeSystem ts, IDataProvider dataClass, TradeMoneyType tradeMoney);

		string HelpStringTip {get;}

		string HelpStringShort {get;}

		string HelpStringLong {get;}

		/// <summary>
		/// Both prognosis methods take a date index and an intraday flag and return nothing.
		/// </summary>
		void Prognosis_Advanced(int dateIndex, bool intraday);

		void Prognosis_Standard(int dateIndex, bool intraday);

		void SetDataFromTemplate(IIndicator indTemplate);

		bool DeleteFile();

		void SetPathForComposed(string myPath);
	}
}
