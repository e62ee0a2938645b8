/*
 * Shows CStock's ErrorDialog modally; the type is fully qualified because this fixture class has
 * the same name.
 */
namespace TestCases.UI.Dialogs
{
    using NUnit.Framework;

    [TestFixture]
    [Category("Modal")]
    public class ErrorDialog
    {
        #region Public Methods

        [SetUp]
        public void Init()
        {
        }

        [Test]
        public void Show()
        {
            CStock.ErrorDialog dialog = new CStock.ErrorDialog();
            dialog.ShowDialog();
        }

        #endregion
    }
}
