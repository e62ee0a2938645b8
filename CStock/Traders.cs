using System;
using System.Diagnostics;
using System.IO;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Collection of the traders of a trade economy, stored as one file
	/// &lt;TradersPath&gt;\&lt;trader ID&gt;.xml per trader.
	/// </summary>
	public class Traders : StockObjectCollection, ITraders
	{
		public Traders()
		{
			this.iD = "Default";
			this.ResetPathFromConfiguration();
		}

		/// <summary>
		/// The traders folder is TradersPath.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			ProgramContext pc = ProgramContext.Instance;
			Debug.Assert(pc != null, "Initialize ProgramContext first ...");
			if (pc != null)
				this.path = pc.Configuration.Directories.TradersPath;
			return true;
		}

		/// <summary>
		/// Appends the trader and returns its index; a trader already in the list is not added
		/// again and gives -1.
		/// </summary>
		public int Add(object obj)
		{
			ITrader trader = obj as ITrader;
			Debug.Assert(trader != null, "Traders: only traders can be added");
			if (trader == null) return -1;
			if (this.items.Contains(trader))
			{
				Debug.Assert(false, "Traders: trader already in the list " + trader.ID);
				return -1;
			}
			return this.items.Add(trader);
		}

		public void Remove(object obj)
		{
			this.items.Remove(obj);
		}

		public int IndexOf(object obj)
		{
			return this.items.IndexOf(obj);
		}

		/// <summary>
		/// Out-of-range indexes return null on get and are ignored on set.
		/// </summary>
		public new ITrader this[int index]
		{
			get
			{
				if (index >= 0 && index < this.items.Count)
					return this.items[index] as ITrader;
				return null;
			}
			set
			{
				if (index >= 0 && index < this.items.Count)
					this.items[index] = value;
			}
		}

		/// <summary>
		/// First trader with the ID, or null.
		/// </summary>
		public new ITrader this[string myID]
		{
			get
			{
				for (int i = 0; i < this.items.Count; i++)
				{
					ITrader tr = this.items[i] as ITrader;
					if (tr != null && tr.ID == myID)
						return tr;
				}
				return null;
			}
		}

		/// <summary>
		/// Saves each trader to the traders folder, and its portfolios (with the trader as owner)
		/// to the portfolio folder, where Trader.DeserializePortfolios finds them again by the
		/// trader's PortfolioIDs.
		/// </summary>
		public override bool Serialize()
		{
			this.ResetPathFromConfiguration();
			bool ok = true;
			for (int i = 0; i < this.items.Count; i++)
			{
				ITrader tr = this[i];
				if (tr == null) continue;
				tr.ResetPathFromConfiguration();
				if (!tr.Serialize()) ok = false;
				if (tr.Portfolios == null) continue;
				for (int j = 0; j < tr.Portfolios.Items.Count; j++)
				{
					IPortfolio p = tr.Portfolios[j];
					if (p == null) continue;
					if (String.IsNullOrEmpty(p.OwnerID)) p.OwnerID = tr.ID;
					p.ResetPathFromConfiguration();
					if (!p.Serialize()) ok = false;
				}
			}
			return ok;
		}

		/// <summary>
		/// Clears the list and reads every trader file of the traders folder (created if missing).
		/// </summary>
		public new bool DeSerialize()
		{
			this.items.Clear();
			this.ResetPathFromConfiguration();
			try
			{
				if (String.IsNullOrEmpty(this.path)) return false;
				if (!Directory.Exists(this.path))
					Directory.CreateDirectory(this.path);
				DirectoryInfo di = new DirectoryInfo(this.path);
				FileInfo[] files = di.GetFiles("*.xml");
				Array.Sort(files, delegate(FileInfo a, FileInfo b) { return String.Compare(a.Name, b.Name, StringComparison.Ordinal); });
				for (int i = 0; i < files.Length; i++)
				{
					string id = IOUtil.ExtractNameFromFileName(files[i].Name);
					if (String.IsNullOrEmpty(id)) continue;
					Trader tr = new Trader();
					tr.ID = id;
					object obj = new Trader();
					if (tr.DeSerialize(ref obj))
					{
						Trader trLoaded = obj as Trader;
						if (trLoaded != null)
							this.Add(trLoaded);
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error reading traders " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Reads the traders folder (see DeSerialize()); o is this collection afterwards. Used by
		/// the factory.
		/// </summary>
		public override bool DeSerialize(ref object o)
		{
			bool ok = this.DeSerialize();
			o = this;
			return ok;
		}

		/// <summary>
		/// IXMLSerializable form of DeSerialize: the collection itself.
		/// </summary>
		object IXMLSerializable.DeSerialize()
		{
			this.DeSerialize();
			return this;
		}
	}
}
