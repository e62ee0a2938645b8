using CGraph;

namespace CStock
{
	/// <summary>
	/// Interface of a graph plotting the data of a data item
	/// </summary>
	public interface IDataPrividerGraph : IContextProvider
	{
		/// <summary>				Window holding the chart</summary>
		IChartWindow ChartWindow {get; set;}

		/// <summary>				Data item to be plotted</summary>
		IDataItem DataItem {get; set;}

		/// <summary>
		/// True while the chart quotes are being plotted.
		/// </summary>
		bool IsPlottingChartQuotes {get;}

		/// <summary>
		/// Number of the chart this graph draws.
		/// </summary>
		int ChartNumber {get; set;}

		/// <summary>
		/// IndexStart and IndexStop mark the quote range shown on the chart.
		/// </summary>
		int IndexStart {get; set;}

		int IndexStop {get; set;}

		/// <summary>
		/// Highest index that can be shown.
		/// </summary>
		int IndexMax {get;}

		void AddIndicator(IIndicator ind);

		/// <summary>
		/// Scrolls the plot to the current index range.
		/// </summary>
		bool ScrollPlot();

		void ResetChart();
	}
}
