using System;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface to Data class
	/// </summary>
	public interface IDataClass : IDataProvider, IStockObjectBase, IXMLSerializable
	{
		/// <summary>
		/// Create artificial quotes in quote collection of this data class.
		/// </summary>
		bool CreateNewQuote_Bond_FromInterestRate(DateTime dt, double myPercentage_InterestCB);


		/// <summary>
		/// Computed Bond (Bundes Anleihen) Yield at a certain date
		/// </summary>
		double CalculateBondYield(DateTime forDate);
			
		
		/// <summary>
		/// A collection of equity. New value comes in increasing order sorted after key = date.
		/// The in to old values is perserved 
		/// Example:
		/// Nevent out of sorts.
		/// By default only the last is taken into account.
		/// Nonetheless this collection is coherent.
		/// Similar for all collections that follow: EarningPerShare, CashFlow, ReturnOfInvestment
		/// </summary>
		NameObjectCollection Equity {get; set;}
		
		/// <summary>
		/// A collection of earning per share. The in to old values is perserved Example:
		/// </summary>
		NameObjectCollection EarningPerShare {get; set;}
		
		/// <summary>
		/// A collection of CashFlow. The in to old values is perserved Example:
		/// </summary>
		NameObjectCollection CashFlow {get; set;}
		
		/// <summary>
		/// A collection of ReturnOfInvestment. The in to old values is perserved Example:
		/// </summary>
		NameObjectCollection ReturnOfInvestment {get; set;}
		
		/// <summary>
		/// A collection of Equity growths. 
		/// </summary>
		NameObjectCollection EquityGrowthCollection {get;}
		
		/// <summary>
		/// A collection of EPS growths. 
		/// </summary>
		NameObjectCollection EarningPerShareGrowthCollection {get;}
		
		/// <summary>
		/// A collection of CashFlow growths. 
		/// </summary>
		NameObjectCollection CashFlowGrowthCollection {get;}
		
		/// <summary>
		/// A collection of ROI growths. 
		/// </summary>
		NameObjectCollection ReturnOfInvestmentGrowthCollection {get;}
		

		/// <summary>
		/// Type of bond with and without recurring payment
		/// true : recurring payment
		/// false: no recurring payment
		/// </summary>
		bool BondType {get; set;}
		
		
		/// <summary>
		/// Interest rate of bond in percent.
		/// </summary>
		double BondInterestRate {set; get;}

		/// <summary>
		/// Issue price of bond.
		/// </summary>
		double BondIssuePrice {set; get;}
		
		/// <summary>
		/// Issue date of bond.
		/// </summary>
		DateTime BondIssueDate {get; set;}

		/// <summary>
		/// Expiry Date of Bond if bond type is recurring
		/// </summary>
		DateTime BondExpiryDate {set; get;}


		/// <summary>
		/// Computed bond interest yield.
		/// </summary>
		double BondYield {get;}

		
		/// <summary>
		/// Last value of EquityGrowthCollection (Equity)
		/// </summary>
		double EquityGrowthLast {get;}
		
		
		/// <summary>
		/// Last value of EarningPerShareGrowthCollection (Equity)
		/// </summary>
		double EarningPerShareGrowthLast {get;}
		
		
		/// <summary>
		/// Last value of CashFlowGrowthCollection (Equity)
		/// </summary>
		double CashFlowGrowthLast {get;}
		
		
		/// <summary>
		/// Last value of ReturnOfInvestmentGrowthCollection (Equity)
		/// </summary>
		double ReturnOfInvestmentGrowthLast {get;}
		
		
		/// <summary>
		/// Computed price (last price) per earning per share.
		/// </summary>
		double PriceEarningPerShare {get;}
		
		
		/// <summary>
		/// Calculate a NameObjectCollection holding all the growth ratings.
		/// First input:  How much one unit has grown during a time period.
		///               This input as the 1/ x-th root, where x is the nominator of
		///               (NameObjectCollection SortOut(NameObjectCollection myNameObjectCollection))
		///               This is the x-th value is the smallest in it date.
		///               
		/// Second input: How much one unit has grown during a time period (actualized).
		///               (actual value/first value)/past time
		///               
		/// </summary>
		NameObjectCollection CalculateGrowthRateCollection(NameObjectCollection myNameObjectCollection);
	

		/// <summary>
		/// This function creats a new Quote from the last quote
		/// </summary>
		bool CreateNewQuoteFromLastTradedPrice(DateTime dt);

		
		/// <summary>
		/// Paret Data item
		/// </summary>
		IDataItem Parent {get; set;}
		
		
		/// <summary>				Update Trade Orders</summary>				
		bool TradeStockOrders();

		
		/// <summary>				Update Trade Orders</summary>				
		bool UpdateOrderBook(DateTime myDateTime);
		
		
		/// <summary>				The last call to buy a stock</summary>			
		IOrders OrderStockBuy {get ;set;}
		
		
		/// <summary>				The last call to sell a stock</summary>				
		IOrders OrderStockSell {get ;set;}
		
		
		/// <summary>				Current quote</summary>				
		double QuoteCurrent {get;}
		
		
		/// <summary>				Total number of items including the indicator items</summary>				
		int TotalNumberOverall {get ;set;}

		/// <summary>				Copy of this data class</summary>				
		IDataClass Clone();

		/// <summary>				Index of the quote with the given date</summary>				
		int IndexOf(DateTime dt);

		/// <summary>
		/// Index of the first quote dated after the given date.
		/// </summary>
		int IndexFindGreaterThan(DateTime dt);

		/// <summary>
		/// Index search for a quote dated before the given date, limited to a start and end range.
		/// </summary>
		int IndexFindSmallerThanStartEnd(DateTime dt);

		/// <summary>
		/// Computes the indicators that the given profile selects.
		/// </summary>
		bool ComputeIndicators_Profile(IProfile myprofile);

		/// <summary>				Date of the quote at the given index</summary>				
		DateTime DateOf(int index);

		/// <summary>
		/// Repeats the evaluation and keeps the results.
		/// </summary>
		void ReEvaluates();

		/// <summary>
		/// The name must be the full indicator name.
		/// </summary>
		IIndicator Get_Indicator_ByName(string indFullName);

		/// <summary>
		/// Fills the indicators used by the trade system. Pass true in refresh to force them to be
		/// rebuilt.
		/// </summary>
		bool Get_Indicators_ForTradeSystem(bool refresh, ITradeSystem ts);

		/// <summary>
		/// Replaces the last quote with the given one.
		/// </summary>
		bool UpdateLastQuote(IQuote myNewQuote);
	}
}
