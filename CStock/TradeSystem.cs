using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Trade system: the buy and sell conditions of TradeSystemBase, bound to a portfolio and a
	/// share, with the money and the number of items it trades. Templates are stored as
	/// &lt;TradeSystemsTemplatesPath&gt;\&lt;ID&gt;.xml.
	/// </summary>
	[Serializable()]
	public class TradeSystem : TradeSystemBase, ITradeSystem
	{
		private string portfolioID;
		private string shareID;
		private int numberOfItemsAvailable;
		private double value_Money;
		private double value_MoneyInitial;
		private DateTime dateStart;
		private TradeStatus tradeStatus;

		/// <summary>
		/// New trade system with the default template name, no conditions and status Unknown.
		/// </summary>
		public TradeSystem() : base()
		{
			this.optimizationResults = new List<IOptimizationResult>();
			this.tradeStatus = TradeStatus.Unknown;
			this.dateStart = DateTime.Today;
		}

		#region properties

		/// <summary>
		/// ID of the portfolio holding the share this system trades
		/// </summary>
		public string PortfolioID
		{
			get { return this.portfolioID; }
			set { this.portfolioID = value; }
		}

		/// <summary>
		/// ID of the share this system trades
		/// </summary>
		public string ShareID
		{
			get { return this.shareID; }
			set { this.shareID = value; }
		}

		/// <summary>
		/// Number of share items held by this system
		/// </summary>
		public int NumberOfItemsAvailable
		{
			get { return this.numberOfItemsAvailable; }
			set { this.numberOfItemsAvailable = value; }
		}

		/// <summary>
		/// Money of this system. The first value set before any trade is also the start money
		/// that Performance is measured against.
		/// </summary>
		public double Value_Money
		{
			get { return this.value_Money; }
			set
			{
				this.value_Money = value;
				if (this.tradeStatus == TradeStatus.Unknown)
				{
					this.value_MoneyInitial = value;
				}
			}
		}

		/// <summary>
		/// Start money of the system (saved)
		/// </summary>
		public double Value_MoneyInitial
		{
			get { return this.value_MoneyInitial; }
			set { this.value_MoneyInitial = value; }
		}

		/// <summary>
		/// Date the system started trading (saved)
		/// </summary>
		public DateTime DateStart
		{
			get { return this.dateStart; }
			set { this.dateStart = value; }
		}

		/// <summary>
		/// Money plus the items held, valued at the current quote of the share.
		/// </summary>
		[XmlIgnore()]
		public double Value_Total
		{
			get
			{
				double val = this.value_Money;
				if (this.numberOfItemsAvailable != 0)
				{
					double quote = this.GetQuoteCurrent();
					val += this.numberOfItemsAvailable * quote;
				}
				return val;
			}
		}

		/// <summary>
		/// Win or loss in percent of the start money, e.g. start 1000 and total 1100 give 10.
		/// </summary>
		[XmlIgnore()]
		public double Performance
		{
			get
			{
				if (this.value_MoneyInitial == 0) return 0;
				return (this.Value_Total - this.value_MoneyInitial) * 100.0 / this.value_MoneyInitial;
			}
		}

		/// <summary>
		/// Performance divided by the years since DateStart; below one year it equals Performance.
		/// </summary>
		[XmlIgnore()]
		public double PerformancePerYear
		{
			get
			{
				DateTime dateNow = DateTime.Today;
				ProgramContext pc = ProgramContext.Instance;
				if (pc != null && pc.TradeEconomy != null)
					dateNow = pc.TradeEconomy.Date_Current;
				double years = (dateNow - this.dateStart).TotalDays / 365.0;
				if (years <= 1.0) return this.Performance;
				return this.Performance / years;
			}
		}

		/// <summary>
		/// Trade state of the system
		/// </summary>
		public TradeStatus TradeStatus
		{
			get { return this.tradeStatus; }
			set { this.tradeStatus = value; }
		}

		#endregion

		/// <summary>
		/// Close of the last quote of the share with ShareID, 0 if unknown.
		/// </summary>
		private double GetQuoteCurrent()
		{
			try
			{
				if (String.IsNullOrEmpty(this.shareID)) return 0;
				ProgramContext pc = ProgramContext.Instance;
				if (pc == null || pc.TradeEconomy == null || pc.TradeEconomy.Portfolios == null) return 0;
				IDataClass dc = pc.TradeEconomy.Portfolios.GetDataClassByID(this.shareID);
				if (dc == null) return 0;
				return dc.QuoteCurrent;
			}
			catch (Exception e)
			{
				Debug.WriteLine("TradeSystem: could not get quote of " + this.shareID + " " + e.Message);
				return 0;
			}
		}

		/// <summary>
		/// Copy with its own condition objects, so that an optimization run on the copy (or on the
		/// original) leaves the other unchanged. The optimization results are copied as a new list.
		/// </summary>
		public ITradeSystem Copy()
		{
			TradeSystem ts = new TradeSystem();
			ts.iD = this.iD;
			ts.fileName = this.fileName;
			ts.path = this.path;
			ts.bidMoreOrLessInPercent = this.bidMoreOrLessInPercent;
			ts.portfolioID = this.portfolioID;
			ts.shareID = this.shareID;
			ts.numberOfItemsAvailable = this.numberOfItemsAvailable;
			ts.value_Money = this.value_Money;
			ts.value_MoneyInitial = this.value_MoneyInitial;
			ts.dateStart = this.dateStart;
			ts.tradeStatus = this.tradeStatus;
			if (this.chartLine != null)
			{
				for (int i = 0; i < this.chartLine.Count; i++)
					ts.ChartLine.Add(this.chartLine[i]);
			}
			foreach (ITradeCondition tc in this.BuyConditionsCollection)
				ts.AddBuyCondition(tc.Copy());
			foreach (ITradeCondition tc in this.SellConditionsCollection)
				ts.AddSellCondition(tc.Copy());
			if (this.optimizationResults != null)
				ts.optimizationResults = new List<IOptimizationResult>(this.optimizationResults);
			return ts;
		}

		/// <summary>
		/// Saves this trade system as the trade result of a share:
		/// &lt;SimulationPath&gt;\&lt;shareID&gt; _ &lt;ID&gt;.xml. The template itself is not touched.
		/// </summary>
		public bool Serialize_AsTradeResult(string shareID)
		{
			string pathOld = this.path;
			string idOld = this.iD;
			try
			{
				ProgramContext pc = ProgramContext.Instance;
				this.path = pc.Configuration.Directories.SimulationPath;
				this.iD = shareID + " _ " + idOld;
				// base.Serialize of StockObjectBase, because TradeSystemBase.Serialize resets the
				// path to the templates folder.
				return this.SerializeAsIs();
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error saving trade system as trade result " + e.Message);
				return false;
			}
			finally
			{
				this.path = pathOld;
				this.iD = idOld;
			}
		}

		/// <summary>
		/// Saves to path\ID.xml without resetting the path.
		/// </summary>
		private bool SerializeAsIs()
		{
			if (!Directory.Exists(this.path))
				Directory.CreateDirectory(this.path);
			string file = this.path + "\\" + this.iD + ".xml";
			using (FileStream fs = new FileStream(file, FileMode.Create))
			{
				XMLSerializable.SerializeObject(this, fs);
			}
			return true;
		}

		/// <summary>
		/// All trade systems stored in the templates folder (TradeSystemsTemplatesPath), one per
		/// .xml file, with their ID taken from the file name. Files that are no trade system are
		/// skipped. Returns an empty list if the folder is empty; the folder is created if missing.
		/// </summary>
		public static ArrayList GetTradeSystemTemplates()
		{
			ArrayList result = new ArrayList();
			try
			{
				ProgramContext pc = ProgramContext.Instance;
				string dir = pc.Configuration.Directories.TradeSystemsTemplatesPath;
				if (String.IsNullOrEmpty(dir)) return result;
				if (!Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);
					return result;
				}
				string[] files = Directory.GetFiles(dir, "*.xml");
				Array.Sort(files);
				for (int i = 0; i < files.Length; i++)
				{
					ITradeSystem ts = GetTradeSystemTemplate(files[i]);
					if (ts != null)
						result.Add(ts);
				}
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error reading trade system templates " + e.Message);
			}
			return result;
		}

		/// <summary>
		/// Reads the trade system stored in the file fullPath; its ID is the file name without
		/// extension. Returns null if the file is missing or is no trade system.
		/// </summary>
		public static ITradeSystem GetTradeSystemTemplate(string fullPath)
		{
			try
			{
				if (!File.Exists(fullPath)) return null;
				object obj = new TradeSystem();
				using (FileStream fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
				{
					XMLSerializable.DeSerializeObject(ref obj, fs);
				}
				TradeSystem ts = obj as TradeSystem;
				if (ts == null) return null;
				ts.SetIDFromLongFileName(fullPath);
				ts.fileName = ts.iD + ".xml";
				if (ts.optimizationResults == null)
					ts.optimizationResults = new List<IOptimizationResult>();
				return ts;
			}
			catch (Exception e)
			{
				Debug.WriteLine("Not a trade system: " + fullPath + " " + e.Message);
				return null;
			}
		}
	}
}
