/*
 * Static helpers that order list items through a SortedList keyed by each item's ToString text,
 * dropping repeated values, and that merge two NameObjectCollection instances so the first one
 * wins on shared keys. The sorts fill and return a new list instead of reordering their argument.
 */
namespace CUtil
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Summary description for CollectionUtils.
	/// </summary>
	public class CollectionUtils
	{
		public CollectionUtils()
		{
		}

		/// <summary>
		/// SortListOfStrings
		/// 
		/// Only sorts Case-Sensitive
		/// </summary>
		/// <param name="listOfStrings"></param>
		/// <returns>Sorted at IList of Strings</returns>
		/// <remarks></remarks>
		/// 
		public static IList<string> SortListOfStrings(IList<string> listOfStrings)
		{
			// Keys are the strings themselves, so ["b","a","b"] returns ["a","b"]; a null element
			// makes ToString throw to the caller.
			SortedList sortedList = new SortedList();

			for (var i = 0; i < listOfStrings.Count; i++)
			{
				var temp = listOfStrings[i] as string;

				if (!sortedList.ContainsValue(temp))
					sortedList.Add(temp.ToString(), temp);
			}

			listOfStrings = new List<string>();
			for (var i = 0; i < sortedList.Count; i++)
			{
				string temp = sortedList.GetByIndex(i) as string;
				listOfStrings.Add(temp);
			}
			return listOfStrings;
		}

		/// <summary>
		/// SortArrayList
		/// 
		/// Only sorts Case-Sensitive
		/// </summary>
		/// <param name="arrList"></param>
		/// <returns></returns>
		public static ArrayList SortArrayList(ArrayList arrList)
		{
			try
			{
				SortedList sortedList = new SortedList();

				for (var i = 0; i < arrList.Count; i++)
				{
					object temp = arrList[i];
					// Repeats are skipped by value, but two unequal items with the same text, such
					// as the int 1 and the string "1", collide on the key; Add then throws, and
					// the catch returns the input list unsorted.
					if (!sortedList.ContainsValue(temp))
						sortedList.Add(temp.ToString(), temp);
				}

				arrList = new ArrayList();
				for (var i = 0; i < sortedList.Count; i++)
				{
					object temp = sortedList.GetByIndex(i);
					arrList.Add(temp);
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.Assert(false,
					"Error sorting array list", ex.Message);
			}

			return arrList;
		}

		public static NameObjectCollection ExpandNameObjectCollections(
			NameObjectCollection col1, NameObjectCollection col2)
		{
			NameObjectCollection combo = new NameObjectCollection();

			try
			{
				// With no second collection, the first is returned as it is, even when it is null.
				if (col2 == null)
					return col1;

				if (col1 == null)
					col1 = new NameObjectCollection();

				for (int i = 0; i < col1.Count; i++)
					combo.Add(col1.Keys[i], col1[i]);

				// For col1 {a:1} and col2 {a:2, b:3}, the result is {a:1, b:3}; col2 entries with
				// a null key are dropped.
				for (int i = 0; i < col2.Count; i++)
					if (col2.Keys[i] != null)
						if (!combo.Contains(col2.Keys[i]))
							combo.Add(col2.Keys[i], col2[i]);

				return combo;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.Assert(false,
					"PropertyView: error in ExpandNameObjectCollections "
					+ ex.Message);
				return combo;
			}
		}
	}
}
