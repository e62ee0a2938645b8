/*
 * Drives ExcelReader over workbooks. Each test that reads first loads a file into the reader's
 * data set with ReadExcelFile_SetDataSet, and only then asks it for portfolios, traders, orders,
 * assets, deposits, an economy or one share's data class. NUnit runs the base fixture's SetUp
 * before this class's own, so each test has a fresh data folder and programContext before a new
 * reader and the default workbook path are set here. Most tests check only that the calls run
 * without throwing, and in most of them a failed read skips the rest. One test writes its own
 * workbook and checks the parsed values.
 */
namespace TestCases.Excel
{
    using System.Diagnostics;

    using CStock;

    using NUnit.Framework;

    using TestCases.StockData;

    [TestFixture]
    public class ExcelReaderTest : ProgramContext_TestCases
    {
        #region Fields

        /// <summary>
        /// Holds the data set that ReadExcelFile_SetDataSet loads, which is exposed elsewhere as
        /// DataSetExcel; each test loads it before any other call.
        /// </summary>
        private ExcelReader excelReader;

        private string excelFileName;

        #endregion

        #region Public Methods

        [SetUp]
        public void ExcelReaderTestSetup()
        {
            string excelPath = this.programContext.Path;
            // Workbook read by the tests that have no fixed file of their own; it lies in the
            // context's folder.
            this.excelFileName = excelPath + @"\Simulatation_Simple.xls";
            this.excelReader = new ExcelReader();
        }

        [Test]
        [Category("NeedsData")]
        public void ReadCBook1xls()
        {
            // This call takes no path, so the reader decides which file it reads; no result is
            // checked.
            this.excelReader.Read_C_book1_xls();
        }

        [Test]
        [Category("NeedsData")]
        public void Update_DAX_FromExel()
        {
            // A fixed file at the drive root, hence NeedsData; if it isn't there the read fails
            // and the test ends with no check.
            string fileName = @"c:\DAX.xls";
            if (this.excelReader.ReadExcelFile_SetDataSet(fileName))
            {
                IDataItems dataItems = this.excelReader.GetDataItems_CreatePortfolio("DAX");
                // Debug.Assert is conditional on DEBUG, so in other builds this call is not made
                // at all, including the quote fetch and serialization.
                Debug.Assert(ExcelReader.GetQuotes_And_Serialize(dataItems, this.programContext.Path));
            }
        }

        [Test]
        [Category("NeedsData")]
        public void Update_DowJones_FromExel()
        {
            string fileName = @"c:\DowJones.xls";
            if (this.excelReader.ReadExcelFile_SetDataSet(fileName))
            {
                IDataItems dataItems = this.excelReader.GetDataItems_CreatePortfolio("DowJones");
                // In debug builds a null item list stops here, before any quotes are fetched.
                Debug.Assert(dataItems != null);
                Debug.Assert(ExcelReader.GetQuotes_And_Serialize(dataItems, this.programContext.Path));
            }
        }

        [Test]
        [Category("NeedsData")]
        public void Update_Bonds_FromExel()
        {
            string fileName = @"c:\Bonds.xls";
            if (this.excelReader.ReadExcelFile_SetDataSet(fileName))
            {
                IDataItems dataItems = this.excelReader.GetDataItems_CreatePortfolio("Bonds");
                Debug.Assert(ExcelReader.GetQuotes_And_Serialize(dataItems, this.programContext.Path));
            }
        }

        [Test]
        [Category("NeedsData")]
        public void CreatePortfolio_DAX_FromExcel()
        {
            string fileName = @"c:\DAX.xls";
            if (this.excelReader.ReadExcelFile_SetDataSet(fileName))
            {
                IDataItems dataItems = this.excelReader.GetDataItems_CreatePortfolio("DAX");
            }
        }

        [Test]
        public void GetSingleShareValue_Siemens()
        {
            if (this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName))
                this.excelReader.CreateDataClassAndReadValues("Siemens");   
        }

        [Test]
        public void GetSingleShareValue_EquityWithoutEarningPerShare()
        {
            // The workbook is written fresh on each run into the temp folder, so the test needs no
            // prepared data.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "EquityWithoutEarningPerShare.xls");
            // Row template with Time, Close and, through ss:Index="7", Equity in column 7, so
            // columns 3 to 6 (Open, High, Low, Volume) stay empty in these rows.
            string cells = "<Row><Cell><Data ss:Type=\"String\">{0}</Data></Cell><Cell><Data ss:Type=\"String\">{1}</Data></Cell>"
                + "<Cell ss:Index=\"7\"><Data ss:Type=\"String\">{2}</Data></Cell></Row>";
            // A header plus three days follow. The first two come from the template with equity
            // 30000 and 31000. The third has Open 76.6, High 77.5, Low 76.2 and Volume 1200 but no
            // Equity cell. The sheet name Share is the one asked for below.
            System.IO.File.WriteAllText(file, "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" "
                + "xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Share\"><Table>"
                + "<Row><Cell><Data ss:Type=\"String\">Time</Data></Cell><Cell><Data ss:Type=\"String\">Close</Data></Cell>"
                + "<Cell><Data ss:Type=\"String\">Open</Data></Cell><Cell><Data ss:Type=\"String\">High</Data></Cell>"
                + "<Cell><Data ss:Type=\"String\">Low</Data></Cell><Cell><Data ss:Type=\"String\">Volume</Data></Cell>"
                + "<Cell><Data ss:Type=\"String\">Equity</Data></Cell></Row>"
                + string.Format(cells, "20080130", "76.1", "30000") + string.Format(cells, "20080131", "76.5", "31000")
                + "<Row><Cell><Data ss:Type=\"String\">20080201</Data></Cell><Cell><Data ss:Type=\"String\">77</Data></Cell>"
                + "<Cell><Data ss:Type=\"String\">76.6</Data></Cell><Cell><Data ss:Type=\"String\">77.5</Data></Cell>"
                + "<Cell><Data ss:Type=\"String\">76.2</Data></Cell><Cell><Data ss:Type=\"String\">1200</Data></Cell></Row>"
                + "</Table></Worksheet></Workbook>");
            Assert.IsTrue(this.excelReader.ReadExcelFile_SetDataSet(file));
            IDataClass dc = null;
            // dc is set inside the lambda that MessageShown runs; the result must be null, and dc
            // is read afterwards outside the lambda.
            Assert.IsNull(TestCases.UI.MainWindowTest.MessageShown(() => dc = this.excelReader.CreateDataClassAndReadValues("Share")));
            // All three rows carry a close, so there are three closes.
            Assert.AreEqual(3, dc.SeriesClose.Count);
            // Only the first two rows have an Equity cell (30000, 31000), so index 1 is the second
            // day's 31000, compared within 1e-9.
            Assert.AreEqual(2, dc.Equity.Count);
            Assert.AreEqual(31000, (double)dc.Equity[1], 1e-9);
            // the third day's open, high, low and volume are its own, after two days without them
            IQuote third = dc.QuoteCollection[2];
            // The arrays are compared element by element, in the order open, high, low, volume.
            Assert.AreEqual(new double[] { 76.6, 77.5, 76.2, 1200 }, new double[] { third.OPENc, third.HIGH, third.LOW, third.VOLUME });
        }

        [Test]
        public void GetPortfolios()
        {
            if (this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName))
                this.excelReader.GetPortfolios(this.programContext.Path);
        }

        [Test]
        public void GetTraders()
        {
            if (this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName))
                this.excelReader.GetTraders();
        }

        [Test]
        public void GetOrders()
        {
            if (this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName))
            {
                IOrders orders = this.excelReader.GetOrders();
            }
        }

        [Test]
        public void GetAssets()
        {
            if (this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName))
            {
                IAssets assets = this.excelReader.GetAssets();
            }
        }

        [Test]
        public void GetDeposits()
        {
            if (this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName))
            {
                IDeposits deposits = this.excelReader.GetDeposits();
            }
        }

        [Test]
        public void GetEconomy()
        {
            if (this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName))
                this.excelReader.GetEconomy(this.programContext.Path);
        }

        [Test]
        [Category("Modal")]
        public void Context_Open_Save()
        {
            if (this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName))
            {
                // PathBin serves as the submarket folder for the new context ID.
                string submarket = ProgramContext.PathBin;
                // Order matters: the economy below is read with programContext.Path as it stands
                // after the new path and the ID test are set.
                this.programContext.SetNewPath_ID(submarket, "test");
                this.programContext.ProgramContext_OpenOrCreate(submarket, false);
                this.excelReader.GetEconomy(this.programContext.Path);
                this.programContext.Save();   
            }
        }

        [Test]
        public void Context_Delete_Test()
        {
            // The read result is ignored; the delete of the context with ID testDelete runs either
            // way.
            this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName);
            string submarket = ProgramContext.PathBin;
            this.programContext.SetNewPath_ID(submarket, "testDelete");
            this.programContext.Delete();
        }
        [Test]
        public void ChangeEconomyPath_NewTest()
        {
            if (this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName))
            {
                string submarket = ProgramContext.PathBin;
                this.programContext.SetNewPath_ID(submarket, "test222");
                // The economy read for the new path must exist.
                ITradeEconomy tradeEconomy = this.excelReader.GetEconomy(this.programContext.Path);
                Assert.IsNotNull(tradeEconomy);
            }
        }

        [Test]
        [Category("Modal")]
        public void CreateEconomy_NewTest_WithRandomShareData()
        {
            if (this.excelReader.ReadExcelFile_SetDataSet(this.excelFileName))
            {
                string newTraderEconomyID = "NewTest";
                string submarket = ProgramContext.PathBin;
                // Replaces the base fixture's context with one for ID NewTest; the base TearDown
                // then disposes this new one.
                this.programContext = ProgramContext.CreateProgramContext(submarket, newTraderEconomyID, true);  
                // The steps run as empty, delete, read, fill, serialize, so the economy from the
                // workbook replaces the emptied one before anything is stored again.
                this.programContext.TradeEconomy.Empty_All();
                this.programContext.Delete();
                this.programContext.TradeEconomy = this.excelReader.GetEconomy(this.programContext.Path);
                // Share data is made on the reader's own TradeEconomy, not through programContext.
                this.excelReader.TradeEconomy.CreateShareData_FromDateStart(10);
                this.programContext.Serialize();
            }
        }

        #endregion
    }
}
