using System;
using System.Collections;
using System.Collections.Generic;

namespace CStock
{
	/// <summary>
	/// List class for base quotes
	/// </summary>
	public interface IListQuotesBase : IList<QuoteBase>
	{
		/// <summary>
		/// Add a base quote
		/// </summary>
		void Add(IQuoteBase q);
		
		/// <summary>
		/// Get the quote per date
		/// </summary>
		IQuoteBase this[DateTime name] {get;set;}
		
		/// <summary>
		/// Get the index of the item with a given date
		/// </summary>
		int IndexOf(DateTime dt);
	}
}
