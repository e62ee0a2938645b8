/*
 * Creates a portfolio named Economy_Portfolio before each test. Tests save it empty, save it with
 * one generated share, and read portfolios back from disk. Portfolio_Create_And_Save borrows
 * DataClassTest to build a 200-value data item. Get_FromDisk loads through DeSerialize with a ref
 * argument, which hands the loaded object back in place of the one passed in.
 */
using CStock;
using CUtil;
using CUtil.Excel;
using NUnit.Framework;

namespace TestCases.StockData
{
	[TestFixture] public class PortfolioTest : ProgramContext_TestCases
	{
		const string namePortfolio = "Economy_Portfolio";
		const string nameTrader = "CentralBank";

		IPortfolioFactory portfolioFactory;

		[SetUp] public void Init() 
		{
			portfolioFactory = new PortfolioFactory();
			// A fresh factory and portfolio are made for every test, so no test sees items added
			// by another.
			portfolioFactory.Create(namePortfolio);
		}

		[Test] public void SaveEmptyPortfolio() 
		{
			portfolioFactory.Serialize();
		}

		[Test] public void Portfolio_Create_And_Save()
		{
			// make sure a datafile exists for testing
			DataClassTest dataClassTest = new DataClassTest();
			// The helper fixture's SetUp is called by hand because NUnit does not run it for this
			// object.
			dataClassTest.DataClassTestSetup();

			int numberOfDataValues = 200;
			IDataItem dataItem1 = 
				dataClassTest.CreateDataItem(numberOfDataValues);
			// The item takes the factory's ID (TestCaseShare) and its data class, so the saved
			// portfolio refers to that share.
			dataItem1.ID = dataClassTest.DataClassFactory.StockObjectBase.ID;
			dataItem1.DataClass = (dataClassTest.DataClassFactory.StockObjectBase) as IDataClass;

			IPortfolio portfolio = 
				portfolioFactory.StockObjectBase as IPortfolio;
			portfolio.DataItems.Items.Add(dataItem1);

			// fill portfolio
			portfolioFactory.Serialize();
		}

		[Test] public void Get_PortfoliosCollection()
		{
			Portfolios portfolios = new Portfolios();
			// The collection is loaded under the trader name CentralBank, not the portfolio name.
			portfolios.ID = nameTrader;
			portfolios.DeSerialize();
		}

		[Test] public void Get_FromDisk() 
		{
			IPortfolio portfolio = new Portfolio();
			portfolio.ID = namePortfolio;
			object oPortfolio = portfolio as object;
			// The loaded object comes back through oPortfolio and is cast back. A result that is
			// not an IPortfolio leaves portfolio null.
			portfolio.DeSerialize(ref oPortfolio);
			portfolio = oPortfolio as IPortfolio;

			// write all share names
			for (int i=0; i < portfolio.DataItems.Count; i++ ) 
			{
				IDataItem dataItem = portfolio.DataItems[i];
				System.Diagnostics.Debug.WriteLine(dataItem.ID);
			}

            for (int i = 0; i < portfolio.DataItems.Count; i++)
            {
                IDataItem dataItem = portfolio.DataItems[i];

                // The as-cast gives null for any item whose data class is not a DataClassDaily.
                DataClassDaily dataClassDaily = dataItem.DataClass as DataClassDaily;
            }
        }
	}
 
}
