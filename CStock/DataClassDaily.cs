using System;
using System.Xml.Serialization;

namespace CStock
{
	/// <summary>
	/// Daily quotes of a share; its intraday quotes are held by DataClassIntraday.
	/// </summary>
	[XmlRoot()]
	public class DataClassDaily : DataClass, IDataClassDaily
	{
		/// <summary>
		/// Creates an empty daily data class in the quote folder of the configuration.
		/// </summary>
		public DataClassDaily() : base()
		{
		}
	}
}
