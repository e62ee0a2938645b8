using System.Xml.Serialization;

namespace CStock
{
	/// <summary>
	/// Creates data items (shares of a portfolio).
	/// </summary>
	[XmlRoot()]
	public class DataItemFactory : Factory
	{
		/// <summary>
		/// The factory starts with an empty data item in the data item folder.
		/// </summary>
		public DataItemFactory() : base()
		{
			this.stockObjectBase = new DataItem();
		}
	}
}
