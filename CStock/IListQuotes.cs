using System;
using System.Collections;
using System.Collections.Generic;
using CUtil;

namespace CStock
{
	/// <summary>
	/// List class for Quotes
	/// </summary>
	public interface IListQuotes : IList<Quote>
	{
		/// <summary>
		/// Add a Quote which is an IQuote
		/// </summary>
		void Add(IQuote q);
		
		
		/// <summary>
		/// Get the quote per date. This is like an dictionary
		/// </summary>
		IQuoteBase this[DateTime name] {get;set;}
		
		/// <summary>
		/// Get the index of the item with a given date
		/// </summary>
		int IndexOf(DateTime dt);
	}
}
