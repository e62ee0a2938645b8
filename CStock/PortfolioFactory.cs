using System.Xml.Serialization;

namespace CStock
{
	/// <summary>
	/// Creates a portfolio.
	/// </summary>
	[XmlRoot()]
	public class PortfolioFactory : Factory, IPortfolioFactory
	{
		/// <summary>
		/// Start money of a test portfolio (as Portfolio.ResetTradings)
		/// </summary>
		private const double moneyStart = 10000.0;

		/// <summary>
		/// Number of quotes of the test share
		/// </summary>
		private const int numberOfTestValues = 100;

		/// <summary>
		/// The factory starts with an empty portfolio.
		/// </summary>
		public PortfolioFactory() : base()
		{
			this.stockObjectBase = new Portfolio();
		}

		/// <summary>
		/// A new portfolio with the ID given.
		/// </summary>
		public override bool Create(string id)
		{
			this.stockObjectBase = new Portfolio();
			return base.Create(id);
		}

		/// <summary>
		/// Gives the portfolio (its ID must be set) the start money and a test share bought with
		/// it.
		/// </summary>
		public override bool Create_TestData()
		{
			if (!base.Create_TestData())
				return false;
			Portfolio port = this.stockObjectBase as Portfolio;
			if (port == null)
				return false;
			port.Money = moneyStart;
			return port.Create_TestData(numberOfTestValues);
		}
	}
}
