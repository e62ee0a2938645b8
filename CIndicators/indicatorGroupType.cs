namespace CIndicators
{
	/// <summary>
	/// Values of Indicator.CanShowOnChart by indicator group.
	/// </summary>
	public static class indicatorGroupType
	{
		/// <summary>
		/// An indicator that is shown on the chart (must be shown, as CanShowOnChart = 2).
		/// </summary>
		public const int Chart = 2;
	}
}
