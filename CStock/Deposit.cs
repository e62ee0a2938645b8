/*
 * Models a deposit as a record of contract, expiry and purchase dates, purchase and current value,
 * interest figures, an owner ID and a number, each a plain get/set property over a protected field
 * with no checks. Construction sets the storage path to the configured deposit directory, which
 * needs ProgramContext to be set up first. Clone gives a shallow copy.
 */
using System;
using CStock;
using CUtil;

namespace CStock
  {
  /// <summary>
  /// Properties are public, so ExcelReader and the trade economy set them on the class;
  /// subclasses use the protected fields directly.
  /// </summary>
  public class Deposit : StockObjectBase, IDeposit
    {
    #region IDeposit members

    protected DateTime dateContract;
    public DateTime DateContract
      {
      get { return dateContract;}
      set { dateContract = value;}
      }

    protected DateTime dateExpire;
    public DateTime DateExpire
      {
      get { return dateExpire; }
      set { dateExpire = value; }
      }

    protected DateTime dateBuy;
    public DateTime DateBuy
      {
      get { return dateBuy; }
      set { dateBuy = value; }
      }

    protected double valueBuy;
    public double ValueBuy
      {
      get { return valueBuy; }
      set { valueBuy = value; }
      }

    protected double valueCurrent;
    public double Value_Current
      {
      get { return valueCurrent; }
      set { valueCurrent = value; }
      }

    protected double cumulatedInterest;
    public double CumulatedInterest
      {
      get { return cumulatedInterest; }
      set { cumulatedInterest = value; }
      }

    protected double interestRateInitial;
    public double InterestRateInitial
      {
      get { return interestRateInitial; }
      set { interestRateInitial = value; }
      }
    
    protected double interestRateCurrent;
    public double InterestRateCurrent
      {
      get { return interestRateCurrent; }
      set { interestRateCurrent = value; }
      }

    protected string ownerID;
    public string OwnerID
      {
      get { return ownerID; }
      set { ownerID = value; }
      }
     

    protected int number;
    public int Number
      {
      get { return number; }
      set { number = value; }
      }




    #endregion

    #region IStockObjectBase members

    /// <summary>
    /// MemberwiseClone copies fields bit by bit, and every field declared here is a value type or a
    /// string, so the clone shares no mutable state from them.
    /// </summary>
    public override object Clone()
      {
      return MemberwiseClone();
      }

    #endregion

    #region constructors

    public Deposit()
      {
      // Every new instance gets its storage path here, so ProgramContext must already exist.
      ResetPathFromConfiguration();
      }

    /// <summary>
    /// Deposits are stored in the DepositPath of the configuration (Deposits reads them from
    /// there).
    /// </summary>
    public override bool ResetPathFromConfiguration()
      {
      ProgramContext pci = ProgramContext.Instance;
      // Debug.Assert runs only in debug builds; release builds rely on the null check below.
      System.Diagnostics.Debug.Assert(pci != null, "Initialize ProgramContext first ...");
      // Without a context or configuration, path keeps its earlier value.
      if (pci != null && pci.Configuration != null)
        path = pci.Configuration.Directories.DepositPath;
      // Returns true whether or not path was set.
      return true;
      }

    #endregion
    }
}
