using CUtil;

namespace CStock
{
		/// <summary>
		/// Collection of news.
		/// </summary>
		public interface INewsCollection : IStockObjectCollection, IXMLSerializable
		{
			/// <summary>
			/// Get indexed news
			/// </summary>
			INews this[int index] {get; set;}
			
			/// <summary>
			/// Get news by key
			/// </summary>
			INews this[string myID] {get;}
		}
}
