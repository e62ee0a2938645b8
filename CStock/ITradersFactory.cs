namespace CStock
{
    /// <summary>
    /// Factory for the traders collection of a trade economy.
    /// </summary>
    public interface ITradersFactory : IFactory
    {
        /// <summary>
        /// Test traders under the given ID.
        /// </summary>
        bool Create_TestData(string id);
    }
}
