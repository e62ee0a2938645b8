using System;

namespace CStock
{
	/// <summary>
	/// Factory for the profile of a trade economy; StockObjectBase is the ITradeEconomyProfile.
	/// </summary>
	public class TradeEconomyProfileFactory : Factory, ITradeEconomyProfileFactory
	{
		/// <summary>
		/// ID of the default profile, the same as the ID of the trade economy
		/// </summary>
		private const string defaultID = "CentralBank";

		private ITradeEconomyProfile tradeEconomyProfile;

		public TradeEconomyProfileFactory()
		{
			this.tradeEconomyProfile = new TradeEconomyProfile();
			this.tradeEconomyProfile.ID = defaultID;
			this.stockObjectBase = this.tradeEconomyProfile as StockObjectBase;
		}

		/// <summary>
		/// A new profile with the given ID
		/// </summary>
		public override bool Create(string id)
		{
			this.tradeEconomyProfile = new TradeEconomyProfile();
			this.stockObjectBase = this.tradeEconomyProfile as StockObjectBase;
			return base.Create(id);
		}

		/// <summary>
		/// Default profile of the economy "CentralBank": 10 shares and 5 bonds, starting today,
		/// with the default economy portfolio names.
		/// </summary>
		public override bool Create_Default()
		{
			this.tradeEconomyProfile.ID = defaultID;
			this.SetDefaults();
			return true;
		}

		/// <summary>
		/// Test data under the ID already set (Create).
		/// </summary>
		public override bool Create_TestData()
		{
			return this.Create_TestData(this.tradeEconomyProfile.ID);
		}

		/// <param name="id">Id of profile</param>
		public bool Create_TestData(string id)
		{
			this.tradeEconomyProfile.ID = id;
			if (!base.Create_TestData())
				return false;
			this.SetDefaults();
			// The test economy starts one year back, so there is a year of quotes to trade on.
			this.tradeEconomyProfile.Date_Start = DateTime.Today.AddYears(-1);
			return true;
		}

		private void SetDefaults()
		{
			this.tradeEconomyProfile.Number_Shares = 10;
			this.tradeEconomyProfile.Number_Bonds = 5;
			this.tradeEconomyProfile.Date_Start = DateTime.Today;
			this.tradeEconomyProfile.PortfolioNames = Portfolios.Create_PortfolioNames();
		}

		/// <summary>
		/// Reads the profile with the ID set from TradeEconomyProfilePath.
		/// </summary>
		public override bool DeSerialize()
		{
			if (base.DeSerialize())
			{
				ITradeEconomyProfile p = this.stockObjectBase as ITradeEconomyProfile;
				if (p == null) return false;
				this.tradeEconomyProfile = p;
				return true;
			}
			return false;
		}
	}
}
