namespace CIndicators
{
	/// <summary>
	/// The interval of an indicator (e.g. 16 for MA_16), in periods of the quote series. Converts
	/// to and from int, so it can stand where Indicator.Interval is read or set.
	/// </summary>
	public struct Periodicity
	{
		/// <summary>
		/// An interval of one period (one day for daily quotes).
		/// </summary>
		public const int Daily = 1;

		private int periods;

		/// <summary>
		/// Creates an interval of the given number of periods.
		/// </summary>
		public Periodicity(int periods)
		{
			this.periods = periods;
		}

		/// <summary>
		/// Number of periods.
		/// </summary>
		public static implicit operator int(Periodicity p)
		{
			return p.periods;
		}

		/// <summary>
		/// Interval of the given number of periods.
		/// </summary>
		public static implicit operator Periodicity(int periods)
		{
			return new Periodicity(periods);
		}

		/// <summary>
		/// The number of periods as text.
		/// </summary>
		public override string ToString()
		{
			return periods.ToString();
		}
	}
}
