/*
 * Declares the file-system locations the program uses, one string property per kind of stored
 * data, such as profiles, traders, portfolios, quotes, logs and simulation output.
 */
namespace CStock
{
	/// <summary>
	/// Interface for the directories used by the program
	/// </summary>
	public interface IDirectories
	{
		/// <summary>				Set the default directories</summary>
		void Defaults();

		string ProfilePath {get; set;}

		string ApplicationPath {get; set;}

		string TradersPath {get; set;}

		string TradeEconomyPath {get; set;}

		string TradeSystemsTemplatesPath {get; set;}

		string TradeEconomyProfilePath {get; set;}

		string PortfolioPath {get; set;}

		string AssetPath {get; set;}

		string DepositPath {get; set;}

		string QuotesDataPath {get; set;}

		string LogPath {get; set;}

		/// <summary>
		/// IndicatorsPathRelative is the only path whose name marks it as relative rather than a
		/// full location.
		/// </summary>
		string IndicatorsPathRelative {get; set;}

		string IndicatorsComposedDir {get; set;}

		string SimulationPath {get; set;}

		string QuoteUpdatePath {get; set;}

		string OptimizationOutputPath {get; set;}

		string WebFilePath {get; set;}
	}
}
