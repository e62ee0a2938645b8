/*
 * One trade record: share or money transfer name, quote, share count, cash and portfolio value,
 * and its cost parts.
 */
using CUtil;

namespace CStock
{
    public interface ITransaction
    {
        string ShareNameOrMoneyTransfer { get; set; }
        double ShareQuote { get; set; }
        double TransactionCosts { get; set; }
        double MoneyAvailable { get; set; }
        double PortfolioValue { get; set; }
        double BankingCosts { get; set; }
        double TotalTransactionCosts { get; set; }
        int Number { get; set; }
        int NumberOfShares { get; set; }
    }
}
