using System;
using CUtil;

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
		/// Public, so ExcelReader and the trade economy set it on the class as well.
		/// </summary>
		public DateTime DateBuy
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
		public int Number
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
		public double Value_Current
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
		public double ValueBuy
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
		public double Value_Initial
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
            ResetPathFromConfiguration();
        }
        /// <summary>
        /// Assets are stored in the AssetPath of the configuration (Assets reads them from there).
        /// </summary>
        public override bool ResetPathFromConfiguration()
        {
            ProgramContext pci = ProgramContext.Instance;
            System.Diagnostics.Debug.Assert(pci != null, "Initialize ProgramContext first ...");
            if (pci != null && pci.Configuration != null)
                path = pci.Configuration.Directories.AssetPath;
            return true;
        }
	}
}
