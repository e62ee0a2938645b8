using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Data;

using CUtil;

namespace CStock
{
	// top level
	public class ProgramContext : StockObjectBase, IProgramContext
	{
// * * * * * *   ATTRIBUTES  * * * * * *

		// support Dispose
		private bool _disposed = false;

		// data to update automatically in CSharpIndicatorDisplay_Form_ChartWindow
		// if it is set by interactive dialog
		private IDataClass dataClassToAddInChartWindow = null;

		// logging
		// do once
		private String pathLogfile;

		// do for each program instance
		private LogFile logfile;

		// config stuff
		private IConfiguration configuration;
		
		// global trade and share infos (own or partners) 
		private bool excelOpenYesNo;
		private ITradeEconomy tradeEconomy;
		private ITrader trader_Simulation;
		private String excelFileDir;
		private String excelFileName;

		private HelpProvider helpProvider;
		private ExcelReader excelReader;
		private CUtil.Excel.ExcelWriter excelWriter;
		private String helpfile;
		public static String PathBin;
		private CUtil.IIndicatorComposed indicatorComposed;
		private CUtil.Excel.ExcelWriter excelOrderBook=null;
		private bool isInitialized=false;

		// static field for Instance and Error Dialog
		private static ProgramContext instance;
		private static IErrorDialog errorDialog;

		#region Instance and ErrorDialog

		// interface
		/// <summary>
		/// The Instance property returns the singelton object
		/// of the ProgramContext.
		/// </summary>
		public static ProgramContext Instance
		{
			get
			{
				CheckInstance();
				// Every read of Instance replaces the static error dialog with a new one, so
				// ErrorDialog returns the dialog made by the most recent Instance access.
				errorDialog = new ErrorDialog();

				return instance;
			}
		}
	
		/// <summary>
		/// The ErrorDialog property returns the error dialog
		/// created with the Instance.
		/// </summary>
		public IErrorDialog ErrorDialog
		{
			get
			{
				// ErrorDialog can't be null at this point.
				// No need to check here
				return errorDialog;
			}
		}

		/// <summary>
		/// CheckInstance checks if the standard data context (TorlavikData)
		/// exists and if not creates it.
		/// Normally this should be done by calling creatprogramcontext at startup
		/// </summary>
		private static void CheckInstance() 
		{
			if (instance == null)
			{
				// Without an explicit startup call, the first Instance read builds the context
				// from the registry, falling back to the program directory and ID "Default".
				instance = CreateProgramContext(false);
				System.Diagnostics.Debug.WriteLine("Provided default ProgramContext");			
			}
		}

		#endregion


		#region Construction

		/// <summary>
		/// The constructor stores itself as the singleton before anything else, so Instance already
		/// returns this object while construction runs. GetOrCreateConfiguration relies on that
		/// when it writes Instance.Configuration.
		/// </summary>
		private ProgramContext()
		{
			_disposed = false;
			instance=this;
			// do once
			InitLogfile();

		}

		private ProgramContext(String myPathBin, String id,bool forceNewConfig):
			this()
		{

            // No separator is added before "Data", so myPathBin must end with a backslash. For
            // example, "C:\App\" with id "Default" gives "C:\App\Data\Default".
            path = myPathBin + "Data\\" + id;
			iD = id;

			this.Reg_GetExcelFile();
			// init excel if not set
			if (excelOpenYesNo && excelFileName != null && excelFileName!=string.Empty)
			{
				if (InitConfig(forceNewConfig))
				{
                    // Answering No leaves the context uninitialised.
                    if (!GetEconomyFromExcelFile(excelFileName))
					{
						MessageBoxButtons mbb = MessageBoxButtons.YesNo;
						// ask before reading local files
						if (MessageBox.Show("No valid program data found in Excel file - do you want to get data from local directory ?",
							"Update from local dir ? ",mbb)==DialogResult.Yes)
						{
						ProgramContext_Init(forceNewConfig);
						}
					}
				}
			}
			else
			{
				ProgramContext_Init(forceNewConfig);
			}
		}


		/// <summary>
		/// Constructor InitLogfile
		/// Creates a logfile of the data state when the Init is called at program start
		/// Could in principle be done only once for Instance - anyway does not harm
		/// and could be used for multi user instances as well
		/// </summary>
		private void InitLogfile()
		{ 
			// This guard makes each object create its log only once, in the Log directory under
			// the program directory.
			if (logfile == null)
			{
				pathLogfile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"Log");
				if (Directory.Exists(pathLogfile) == false) Directory.CreateDirectory(pathLogfile);
				// jetzt logfile neu anlegen
				logfile = new LogFile(pathLogfile);
				logfile.WriteTimeLog("ProgramContext constructor");
				logfile.WriteTimeSpanLog("Configuration start");
			}			
		}

		/// <summary>
		/// This method reads Excel File and sets **all** parameters for ProgramContext 
		/// </summary>
		/// <param name="excelFileName"></param>
		/// <returns></returns>
		public bool Open_FromExcelFile(String excelFileName)
		{
			return GetEconomyFromExcelFile(excelFileName);
		}



		#endregion
		

		#region Init TorlavikData

		/// <summary>
		/// Deserialize the Configuration
		/// </summary>
		private IConfiguration OpenConfiguration(Stream myStream, String applicationDir)
		{
			// read the XML file
			object myObject = new CStock.Configuration();
			CUtil.XMLSerializable.DeSerializeObject(ref myObject, myStream);
			CStock.Configuration configuration = myObject as CStock.Configuration;
			// The stored application path is replaced by the directory of the file actually
			// chosen.
			configuration.Directories.ApplicationPath=applicationDir;
			myStream.Close();

			return configuration;
		}

		/// <summary>
		/// Sets app path and ID from the application dir
		/// </summary>
		private void SaveInRegistry(String applicationDir)
		{
			// get path and ID 
			String myStr = applicationDir;
			// hier nur Einzelverzeichnis (Path) und Free - wird mit ID konkateniert in torlavik.data
			String[] splitSlash;
			String myID;
			char[] cc = {'\\'};
			// The last backslash-separated part is the ID, so "C:\App\Data\Default" gives
			// "Default". A trailing backslash would give an empty ID.
			splitSlash = myStr.Split(cc,100);
			myID = splitSlash[splitSlash.GetLength(0)-1];

			// jetzt path  der applikation 
			this.path = applicationDir;
			// ID ist Ziel Verzeichnis
			this.iD = myID;
		}
		
		public bool GetProgramConfigurationFromDirectory()
		{
			Stream myStream ;
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.InitialDirectory = configuration.Directories.ApplicationPath ;
			openFileDialog1.Filter = "Configuration files (*.xml)|*.xml|All files (*.*)|*.*"  ;
			openFileDialog1.FilterIndex = 1 ;
			openFileDialog1.RestoreDirectory = true ;

			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				if((myStream = openFileDialog1.OpenFile()) != null)
				{
					// Fetch current directory
					String initDir = openFileDialog1.InitialDirectory;
		
					// get the application dir
					String applicationDir = IOUtil.ExtractFullPathFromFileName(openFileDialog1.FileName);
					// first set configuration
					configuration = this.OpenConfiguration(myStream, applicationDir);
					// new context (open all)
					// and then init
					this.ProgramContext_OpenOrCreate(applicationDir,false);
					// ProgramContext_OpenOrCreate above has already run init once. This run
					// decides whether the path is saved to the registry.
					if(this.ProgramContext_Init(false) == true)
					{
						// effektiv hier path bis DataDirectory 
                        String dataPath = IOUtil.CutLastTwoDirectories(path);
						Reg_SaveLastPath(dataPath, iD);
					}
				}
			}
			// This runs on every outcome, a cancelled dialog included, so the context is
			// re-initialised from the current path even when no file was chosen.
			return this.ProgramContext_Init(false);
		}

		/// <summary>
		/// Reads all Excel only needed parameters from registry 
		/// no torlavik objects are set here
		/// this is done in the call just after excel OPEN menu
		/// </summary>
		/// <returns></returns>
		private bool Reg_GetExcelFile()
		{
			RegistryKey rkmRootUser = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Tordano\GalriNix\0.90.21");
			// When the key does not exist, the Excel fields keep their current values. The method
			// always returns true.
			if(rkmRootUser != null)
			{
				object key;
	
				// SetValue stores a bool as the text "True" or "False", which Convert.ToBoolean
				// parses. A missing value reads as false.
				key = rkmRootUser.GetValue("OpenExcel",false);
				excelOpenYesNo = Convert.ToBoolean(key);
			

				key=rkmRootUser.GetValue("Path_ExcelDir",null);
				excelFileDir = key as string;
				key=rkmRootUser.GetValue("Path_ExcelFile",null);
				excelFileName = key as string;
 			}
			return true;

		}
		private bool Reg_WriteExcelFile()
		{
			RegistryKey rkLastInstanceUser = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Tordano\GalriNix\0.90.21");

			// Empty names are not written, so the registry keeps the last non-empty path.
			// OpenExcel is always written.
			if(excelFileDir != null && excelFileDir != string.Empty) rkLastInstanceUser.SetValue("Path_ExcelDir",excelFileDir);
			if(!String.IsNullOrEmpty(excelFileName))  rkLastInstanceUser.SetValue("Path_ExcelFile",excelFileName);
			rkLastInstanceUser.SetValue("OpenExcel",excelOpenYesNo);
			rkLastInstanceUser.Close();
			return true;
	
		}

		public static bool Reg_SaveLastPath(String myBinPath, String myID)
		{
			RegistryKey rkLastInstanceUser = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Tordano\GalriNix\0.90.21");
			
			rkLastInstanceUser.SetValue("Path_Bin", myBinPath);
			rkLastInstanceUser.SetValue("ID_Last", myID);
			rkLastInstanceUser.Close();
			return true;
		}

	public static bool Reg_ResetLastPath()
	{
		// DeleteSubKey throws when the key does not exist or still has subkeys.
		Registry.CurrentUser.DeleteSubKey(@"SOFTWARE\Tordano\GalriNix\0.90.21");
		return true;
	}

        public static bool Reg_GetLastPath(ref String myPathBin,ref String myID)
        {
            RegistryKey rkmSoftwareRoot = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Tordano\GalriNix\0.90.21");

            if (rkmSoftwareRoot != null)
            {
                myPathBin = rkmSoftwareRoot.GetValue("Path_Bin", null) as string;

                // Read under the name Reg_SaveLastPath writes it with, "ID_Last" (the emulated
                // registry of Mono does not match value names regardless of case).
                myID = rkmSoftwareRoot.GetValue("ID_Last", null) as string;
                rkmSoftwareRoot.Close();

                // The ref arguments are overwritten even when false is returned, so a caller's
                // values can come back as null.
                if (myPathBin != null && myID != null && myPathBin != string.Empty && myID != string.Empty)
                {
                    return true;
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine("Could not get registy values for last path");
                    rkmSoftwareRoot.Close();
                }
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("Could not get registy values for program");
                return false;

            }

            return false;
        }


		/// <summary>
		/// ProgramContext: MenuOpenExcelFile - GUI - workhorse
		/// this is the main Excel read method, which serves the 
		/// Function from File - Open menu
		/// is also called by Handling a .EXC extension
        /// is also called from opening a Trade economy
		/// </summary>
		/// <returns></returns>
		public bool DoMenuOpenExcelFile()
		{
			try
			{
				OpenFileDialog openFileDialog1 = new OpenFileDialog();

                if (!String.IsNullOrEmpty(excelFileDir))
				{
					openFileDialog1.InitialDirectory = excelFileDir as string;
				}

                openFileDialog1.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*"; 
				openFileDialog1.FilterIndex = 1 ;
				openFileDialog1.RestoreDirectory = true ;

				if(openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					if(openFileDialog1.FileName != null)
					{
						// The name is kept even when reading fails, but it reaches the registry
						// only after a successful read.
						excelFileName = openFileDialog1.FileName;
						// read the selected excel file
						if(Open_FromExcelFile(excelFileName) )
						{
							// after excel import write to registry
							Reg_WriteExcelFile();
							return true;
						}
						MessageBox.Show("No valid program data found in Excel File - pls. check "+excelFileName);
						return false;
					}
				}
				return false;
			}
			catch (Exception myException)
			{
				// Debug.Assert shows only in debug builds. In release the error is silent and
				// false is returned.
				Debug.Assert(false, "Error opening Excel file "+myException.Message);
				return false;
			}

		}

		public bool SaveAs()
		{
			Stream myStream ;
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();

			saveFileDialog1.InitialDirectory = configuration.Directories.ApplicationPath + configuration.Directories.IndicatorsComposedDir;
			saveFileDialog1.Filter = 	"Custom Indicator files (*.xml)|*.xml|All files (*.*)|*.*"  ;
			saveFileDialog1.FilterIndex = 1 ;
			saveFileDialog1.RestoreDirectory = true ;

			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// OpenFile creates the chosen file, or truncates an existing one to zero length.
				if((myStream = saveFileDialog1.OpenFile()) != null)
				{
					String initDir = saveFileDialog1.FileName;
					String[] splitSlash;
					String fileName;
					char[] cc = new char[1];
						cc[0]='\\';
					splitSlash = initDir.Split(cc,100);
					fileName=splitSlash[splitSlash.GetLength(0)-1];

					String[] splitDot;
					cc[0]='.';
					splitDot = fileName.Split(cc,100);
					
					myStream.Close();
				}
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Delete Data and Instance directory for this Instance
		/// </summary>
		public override bool Delete() 
		{
			logfile.Close() ;
			DirectoryInfo dirInfo = new DirectoryInfo(configuration.Directories.ApplicationPath);
			// This removes the application directory and all its contents. The log is closed
			// first, and this context cannot log afterwards.
			dirInfo.Delete(true);
			configuration.Directories.ApplicationPath="\\";
			return true;
		}

		/// <summary>
		/// Gets or creates the configuration and sets the application path for the indicators
		/// </summary>
		/// <param name="forceNewConfig"></param>
		/// <returns></returns>
		private bool InitConfig(bool forceNewConfig)
		{
			GetOrCreateConfiguration(forceNewConfig);
			if(configuration != null)
			{
				// All indicators share this static path. It is set after every successful
				// configuration load.
				CIndicators.Indicator.StaticApplicationPath = this.Configuration.Directories.ApplicationPath;
				return true;
			}
			else
			{
				Debug.Assert(false, "Error getting config ");
				return false;
			}
		}

		/// <summary>
		/// Sets the working dir and inits the program context
		/// </summary>
		/// <param name="myWorkingDir"></param>
		/// <param name="create"></param>
		/// <returns></returns>
		public bool ProgramContext_OpenOrCreate(String myWorkingDir, bool create)
		{
			path = myWorkingDir;
			// The init result is ignored, so this method always returns true.
			ProgramContext_Init(create);
			return true;
		}

		private void CreateNewEconomy()
		{
			MessageBox.Show("trade economy not existing - creating new one");
			TradeEconomyFactory tradeEconomyFactory = new TradeEconomyFactory();
			tradeEconomyFactory.Create_Default();
			// The default economy is saved at once, so the next start deserializes it instead of
			// creating it again.
			tradeEconomyFactory.Serialize();
			tradeEconomy = tradeEconomyFactory.StockObjectBase as TradeEconomy;
			trader_Simulation = tradeEconomy;
		}

		private void CreateDefaultsForProgramContext()
		{
			logfile.WriteTimeSpanLog("Data initialized");
			// The default portfolio and share are set before the default trade system, and the
			// simulation trader is the economy itself.
			tradeEconomy.SetDefaultPortfolioAndShare();
			tradeEconomy.TradeSimulation.SetDefaultTradeSystem();
			trader_Simulation = tradeEconomy;
			logfile.WriteTimeSpanLog("Default Portfolio and share");
		}

		/// <summary>
		/// Reads the configuration and the trade economy and sets the defaults
		/// </summary>
		/// <param name="forceNewConfig"></param>
		/// <returns></returns>
		public bool ProgramContext_Init(bool forceNewConfig)
		{
			try
			{
				// The Excel settings are written before init so they persist even when init fails,
				// and written again after success.
				Reg_WriteExcelFile();
				if(InitConfig(forceNewConfig))
				{
					logfile.WriteTimeSpanLog("Configuration read");
					// DeSerialize returns null only when it throws, because it creates and saves a
					// missing economy itself. CreateNewEconomy therefore runs only after an
					// exception.
					if(this.DeSerialize() != null)
					{
						CreateDefaultsForProgramContext();
					}
					else
					{
						try
						{
							CreateNewEconomy();
						}
						catch (Exception myException)
						{
							Debug.Assert(false, "Error at InitTorlavikData - no return! :"+myException.Message);
							return false;
						}
					}
					logfile.WriteTimeSpanLog("ProgramContext created:");
					logfile.WriteTimeLog("ProgramContext created");
				}
				else
				{
					return false;
				}
				// This flag is set only on full success and is never reset to false.
				isInitialized = true;
				Reg_WriteExcelFile();
				return true;
			}
			catch (Exception myException2)
			{
				Debug.Assert(false, "Error in ProgramContext_Init: "+myException2.Message);
				return false;
			}
		}

		#endregion


		#region Excel Reading Simulations
		/// <summary>
		/// Create Excel Worksheet OrderBook from the data set of the Excel reader
		/// </summary>
		/// <returns></returns>
		private bool CreateOrderBookWorksheet()
		{
			Debug.Assert(this.excelReader != null);
			if (this.excelReader == null) return false;

			Debug.Assert(this.excelReader.DataSetExcel != null,"DataSet in Excel reader is null");
			if(this.excelReader.DataSetExcel == null)
				return false;

			// from excel take table orders and generate Worksheet Orders to do simulations
			DataTable dtOrders = this.excelReader.DataSetExcel.Tables["OrderBook"];		
		
			if(dtOrders != null)
			{
				this.excelOrderBook.GenerateWorksheet(dtOrders,"OrderBook");
				return true;
			}
			this.excelOrderBook.CloseFile();
			return false;
		}

		private bool PrepareExcelWriter(String excelReadFileName)
		{
			String name=String.Empty;
			String directory = String.Empty;

			// get name and directory from full filename
			IOUtil.ExtractDirectoryAndNameFromFileName(excelReadFileName, ref name, ref directory);

			// of this file name cut cut .xls
			name=name.Remove(name.Length-4,4);

			// add Result_YYYYMMDD
			DateTime dt = DateTime.Now;
			
			// The four characters removed above assume a ".xls" ending, so "Economy.xls" becomes
			// "Economy". A shorter string makes Remove throw, which the caller's catch turns into
			// false.
			if(name != String.Empty)
			{
				// This gives "Result_Economy_", then today's date as eight yyyyMMdd digits, then
				// ".xls". A second run on the same day targets the same name.
				String filename = String.Format("Result_{0}_{1:yyyyMMdd}.xls",name,dt);

				// The path is read through Instance rather than this, so the file lands under the
				// Simulations directory of whichever context is the singleton.
				CUtil.DirectoryUtil.CreateDirectory(ProgramContext.Instance.Path+"\\Simulations");
				this.excelWriter.CreateFile(ProgramContext.Instance.Path+"\\Simulations\\"+filename);
				return true;
			}
			return false;

		}

		/// <summary>
		/// Generic method to organize table generation
		/// through excelWriter
		/// </summary>
		/// <param name="worksheetname"></param>
		private bool GenerateWorksheet(String worksheetname)
		{
			Debug.Assert(this.excelReader.DataSetExcel != null,"DataSet in Excel reader is null");

			if(this.excelReader.DataSetExcel == null)
				return false;

			DataTable dataTable = this.excelReader.DataSetExcel.Tables[worksheetname];		
		
			if(dataTable != null)
			{
				this.excelWriter.GenerateWorksheet(dataTable,worksheetname);
				return true;
			}
			this.excelWriter.CloseFile();
			return false;

		}
		private bool GenerateAllExcelWorksheets()
		{
			// Sheets are written in this fixed order, and the first missing table stops the run.
			// In that case GenerateWorksheet has already closed the writer.
			if(GenerateWorksheet("CentralBank"))
			{
				if(GenerateWorksheet("Traders"))
				{
					if(GenerateWorksheet("Orders"))
					{
						if(GenerateWorksheet("Assets"))
						{
							if(GenerateWorksheet("Deposits"))
							{
								if(GenerateWorksheet("Portfolios"))
								{
									if(this.tradeEconomy != null)
									{
										if(this.tradeEconomy.StatusReport==null) this.tradeEconomy.CreateStatusReportBase();
										this.excelWriter.GenerateWorksheet(this.tradeEconomy.StatusReport, "StatusReport");
									}
								}
								else
								{
									return false;
								}
							}	
							else
							{
								return false;
							}
						}
						else
						{
							return false;
						}


					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
            // definitively close economy file
			this.excelWriter.CloseFile();
			return true;

		}

		/// <summary>
		/// Writes the economy worksheets of the template Templates\Economy.xls
		/// into the given Excel file
		/// </summary>
		/// <param name="excelFileName"></param>
		/// <returns></returns>
		public bool WriteEconomyInExcel(String excelFileName)
		{
			String templateFileName = path + "\\Templates\\Economy.xls";
			if(!File.Exists(templateFileName))
			{
				MessageBox.Show("File does not exist - please get from install package "+templateFileName);
				return false;
			}
			else if (excelFileName == null || excelFileName == string.Empty)
			{
				MessageBox.Show("Excel file is not set when trying to read/write ");
				return false;
			}
			else
			{
				try
				{
					this.excelReader = new ExcelReader();
					this.excelWriter = new CUtil.Excel.ExcelWriter();
					this.excelWriter.CreateFile(excelFileName);
					if(excelReader.ReadExcelFile_SetDataSet(templateFileName))
					{
						if(this.GenerateAllExcelWorksheets())
						{
							return true;
						}
						excelWriter.CloseFile();
						return false;
					}
					return false;
				}
				catch (Exception myException)
				{
					Debug.Assert(false, "Error in ReadWriteExcel : "+myException.Message);
					return false;
				}
			}
		}

		/// <summary>
		/// Reads the worksheets of the Excel file and writes them into the result file
		/// Simulations\Result_..._YYYYMMDD.xls
		/// </summary>
		/// <param name="excelFileName"></param>
		/// <returns></returns>
		public bool ReadWriteExcel_Simulations(String excelFileName)
		{
			try
			{

			if (excelFileName == null || excelFileName == string.Empty)
			{
				MessageBox.Show("Excel file is not set when trying to read/write ");
				return false;
			}
		
			this.excelReader = new ExcelReader();
			this.excelWriter = new CUtil.Excel.ExcelWriter();

			// this is: read worksheets CentralBank, traders etc. from .xls file and create new
			// worksheets in .XLS file resultFile 
            if (!PrepareExcelWriter(excelFileName)) return false;

			// Once the source file has been read, this method returns true even if a worksheet was
			// missing, so the caller goes on to build the economy.
			if(excelReader.ReadExcelFile_SetDataSet(excelFileName))
			{
				if(this.GenerateAllExcelWorksheets())
				{
					return true;
				}
			}
			else
			{
				excelWriter.CloseFile();
				return false;
			}
			return true;
			}
			catch (Exception myException)
			{
				Debug.Assert(false, "Error in ReadWriteExcel : "+myException.Message);
				return false;
			}

		}

		#endregion

		#region Get Economy Data From Excel

		private bool GetEconomyTradersAndPortfolios()
		{
			try
			{

			// order of calls necessary for data consistency
			ITraders traders = this.excelReader.GetTraders();
			
			// Portfolios are attached to their owners by OwnerID, so the traders must be set on
			// the economy first. A portfolio whose owner is not found is left out.
			tradeEconomy.Traders = traders;

			IPortfolios portfolios = this.excelReader.GetPortfolios(this.path+"\\Simulations");
				
			if(portfolios != null && portfolios.Items.Count > 0)
			{
				for (int i =0; i < portfolios.Items.Count ; i++)
				{
					IPortfolio portfolio = portfolios.Items[i] as IPortfolio;
					ITrader portFolioTrader = CStock.TradeEconomy.GetTraderByID(portfolio.OwnerID);
					Debug.Assert(portFolioTrader!=null,"Could not fond trader owner for portfolio "+portfolio.ID);
						
					if(portFolioTrader!=null)
						portFolioTrader.Portfolios.Items.Add(portfolio);
				}
			}

			return true;
			}
			catch   (Exception myException)
			{
				Debug.Assert(false, "Error getting traders and Portfolios from Economy: "+myException.Message);
				return false;
			}
		}
                
		public bool GetEconomyFromExcelFile(String excelFileName)
		{
			try
			{

			if (this.ReadWriteExcel_Simulations(excelFileName))
			{

				// all fixed data - for schools, profiles - will always be stored locally
				this.tradeEconomy = this.excelReader.GetEconomy_WithoutTraders_Etc();
				// set new from Excel Import
                this.tradeEconomy.ExcelFileName = excelFileName;

				// The order is traders and portfolios, then trade orders, then orders, assets and
				// deposits handed to traders, then the status report. Indicators come last, once
				// all data is in place.
				if( GetEconomyTradersAndPortfolios())
				{
					// WB aktuell wichtig - für Log Liste 
					this.tradeEconomy.SetTradeOrdersForEconomyBunds();

					IOrders orders = this.excelReader.GetOrders();
					this.tradeEconomy.CreateOrderColections(orders);
					IAssets assets = this.excelReader.GetAssets();
					this.tradeEconomy.SetAssetsToTraders(assets);
					IDeposits deposits = this.excelReader.GetDeposits();
					this.tradeEconomy.SetDepositsToTraders(deposits);
					// new only check and add
					if(this.tradeEconomy.StatusReport==null) this.tradeEconomy.CreateStatusReportBase();
					this.tradeEconomy.AddStatusReportItem();

					this.tradeEconomy.FirstInitIndicators_All();

					return true;
				}
				return false;
			}
				return false;
			}
			catch (Exception myException2)
			{
				Debug.Assert(false, "Error getting economy from Excel : "+myException2.Message);
				return false;
			}

		}
		#endregion


		#region File-Open Menu

		/// <summary>
		/// Handles menu File->Open Configuration with Dialog, extracts program data id name and position in directory structure to expect
		/// and writes to the registry
		/// </summary>
		/// <returns></returns>
		public bool ProgramContext_OpenConfigurationFile()
		{
			Stream myStream ;
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.InitialDirectory = configuration.Directories.ApplicationPath ;
			openFileDialog1.Filter = "Configuration files (*.xml)|*.xml|All files (*.*)|*.*"  ;
			openFileDialog1.FilterIndex = 1 ;
			openFileDialog1.RestoreDirectory = true ;

			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				if((myStream = openFileDialog1.OpenFile()) != null)
				{
					// Fetch current directory
					String initDir = openFileDialog1.InitialDirectory;
					// read the XML file
					object myObject = new CStock.Configuration();

					CUtil.XMLSerializable.DeSerializeObject(ref myObject, myStream);
					CStock.IConfiguration configurationLocal = myObject as CStock.Configuration;

					String applicationDir = configurationLocal.Directories.ApplicationPath;
					myStream.Close();

					// new context (open all)
					// and then init
					this.ProgramContext_OpenOrCreate(configurationLocal.Directories.ApplicationPath,false);
					// get path and ID 
					String myStr = applicationDir;
					// hier nur Einzelverzeichnis (Path) und Free - wird mit ID konkateniert in torlavik.data
					String[] splitSlash;
					char[] cc = {'\\'};
					String myID;

					splitSlash = myStr.Split(cc,100);
					// This is the same split as in SaveInRegistry: the last path part becomes the
					// ID.
					myID = splitSlash[splitSlash.GetLength(0)-1];

					this.path = string.Empty;
					for (int i = 0;i <splitSlash.GetLength(0)-1 ; i++ ) this.path = this.path +	splitSlash[i]+"\\";
					
					this.path = applicationDir;
				

					// newly opened configuration
					this.configuration = configurationLocal;
					// then self assigned
					this.iD = myID;

					//overwrite with new
					if(this.ProgramContext_Init(false) == true)
					{
                        String dataPath = IOUtil.CutLastTwoDirectories(path);
						Reg_SaveLastPath(dataPath,iD);
					}
				}
			}
			return this.ProgramContext_Init(false);
		}

		public void SetHelpProvider()
		{
			// instantiate HelpProverder component
			helpProvider = new HelpProvider();

			// we put the help file one directory up under
			// data so the same file can be used for other
			// program IDs
			helpfile = System.AppDomain.CurrentDomain.BaseDirectory + "\\Data\\CHelp.chm";

			if (!File.Exists(helpfile)) 
			{
				Debug.Assert(false, "Helpfile: " + helpfile + " ; does not exist - please reinstall or copy helpfile to this location");
			}
		
			// set help provider property
			helpProvider.HelpNamespace = helpfile;

		}


		public void GetOrCreateConfiguration(bool forceNew)
		{

			// every time reinit config - are there troubles with this order? was before the test
			if(forceNew)
			{
				CreateAndSaveConfiguration();
			}

			ConfigurationFactory cf = new ConfigurationFactory();

			// this method deserializes the structures
			try
			{
				if (cf.DeSerialize())
				{
					// get instance data context
					Instance.Configuration = cf.StockObjectBase as IConfiguration;
					configuration = Instance.Configuration;
					// The loaded path is overridden with the current path, so the stored
					// application path never decides where data lives here.
					configuration.Directories.ApplicationPath=path;
				}
				else
				{
					CreateAndSaveConfiguration();
				}
			}
			catch(Exception myException)
			{
				// no nor safe in this case -> FileNotFound Exception
				Debug.WriteLine("The configuration file is not here : "+myException.Message);
				CreateAndSaveConfiguration();
			}
		}

		private static Configuration Create_And_Save_Config(String myPath)
		{
			Debug.WriteLine("Creating new configuration file");
			Configuration cfg  = new Configuration();
			cfg.SetNewPath(myPath);
			// create standard config file
			cfg.Serialize();
			return cfg;

		}


		private void CreateAndSaveConfiguration()
		{
			configuration = Create_And_Save_Config(path);
		}


		/// <summary>
		/// Set New Configuration by user - ie. call SetNewPath of configuration
		/// data context becomes newly set but not written to registry etc.
		/// instance is set in configuration but not serialized, only registry and
		/// configuration
		/// </summary>
		/// <param name="myPath"></param>
		/// <param name="myID"></param>
		/// <returns></returns>
		public bool SetNewPath_ID(String myPath, String myID)
		{
			path = myPath + "\\Data\\" + myID;
			iD = myID;

			// set new configuration path
			if(configuration.SetNewPath(path))
			{
				//set in instance - does not care for creating new configuration if not
				// available yet
				instance=this;
				return configuration.Serialize();
			}

			return false;
		}
			
		#endregion


		#region Properties

		public IConfiguration Configuration
		{
			get { return configuration; }
			set { configuration = value; }
		}

		public bool IsInitialized
		{
			get
			{
				return isInitialized;
			}
		}

		/// <summary>
		/// logfile for technical information
		/// </summary>
		public LogFile Logfile
		{
			get
			{
				return logfile;
			}
		}

		public ITradeEconomy TradeEconomy
		{
			get { return tradeEconomy; }
			set { tradeEconomy = value; }
		}

		public ITrader Trader_Simulation
		{
			get 
			{ 
				return trader_Simulation; 
			}
			set 
			{ 
				trader_Simulation = value; 
			}
		}

		public IDataClass DataClassToAddInChartWindow
		{
			get 
			{ 
				return dataClassToAddInChartWindow; 	
			}
			set 
			{ 
				dataClassToAddInChartWindow = value; 
			}
		}

		public HelpProvider HelpProvider
		{
			get 
			{ 
				return helpProvider; 
			}
		}

		public String Helpfile
		{
			get 
			{ 
				return helpfile; 
			}
		}

		public IIndicatorComposed IndicatorComposed
		{
			get 
			{ 
				return indicatorComposed; 
			}
			set 
			{ 
				indicatorComposed = value; 
			}	
		}

		#endregion


		#region Methods
		
		/// <summary>
		/// OpenLast Setup
		/// reads registry for last settings of path and ID
		/// and calls Init to set up 
		/// </summary>
		/// <returns></returns>
		public bool OpenLastSaved()
		{
            // PathBin and iD are overwritten from the registry, possibly with null. path is not
            // touched, so the init below still works from the current path.
            Reg_GetLastPath(ref PathBin, ref iD);

			return this.ProgramContext_Init(false);

		}

		/// <summary>
		/// Public static  method to set everything up at start up
		/// creates an instance of torlavik data and sets all Program Context Structures
		/// </summary>
		/// <param name="myPath"></param>
		/// <param name="myID"></param>
		/// <returns></returns>
		public static ProgramContext CreateProgramContext(String myPath, String myID, bool forceNewConfig)
		{
			// The previous singleton is disposed first, and the new constructor then sets itself
			// as instance.
			CheckProgramContextInstance();
			// reinitialize for new program instance
			ProgramContext pg = new ProgramContext(myPath,myID,forceNewConfig);
			// withount MD.EXE user interface - no need to repeat after menu new
			pg.SetHelpProvider();

			return pg;

		}


		/// <summary>
		/// static method to set everything up at start up
		/// creates an instance of torlavik data and sets all Program Context Structures
		/// besides from Windows Interface and call to this this depends on the registry
		/// last instance open called from same Windows start
		/// checks existence of directories and 
		/// </summary>
		/// <returns></returns>
		public static ProgramContext CreateProgramContext(bool forceNewConfig)
		{
			String myPath=string.Empty;
			String myID=string.Empty;

			try
			{
				CheckProgramContextInstance();
			
				// constructor sets instance - no further settings - 
				ProgramContext pg = new ProgramContext();

				// if new data dir / Instance is set, the base dir is the cwd
				if(Reg_GetLastPath(ref myPath, ref myID)==false)
				{
					Debug.WriteLine("Could not read values from registry");
				}
				
				// if saved path is not existing - treat it as new instance
				if(! Directory.Exists(myPath))
				{
					myPath=AppDomain.CurrentDomain.BaseDirectory;
					if (string.IsNullOrEmpty(myID)) myID = "Default";
				}
				else
				{
					if (string.IsNullOrEmpty(myPath) || !Directory.Exists(myPath))
					{
						myPath=string.Empty;
					}
					if (string.IsNullOrEmpty(myID)) myID = "Default";
				}

				PathBin=myPath;
				// The resolved values are written back before construction, so the next start
				// reads the same path and ID.
				Reg_SaveLastPath(myPath,myID);


				// now site with to load data file of StockData
				// uses setting from "myPath"
				pg = CreateProgramContext(myPath,myID,forceNewConfig);

				return pg;

			}
			catch(Exception myException)
			{
				Debug.Assert(false, "Error creating program context "+myException.Message);
				return null;
			}

		}
		
		/// <summary>
		/// Checks the ProgramContext instance for existence before a new instance 
		/// is assigned.
		/// </summary>
		private static void CheckProgramContextInstance() 
		{
			if (instance != null) instance.Dispose();
		}

		/// <summary>
		/// serialize complete selected program context to His ID
		/// at least TradeEconomy
		/// </summary>
		/// <returns></returns>
		public override bool Serialize()
		{
            // When PathBin is null, the program directory is saved instead.
            if (PathBin != null) Reg_SaveLastPath(PathBin, iD);
            else Reg_SaveLastPath(System.AppDomain.CurrentDomain.BaseDirectory, iD);

				// Only the economy's result is returned, so a failed configuration save is not
				// reported.
				configuration.Serialize();
				return this.tradeEconomy.Serialize();
		}

		/// <summary>
		/// saves the program context
		/// </summary>
		/// <returns></returns>
		public bool Save()
		{
			return 
				this.Serialize();
		}

		// TorlavikData : used to deserialize data context 
		public override object DeSerialize()
		{
			TradeEconomyFactory tradeEconomyFactory = new TradeEconomyFactory();
			
			try
			{
				// The fields are set before loading so the message below can name an ID. They are
				// read again after loading or creating, so both point at the object the factory
				// holds then.
				tradeEconomy = tradeEconomyFactory.StockObjectBase as TradeEconomy;
				trader_Simulation = tradeEconomy;

				if (tradeEconomyFactory.DeSerialize()==false)
				{
					MessageBox.Show("Creating new trade economy "+tradeEconomy.ID);

					tradeEconomyFactory.Create_Default();
					tradeEconomyFactory.Serialize();
				}
				
				tradeEconomy = tradeEconomyFactory.StockObjectBase as TradeEconomy;
				trader_Simulation = tradeEconomy;

				return this;

			}
			catch (Exception myException)
			{
				// exception is caught only at open a ProgramContext
				MessageBox.Show("Error deserializing ProgramContext "+myException.Message);
				Debug.WriteLine("Error deserializing: "+myException.Message);
				return null;
			}
		}
		
		public void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) 
		{
			// Repeated Dispose calls do nothing. The log is disposed only when disposing is true.
			if (!_disposed) 
			{
				if (disposing) 
				{
					// dispose logfile
					if (logfile != null)
					{
						logfile.Dispose();
					}
				}


				logfile = null;
				// The static singleton is cleared even if this object is no longer the one it
				// points to.
				instance = null;

				_disposed = true;         
			}
		}


		#endregion

	}
}
