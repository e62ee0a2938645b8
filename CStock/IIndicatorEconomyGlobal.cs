using CUtil;

namespace CStock
{
	/// <summary>
	/// Indicator based on the global economy.
	/// </summary>
	public interface IIndicatorEconomyGlobal : IIndicator, IXMLSerializable
	{
		/// <summary>
		/// Economy data the indicator is based on.
		/// </summary>
		ITradeEconomy TradeEconomy {get; set;}
	}
}
