using System;

namespace CStock
{
	/// <summary>
	/// Exception thrown to explicitly terminate StockGraph parsing.
	/// </summary>
	public class StockGraphTerminationException : Exception
	{
		// ==================================================================
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parMessage">Exception message.</param>
		/// <param name="parInnerException">Inner exception.</param>
		public StockGraphTerminationException(string parMessage, Exception parInnerException)
			: base(parMessage, parInnerException)
		{
		}
	}
}
