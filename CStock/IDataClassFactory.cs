namespace CStock
{
	/// <summary>
	/// This class is the interface implementation class for the creation of 
	/// data for the stock market. Currently only minimal data items. 
	/// </summary>
	public interface IDataClassFactory : IFactory
	{
		#region Methods & Functions

		/// <summary>
		/// This Method tells the factory which method
		/// should be called to create all trade orders.
		/// </summary>
		bool SetTradeOrders();		
		
		/// <summary>
		/// This method creates new data classes and
		/// some test random data.
		/// </summary>
		IDataItem Create_NewDataClass_And_TestData
			(string sharePrefix, double randomMoney, int numberOfValues);

		#endregion Methods & Functions
	
		#region Properties

		/// <summary>
		/// Number of data items;
		/// </summary>
		int NumberOfDataItems {get; set;}
		#endregion Properties
	}
}
