/*
 * Replays economy scenarios stored in workbooks. Each test passes a workbook in the context's
 * Simulations folder and a day count to one helper. The helper loads the economy from that file
 * into programContext, advances it one day at a time, then has the context read and write the same
 * workbook. No test asserts anything, so a run passes whenever nothing throws, and a workbook that
 * can't be loaded ends the test early without failure.
 */
namespace TestCases.Excel
{
    using CStock;

    using NUnit.Framework;

    using TestCases.StockData;

    [TestFixture]
    public class Excel_EconomySimulations : ProgramContext_TestCases
    {
        #region Public Methods and Operators

        /// <summary>
        /// Does nothing itself; NUnit still runs the base fixture's SetUp before it, which prepares
        /// the data folder and the context.
        /// </summary>
        [SetUp]
        public void SetupMethod()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// A day count of n gives n calls to AddOneDay, so 4 days means four steps between loading
        /// and writing. With zero or less the loop is skipped, but the workbook is still read and
        /// written. The same file name is used for loading and for the final read-write step.
        /// </summary>
        private void SimulateFromExcelFile_nDays(string excelReadFileName, int nDays)
        {
            // A workbook that can't be loaded returns quietly, so the test passes without
            // simulating.
            if (!this.programContext.GetEconomyFromExcelFile(excelReadFileName))
            {
                return;
            }

            ITradeEconomy economy = this.programContext.TradeEconomy;
            // A load that reports success but leaves no economy also stops here.
            if (economy == null)
            {
                return;
            }

            for (int i = 0; i < nDays; i++)
            {
                // The economy is fetched through programContext on each step; the local is used
                // only for the null check.
                programContext.TradeEconomy.AddOneDay();
            }

            // Runs once, after the last simulated day.
            this.programContext.ReadWriteExcel_Simulations(excelReadFileName);
        }

        [Test]
        public void A01_Simulation_SellAsset_ToCentralBank()
        {
            // A01, A03 and A05 carry no NeedsData category, so filters that exclude NeedsData
            // still run them; all three simulate one day.
            string excelReadFileName = this.programContext.Path + @"\Simulations\A01_Simulation_SellAsset_ToCentralBank.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A02_Simulation_BuyAsset_FromCentralBank()
        {
            // Every workbook lives in the Simulations subfolder of programContext.Path; A02
            // through A13 each run one day.
            string excelReadFileName = this.programContext.Path + @"\Simulations\A02_Simulation_BuyAsset_FromCentralBank.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        public void A03_Simulation_BuyDeposit_FromCentralBank()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A03_Simulation_BuyDeposit_FromCentralBank.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A04_Simulation_SellDeposit_ToCentralBank()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A04_Simulation_SellDeposit_ToCentralBank.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        public void A05_Simulation_BuyShare()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A05_Simulation_BuyShare.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A06_Simulation_BuyShareTwoTraders()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A06_Simulation_BuyShareTwoTraders.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A07_Simulation_BuyShareTwoTraders_DifferentBids_Error()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A07_Simulation_BuyShareTwoTraders_DifferentBids_Error.xls";
            // Like the others, this test asserts nothing and passes when the steps run without an
            // exception.
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A08_Simulation_BuyShareTwoTraders_DifferentBids()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A08_Simulation_BuyShareTwoTraders_DifferentBids.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A09_Simulation_BuyOnEquity()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A09_Simulation_BuyOnEquity.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A10_Simulation_BuyOnEquity()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A10_Simulation_BuyOnEquity.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A11_Simulation_BuyBond()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A11_Simulation_BuyBond.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A12_Simulation_BuyBondOnInterestRate()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A12_Simulation_BuyBondOnInterestRate.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A13_Simulation_BuyBondOnTradeSystemItem()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A13_Simulation_BuyBondOnTradeSystemItem.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 1);
        }

        [Test]
        [Category("NeedsData")]
        public void A14_Simulation_BuyBondOnTradeSystemItem_10Days()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A14_Simulation_BuyBondOnTradeSystemItem_10Days.xls";
            // Ten days: AddOneDay runs ten times before the workbook is written back.
            this.SimulateFromExcelFile_nDays(excelReadFileName, 10);
        }

        [Test]
        [Category("NeedsData")]
        public void A15_Simulation_BuySellBondOnTradeSystemItem_InterestChange()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A15_Simulation_BuySellBondOnTradeSystemItem_InterestChange.xls";
            // Eleven days, the longest run here.
            this.SimulateFromExcelFile_nDays(excelReadFileName, 11);
        }

        [Test]
        [Category("NeedsData")]
        public void A16_Simulation_TradeBondOnTS_BuysSell()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A16_Simulation_TradeBondOnTS_BuysSell.xls";
            // A16 through A24 each simulate four days.
            this.SimulateFromExcelFile_nDays(excelReadFileName, 4);
        }

        [Test]
        [Category("NeedsData")]
        public void A17_Simulation_TwoTraders_TwoBuySells()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A17_Simulation_TwoTraders_TwoBuySells.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 4);
        }

        [Test]
        [Category("NeedsData")]
        public void A18_Simulation_CBTradeWithSystem_TwoTraders()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A18_Simulation_CBTradeWithSystem_TwoTraders.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 4);
        }

        [Test]
        [Category("NeedsData")]
        public void A19_Simulation_TradeBreaks()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A19_Simulation_TradeBreaks.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 4);
        }

        [Test]
        [Category("NeedsData")]
        public void A20_Simulation_TradeBreaks_Random()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A20_Simulation_TradeBreaks_Random.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 4);
        }

        [Test]
        [Category("NeedsData")]
        public void A21_Simulation_TradeStart()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A21_Simulation_TradeStart.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 4);
        }

        [Test]
        [Category("NeedsData")]
        public void A22_Simulation_TradeEnd()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A22_Simulation_TradeEnd.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 4);
        }

        [Test]
        [Category("NeedsData")]
        public void A23_Simulation_News()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A23_Simulation_News.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 4);
        }

        [Test]
        [Category("NeedsData")]
        public void A24_Simulation_StockNews()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A24_Simulation_StockNews.xls";
            this.SimulateFromExcelFile_nDays(excelReadFileName, 4);
        }

        [Test]
        [Category("NeedsData")]
        public void A25_Simulation_InterestChange_Advanced()
        {
            string excelReadFileName = this.programContext.Path + @"\Simulations\A25_Simulation_InterestChange_Advanced.xls";
            // Ten days, like A14.
            this.SimulateFromExcelFile_nDays(excelReadFileName, 10);
        }

        #endregion
    }
}
