namespace CGraph
{	
	/// <summary>
	/// Interface for all window classes holding charts
	/// </summary>
        public interface IChartWindow
	{
		/// <summary>
		/// Scroll all charts
		/// </summary>
		bool ScrollAllCharts(int indMin, int indMax);
		
		/// <summary>
		/// Refresh the window.
		/// Don´t: This function should not have any other side effects
		/// like changing scrollbars
		/// </summary>
		bool RefreshWindow(bool preserveFirst);
	}
}
