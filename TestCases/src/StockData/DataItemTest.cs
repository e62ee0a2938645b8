using CStock;
using CUtil;
using CUtil.Excel;
using NUnit.Framework;

namespace TestCases.StockData
{
	[TestFixture] public class DataItemTest : ProgramContext_TestCases
	{
		const string shareName = "TestCaseShare";
		IDataItem dataItem;

		/// <summary>
		/// Built before each test, in the test's data folder. Its data class is renamed to match
		/// the item's ID.
		/// </summary>
		[SetUp] public void DataItemTestSetup() 
		{
			Init_ID_Siemens12345();
		}

		public void Init_ID_Siemens12345() 
		{
			dataItem = new DataItem();
			dataItem.ID = "Siemens12345";

			DataClassTest dataClassTest = 
				new DataClassTest();
			dataClassTest.DataClassTestSetup();

			IDataClass dataClass = 
				(dataClassTest.DataClassFactory.StockObjectBase) as IDataClass;

			dataClass.ID = dataItem.ID;
			dataItem.DataClass = dataClass;
		}

		[Test] public void Save()
		{
			dataItem.Serialize();
		}
	}
 
}
