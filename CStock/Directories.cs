/*
 * Keeps the folder of each kind of data file: the absolute paths are built from applicationPath by
 * Defaults, which runs from the path-taking constructor and from the ApplicationPath setter. For
 * saving, the absolute properties are left out of the XML, and each *Serialize property stands in
 * for its field. Its getter gives the relative form, and its setter rebuilds the absolute path by
 * prefixing applicationPath and a backslash. Whatever applicationPath holds when a *Serialize
 * setter runs becomes part of that path, so a file read under another base folder points into that
 * folder.
 */
using System.Xml.Serialization;

using System.Windows.Forms;

namespace CStock
{
	/// <summary>
	/// Folder layout for the data files. Absolute paths are XmlIgnore'd; the *Serialize properties
	/// persist them relative to applicationPath.
	/// </summary>
	public class Directories : StockObjectBase, IDirectories
	{
		#region private
		/// <summary>
		/// Base folder for every other path except indicatorsPathRelative, indicatorsComposedDir
		/// and webFilePath. In C#, a null string concatenates as empty, so a null base gives paths
		/// such as "\\Portfolios", like an empty one.
		/// </summary>
		private string applicationPath;
		private string economyStatusPath;
		private string newsPath;
		private string profilePath;
		private string dataItemsPath;
		private string portfolioPath;
		private string descriptionPath;
		private string optimizationOutputPath;
		private string tradeSystemsTemplatesPath;
		private string logPath;
		/// <summary>
		/// Stays relative in every code path: neither Defaults nor its *Serialize setter joins it
		/// to applicationPath.
		/// </summary>
		private string indicatorsPathRelative;
		private string simulationPath;
		private string quotesDataPath;
		/// <summary>
		/// A web address rather than a folder; Defaults never builds it from applicationPath.
		/// </summary>
		private string webFilePath;
		private string quoteUpdatePath;
		private string tradersPath;
		private string tradeEconomyPath;
		private string tradeEconomyProfilePath;
		private string depositPath;
		private string assetPath;
		/// <summary>
		/// Kept with a leading backslash and no base folder, in Defaults and in its *Serialize
		/// setter alike.
		/// </summary>
		private string indicatorsComposedDir;
		#endregion
		/// <summary>
		/// Public and parameterless so XmlSerializer can create the object; every path stays null
		/// until ApplicationPath or a *Serialize setter assigns it.
		/// </summary>
		public Directories() : base()
		{
		}
		/// <summary>
		/// Defaults runs only here; the parameterless constructor leaves every path null until
		/// ApplicationPath is assigned.
		/// </summary>
		public Directories(string appPath) : base()
		{
			// Must come before Defaults, which reads applicationPath to build every absolute path.
			applicationPath=appPath;
			Defaults();
		}
		/// <summary>
		/// Builds absolute paths by appending to applicationPath. With "C:\\App", portfolioPath
		/// becomes "C:\\App\\Portfolios". An empty applicationPath gives "\\Portfolios".
		/// </summary>
		public void Defaults()
		{
			economyStatusPath = applicationPath +"\\EconomyStatus";
			portfolioPath = applicationPath+"\\Portfolios";
			quotesDataPath =applicationPath + "\\SharesQuotes";
			profilePath = applicationPath + "\\ProfilesChart";
			descriptionPath =applicationPath + "\\C_Texte";
			tradeSystemsTemplatesPath =applicationPath+"\\TradeSystemsTemplates";
			// Unlike the others, this one is kept relative and is not prefixed with
			// applicationPath.
			indicatorsPathRelative="Indicators";
			simulationPath=applicationPath+"\\Simulations";
			optimizationOutputPath=applicationPath+"\\OptimizationOutput";
			logPath=applicationPath+"\\Log";
			tradersPath=applicationPath+"\\Traders";
			tradeEconomyPath=applicationPath+"\\TradeEconomy";
			tradeEconomyProfilePath=applicationPath+"\\TradeEconomyProfile";
			quoteUpdatePath = applicationPath +"\\QuoteUpdate";
			dataItemsPath = applicationPath +"\\DataItems";
			// Taken as given and never joined to applicationPath, so changing the base folder
			// leaves this address as it is.
			webFilePath = "http://www.quotes-host.example/downloads/Quotes/";
			assetPath = applicationPath +"\\Assets";
			depositPath = applicationPath +"\\Deposits";
			newsPath = applicationPath +"\\News";
			// This value starts with a separator and is not prefixed, so callers must supply the
			// base folder.
			indicatorsComposedDir= "\\IndicatorsComposed";
			
		}


		#region properties
		/// <summary>
		/// The absolute values are not written to XML; only their relative *Serialize forms are, so
		/// a saved file does not carry a fixed base folder in these entries.
		/// </summary>
		[XmlIgnore]
		public string EconomyStatusPath{get{return economyStatusPath;}set{economyStatusPath=value;}}
		[XmlIgnore]
		public string NewsPath{get{return newsPath;}set{newsPath=value;}}
		[XmlIgnore]
		public string OptimizationOutputPath{get{return optimizationOutputPath;}set{optimizationOutputPath=value;}}
		[XmlIgnore]
		public string SimulationPath{get{return simulationPath;}set{simulationPath=value;}}
		[XmlIgnore]
		public string PortfolioPath{get{return portfolioPath;}set{portfolioPath=value;}}
		[XmlIgnore]
		public string AssetPath{get{return assetPath;}set{assetPath=value;}}
		[XmlIgnore]
		public string DepositPath{get{return depositPath;}set{depositPath=value;}}
		[XmlIgnore]
		public string TradersPath{get{return tradersPath;}set{tradersPath=value;}}
		[XmlIgnore]
		public string TradeEconomyPath{get{return tradeEconomyPath;}set{tradeEconomyPath=value;}}
		[XmlIgnore]
		public string TradeSystemsTemplatesPath{get{return tradeSystemsTemplatesPath;}set{tradeSystemsTemplatesPath=value;}}
		[XmlIgnore]
		public string LogPath{get{return logPath;}set{logPath=value;}}
		[XmlIgnore]
		public string IndicatorsPathRelative{get{return indicatorsPathRelative;}set{indicatorsPathRelative=value;}}
		[XmlIgnore]
		public string IndicatorsComposedDir{get{return indicatorsComposedDir;}set{indicatorsComposedDir=value;}}
		[XmlIgnore]
		public string QuotesDataPath{get{return quotesDataPath;}set{quotesDataPath=value;}}
		[XmlIgnore]
		public string TradeEconomyProfilePath{get{return tradeEconomyProfilePath;}set{tradeEconomyProfilePath=value;}}
		[XmlIgnore]
		public string QuoteUpdatePath{get{return quoteUpdatePath;}set{quoteUpdatePath=value;}}
		[XmlIgnore]
		public string DataItemsPath{get{return dataItemsPath;}set{dataItemsPath=value;}}
		[XmlIgnore]
		public string WebFilePath {get{return webFilePath;}set{webFilePath=value;}}
		[XmlIgnore]
		public string ProfilePath{get{return profilePath;}set{profilePath=value;}}

		/// <summary>
		/// The only path saved as it stands; the other folders are rebuilt from it when their
		/// *Serialize setters run.
		/// </summary>
		public string ApplicationPath
		{
			get
			{
				return applicationPath;
			}
			// Assigning ApplicationPath rebuilds every path through Defaults and overwrites custom
			// values. It must therefore be set before any *Serialize setter, or the values read
			// from XML are lost.
			set 
			{
				applicationPath=value;
				Defaults();
			}

		}

		/// <summary>
		/// The getter stores the relative form. The setter rebuilds the absolute path, so "Log"
		/// read back under "C:\\App" gives "C:\\App\\Log".
		/// </summary>
		public string EconomyStatusPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(economyStatusPath);}set{economyStatusPath=applicationPath + "\\" + value;}}
		/// <summary>
		/// Same pattern as EconomyStatusPathSerialize: with applicationPath "C:\\App", reading
		/// "News" gives "C:\\App\\News"; with a null applicationPath it gives "\\News".
		/// </summary>
		public string NewsPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(newsPath);}set{newsPath = applicationPath + "\\" + value;}}
		public string OptimizationOutputPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(optimizationOutputPath);}set{optimizationOutputPath=applicationPath + "\\" + value;}}
		public string SimulationPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(simulationPath);}set{simulationPath=applicationPath + "\\" + value;}}
		public string PortfolioPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(portfolioPath);}set{portfolioPath=applicationPath + "\\" + value;}}
		public string AssetPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(assetPath);}set{assetPath=applicationPath + "\\" + value;}}
		public string DepositPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(depositPath);}set{depositPath=applicationPath + "\\" + value;}}
		public string TradersPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(tradersPath);}set{tradersPath=applicationPath + "\\" + value;}}
		public string TradeEconomyPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(tradeEconomyPath);}set{tradeEconomyPath=applicationPath + "\\" + value;}}
		public string TradeSystemsTemplatesPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(tradeSystemsTemplatesPath);}set{tradeSystemsTemplatesPath=applicationPath + "\\" + value;}}
		public string LogPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(logPath);}set{logPath=applicationPath + "\\" + value;}}
		/// <summary>
		/// Unlike its neighbours, the setter stores the value without a base folder, matching the
		/// relative "Indicators" set by Defaults.
		/// </summary>
		public string IndicatorsPathRelativeSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(indicatorsPathRelative);}set{indicatorsPathRelative=value;}}
		/// <summary>
		/// The setter puts the leading backslash back, so reading "IndicatorsComposed" gives
		/// "\\IndicatorsComposed", the same form Defaults sets.
		/// </summary>
		public string IndicatorsComposedDirSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(indicatorsComposedDir);}set{indicatorsComposedDir="\\" + value;}}
		public string QuotesDataPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(quotesDataPath);}set{quotesDataPath=applicationPath + "\\" + value;}}
		public string TradeEconomyProfilePathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(tradeEconomyProfilePath);}set{tradeEconomyProfilePath=applicationPath + "\\" + value;}}
		public string QuoteUpdatePathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(quoteUpdatePath);}set{quoteUpdatePath=applicationPath + "\\" + value;}}
		public string DataItemsPathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(dataItemsPath);}set{dataItemsPath=applicationPath + "\\" + value;}}
		/// <summary>
		/// This setter writes both profilePath and webFilePath. webFilePath keeps the value exactly
		/// as given.
		/// </summary>
		public string WebFilePathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(webFilePath);}set{profilePath=applicationPath + "\\" + value;webFilePath = value;}}
		/// <summary>
		/// profilePath is also written by the WebFilePathSerialize setter, so after reading,
		/// profilePath holds the value from whichever of the two setters ran last.
		/// </summary>
		public string ProfilePathSerialize{get{return CUtil.IOUtil.GetRelativeDirectory(profilePath);}set{profilePath=applicationPath + "\\" + value;}}


		#endregion

	}
}
