/*
 * Formats the day, month or year of a DateTime with fixed .NET custom format strings, for example
 * day 5 as "05" and year 7 as "0007". The public static methods pass a constant from
 * DateTimeFormatStrings to one lazily created, shared DateTimeStringCreator, which calls
 * DateTime.ToString under the current culture. Any exception is written to debug output, and the
 * method returns null.
 */
using System;

namespace CUtil
{
	public class DateTimeUtil
	{
		/// <summary>
		/// Maps 2 to the two-digit form; every other count, including 0 and negatives, falls back
		/// to the normal form.
		/// </summary>
		private string GetDateTimeDayFormatString(int parDigits)
		{
			switch (parDigits)
			{
				case 1: return DateTimeFormatStrings.DayFormatStringNormal;
				case 2: return DateTimeFormatStrings.DayFormatStringTwoDigit;
			}
			return DateTimeFormatStrings.DayFormatStringNormal;
		}

		private string GetDateTimeMonthFormatString(int parDigits)
		{
			switch (parDigits)
			{
				case 1: return DateTimeFormatStrings.MonthFormatStringNormal;
				case 2: return DateTimeFormatStrings.MonthFormatStringTwoDigit;
			}
			return DateTimeFormatStrings.MonthFormatStringNormal;
		}

		/// <summary>
		/// Unlike the day and month helpers, this one expects 2 or 4; any other count, including 1,
		/// falls back to the two-digit "yy" form.
		/// </summary>
		private string GetDateTimeYearFormatString(int parDigits)
		{
			switch (parDigits)
			{
				case 2: return DateTimeFormatStrings.YearFormatStringNormal;
				case 4: return DateTimeFormatStrings.YearFormatStringFourDigit;
			}
			return DateTimeFormatStrings.YearFormatStringNormal;
		}

		private static DateTimeStringCreator dateTimeStringCreator;

		public static DateTimeStringCreator MyDateTimeStringCreator
		{
			get
			{
				// Created on first access and reused by every later call; nothing resets it.
				if (dateTimeStringCreator == null)
					dateTimeStringCreator = new DateTimeStringCreator();
				return dateTimeStringCreator;
			}
		}

		public static string CreateDayStringTwoDigit(DateTime parDateTime)
		{
			try
			{
				string dateTimeFormatStringDay =
					DateTimeFormatStrings.DayFormatStringTwoDigit;
				return MyDateTimeStringCreator.CreateDayString(parDateTime, dateTimeFormatStringDay);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.WriteLine("Error creating DayString"
					+ ex.Message);
			}
			// Reached only after an exception, so callers must be ready for null.
			return null;
		}

		public static string CreateMonthStringTwoDigit(DateTime parDateTime)
		{
			try
			{
				string dateTimeFormatStringMonth =
					DateTimeFormatStrings.MonthFormatStringTwoDigit;
				return MyDateTimeStringCreator.CreateMonthString(parDateTime, dateTimeFormatStringMonth);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.WriteLine("Error creating MonthString"
					+ ex.Message);
			}
			return null;
		}

		public static string CreateYearStringFourDigit(DateTime parDateTime)
		{
			try
			{
				string dateTimeFormatStringYear =
					DateTimeFormatStrings.YearFormatStringFourDigit;
				return MyDateTimeStringCreator.CreateYearString(parDateTime, dateTimeFormatStringYear);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.WriteLine("Error creating YearString"
					+ ex.Message);
			}
			return null;
		}

		public DateTimeUtil()
		{
		}

		private class DateTimeFormatStrings
		{
			public const string DayFormatStringNormal = "d";
			public const string DayFormatStringTwoDigit = "dd";
			public const string MonthFormatStringNormal = "M";
			public const string MonthFormatStringTwoDigit = "MM";
			public const string YearFormatStringNormal = "yy";
			public const string YearFormatStringFourDigit = "yyyy";
		}

		/// <summary>
		/// Each method is a thin wrapper over DateTime.ToString, so any format string may be
		/// passed, not just the day, month or year constants.
		/// </summary>
		public class DateTimeStringCreator
		{
			public string CreateDayString(DateTime parDT,
				string parDateTimeDayFormatString)
			{
				return parDT.ToString(parDateTimeDayFormatString);
			}

			public string CreateMonthString(DateTime parDT,
				string parDateTimeMonthFormatString)
			{
				return parDT.ToString(parDateTimeMonthFormatString);
			}

			public string CreateYearString(DateTime parDT,
				string parDateTimeYearFormatString)
			{
				return parDT.ToString(parDateTimeYearFormatString);
			}
		}
	}
}
