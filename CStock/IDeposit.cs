using System;
using CUtil;

namespace CStock
{
	/// <summary>
	/// An Interface for a single deposit.
	/// </summary>
	public interface IDeposit : IStockObjectBase, IXMLSerializable
	{
		/// <summary>
		/// Date the contract was made.
		/// </summary>
		DateTime DateContract {get; set;}

		DateTime DateBuy {get; set;}

		/// <summary>
		/// Date the deposit expires.
		/// </summary>
		DateTime DateExpire {get; set;}

		/// <summary>
		/// Owner id
		/// </summary>
		string OwnerID {get; set;}

		int Number {get; set;}

		double ValueBuy {get; set;}

		double Value_Current {get; set;}

		/// <summary>
		/// Interest accumulated so far.
		/// </summary>
		double CumulatedInterest {get; set;}

		/// <summary>
		/// InterestRateInitial holds the rate at the start; InterestRateCurrent holds the rate now.
		/// </summary>
		double InterestRateInitial {get; set;}

		double InterestRateCurrent {get; set;}
	}
}
