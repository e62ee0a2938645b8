namespace TestCases.StockData
{
    using System.IO;

    using CStock;

    using NUnit.Framework;

    /// <summary>
    /// Base for fixtures that need a fresh program context with test data for every test; derived
    /// fixtures read programContext in their own setup and tests.
    /// </summary>
    public abstract class ProgramContext_TestCases
    {
        protected IProgramContext programContext;

        private string pathBin;

        /// <summary>
        /// NUnit runs this base SetUp before any SetUp declared in a derived fixture, so derived
        /// setups can already use programContext.
        /// </summary>
        [SetUp]
        public void SetupProgramContext_TestCases()
        {
            // Each test works in a data folder of its own, prepared like the run's folder, so
            // that what it stores is left to no other test.
            this.pathBin = TestDataFolder.NewFolder();
            TestDataFolder.StoreEconomy(this.pathBin);
            TestCases.Excel.ExcelTestData.CopyTo(this.pathBin + "Data/Default");
            ProgramFactory programFactory = new ProgramFactory();
            programFactory.Create_TestData();
            // The "as" cast leaves programContext null if the factory object is not a
            // ProgramContext, and every later use would then throw.
            this.programContext = programFactory.StockObjectBase as ProgramContext;
        }

        [TearDown]
        public void TestTearDown()
        {
            // The context is disposed after each test, so no state carries over between tests.
            ProgramContext programContext = this.programContext as ProgramContext;
            programContext.Dispose();
            TestDataFolder.StoreEconomy();
            try { Directory.Delete(this.pathBin, true); }
            catch (IOException) { }
        }
    }
}
