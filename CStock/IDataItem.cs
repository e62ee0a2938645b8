/*
 * Declares the contract for one share held in a portfolio. It ties together the quote data class,
 * the owning portfolio, orders, yearly and quarterly fundamentals, current market data and chart
 * settings. The share is XML-serializable and cloneable.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface of a single data item (share) of a portfolio
	/// </summary>
	public interface IDataItem : IStockObjectBase, IXMLSerializable, ICloneable
	{
		/// <summary>				Yearly fundamental data</summary>
		List<IFundamentalData> FundamentalData {get; set;}

		/// <summary>				Quarterly fundamental data</summary>
		List<IFundamentalData> FundamentalData_Quartals {get; set;}

		IFinancialData FinancialData {get; set;}

		/// <summary>				The data class holding the quotes</summary>
		[XmlIgnore()]
		IDataClass DataClass {get; set;}

		/// <summary>				The portfolio holding this item</summary>
		IPortfolio Parent {get; set;}

		/// <summary>
		/// Trade orders appear twice, as the TradeOrders NameObjectCollection and as the Orders
		/// IOrders list. Nothing in the interface links the two.
		/// </summary>
		NameObjectCollection TradeOrders {get; set;}

		IOrders Orders {get; set;}

		IList<string> IndicatorsOnChart {get; set;}

		Web.WebStockType WebStockType {get; set;}

		ITradeStep TradeStep {get; set;}

		/// <summary>
		/// Value_Initial and Value_Current are get-only here, unlike the settable values of IAsset.
		/// </summary>
		double Value_Initial {get;}

		int ChartNumberToShow {get; set;}

		int ChartSizeHeight {get; set;}

		int ChartSizeWidth {get; set;}

		bool ChartCandleStick {get; set;}

		IQuoteWeb QuoteWeb {get; set;}

		/// <summary>
		/// BuyQuote has only a getter; BuyQuote_Set is the setter this interface declares for it.
		/// </summary>
		double BuyQuote {get;}

		void BuyQuote_Set(double val);

		double PriceFirst {get; set;}

		double PriceLast {get; set;}

		int Number {get; set;}

		double Performance {get;}

		double PerformancePerYear {get;}

		double Value_Current {get;}

		/// <summary>
		/// BuyDate is read-only on the interface, and SetBuyDate is the declared way to change it.
		/// </summary>
		DateTime BuyDate {get;}

		void SetBuyDate(DateTime val);

		bool ShowIntradayIndicators {get; set;}

		bool Show100PercentGraph {get; set;}

		bool HideIndicatorsOnChart {get; set;}

		string Symbol {get; set;}

		string Exchange {get; set;}

		string MarketType {get; set;}

		string Expiry {get; set;}

		string ExternalID {get; set;}

		/// <summary>
		/// AdjustBuyQuote takes the number of items, the price and the purchase date of a buy, and
		/// reports success as a bool.
		/// </summary>
		bool AdjustBuyQuote(int numberOfItems, double price, DateTime dateBought);

		bool Serialize_WithoutDataClass();

		string ProfileName {get; set;}

		IProfile Profile {get;}

		/// <summary>
		/// Takes a share id and returns an IIndicator, so another share is reached through the
		/// indicator contract.
		/// </summary>
		IIndicator GetOtherShareAsIndicator(string shareID);

		string Symbol_Intraday {get; set;}

		IList<TradeEvent> TradeEventsList {get; set;}
	}
}
