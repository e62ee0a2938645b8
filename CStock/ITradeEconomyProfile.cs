using System;
using System.Collections.Specialized;
using CUtil;
using System.Collections;

namespace CStock
{
    /// <summary>
    /// Economy settings, itself a trade system, holding the portfolio names and the start date.
    /// </summary>
    public interface ITradeEconomyProfile : ITradeSystem
    {
        /// <summary>
        /// Is number of shares in base portfolio (/serialized)
        /// </summary>
        int Number_Shares { get; set; }
        /// <summary>
        /// Is number of Bonds in base portfolio (serialized)
        /// </summary>
        int Number_Bonds { get; set; }
        DateTime Date_Start { get;set; }
        ArrayList EconomyStatusCollection { get; set; }
        StringCollection PortfolioNames { get; set; }
    }
}
