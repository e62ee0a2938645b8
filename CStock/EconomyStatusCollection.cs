using System;
using System.Diagnostics;
using System.IO;

namespace CStock
{
	/// <summary>
	/// The economy states (central bank rate, inflation ...) by date: every file of the economy
	/// status folder.
	/// </summary>
	public class EconomyStatusCollection : StockObjectCollection, IEconomyStatusCollection
	{
		/// <summary>
		/// Creates an empty collection for the economy status folder of the configuration.
		/// </summary>
		public EconomyStatusCollection() : base()
		{
			this.iD = "EconomyStatus";
			this.ResetPathFromConfiguration();
		}

		/// <summary>
		/// The path is the economy status folder of the configuration.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			ProgramContext pc = ProgramContext.Instance;
			Debug.Assert(pc != null, "Initialize ProgramContext first ...");
			if (pc != null && pc.Configuration != null)
				this.path = pc.Configuration.Directories.EconomyStatusPath;
			return true;
		}

		/// <summary>
		/// Fills the collection with the default status (ID "StartStatus") at the start date of
		/// the configuration, when it is empty.
		/// </summary>
		public void CreateDefault()
		{
			if (this.items.Count > 0)
				return;
			EconomyStatus es = new EconomyStatus();
			ProgramContext pc = ProgramContext.Instance;
			if (pc != null && pc.Configuration != null && pc.Configuration.Dates != null)
				es.Date = pc.Configuration.Dates.DateMin;
			else
				es.Date = DateTime.Today;
			this.items.Add(es);
		}

		/// <summary>
		/// Status by index; null out of range
		/// </summary>
		public new IEconomyStatus this[int index]
		{
			get
			{
				if (index >= 0 && index < this.items.Count)
					return this.items[index] as IEconomyStatus;
				return null;
			}
			set
			{
				if (index >= 0 && index < this.items.Count)
					this.items[index] = value;
			}
		}

		/// <summary>
		/// Status by ID; null if there is none
		/// </summary>
		public new IEconomyStatus this[string myID]
		{
			get { return base[myID] as IEconomyStatus; }
		}

		/// <summary>
		/// A new collection with the same status objects
		/// </summary>
		public new IEconomyStatusCollection Clone()
		{
			EconomyStatusCollection coll = new EconomyStatusCollection();
			coll.path = this.path;
			coll.iD = this.iD;
			for (int i = 0; i < this.items.Count; i++)
				coll.items.Add(this.items[i]);
			return coll;
		}

		/// <summary>
		/// Saves every status in the economy status folder.
		/// </summary>
		public override bool Serialize()
		{
			this.ResetPathFromConfiguration();
			if (this.path != null && !Directory.Exists(this.path))
				Directory.CreateDirectory(this.path);
			return this.SerializeItems<IEconomyStatus>();
		}

		/// <summary>
		/// Clears the collection and reads every *.xml file of the economy status folder, sorted
		/// by date.
		/// </summary>
		public override object DeSerialize()
		{
			this.DeSerializeItems<EconomyStatus>(delegate(EconomyStatus es) { return es.Date; });
			return this;
		}
	}
}
