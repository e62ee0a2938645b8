/*
 * Contract for running trade simulations on shares and portfolios: a trade system sets buy and
 * sell orders, single shares or whole portfolios are simulated, parameters are optimized and
 * prognoses made. Results can go to a grid.
 */
using System.Windows.Forms;
using CUtil;

namespace CStock
{
    public interface ITradeSimulation : CStock.IStockObjectBase
    {
        CStock.ITradeSystem TradeSystem { get; set; }
        bool SetTradeOrders();
        bool SetDefaultTradeSystem();
        void ResetIndicators(CStock.IDataItem myDataItem);
        /// <summary>
        /// The share is simulated against the current trade system; the flags choose whether
        /// results are written and whether the call is inside an optimization loop.
        /// </summary>
        bool SimulationShare(CStock.IDataItem myDataItem, CUtil.TradeWriteModes TradeWriteModes, bool WriteSimulationResult, bool inOptimizationLoop, IGrid  myGrid);
        bool Intraday { get; }
        IGrid GridTrade { get; set; }
        void Optimize(CStock.IPortfolio myPortfolio, CStock.IDataItem myDataItem, bool IsDataClass, IGrid myGrid);
        void OptimizePortfolio_1_Overall(CStock.IPortfolio myPortfolio, IGrid myGrid);
        void PrognosisPortfolio(CStock.IPortfolio myPortf, System.DateTime myDate, int myTradeSystemIndex);
        void PrognosisPortfolioAdvanced(CStock.IPortfolio myPortf);
        /// <summary>
        /// Note the parameter order differs between these two: the optimization flag is third here
        /// and last in SimulationPortfolio_Individual.
        /// </summary>
        bool SimulationPortfolio_PerDate(CStock.IPortfolio myPortf, CUtil.TradeWriteModes myTradeMode, bool inOptimizationStep, IGrid myGrid);
        bool SimulationPortfolio_Individual(IPortfolio myPortf, TradeWriteModes myTradeMode, IGrid myGrid, bool inOptimizationLoop);
        bool RefreshTradeSystemIndicator(IDataClass dc, ITradeSystem ts, bool forceRefresh);
        bool SetTradeSystem(string filename);
    }
}
