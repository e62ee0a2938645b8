using System;

namespace CStock
{
	/// <summary>
	/// Interface for contract specifications.
	/// </summary>
	public interface IContract
	{
		/// <summary>
		/// The symbol of the underlying Interactive Brokers Index.
		/// </summary>
		string LocalSymbol {get; set;}
		
		/// <summary>
		/// The Currency of the trading.
		/// </summary>
		string Curency {get; set;}
		
		/// <summary>
		/// The name of the stock exchange we want to trade on. 
		/// <example>PSE = Prag Stock Exchange; DJX = Dow Jones Industrial Average Index</example> 
		/// </summary>
		string Exchange {get; set;}
		
		
		/// <summary>
		/// "Call" if a option is for call; "Put" if it is for put
		/// </summary>
		string Right {get; set;}
		
		/// <summary>
		/// This factor names how much the option to buy can be purchased for in the future.
		/// </summary>
		double Strike {get; set;}
		
		/// <summary>
		/// This is name of the expiry of the option/future. Yearmonth.
		/// </summary>
		string Expiry {get; set;}
		
		/// <summary>
		/// This is the security type.
		/// </summary>
		string SecType {get; set;}

        /// <summary>
        /// Web quote source for this contract.
        /// </summary>
        IQuoteWeb QuoteWeb { get; set; }
	}
}
