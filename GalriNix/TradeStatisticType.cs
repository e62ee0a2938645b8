namespace GalriNix
{
	/// <summary>
	/// Which lines the trade statistics window shows: All = the portfolio line and a line for each
	/// of its shares.
	/// </summary>
	public enum TradeStatisticType
	{
		All
	}
}
