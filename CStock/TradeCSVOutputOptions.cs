/*
 * Public flags that select which text and chart outputs of trades and optimizations are written,
 * plus the performance type used.
 */
namespace CStock
{
	public class TradeCSVOutputOptions
	{
		// text Output
		public bool Share_Trades_All;
		public bool Share_Optimization_Simulations;
		public bool Share_Optimization_Trades;

        // chart option
        public bool Normal;
        public bool Relative;

		public bool Portfolio_Optimization_AllShares;
		public bool Portfolio_Optimization_OnlyPortfolio;

        public PerformanceType PerformanceType;

		/// <summary>
		/// Turns off every output flag and sets PerformanceType back to Relative.
		/// </summary>
		public void Reset()
		{
			this.Share_Trades_All = false;
			this.Share_Optimization_Simulations = false;
			this.Share_Optimization_Trades = false;
			this.Normal = false;
            this.Relative = false;
			this.Portfolio_Optimization_AllShares = false;
			this.Portfolio_Optimization_OnlyPortfolio = false;
			this.PerformanceType = CStock.PerformanceType.Relative;
		}
	}
}
