using System;
using CUtil;

namespace CStock
{
	/// <summary>
	/// An Interface for a single asset.
	/// Used in a portfolio
	/// </summary>
	public interface IAsset : IStockObjectBase, IXMLSerializable
	{
		#region Properties
		/// <summary>
		/// Buying date
		/// </summary>
		DateTime DateBuy {get;set;}

		/// <summary>
		/// Current value
		/// </summary>
		double Value_Current {get; set;}

		
		/// <summary>
		/// Initial value
		/// </summary>
		double Value_Initial {get; set;}
		
		
		/// <summary>
		/// Value buy
		/// </summary>
		double ValueBuy {get; set;}
		
		/// <summary>
		/// Number
		/// </summary>
		int Number {get; set;}

		/// <summary>
		/// Owner id = portfolio id
		/// </summary>
		string OwnerID {get; set;}
		#endregion
	}
}
