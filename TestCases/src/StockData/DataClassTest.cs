/*
 * Builds a DataClassFactory whose stock object always carries the fixed ID TestCaseShare, and
 * tests writing it and reading it back. Other fixtures inherit this class or call
 * DataClassTestSetup directly, then use DataClassFactory and CreateDataItem to get test data.
 */
using CStock;
using CUtil;
using CUtil.Excel;
using NUnit.Framework;

namespace TestCases.StockData
{
	[TestFixture] public class DataClassTest : ProgramContext_TestCases
	{
		const string shareName = "TestCaseShare";
		protected IDataClassFactory dataClassFactory;

		[SetUp] public void DataClassTestSetup()
		{
			dataClassFactory = new DataClassFactory();
			// The ID is set again on every setup, so every serialization in this fixture uses the
			// same name.
			dataClassFactory.StockObjectBase.ID = DataClassTest.shareName;
		}

		public IDataClassFactory DataClassFactory {
			get { return dataClassFactory; }
		}

		public IDataItem CreateDataItem(int numberOfShareValues) {
			// Asks the factory for a new data class and item named share, filled with the
			// requested number of values.
			IDataItem dataItem = dataClassFactory.Create_NewDataClass_And_TestData("share", 10000, numberOfShareValues);
			Assert.IsTrue(dataItem != null);

			return(dataItem);
		}

		[Test] public void CreateDataSeries_Serialize()
		{
			Assert.IsTrue(dataClassFactory.Create_TestData());

			dataClassFactory.Serialize();
		}

		[Test] public void Save()
		{
			dataClassFactory.Serialize();
		}

		[Test] public void DeSerialize_TestCaseShare()
		{
			// The ID is set again before Serialize so that DeSerialize reads under the same name.
			// DeSerialize must return true.
			dataClassFactory.StockObjectBase.ID = shareName;
			dataClassFactory.Serialize();
			Assert.IsTrue(dataClassFactory.DeSerialize());
		}

	}
 
}
