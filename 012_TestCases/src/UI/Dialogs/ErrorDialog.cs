namespace TestCases.UI.Dialogs
{
    using NUnit.Framework;

    [TestFixture]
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
            ErrorDialogTest dialog = new ErrorDialogTest();
            // Modal; blocks the test run until a user closes the dialog.
            dialog.ShowDialog();
        }

        #endregion
    }
}
