/*
 * Tests indicator persistence and evaluation against generated share data. SetUp fills a
 * DataClassFactory with test data and takes its stock object as the IDataClass that every
 * indicator in these tests uses as its parent. Some tests evaluate an indicator through
 * IndEvaluator.Indicator_XMLOrEvaluate and serialize it. Others set the same interval and parent
 * and then call DeSerialize. GetMA5 only reads values when DeSerialize returns an object.
 * GetAllIndicators_BuiltIn raises a debug assertion for each built-in indicator that comes back
 * null.
 */
namespace TestCases.Indicators
{
	using System.Diagnostics;
	using System.Windows.Forms;
	using CStock;
	using CUtil;
	using CIndicators;
	using NUnit.Framework;
	using TestCases.StockData;

	[TestFixture] public class IndicatorTest 
	{
		/// <summary>
		/// Every test assigns this field itself, and SetUp never resets it.
		/// </summary>
		IIndicator indicator;
		IDataClass dataClass;

		[SetUp] public void Init() 
		{
			// DataClassTest is used as a plain helper object here, so its SetUp method has to be
			// called by hand.
			DataClassTest dataClassTest = new DataClassTest();
			dataClassTest.DataClassTestSetup();
			// If Create_TestData returns false, SetUp fails and no test in this fixture runs.
			Assert.IsTrue(dataClassTest.DataClassFactory.Create_TestData());
			// The as-cast gives null if the factory's stock object is not an IDataClass.
			dataClass = (dataClassTest.DataClassFactory.StockObjectBase as IDataClass);
		}

		[Test] public void SaveDummy() 
		{
			indicator = new CIndicators.Indicator();
			indicator.NameBase = "CLOSE";
			indicator.Parent = dataClass;
			indicator.IndicatorType = (IndicatorType.Quote);
			indicator.IndicatorSubTypes = (IndicatorSubTypes.ValuesY);
			indicator.Serialize();
		}

		[Test] public void EvaluateMA5()
		{
			indicator = new CIndicators.MovingAverageExponential();
			indicator.Interval = 5;
			indicator.Parent = dataClass;
			// The instance returned by the evaluator replaces the local one.
			indicator = IndEvaluator.Indicator_XMLOrEvaluate(indicator);
		}

		[Test] public void GetMA5() 
		{
			indicator = new CIndicators.MovingAverageExponential();
			indicator.Interval = 5;
			indicator.Parent = dataClass;
			object o = indicator.DeSerialize();
			if (o != null) 
			{
				indicator = o as Indicator;
				// The parent is not stored with the indicator.
				indicator.Parent = dataClass;
				// Writes the value count to the debug output only; nothing is asserted.
				Debug.WriteLine(indicator.Values.Count.ToString());
			}
		}

		public void CreateMA4() 
		{
			// This method has no Test attribute, so NUnit does not run it. It asks the data class
			// to create an indicator from a name string.
			IIndicator indicator1 = dataClass.CreateIndicator("MovingAverageExponential_2");
		}

		[Test] public void EvaluateAllIndicators_BuiltIn() 
		{
			var indicatorList = IndEvaluator.GetIndicatorsBuiltIn();

			for (int i = 0; i < indicatorList.Count; i++)
			{
				// Each built-in entry gets interval 5 and the shared data class before evaluation.
				// These are the same settings that GetAllIndicators_BuiltIn uses before it
				// deserializes.
				indicator = indicatorList[i] as IIndicator;
				indicator.Interval = 5;
				indicator.Parent = dataClass;

				indicator = IndEvaluator.Indicator_XMLOrEvaluate(indicator);

				indicator.Serialize();
			}
		}

		[Test] public void GetAllIndicators_BuiltIn() 
		{
			var indicatorList = IndEvaluator.GetIndicatorsBuiltIn();

			for (int i=0; i < indicatorList.Count; i++)
			{
				indicator = indicatorList[i] as IIndicator;
				indicator.Interval = 5;
				indicator.Parent = dataClass;

				object o = indicator.DeSerialize();
				if (o == null) 
				{
					// Debug.Assert is conditional on the DEBUG symbol and is not an NUnit
					// assertion, so a missing indicator does not fail the test in a release build.
					Debug.Assert(false, "Could not get indicator "
						+ indicator.Name);
				}
			}
		}
	}
}
