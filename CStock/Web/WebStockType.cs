/*
 * Web data sources for quote and series downloads, grouped by name prefix.
 */
using CUtil;
using CStock;

namespace CStock.Web
{
    /// <summary>
    /// Each member has an explicit value from 0 to 27, so renaming or reordering members keeps
    /// stored numbers, and a new member needs an unused number.
    /// </summary>
    public enum WebStockType 
    {
        Yahoo = 0,
        Bundesbank_PublicYield = 1,
        Bundesbank_PriceIndex = 2,
        Bundesbank_Inflation = 3,
        Bundesbank_Inflation_OneMonth = 4,
        BB_euribor3Month = 5,
        BB_bankLendings1To2Years = 6,
        BB_ecb_effectiveRateMonthly = 7,
        BB_gold = 8,
        BB_unemploymentRate = 9,
        BB_euro_Yen = 10,
        BB_Euro_USD = 11,
        BB_Euro_GBP = 12,
        BB_German_BIP = 13,
        BB_Industry_Orders = 14,
        BB_Industry_trades = 15,
        ECB_M3 = 16,
        ECB_M1_M2_M3_Cash = 17,
        ECB_Gold_Valuta = 18,
        ECB_cash_Flow = 19,
        treasury1Year = 20,
        treasury10Years = 21,
        FED_funds_rate_effective = 22,
        FED_funds_rate_effective_monthly = 23,
        FED_corporateBonds_monthly = 24,
        FED_interestRateSwaps_daily = 25,
        FED_treasury10years_daily = 26,
        FED_BankPrimeLoan_daily = 27
    }

}
