/*
 * Declares an indicator list on top of IList. It adds typed access by position, id string or
 * object, typed Add/Remove, ranged enumeration and Reset.
 */
using System.Collections;

namespace CStock
{
	/// <summary>
	/// Collection of indicators.
	/// </summary>
	public interface IIndicators : IList
	{
		IIndicator this[int index] {get; set;}

		IIndicator this[string myID] {get; set;}

		IIndicator this[object o] {get;}

		int Add(IIndicator obj);

		void Remove(IIndicator obj);

		int IndexOf(object obj);

		IEnumerator GetEnumerator();

		/// <summary>
		/// This overload takes two int bounds, unlike the parameterless GetEnumerator.
		/// </summary>
		IEnumerator GetEnumerator(int i1, int i2);

		object[] ToArray();

		void Reset();
	}
}
