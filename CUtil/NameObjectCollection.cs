using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Diagnostics;

namespace CUtil
{
	/// <summary>
	/// Summary description for NameObjectCollection.
	/// </summary>
	public class NameObjectCollection : NameObjectCollectionBase
	{
		/// <summary>
		/// Indexing by name uses the base collection's key lookup, which is case-insensitive by
		/// default. Contains below compares with ==, which is case-sensitive.
		/// </summary>
		public object this[string Name]
		{
			get { return BaseGet(Name); }
			set { BaseSet(Name, value); }
		}
		public object this[int index]
		{
			get { return BaseGet(index); }
			set { BaseSet(index, value); }
		}

		public void Add(string Name, object val)
		{
			BaseAdd(Name, val);
		}

		/// <summary>
		/// The key is stored as the object's ToString text, so a double key is kept in the current
		/// culture's format.
		/// </summary>
		public void Add(object Name, object val)
		{
			BaseAdd(Name.ToString(), val);
		}

		public void Clear()
		{
			BaseClear();
		}

		public bool Contains(string Name)
		{
			string[] s = BaseGetAllKeys();
			foreach (string s1 in s)
				if (s1 == Name)
					return true;
			return false;
		}

		public void Remove(string Name)
		{
			BaseRemove(Name);
		}

		public void RemoveAt(int index)
		{
			BaseRemoveAt(index);
		}

		/// <summary>
		/// http://www.1keydata.com/csharp/bubblesort.html
		/// 1 key data.com bubble sort
		/// Simple Bubble sort in C# - complexity O( n^2 )
		/// </summary>
		/// <returns></returns>
		public bool SortByKey_WhichIsFloat()
		{
			try
			{
				// Keys must parse as doubles, otherwise the method returns false and leaves the
				// collection unchanged.
				int n = this.Keys.Count;
				// copy keys and values from the ArrayList to arrays
				double[] keys = new double[this.Keys.Count];
				object[] vals = new Object[this.Keys.Count];

				for (int i = 0; i < n; i++)
				{
					keys[i] = Convert.ToDouble(this.Keys[i]);
					vals[i] = this[i];
				}
				// Gap sequence n/2, n/4, … down to 1. The second line never changes gap, because
				// n/2 - gap is always 0.
				int gap = this.Keys.Count / 2;
				if (n / 2 - gap < 0) gap--;

				// Do'loop - from O(n^2) to O(n*Log n)
				while (gap > 0)
				{
					for (int i = 0; i < n - gap; i++)
					{
						int j = i;

						// The original algorithm used an exchange for 
						// two variables AND  did an 
						// early bail out of the loop...
						// which was not working for me...
						// so I changed it... and added a loop so that I could get
						// gaps between items of other than 1
						// The original code only works with a gap of 1...

						// Insertion like inner loop
						// These type of loops were replaced with "index OR index - 1 so that I
						// got a bigger gap... I started with gap of 1, worked, then tried a gap
						// of 2, which obviously didn't work.
						while ((j >= 0) && ((double)keys[j] > (double)keys[j + gap]))
						{
							// do the exchange
							double keyTemp = (double)keys[j];
							object valTemp = vals[j];

							keys[j] = keys[j + gap];
							vals[j] = vals[j + gap];
							keys[j + gap] = keyTemp;
							vals[j + gap] = valTemp;

							// Exchange for the NameObjectCollectionBase list items
							double keyTemp1 = Convert.ToDouble(this.Keys[j]);
							object valTemp1 = this[j];

							// Only the values in the base collection are swapped here; the key
							// arrays above are what matter, since the collection is rebuilt from
							// them below.
							this[j] = this[j + gap];
							this[j + gap] = valTemp1;

							// My bubble Sort inner loop addition
							if (j > gap)
								j -= gap;
							else
								j = 0;
						}
					}
					gap = gap / 2;
				}

				// The rebuild re-adds keys as doubles, so the key text may change form, for
				// example "1.50" becomes "1.5".
				this.Clear();
				for (int i = 0; i < n; i++)
					this.Add(keys[i], vals[i]);

				return true;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "error sorting collection ", ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Does the sort algo...
		/// </summary>
		/// <returns></returns>
		public bool SortByValue()
		{
			{
				try
				{
					int n = this.Keys.Count;
					// copy keys and values from the ArrayList to arrays
					string[] keys = new string[this.Keys.Count];
					double[] vals = new double[this.Keys.Count];

					for (int i = 0; i < n; i++)
					{
						// Values must convert to double. After sorting, the values are stored back
						// as doubles, whatever type they had before.
						vals[i] = Convert.ToDouble(this[i]);
						keys[i] = this.Keys[i];
					}

					int gap = this.Keys.Count / 2;
					if (n / 2 - gap < 0) gap--;

					// Do'loop - from O(n^2) to O(n*Log n)
					while (gap > 0)
					{
						for (int i = 0; i < n - gap; i++)
						{
							int j = i;

							// The original algorithm used an exchange for 
							// two variables AND  did an 
							// early bail out of the loop...
							// which was not working for me...
							// so I changed it... and added a loop so that I could get
							// gaps between items of other than 1
							// The original algorithm only works with a gap of 1...

							// Insertion like inner loop
							// These type of loops were replaced with "index OR index - 1 so that I
							// got a bigger gap... I started with gap of 1, worked, then tried a gap
							// of 2, which obviously didn't work.
							while ((j >= 0) && ((double)vals[j] > (double)vals[j + gap]))
							{// do the exchange
								double valTemp = vals[j];
								string keyTemp = keys[j];

								vals[j] = vals[j + gap];
								keys[j] = keys[j + gap];
								vals[j + gap] = valTemp;
								keys[j + gap] = keyTemp;

								// Exchange for the NameObjectCollectionBase list items
								double valTemp1 = Convert.ToDouble(this[j]);
								string keyTemp1 = this.Keys[j];

								this[j] = this[j + gap];
								this[j + gap] = valTemp1;

								if (j > gap)
									j -= gap;
								else
									j = 0;
							}
						}
						gap = gap / 2;
					}

					this.Clear();
					// The order of keys with equal values is not guaranteed to stay the same.
					for (int i = 0; i < n; i++)
						this.Add(keys[i], vals[i]);

					return true;
				}
				catch (Exception ex)
				{
					Debug.Assert(false, "error sorting collection ", ex.Message);
					return false;
				}
			}
		} // end SortByValue

		public bool SortByValueOld()
		{
			try
			{
				SortedList sortedList = new SortedList();
				for (var i = 0; i < Count; i++)
				{
					var temp = this[i];

					// Equal values are kept only once in the sorted list. The inner loop below
					// then adds back every entry that matches, so duplicate values are not lost.
					// Sorting goes by the text form of the value, not its numeric size, so "10"
					// sorts before "9".
					if (!sortedList.ContainsValue(temp))
						sortedList.Add(Convert.ToString(temp, Conversions.CultureAmerican), temp);
				}

				NameObjectCollection valueOrderCollection = new NameObjectCollection();

				IList keyList = sortedList.GetValueList();
				for (var i = 0; i < keyList.Count; i++)
				{
					double val = Convert.ToDouble(keyList[i]);
					for (int j = 0; j < this.Count; j++)
						if (val == Convert.ToDouble(this[j]))
							valueOrderCollection.Add(Keys[j], this[j]);
				}

				Clear();
				for (int i = 0; i < valueOrderCollection.Count; i++)
					Add(valueOrderCollection.Keys[i], valueOrderCollection[i]);

				return true;
			}
			catch (Exception ex)
			{
				Debug.Assert(false,
					"Error sorting array list", ex.Message);
				return false;
			}
		}

	}
}
