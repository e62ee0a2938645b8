using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Xml.Serialization;

namespace CStock
{
	/// <summary>
	/// Settings of a trade economy, itself a trade system: the number of shares and bonds of the
	/// base portfolios, the portfolio names, the start date and the economy states. Stored as
	/// &lt;TradeEconomyProfilePath&gt;\&lt;ID&gt;.xml, the ID being that of the economy.
	/// </summary>
	[Serializable()]
	public class TradeEconomyProfile : TradeSystem, ITradeEconomyProfile
	{
		private int number_Shares;
		private int number_Bonds;
		private DateTime date_Start;
		private ArrayList economyStatusCollection;
		private StringCollection portfolioNames;

		public TradeEconomyProfile() : base()
		{
			this.ResetPathFromConfiguration();
			this.economyStatusCollection = new ArrayList();
			this.portfolioNames = new StringCollection();
			this.date_Start = DateTime.Today;
		}

		/// <summary>
		/// The profile folder is TradeEconomyProfilePath.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			ProgramContext pc = ProgramContext.Instance;
			Debug.Assert(pc != null);
			if (pc != null)
				this.path = pc.Configuration.Directories.TradeEconomyProfilePath;
			return true;
		}

		/// <summary>
		/// Saved to TradeEconomyProfilePath (TradeSystemBase.Serialize would use the templates
		/// folder).
		/// </summary>
		public override bool Serialize()
		{
			this.ResetPathFromConfiguration();
			return this.SerializeProfile();
		}

		private bool SerializeProfile()
		{
			try
			{
				if (!System.IO.Directory.Exists(this.path))
					System.IO.Directory.CreateDirectory(this.path);
				using (System.IO.FileStream fs = new System.IO.FileStream(this.path + "\\" + this.iD + ".xml", System.IO.FileMode.Create))
				{
					CUtil.XMLSerializable.SerializeObject(this, fs);
				}
				return true;
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error saving trade economy profile " + this.iD + " " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Is number of shares in base portfolio (serialized)
		/// </summary>
		public int Number_Shares
		{
			get { return this.number_Shares; }
			set { this.number_Shares = value; }
		}

		/// <summary>
		/// Is number of Bonds in base portfolio (serialized)
		/// </summary>
		public int Number_Bonds
		{
			get { return this.number_Bonds; }
			set { this.number_Bonds = value; }
		}

		/// <summary>
		/// Start date of the economy
		/// </summary>
		public DateTime Date_Start
		{
			get { return this.date_Start; }
			set { this.date_Start = value; }
		}

		/// <summary>
		/// Economy states (EconomyStatus items); saved through EconomyStatusArray.
		/// </summary>
		[XmlIgnore()]
		public ArrayList EconomyStatusCollection
		{
			get { return this.economyStatusCollection; }
			set { this.economyStatusCollection = value; }
		}

		/// <summary>
		/// Only for saving EconomyStatusCollection
		/// </summary>
		public EconomyStatus[] EconomyStatusArray
		{
			get
			{
				if (this.economyStatusCollection == null) return new EconomyStatus[0];
				ArrayList list = new ArrayList();
				foreach (object o in this.economyStatusCollection)
				{
					if (o is EconomyStatus) list.Add(o);
				}
				return (EconomyStatus[])list.ToArray(typeof(EconomyStatus));
			}
			set
			{
				this.economyStatusCollection = new ArrayList();
				if (value != null)
					this.economyStatusCollection.AddRange(value);
			}
		}

		/// <summary>
		/// Names of the portfolios of the economy
		/// </summary>
		public StringCollection PortfolioNames
		{
			get { return this.portfolioNames; }
			set { this.portfolioNames = value; }
		}
	}
}
