using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Intraday quotes of a share. It is saved beside the daily data of its data provider:
	/// &lt;path of the daily data&gt;\&lt;ID&gt;\Intraday\&lt;ID&gt;.xml, with the ID of the daily data.
	/// </summary>
	[XmlRoot()]
	public class DataClassIntraday : DataProvider, IDataClassIntraday
	{
		[XmlIgnore]
		private IDataProvider dataProviderDaily;

		/// <summary>
		/// Creates an empty intraday data class (needed by the XmlSerializer).
		/// </summary>
		public DataClassIntraday() : base()
		{
			this.b = true;
		}

		/// <summary>
		/// Creates the intraday data class of the given (daily) data provider.
		/// </summary>
		public DataClassIntraday(IDataProvider dc) : base()
		{
			this.b = true;
			this.ResetParent(dc);
		}

		/// <summary>
		/// Sets the daily data provider: ID, parent share and path follow it.
		/// </summary>
		public void ResetParent(IDataProvider dc)
		{
			this.dataProviderDaily = dc;
			if (dc == null)
				return;
			this.iD = dc.ID;
			this.parent = dc.Parent;
			this.path = dc.Path + "\\" + dc.ID + "\\Intraday";
		}

		/// <summary>
		/// The path follows the daily data provider.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			if (this.dataProviderDaily != null)
				this.path = this.dataProviderDaily.Path + "\\" + this.dataProviderDaily.ID + "\\Intraday";
			return true;
		}

		/// <summary>
		/// Saves the intraday quotes; the folder is created when missing.
		/// </summary>
		public override bool Serialize()
		{
			this.ResetPathFromConfiguration();
			if (this.path != null && !Directory.Exists(this.path))
				Directory.CreateDirectory(this.path);
			return base.Serialize();
		}

		/// <summary>
		/// Reads the current intraday quotes into the object given (replaced by the object read).
		/// </summary>
		public bool DeserializeCurrentIntraday(ref object o)
		{
			this.ResetPathFromConfiguration();
			if (this.DeSerialize(ref o))
			{
				this.intradayDateFileRead = this.path + "\\" + this.iD + ".xml";
				DataClassIntraday read = o as DataClassIntraday;
				if (read != null)
					read.ResetParent(this.dataProviderDaily);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The intraday files (full names) in the intraday folder, sorted by name.
		/// </summary>
		public ArrayList GetAllAvailableIntradayFiles()
		{
			ArrayList result = new ArrayList();
			this.ResetPathFromConfiguration();
			if (this.path == null || !Directory.Exists(this.path))
				return result;
			string[] files = Directory.GetFiles(this.path, "*.xml");
			Array.Sort(files);
			result.AddRange(files);
			return result;
		}
	}
}
