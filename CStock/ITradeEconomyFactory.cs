using CUtil;

namespace CStock
{
    /// <summary>
    /// Factory class for classs "CTradeEconomy"
    /// </summary>
    public interface ITradeEconomyFactory : IFactory
    {
        /// <summary>
        /// Factory for the trade economy that can also evaluate the economy.
        /// </summary>
        bool Evaluate_Economy();
    }
}
