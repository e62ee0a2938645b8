using System;

namespace CStock
{
	/// <summary>
	/// The news of the economy: every file of the news folder.
	/// </summary>
	public class NewsCollection : StockObjectCollection, INewsCollection
	{
		/// <summary>
		/// Creates an empty news collection for the news folder of the configuration.
		/// </summary>
		public NewsCollection() : base()
		{
			this.iD = "News";
			this.ResetPathFromConfiguration();
		}

		/// <summary>
		/// The path is the news folder of the configuration.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			return News.ResetNewsPath(ref this.path);
		}

		/// <summary>
		/// News by index; null out of range
		/// </summary>
		public new INews this[int index]
		{
			get
			{
				if (index >= 0 && index < this.items.Count)
					return this.items[index] as INews;
				return null;
			}
			set
			{
				if (index >= 0 && index < this.items.Count)
					this.items[index] = value;
			}
		}

		/// <summary>
		/// News by ID; null if there is none
		/// </summary>
		public new INews this[string myID]
		{
			get { return base[myID] as INews; }
		}

		/// <summary>
		/// Saves every news item in the news folder.
		/// </summary>
		public override bool Serialize()
		{
			this.ResetPathFromConfiguration();
			return this.SerializeItems<INews>();
		}

		/// <summary>
		/// Clears the collection and reads every *.xml file of the news folder, sorted by date.
		/// </summary>
		public override object DeSerialize()
		{
			this.DeSerializeItems<News>(delegate(News news) { return news.Date; });
			return this;
		}
	}
}
