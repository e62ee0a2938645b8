namespace CStock
{
	/// <summary>
	/// Factory creating portfolios (PortfolioFactory) and the portfolio collection
	/// (PortfoliosFactory).
	/// </summary>
	public interface IPortfolioFactory : IFactory
	{
	}
}
