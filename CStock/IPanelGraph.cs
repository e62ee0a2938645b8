namespace CStock
{
	/// <summary>
	/// Interface - code to Data class
	/// </summary>
	public interface IPanelGraph 
	{
		/// <summary>				Get the current panel graphics</summary>
		IPanelGraph PanelGraphics {get;}
		
        /// <summary>
        /// The graph that plots the data of the data item.
        /// </summary>
        IDataPrividerGraph Graph { get;}
		
		/// <summary>				Specific function to add a new graphics panel</summary>
		void	AddGraphPanel();

		/// <summary>				Specific function to plot the current quotes </summary>
		void Plot_Share(bool intraday);

		/// <summary>				Specific function to set the indicators to be drawn either on intraday data or daily data</summary>
		bool IntradayIndicators {get;set;}
	}
}
