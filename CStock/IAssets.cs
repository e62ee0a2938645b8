using CUtil;

namespace CStock
{
	/// <summary>
	/// IAssets is the interface class of Assets.
	/// </summary>
	public interface IAssets : IStockObjectCollection, IXMLSerializable
	{
		#region Properties

		/// <summary>
		/// Get indexed asset
		/// </summary>
		IAsset this[int index] {get;set;}

		/// <summary>
		/// Get Asset by key
		/// </summary>
		IAsset this[string myID] {get;}

		#endregion
	}
}
