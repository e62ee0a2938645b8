/*
 * Declares one dated set of fundamental company figures, such as sales, income, assets,
 * liabilities, equity and share count, with valuation ratios alongside.
 */
using System;

namespace CStock
{
	/// <summary>
	/// Fundamental data of a company at a date.
	/// </summary>
	public interface IFundamentalData
	{
		string ID {get; set;}

		DateTime Date {get; set;}

		double PE {get; set;}

		double PricePerSales {get; set;}

		double PricePerBook {get; set;}

		/// <summary>
		/// BV is the only get-only figure here, while BVPS is settable.
		/// </summary>
		double BV {get;}

		double BVPS {get; set;}

		double ROIC {get; set;}

		double Sales {get; set;}

		double EBIT {get; set;}

		double Depreciations {get; set;}

		double IncomeNet {get; set;}

		double EPS {get; set;}

		double TaxRate {get; set;}

		double Assets {get; set;}

		double LiabilitiesAll {get; set;}

		double Equity {get; set;}

		double CashFlow {get; set;}

		long NoShares {get; set;}
	}
}
