using System.Collections.Generic;

namespace CUtil
{
	/// <summary>
	/// Indicator composed of several indicator elements
	/// </summary>
	public interface IIndicatorComposed : IXMLSerializable
	{
		IList<IndicatorElement> IndicatorElements { get; set; }
		/// <summary>
		/// Redeclared with new so that the read-only Path of IXMLSerializable gains a setter.
		/// </summary>
		new string Path { get; set; }
		bool IsGlobal { get; set; }
	}
}
