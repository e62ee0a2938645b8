namespace CStock
{
	/// <summary>
	/// Base interface of the factories.
	/// </summary>
	public interface IFactory
	{
		/// <summary>
		/// Creates the default objects.
		/// </summary>
		bool Create_Default();

		bool Create_TestData();

		/// <summary>
		/// Reads the objects from storage. Serialize writes them.
		/// </summary>
		bool DeSerialize();

		bool Create(string id);

		bool Serialize();

		bool RemoveAll();

		bool RemoveAllXML();

		/// <summary>
		/// The object the factory works on.
		/// </summary>
		IStockObjectBase StockObjectBase {get; set;}
	}
}
