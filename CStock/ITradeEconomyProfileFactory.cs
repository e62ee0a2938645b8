using CUtil;

namespace CStock
{
    /// <summary>
    /// Factory class for classs "CTradeEconomyProfile"
    /// </summary>
    public interface ITradeEconomyProfileFactory : IFactory
    {
        /// <param name="id">Id of profile</param>
        bool Create_TestData(string id);
    }
}
