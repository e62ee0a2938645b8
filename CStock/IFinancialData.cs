/*
 * Declares the current market data of one share, addressed by Symbol. It covers last quote, bid,
 * ask, day figures, volume, dividends, earnings and alert levels. UpdateFromWeb takes a threading
 * flag and returns success.
 */
using System;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Current market data of a share.
	/// </summary>
	public interface IFinancialData : IStockObjectBase, IXMLSerializable
	{
		IQuote LastQuote {get; set;}

		string Symbol {get; set;}

		double AlertUnder {get; set;}

		double AlertOver {get; set;}

		int Amount {get; set;}

		double Bid {get; set;}

		double Ask {get; set;}

		double Open {get; set;}

		double DayHigh {get; set;}

		double DayLow {get; set;}

		double PrevClose {get; set;}

		/// <summary>
		/// ChangeAndPercent, DayRange and YearRange are strings, while Change and Percent are also
		/// stored as separate doubles. The text and numeric forms are independent properties and
		/// can disagree.
		/// </summary>
		string ChangeAndPercent {get; set;}

		int Volume {get; set;}

		int AverageDailyVolume {get; set;}

		string DayRange {get; set;}

		string YearRange {get; set;}

		double EarningsPerShare {get; set;}

		double PeRatio {get; set;}

		DateTime DividbedPayDate {get; set;}

		DateTime ExDevidedDate {get; set;}

		double DividendPerShare {get; set;}

		double DividendYield {get; set;}

		double MarketCapitalization {get; set;}

		/// <summary>
		/// LastTradeDate and LastTradeTime are strings, not DateTime values, unlike DividbedPayDate
		/// and ExDevidedDate.
		/// </summary>
		string LastTradeDate {get; set;}

		string LastTradeTime {get; set;}

		double LastTradeRate {get; set;}

		double Change {get; set;}

		double Percent {get; set;}

		string Stockexchange {get; set;}

		bool Downwards {get; set;}

		bool UpdateFromWeb(bool inThread);
	}
}
