namespace CIndicators
{
	/// <summary>
	/// Values of Indicator.CanShowOnChart by the way an indicator is drawn
	/// (0 = cannot be shown, 1 = can be shown, 2 = must be shown, 3 = shown with its own fixed range).
	/// </summary>
	public static class ShowOnChart
	{
		/// <summary>
		/// Drawn over the price chart (the OHLC series).
		/// </summary>
		public const int Over = 2;

		/// <summary>
		/// Drawn on its own Y scale.
		/// </summary>
		public const int YScales = 1;

		/// <summary>
		/// Drawn on its own Y scale, without a tab of its own (the volume).
		/// </summary>
		public const int YScalesNotabe = 1;

		/// <summary>
		/// Drawn on an extra Y axis whose range suits the values (e.g. oscillators).
		/// </summary>
		public const int YAxisExtraV2GoodRange = 3;
	}
}
