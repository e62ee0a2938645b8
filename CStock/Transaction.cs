namespace CStock
{
  /// <summary>
  /// Plain record of one trade or money transfer; values are stored as given with no checks.
  /// </summary>
  public class Transaction : ITransaction
  {
    private string shareNameOrMoneyTransfer ;
    /// <summary>
    /// Share name or 'Money Transfer'
    /// </summary>
    public string ShareNameOrMoneyTransfer
    {
      get { return this.shareNameOrMoneyTransfer ;}
      set { this.shareNameOrMoneyTransfer = value ; }
    }
    private double shareQuote ;
    /// <summary>
    /// Quote at transaction
    /// </summary>
    public double ShareQuote
    {
      get { return this.shareQuote ;}
      set { this.shareQuote = value ; }
    }
    
    private double transactionCosts ;
    /// <summary>
    /// Shows costs of last transaction
    /// </summary>
    public double TransactionCosts 
    {
      get { return this.transactionCosts ;}
      set { this.transactionCosts = value ; }
    }
    private double moneyAvailable ;
    /// <summary>
    /// Money available ( or red / black , current Cash )
    /// </summary>
    public double MoneyAvailable 
    {
      get { return this.moneyAvailable ;}
      set { this.moneyAvailable = value ; }
    }
    private double portfolioValue ;
    /// <summary>
    /// Shows value of portfolio
    /// </summary>
    public double PortfolioValue 
    {
      get { return this.portfolioValue ;}
      set { this.portfolioValue = value ; }
    }
    private double bankingCosts ;
    /// <summary>
    /// Costs for local banking
    /// </summary>
    public double BankingCosts 
    {
      get { return this.bankingCosts ;}
      set { this.bankingCosts = value ; }
    }
    private double totalTransactionCosts ;
    /// <summary>
    /// Total Costs ( banking costs + transaction costs )
    /// </summary>
    public double TotalTransactionCosts 
    {
      // Stored separately; it is not computed from BankingCosts and TransactionCosts here.
      get { return this.totalTransactionCosts ;}
      set { this.totalTransactionCosts = value ; }
    }
    private int numberOfTradedShares ;
    /// <summary>
    /// Number of traded shares during last transaction
    /// </summary>
    public int Number 
    {
      get { return this.numberOfTradedShares ;}
      set { this.numberOfTradedShares =value ; }
    }

    private int numberOfAvailableShares ;
    /// <summary>
    /// Number of available shares ( or red, or black )
    /// </summary>
    public int NumberOfShares
    {
      get { return this.numberOfAvailableShares ; }
      set { this.numberOfAvailableShares = value ; }
    }

    public Transaction()
    {
    }
  }
}
