/*
 * Trade enumerations for leg positions, trade events, order types and trade status.
 */
namespace CStock
{
    /// <summary>
    /// The values are explicit, so default(LegOpenClose) is SAME_POS with value 0, not UNKNOWN_POS.
    /// </summary>
    public enum  LegOpenClose {UNKNOWN_POS=3, SAME_POS=0, OPEN_POS=1, CLOSE_POS=2}
    public enum  TradeEventEnum {MoneyTransfer, WithDrawOrDeposit}
    
    /// <summary>
    /// Enumeration of all order types.
    /// </summary>
    public enum OrderType 
    {
        /// <summary>
        /// OrderType values are implicit, so inserting a member shifts the numbers of all members
        /// after it.
        /// </summary>
        Buy_Stock, Sell_Stock, 
        Buy_Asset, Buy_Bond, Sell_Bond, Sell_Asset, 
        Buy_Deposit, Sell_Deposit, 
        Buy_Asset_CB, Sell_Asset_CB,
        Buy_Deposit_CB, Sell_Deposit_CB,
        Buy, Sell, BuyOpen, BuyClose, SellOpen, SellClose,
        IssueAssetSellBuy, IssueAssetSellSell,
        IssueBankDepositBuy, IssueBankDepositSell,
        IssueCBBondsSell,
        IssueTraderDepositBuy, IssueTraderDepositSell,
        OfferCBonds
    };
      
    /// <summary>
    /// Unknown is first, so a default TradeStatus is Unknown.
    /// </summary>
    public enum TradeStatus { Unknown, BuyOccured, SellOccured, WaitingForBuy, WaitingForSell };
}
