/*
 * Has an empty SetUp and one test with an empty body, so the test passes whenever it runs.
 */
using System.Windows.Forms;
using NUnit.Framework;

namespace TestCases.UI.Dialogs
{
	[TestFixture] public class MainUITest 
	{
		[SetUp] public void Init() {}

		[Test] public void ShowMAinUI() 
		{
		}
	}
}
