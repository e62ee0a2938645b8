/*
 * Keeps the loaded portfolios in the portfolio directory set in ProgramContext, and searches and
 * totals the data items held in them. DeSerialize reads every XML file in that directory into a
 * Portfolio, relinks each data item to its parent, and adds the portfolio through Add. Add keeps
 * the list sorted and renames duplicates. Serialize writes each portfolio back after refreshing
 * its path. The Create_ methods build default or test portfolios through PortfolioFactory.
 */
using CUtil;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace CStock
{
	public class Portfolios : StockObjectCollection, IPortfolios
	{
		public Portfolios()
		{
			// The path must come from configuration at construction, so ProgramContext has to be
			// initialised before any Portfolios is created.
			this.ResetPathFromConfiguration();
		}

		public override bool ResetPathFromConfiguration()
		{
			ProgramContext pc = ProgramContext.Instance;

			Debug.Assert(pc != null, "Initialize ProgramContext first ...");
			if (pc != null)
				this.path = pc.Configuration.Directories.PortfolioPath;
			return true;
		}

		public int Add(Object obj)
		{
			CStock.Portfolio portfolio = (CStock.Portfolio)obj;

			// Returns 0 for the first portfolio, the pre-sort position for a new one, and -1 for a
			// duplicate. Because Sort runs after insertion, the returned index need not be where
			// the portfolio ends up.
			if (this.Items.Count <= 0)
			{
				this.items.Add(portfolio);
				return 0;
			}
			else
			{
				if (!items.Contains(portfolio))
				{
					int index = this.Items.Count;
					this.Items.Insert(index, portfolio);
					this.Sort();
					return index;
				}
				else
				{
					MessageBox.Show("Portfolio already existing - renaming to " + portfolio.Name + "1");
					// A duplicate gets "1" appended to its ID (for example "Cars" becomes
					// "Cars1"), and then the whole collection is written out so the new name is
					// saved.
					portfolio.ID = portfolio.ID + "1";
					this.Items.Insert(this.Items.Count, portfolio);
					this.Sort();
					this.Serialize();
					return -1;
				}
			}
		}

		private void AddAndInser()
		{
		}

		public int IndexOf(Object obj)
		{
			return this.items.IndexOf(obj);
		}

		public IPortfolio this[string myID]
		{
			get
			{
				for (int i = 0; i < this.items.Count; i++)
				{
					// Returns the first portfolio with a matching ID, or null.
					IPortfolio portfolio = this[i];
					if (portfolio.ID == myID)
						return portfolio;
				}
				return null;
			}
		}

		/// <summary>
		/// Out-of-range reads give null and out-of-range writes are ignored, as in Orders.
		/// </summary>
		public IPortfolio this[int index]
		{
			get
			{
				try
				{
					if (index >= 0 && index < this.items.Count)
					{
						System.Object obj = base[index];
						return obj as IPortfolio;
					}
					return null;
				}
				catch
				{
					Debug.Assert(false, "Portfolios : Error getting Portfolio");
					return null;
				}
			}
			set
			{
				if (index >= 0 && index < this.items.Count)
				{
					base[index] = value;
				}
			}
		}

		/// <summary>
		/// Always returns true; the results of the individual portfolio Serialize calls are not
		/// checked.
		/// </summary>
		public override bool Serialize()
		{
			this.ResetPathFromConfiguration();

			int num = this.items.Count;
			for (int j = 0; j < num; j++)
			{
				IPortfolio p = this[j];
				p.ResetPathFromConfiguration();
				p.Serialize();
			}
			return true;
		}

		/// <summary>
		/// Matches on the data class's ID. GetShareByID below matches on the data item's ID
		/// instead.
		/// </summary>
		public IDataClass GetDataClassByID(string myId)
		{
			for (int i = 0; i < this.items.Count; i++)
			{
				IPortfolio p = this[i];
				for (int j = 0; j < p.DataItems.Count; j++)
				{
					IDataItem di = p.DataItems[j];
					IDataClass dc = di.DataClass;
					if (dc.ID == myId)
						return dc;
				}
			}
			return null;
		}

		public IDataItem GetDataItemByID(string myId)
		{
			for (int i = 0; i < this.items.Count; i++)
			{
				IPortfolio p = this[i];
				for (int j = 0; j < p.DataItems.Count; j++)
				{
					IDataItem di = p.DataItems[j];
					if (di.ID == myId)
						return di;
				}
			}
			return null;
		}

		/// <summary>
		/// Compares references, and removes the item only from the first portfolio found holding
		/// it.
		/// </summary>
		public bool RemoveDataItem(IDataItem myDataItem)
		{
			for (int i = 0; i < this.items.Count; i++)
			{
				IPortfolio p = this[i];
				for (int j = 0; j < p.DataItems.Count; j++)
				{
					IDataItem di = p.DataItems[j];
					if (di == myDataItem)
					{
						p.DataItems.Remove(myDataItem);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// New items always go into the first portfolio, so at least one portfolio must already
		/// exist.
		/// </summary>
		public bool AddDataItem(IDataItem myDataItem)
		{
			Debug.Assert(items.Count > 0, "Portfolio missing for this trader");

            IPortfolio p = this[0];

            p.DataItems.Items.Add(myDataItem);

            return true;
		}


		public override object DeSerialize()
		{
			// Prepare
			if (this.items.Count > 0) items.RemoveRange(0, items.Count);
			ProgramContext pc = ProgramContext.Instance;
			// The directory is read straight from configuration and created if missing, so an
			// empty directory simply yields no portfolios.
			string myPath = pc.Configuration.Directories.PortfolioPath;
			DirectoryInfo di = new DirectoryInfo(myPath);
			if (!Directory.Exists(myPath))
				Directory.CreateDirectory(myPath);
			pc.Logfile.WriteTimeSpanLog("   Reading portfolio Directory: " + myPath);

			// enumerate data
			foreach (FileInfo F in di.GetFiles("*.xml"))
			{
				String fileName = F.Name;
				String id = IOUtil.ExtractNameFromFileName(fileName);

				if (!string.IsNullOrEmpty(id))
				{
					// p carries the ID taken from the file name, and the loaded portfolio comes
					// back through obj, which then replaces p.
					IPortfolio p = new Portfolio();
					p.ID = id;

					Object obj = new Portfolio();
					if (p.DeSerialize(ref obj))
					{
						p = obj as IPortfolio;
						for (int i = 0; i < p.DataItems.Count; i++)
						{
							DataItem dataItem = p.DataItems[i] as DataItem;
							// Parent links are set here after loading, and Profile.CheckProfile
							// relies on them when it calls di.Parent.Serialize().
							dataItem.Parent = p;

						}

						// Goes through Add, so loaded portfolios are sorted and duplicate IDs are
						// renamed and re-serialized.
						Add(p);
						pc.Logfile.WriteTimeSpanLog("       -success deserializing portfolio: " + id);
					}
				}
			}
			// The return value is a fresh placeholder object; the loaded portfolios are in this
			// collection.
			return new Object();
		}

		/// <summary>
		/// Counts data items (holdings), not the number of shares held in them.
		/// </summary>
		public int Evaluate_NumberOfShares()
		{
			int number = 0;
			for (int i = 0; i < this.Items.Count; i++)
			{
				IPortfolio p = this[i];
				number += p.DataItems.Count;
			}
			return number;
		}

		public double Evaluate_Shares_Money()
		{
			double result = 0;
			for (int i = 0; i < this.Items.Count; i++)
			{
				IPortfolio p = this[i];
				result += p.Value_TotalUpdate;
			}
			Debug.WriteLine("Money Shares = " + result);
			return result;
		}

		/// <summary>
		/// Each data item of every portfolio needs a quote for the given date; moneyShares =
		/// number × close, e.g. 10 × 25.5 = 255.
		/// </summary>
		public double Evaluate_Shares_Money(DateTime date)
		{
			double result = 0;
			for (int i = 0; i < this.Items.Count; i++)
			{
				IPortfolio p = this[i];
				for (int j = 0; j < p.DataItems.Count; j++)
				{
					IDataItem di = p.DataItems[j];
					IDataClass dc = di.DataClass;
					// Every DataClass must implement IDataProvider, or the cast throws.
					IQuoteBase quote = ((IDataProvider)dc).QuoteCollection[date];
					double moneyShares = di.Number * quote.CLOSEc;
					Debug.WriteLine("Value of share " + dc.ID + " is = " + moneyShares.ToString());
					result += moneyShares;
				}
			}
			return result;
		}

		public Portfolio[] ToPortfolioItemArray()
		{
			Portfolio[] tiArray;
			try
			{
				// Gives null instead of throwing when the typed copy fails, for example when an
				// element is not a Portfolio.
				tiArray = ((Portfolio[])items.ToArray(typeof(Portfolio)));
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine("DataItems - Error creating PortfolioItemArray" + e.Message);
				return null;
			}
			return tiArray;
		}

		#region TestData

		public bool Create_TestData(double moneyEconomy, int number, int numberOfShareValues)
		{
			double moneyLeft = moneyEconomy;
			double moneyPart = 0;
            // Money is split evenly over the existing portfolios, for example 1000 over 4 gives
            // 250 per portfolio; with no portfolios the share stays 0.
            int count = this.Items.Count;
            if (count != 0)
                moneyPart = moneyLeft / count;

            double moneyPortfolioStart = 0;
			IPortfolio portfolio = null;
            for (int i = 0; i < this.Items.Count; i++)
			{
				portfolio = this[i];
				moneyPortfolioStart = Convert.ToDouble(RandomGenerator.Random(1, Convert.ToInt32(moneyPart)));
				moneyLeft -= moneyPortfolioStart;
				portfolio.Create_TestData(numberOfShareValues);
			}

            // this[0] gives null on an empty collection, which is why the check is needed before
            // the first portfolio gets another round of test data.
            portfolio = this[0];
            if (portfolio != null)
            {
                portfolio.Create_TestData(numberOfShareValues);
            }
			return true;
		}

        public static System.Collections.Specialized.StringCollection Create_PortfolioNames()
        {
            System.Collections.Specialized.StringCollection result = new System.Collections.Specialized.StringCollection();
            result.Add("Economy_Bunds");
            result.Add("Economy_Chemistry");
            result.Add("Economy_Cars");
            result.Add("Economy_Food");
            result.Add("Economy_IT");

            return result;
        }

        public bool Create_Default()
        {
            string key = "Default";
            CStock.IPortfolioFactory factory = new PortfolioFactory();
            factory.Create(key);
            factory.Create_Default();
            CStock.IPortfolio portfolio = factory.StockObjectBase as IPortfolio;
            portfolio.ID = key;
            portfolio.Serialize();

            // Added straight to Items, which bypasses Add's duplicate renaming and sorting.
            this.Items.Add(portfolio);

            return true;
        }

        public IDataClass GetShareByID(string name)
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                IPortfolio p = this.items[i] as IPortfolio;
                for (int j = 0; j < p.DataItems.Count; j++)
                {
                    IDataItem di = p.DataItems[j] as DataItem;
                    if (di.ID == name)
                    {
                        return di.DataClass;
                    }
                }

            }
            return null;
        }

        public bool Create_TestData()
        {
            System.Collections.Specialized.StringCollection sc = Create_PortfolioNames();
            if (sc != null)
            {
                CStock.IPortfolioFactory factory = new PortfolioFactory();
                // One factory is reused for all five names; Create resets the ID before each
                // portfolio is built, and the results are appended directly without sorting.
                for (int i = 0; i < sc.Count; i++)
                {
                    factory.Create(sc[i]);
                    factory.Create_TestData();
                    CStock.IPortfolio portfolio = factory.StockObjectBase as IPortfolio;
                    portfolio.ID = sc[i];

                    this.Items.Add(portfolio);
                }
                return true;
            }
            else
                return false;
        }
		#endregion
	}
}
