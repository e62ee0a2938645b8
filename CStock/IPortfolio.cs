using System;
using System.Data;
using System.Collections;
using CUtil;
using CGraph;

namespace CStock
{
	/// <summary>
	/// Summary description for IPortfolio.
	/// </summary>
	public interface IPortfolio : IStockObjectBase, IXMLSerializable, ICloneable
    {
        /// <summary>
        /// The shares held in this portfolio.
        /// </summary>
        IDataItems DataItems { get; set; }

        /// <summary>
        /// The share currently selected in the portfolio.
        /// </summary>
        IDataItem DataItem_Selected { get; set; }

        /// <summary>
        /// Trade events recorded for this portfolio.
        /// </summary>
        ArrayList TradeEvents { get; set; }

        /// <summary>
		///  Get the DataClass reference describing share id
		/// </summary>
		IDataClass GetShareByID(string name);

		/// <summary>
		/// Get the IDataItem reference describing share id
		/// </summary>
		IDataItem	GetDataItemByID(string name);
	
		/// <summary>				
		/// If true, the Trade simulation protfolio
		/// </summary>				
		bool TradeSimulationPortfolio {get;set;}
		
		
		/// <summary>				
		/// If true, this is a stock market portfolio
		/// </summary>				
		bool StockTypePortfolio {get;set;}

		/// <summary>				
		/// If true, a portfolio made by the user (menu New Portfolio); the two trees of the
		/// main window are filtered on it
		/// </summary>				
		bool CustomPortfolio {get;set;}
		
		
		/// <summary>				Owner of share </summary>
		string		OwnerID {get; set;}
	
	
		/// <summary>				Portfolio symbol specifying the name of it.</summary>
		string	 	Symbol  {get; set;}
		
		
		/// <summary>				Total value of shares</summary>
		double	 	Value_Total {get;set;}
		
		
		/// <summary>				Total value of shares including all the Trading.</summary>
		double	 	Value_TotalUpdate {get;set;}
		
		
		/// <summary>				Total value of bonds</summary>
		double	 	Value_Bonds   {get;}

		
		/// <summary>				Trade step time describing the interval of the next trade event.</summary>
		ITradeStep	TradeStepPortfolio {get;set;}
		
		
		/// <summary>				Profit Loss only on Buy/Sell systems</summary>
		double		Performance {get;}
				
		/// <summary>				Each portfolio is backed by the allowed stocks for it.</summary>
		DataSet		DataSet {get;set;}
		
		
		/// <summary>				Write before change protection</summary>
		bool    WriteProtect 	{get;set;}
		
		
		/// <summary>				Fetch internet data to update the current intraday data or not</summary>		
		bool	FetchIntradayQuotes {get;set;}
		
		
		/// <summary>				Fetch internet data to update the current daily data or not</summary>		
        bool FetchDailyQuotes { get; set; }

		/// <summary>
		/// Refresh the portfolio object.
        /// </summary>
        void Refresh();
		
		
		/// <summary>
		/// Refresh the data class in the DataItems collection.
		/// </summary>
		bool Serialize_DataClasses();

		
		/// <summary>
		/// Rename portfolio file, on demandb
		/// </summary>
		void RenamePortfolioDirectory(string oldName, string newName, string sharePath);
					
		
		/// <summary>
		/// Only go on, if it is a trading portfolio (SimulationPortfolio)
		/// Uses new in the current config and all the dataclass of the collection.
		/// No references are kept (new).
		/// </summary>
		bool ResetTradings();
				
		
		/// <summary>
		/// Only go on, if it is a trading portfolio (SimulationPortfolio)
		/// Resets the trading for all dataclasses in the collection
		/// </summary>
		bool Reset_Empty();
		
		/// <summary>
		/// Trade the shares based on the current trade system
		/// </summary>
		bool TradeShares(IDataItem dci, DateTime myDate, int oldQantity, int newQantity);
		#region ---NEW---
		/// <summary>
		/// Refreshes the share data of all items in the portfolio.
		/// </summary>
		bool RefreshShareData();
		#endregion
		
		/// <summary>
		/// Do the calculation again and hold the values
		/// </summary>
		void ReEvaluates();
		
		/// <summary>
		/// Create data for the portfolio
		/// </summary>
		bool Create_TestData(int numberOfShareValues);

		/// <summary>
		/// Get or set URL_excelSheet.
		/// </summary>
		string URL_excelSheet {get;set;}

		/// <summary>
		/// Get or set URL_excelSheet_CommaSeparator
		/// </summary>
		string URL_excelSheet_CommaSeparator {get; set;}


		/// <summary>
		/// Get or set URL_Overview for downloading daily stock market data.
		/// </summary>
		string URL_Overview {get;set;}	
	}
}
