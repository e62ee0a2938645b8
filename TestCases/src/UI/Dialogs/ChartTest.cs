/*
 * Opens a new ChartWindow modally; ShowDialog blocks until the window is closed, so the whole
 * fixture is marked Modal.
 */
namespace TestCases.UI.Dialogs
{
    using CGraph;

    using NUnit.Framework;

    [TestFixture]
    [Category("Modal")]
    public class ChartTest
    {
        #region Fields

        private ChartWindow chartWindow;
        #endregion

        #region Public Methods

        [SetUp]
        public void Init()
        {
            this.chartWindow = new ChartWindow();
        }

        #endregion

        [Test]
        public void Show()
        {
            this.chartWindow.ShowDialog();
        }
    }
}
