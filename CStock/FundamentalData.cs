using System;
using System.Collections.Generic;

namespace CStock
{
	/// <summary>
	/// Fundamental data of a company at a date (a year or a quarter): sales, earnings, balance
	/// sheet figures and ratios. Saved inside the data item (DataItem.FundamentalDataArray).
	/// </summary>
	public class FundamentalData : IFundamentalData
	{
		private string iD;
		private DateTime date;
		private double pE;
		private double pricePerSales;
		private double pricePerBook;
		private double bVPS;
		private double rOIC;
		private double sales;
		private double eBIT;
		private double depreciations;
		private double incomeNet;
		private double ePS;
		private double taxRate;
		private double assets;
		private double liabilitiesAll;
		private double equity;
		private double cashFlow;
		private long noShares;

		/// <summary>
		/// Creates empty fundamental data (needed by the XmlSerializer).
		/// </summary>
		public FundamentalData()
		{
		}

		/// <summary>
		/// Creates empty fundamental data of the share with the ID given.
		/// </summary>
		public FundamentalData(string id)
		{
			this.iD = id;
		}

		/// <summary>
		/// The entry of the list with the date given (same day), null if there is none.
		/// </summary>
		public static IFundamentalData GetItemFromListPerDate(DateTime dt, List<IFundamentalData> list)
		{
			if (list == null)
				return null;
			for (int i = 0; i < list.Count; i++)
			{
				IFundamentalData fd = list[i];
				if (fd != null && fd.Date.Date == dt.Date)
					return fd;
			}
			return null;
		}

		/// <summary>ID of the share</summary>
		public string ID { get { return this.iD; } set { this.iD = value; } }

		/// <summary>Date the data refers to</summary>
		public DateTime Date { get { return this.date; } set { this.date = value; } }

		/// <summary>Price earning ratio</summary>
		public double PE { get { return this.pE; } set { this.pE = value; } }

		/// <summary>Price per sales</summary>
		public double PricePerSales { get { return this.pricePerSales; } set { this.pricePerSales = value; } }

		/// <summary>Price per book value</summary>
		public double PricePerBook { get { return this.pricePerBook; } set { this.pricePerBook = value; } }

		/// <summary>Book value: assets less all liabilities</summary>
		public double BV { get { return this.assets - this.liabilitiesAll; } }

		/// <summary>Book value per share</summary>
		public double BVPS { get { return this.bVPS; } set { this.bVPS = value; } }

		/// <summary>Return on invested capital in percent</summary>
		public double ROIC { get { return this.rOIC; } set { this.rOIC = value; } }

		/// <summary>Sales</summary>
		public double Sales { get { return this.sales; } set { this.sales = value; } }

		/// <summary>Earnings before interest and taxes</summary>
		public double EBIT { get { return this.eBIT; } set { this.eBIT = value; } }

		/// <summary>Depreciations</summary>
		public double Depreciations { get { return this.depreciations; } set { this.depreciations = value; } }

		/// <summary>Net income</summary>
		public double IncomeNet { get { return this.incomeNet; } set { this.incomeNet = value; } }

		/// <summary>Earnings per share</summary>
		public double EPS { get { return this.ePS; } set { this.ePS = value; } }

		/// <summary>Tax rate</summary>
		public double TaxRate { get { return this.taxRate; } set { this.taxRate = value; } }

		/// <summary>Total assets</summary>
		public double Assets { get { return this.assets; } set { this.assets = value; } }

		/// <summary>All liabilities</summary>
		public double LiabilitiesAll { get { return this.liabilitiesAll; } set { this.liabilitiesAll = value; } }

		/// <summary>Equity</summary>
		public double Equity { get { return this.equity; } set { this.equity = value; } }

		/// <summary>Cash flow</summary>
		public double CashFlow { get { return this.cashFlow; } set { this.cashFlow = value; } }

		/// <summary>Number of shares</summary>
		public long NoShares { get { return this.noShares; } set { this.noShares = value; } }
	}
}
