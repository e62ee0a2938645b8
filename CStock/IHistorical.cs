/*
 * Declares a historical evaluation: result lists, per-index item lists, a prognosis interval and
 * an evaluated-item count.
 */
using System.Collections.Generic;

namespace CStock
{
	/// <summary>
	/// Interface for historical evaluations.
	/// </summary>
	public interface IHistorical
	{
		/// <summary>
		/// The indexer and ItemsCollection both take an int and return an IList&lt;double&gt;.
		/// </summary>
		IList<double> this[int index] {get;}

		int PrognosisInterval {get; set;}

		int NumberOfItemsEvaluated {get; set;}

		IList<double> ResultCollection {get; set;}

		IList<double> ResultPercentage {get; set;}

		IList<double> ItemsCollection(int index);
	}
}
