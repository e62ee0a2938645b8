/*
 * Opens DialogIndicatorBuilder on the inherited program context. Show uses ShowDialog and blocks
 * until the dialog closes. SaveDaily uses Show, which returns at once, so that test ends while the
 * form is still open.
 */
using System.Windows.Forms;
using CStock;
using CTrading;
using CUtil;
using NUnit.Framework;
using TestCases.StockData;

namespace TestCases.UI.Dialogs
{
	[TestFixture] public class IndicatorBuilderTest : ProgramContext_TestCases
	{
		DialogIndicatorBuilder DialogIndicatorBuilder;
		[SetUp] public void Init() {}

		[Test, Category("Modal")] public void Show()
		{
			DialogIndicatorBuilder = new DialogIndicatorBuilder(programContext);
			DialogIndicatorBuilder.ShowDialog();
		}

		[Test] public void SaveDaily() 
		{
			DialogIndicatorBuilder = new DialogIndicatorBuilder(programContext);
			// Show is modeless, which is why this test is not tagged Modal.
			DialogIndicatorBuilder.Show();
		}
	}
}
