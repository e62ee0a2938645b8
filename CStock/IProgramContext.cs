/*
 * Contract for the program's central context: it opens, creates and saves the working
 * configuration, holds the trade economy, simulation trader and indicator set, and exposes help,
 * error dialog and log file.
 */
using System.Windows.Forms;
using CUtil;

namespace CStock
{
    public interface IProgramContext : CStock.IStockObjectBase
    {
        bool SetNewPath_ID(string myPath, string id);
        bool OpenLastSaved();
        /// <summary>
        /// Open_FromExcelFile, GetEconomyFromExcelFile and ReadWriteExcel_Simulations read from a
        /// named Excel file, and WriteEconomyInExcel writes to one; each reports success as a bool.
        /// </summary>
        bool Open_FromExcelFile(string excelFileName);
        bool WriteEconomyInExcel(string excelFileName);
        bool ProgramContext_OpenConfigurationFile();
        bool GetProgramConfigurationFromDirectory();
        bool ProgramContext_OpenOrCreate(string myWorkingDir, bool create);
        bool Save();
        bool DoMenuOpenExcelFile();
        bool IsInitialized { get; }

        bool GetEconomyFromExcelFile(string excelFileName);
        bool ReadWriteExcel_Simulations(string excelFileName);
        CStock.ITradeEconomy TradeEconomy { get; set; }
        CStock.IErrorDialog ErrorDialog { get; }
        System.Windows.Forms.HelpProvider HelpProvider { get; }
        string Helpfile { get; }
        CUtil.IIndicatorComposed IndicatorComposed { get; set; }
        CStock.IConfiguration Configuration { get; set; }
        LogFile Logfile { get; }
        IDataClass DataClassToAddInChartWindow { get; set; }
        
        void SetHelpProvider();
        ITrader Trader_Simulation { get; set; }        
        void GetOrCreateConfiguration(bool forceNew);
        bool ProgramContext_Init(bool forceNewConfig);
    }
}
