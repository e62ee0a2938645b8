using System.Diagnostics;

using System.Xml.Serialization;

using System;

using CUtil;
using CStock;

namespace CStock
{
	/// <summary>
	/// Represents a economy status snapshot
	/// </summary>
	public class EconomyStatus : StockObjectBase,  IEconomyStatus
	{
		private DateTime date;

		#region inflation, productivity and capitalmarkets
		
		/// <summary>
		/// Inflation
		/// </summary>
		private double percentage_Inflation;
		/// <summary>
		/// Productivity growth
		/// </summary>
		private double percentage_Productivity;

		/// <summary>
		/// Dividend rate in indices, for buy-and-hold
		/// </summary>
		private double percentage_Shares;
		
		/// <summary>
		/// Bonds, 0.5 years duration
		/// </summary>
		private double percentage_Bonds_05;
		/// <summary>
		/// Bonds, 3 years durationn
		/// </summary>
		private double percentage_Bonds_30;
		/// <summary>
		/// Bonds, 0 years durationn (i.e. savings account, no redistribution of profits loss to property)
		/// </summary>
		private double percentage_Bonds_00;
		
		/// <summary>
		/// BondsSell and BondsBuy are independent flags, so nothing here stops both from being true
		/// at once.
		/// </summary>
		private bool bondsSell;
		private bool bondsBuy;

		#endregion

		private double percentage_Overall;
		private double percentage_InterestCB;


		public EconomyStatus()
		{
			// Default identifier until a name is assigned; Name reads and writes this same iD, so
			// renaming changes the record's identifier too.
			this.iD = "StartStatus";
			// Takes the storage folder from the current configuration; ProgramContext must be
			// initialized before this constructor runs.
			this.ResetPathFromConfiguration();
		}

		//	es wird probiert mit den aktuellen Konfigurationsdaten die Pfadangaben noch einmal zu Initisalisieren
		//	fuer diese Klasse muss hierzu der Wert Configuration.Directories.EconomyStatusPath ausgelesen werden
		public override bool ResetPathFromConfiguration()
		{
			ProgramContext pc = ProgramContext.Instance;
			
			Debug.Assert(pc != null, "Initialize ProgramContext first ...");

			if (pc != null)
				this.path = pc.Configuration.Directories.EconomyStatusPath;

			return true;
		}

		public override string Name
		{
			get{return this.iD;}
			set{this.iD = value;}
		}

		public DateTime Date
		{
			get{return this.date;}
			set{this.date = value;}
		}

		
		
		public bool BondsSell
		{
			get{return this.bondsSell;}
			set{this.bondsSell = value;}
		}

		public bool BondsBuy
		{
			get{return this.bondsBuy;}
			set{this.bondsBuy = value;}
		}

		public double Percentage_Inflation
		{
			get{return this.percentage_Inflation;}
			set{this.percentage_Inflation = value;}
		}

		public double Percentage_Productivity
		{
			get{return this.percentage_Productivity;}
			set{this.percentage_Productivity = value;}
		}

		public double Percentage_Shares
		{
			get{return this.percentage_Shares;}
			set{this.percentage_Shares = value;}
		}

		public double Percentage_Bonds_05
		{
			get{return this.percentage_Bonds_05;}
			set{this.percentage_Bonds_05 = value;}
		}

		public double Percentage_Bonds_30
		{
			get{return this.percentage_Bonds_30;}
			set{this.percentage_Bonds_30 = value;}
		}

		public double Percentage_Bonds_00
		{
			get{return this.percentage_Bonds_00;}
			set{this.percentage_Bonds_00 = value;}
		}

		public double Percentage_Overall
		{
			get{return this.percentage_Overall;}
			set{this.percentage_Overall = value;}
		}

		public double Percentage_InterestCB
		{
			get{return this.percentage_InterestCB ;}
			set{this.percentage_InterestCB = value;}
		}

		/// <summary>
		/// Shows only the short date, so two snapshots with the same date look identical in a list.
		/// </summary>
		public override string ToString()
		{
			return this.date.ToShortDateString();
		}

	}//end class
}//end namespace
