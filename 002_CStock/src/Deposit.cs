using System;
using CStock;
using CUtil;

namespace CStock
  {
  /// <summary>
  /// Properties are implemented explicitly, so they are reachable only through an IDeposit
  /// reference; subclasses use the protected fields directly.
  /// </summary>
  public class Deposit : StockObjectBase, IDeposit
    {
    #region IDeposit members

    protected DateTime dateContract;
    DateTime IDeposit.DateContract
      {
      get { return dateContract;}
      set { dateContract = value;}
      }

    protected DateTime dateExpire;
    DateTime IDeposit.DateExpire
      {
      get { return dateExpire; }
      set { dateExpire = value; }
      }

    protected DateTime dateBuy;
    DateTime IDeposit.DateBuy
      {
      get { return dateBuy; }
      set { dateBuy = value; }
      }

    protected double valueBuy;
    double IDeposit.ValueBuy
      {
      get { return valueBuy; }
      set { valueBuy = value; }
      }

    protected double valueCurrent;
    double IDeposit.Value_Current
      {
      get { return valueCurrent; }
      set { valueCurrent = value; }
      }

    protected double cumulatedInterest;
    double IDeposit.CumulatedInterest
      {
      get { return cumulatedInterest; }
      set { cumulatedInterest = value; }
      }

    protected double interestRateInitial;
    double IDeposit.InterestRateInitial
      {
      get { return interestRateInitial; }
      set { interestRateInitial = value; }
      }
    
    protected double interestRateCurrent;
    double IDeposit.InterestRateCurrent
      {
      get { return interestRateCurrent; }
      set { interestRateCurrent = value; }
      }

    protected string ownerID;
    string IDeposit.OwnerID
      {
      get { return ownerID; }
      set { ownerID = value; }
      }
     

    protected int number;
    int IDeposit.Number
      {
      get { return number; }
      set { number = value; }
      }




    #endregion

    #region IStockObjectBase members

    /// <summary>
    /// MemberwiseClone makes a shallow copy. This class's own fields are value types or an
    /// immutable string, so setting them on the copy leaves the original unchanged.
    /// </summary>
    public override object Clone()
      {
      return MemberwiseClone();
      }

    #endregion

    #region constructors

    /// <summary>
    /// Fields keep their defaults: dates are DateTime.MinValue, amounts and rates zero, ownerID
    /// null.
    /// </summary>
    public Deposit()
      {
      }

    #endregion
    }
}
