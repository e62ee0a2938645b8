using System.Windows.Forms;

namespace CStock
{
    ///would all be MDI child forms
    ///ChartForm, TradingForm, BuyingPowerForm, RiskAnalyzerForm, .....
    ///CFundamentalDataForm, CPrognosisForm, CTradeForm, CChartForm
    public enum ViewsAvailable
    {
        /// <summary>
        /// The numbers are set explicitly, so stored values keep their meaning when entries are
        /// reordered.
        /// </summary>
        dataGridView = 0,
        dataView = 1,
        prognosisView = 2,
        tradeView = 3,
        chartView = 4,
        intradayView = 5,
        IntradayView = 6,
        SelectedIndicatorsView = 7,
        TradeSystemView = 8,
        UserTradeView = 9,
        FundamentalDataView = 10,
    }

    /// <summary>
    /// Interface for windows dialoge (editing concepts, ...)
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// panelNumber chooses the status bar panel.
        /// </summary>
        void SetStatusBarText(int panelNumber, string text);
        System.Windows.Forms.StatusBar StatusBar { get; }
        MenuItem MenuItemChartIndicators { get; }
        ContextMenu ContextMenuTreeView { get; }
        Cursor Cursor { get; set; }
        void SetIntradayButton();
    }
}
