/*
 * Opens DialogTradeSystem modally on the inherited context. The dialog's trade system is
 * serialized only if the dialog closes with OK.
 */
using System.Windows.Forms;
using CStock;
 using CTrading;
 using CUtil;
 using NUnit.Framework;
using TestCases.StockData;

namespace TestCases.UI.Dialogs
{
	[TestFixture, Category("Modal")] public class TradeDialogTest : ProgramContext_TestCases
	{
		[SetUp] public void Init() {}

		[Test] public void Show()
		{
			DialogTradeSystem dialog = new DialogTradeSystem(programContext);
			// Any other result leaves nothing saved.
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				dialog.TradeSystem.Serialize();
			}
		}

	}
}
