using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using CUtil;

namespace CStock
{
	/// <summary>
	/// A news item of the economy, possibly about an asset (AssetID), with its effect on yields
	/// and earnings. Saved as &lt;NewsPath&gt;\&lt;ID&gt;.xml; the ID is made from date and asset
	/// when it is not set.
	/// </summary>
	[XmlRoot()]
	public class News : StockObjectBase, INews
	{
		private DateTime date;
		private string assetID = string.Empty;
		private double yieldChange;
		private double earningChange;
		private string newsText = string.Empty;

		/// <summary>
		/// Creates an empty news item in the news folder of the configuration.
		/// </summary>
		public News() : base()
		{
			this.date = DateTime.Now;
			this.ResetPathFromConfiguration();
		}

		/// <summary>
		/// The path is the news folder of the configuration.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			return ResetNewsPath(ref this.path);
		}

		/// <summary>
		/// Sets myPath to the news folder of the configuration (news items and their collection).
		/// </summary>
		internal static bool ResetNewsPath(ref string myPath)
		{
			ProgramContext pc = ProgramContext.Instance;
			Debug.Assert(pc != null, "Initialize ProgramContext first ...");
			if (pc != null && pc.Configuration != null)
				myPath = pc.Configuration.Directories.NewsPath;
			return true;
		}

		/// <summary>
		/// Saves the news item; without ID it gets one from date (yyyyMMdd_HHmmss) and asset.
		/// </summary>
		public override bool Serialize()
		{
			if (string.IsNullOrEmpty(this.iD))
			{
				this.iD = this.date.ToString("yyyyMMdd_HHmmss");
				if (!string.IsNullOrEmpty(this.assetID))
					this.iD += "_" + this.assetID;
			}
			if (this.path != null && !Directory.Exists(this.path))
				Directory.CreateDirectory(this.path);
			return base.Serialize();
		}

		/// <summary>Date of the news</summary>
		public DateTime Date
		{
			get { return this.date; }
			set { this.date = value; }
		}

		/// <summary>ID of the asset the news is about; empty for general news</summary>
		public string AssetID
		{
			get { return this.assetID; }
			set { this.assetID = value; }
		}

		/// <summary>Change of the yield in percent</summary>
		public double YieldChange
		{
			get { return this.yieldChange; }
			set { this.yieldChange = value; }
		}

		/// <summary>Change of the earning in percent of the industry average</summary>
		public double EarningChange
		{
			get { return this.earningChange; }
			set { this.earningChange = value; }
		}

		/// <summary>Text of the news</summary>
		public string NewsText
		{
			get { return this.newsText; }
			set { this.newsText = value; }
		}

		/// <summary>
		/// Date and text of the news
		/// </summary>
		public override string ToString()
		{
			return this.date.ToShortDateString() + " " + this.newsText;
		}
	}
}
