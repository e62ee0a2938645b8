/*
 * Turns an ArrayList of strings into a string array through a nested helper that returns null on
 * failure.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace CUtil
{
	public class StringUtil
	{
		public class StringArrayCreator
		{
			public StringArrayCreator() { }

			public string[] stringToAddArray(ArrayList parStringArrayList)
			{
				try
				{
					// A non-string element or a null list throws; the exception is logged below,
					// and null is returned.
					return (string[])parStringArrayList.ToArray(typeof(string));
				}
				catch (Exception ex)
				{
					Debug.WriteLine("Error creating StringArray from ArrayList: "
							   + ex.Message);
				}
				return null;
			}
		}
	}
}
