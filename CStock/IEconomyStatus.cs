/*
 * Declares the state of the economy on one Date. It holds flags for buying or selling bonds, plus
 * percentage figures for inflation, productivity, shares, bonds, overall and
 * Percentage_InterestCB.
 */
using System;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Status of the economy at a date.
	/// </summary>
	public interface IEconomyStatus : IStockObjectBase, IXMLSerializable
	{
		DateTime Date {get; set;}

		bool BondsSell {get; set;}

		bool BondsBuy {get; set;}

		double Percentage_Inflation {get; set;}

		double Percentage_Productivity {get; set;}

		double Percentage_Shares {get; set;}

		double Percentage_Bonds_05 {get; set;}

		double Percentage_Bonds_30 {get; set;}

		double Percentage_Bonds_00 {get; set;}

		double Percentage_Overall {get; set;}

		double Percentage_InterestCB {get; set;}
	}
}
