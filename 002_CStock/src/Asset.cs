using System;
using CUtil;
using CIndicator;

namespace CStock
{
	/// <summary>
	/// The Asset is thinking another way. But it is easy and more powerful. 
	/// One bank ProgramIdentifierCommonConstants.BANK_CENTRAL and one asset for every year with the year as the asset name..
	/// </summary>
	public class Asset : StockObjectBase, IAsset
	{
	
		#region private -  data
		protected DateTime dateBuy; 

		protected double bid;

		protected int number;
		protected double valueCurrent;

		protected double valueInitial;
		protected double valueBuy;
        string ownerID;
 		#endregion

        /// <summary>
        /// The ID is built from today's short date, so two deposits created on the same day get the
        /// same ID.
        /// </summary>
        public static IAsset CreateCentralBankDeposit(String idCentralBank)
        {
            IAsset a = new Asset();
            a.ID = "Deposit " + DateTime.Now.ToShortDateString();
            a.OwnerID = idCentralBank;
            return a;
        }
        public String OwnerID
        {
            get
            {
                return ownerID;
            }
            set
            {
                ownerID = value;
            }
        }
		/// <summary>
		/// Explicit interface implementation: reachable only through an IAsset reference, not
		/// through Asset.
		/// </summary>
		DateTime IAsset.DateBuy
		{
			get
			{
				return dateBuy; 
			}	
			set
			{ 
				dateBuy = value; 
			}
		}
		int IAsset.Number
		{
			get
			{
				return number; 
			}	
			set
			{ 
				number = value; 
			}
		}
		public double Bid
		{
			get
			{
				return bid; 
			}	
			set
			{ 
				bid = value; 
			}
		}
		double IAsset.Value_Current
		{
			get
			{
				return valueCurrent; 
			}	
			set
			{ 
				valueCurrent = value; 
			}
		}
		double IAsset.ValueBuy
		{
			get
			{
				return valueBuy; 
			}	
			set
			{ 
				valueBuy = value; 
			}
		}
		double IAsset.Value_Initial
		{
			get
			{
				return valueInitial; 
			}	
			set
			{ 
				valueInitial = value; 
			}
		}
        public Asset()
        {
        }
	}
}
