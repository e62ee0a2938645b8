using System.Xml.Serialization;

namespace CStock
{
	/// <summary>
	/// Creates and reads the configuration (Configuration.xml in the folder of the program
	/// context).
	/// </summary>
	[XmlRoot()]
	public class ConfigurationFactory : Factory
	{
		/// <summary>
		/// The factory starts with a configuration for the path of the program context.
		/// </summary>
		public ConfigurationFactory() : base()
		{
			this.stockObjectBase = new Configuration();
		}
	}
}
