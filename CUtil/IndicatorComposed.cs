using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CUtil
{
	/// <summary>
	/// A composed (custom) indicator: a template of indicator elements joined by operators,
	/// stored as &lt;Path&gt;\&lt;ID&gt;.xml (the folder IndicatorsComposed of the application). A
	/// global one is evaluated once for all shares.
	/// </summary>
	public class IndicatorComposed : XMLSerializable, IIndicatorComposed
	{
		private IList<IndicatorElement> indicatorElements;
		private bool isGlobal;

		/// <summary>
		/// Creates an empty composed indicator with a new random ID
		/// </summary>
		public IndicatorComposed()
		{
			this.indicatorElements = new List<IndicatorElement>();
			this.iD = new PasswordGenerator(false).Generate();
		}

		/// <summary>
		/// The elements of the indicator, in the order they are applied
		/// </summary>
		[XmlIgnore]
		public IList<IndicatorElement> IndicatorElements
		{
			get { return this.indicatorElements; }
			set { this.indicatorElements = value; }
		}

		/// <summary>
		/// The elements as an array: the form in which they are saved
		/// </summary>
		[XmlArray("IndicatorElements")]
		[XmlArrayItem("IndicatorElement")]
		public IndicatorElement[] IndicatorElementsArray
		{
			get
			{
				if (this.indicatorElements == null)
					return new IndicatorElement[0];
				IndicatorElement[] arr = new IndicatorElement[this.indicatorElements.Count];
				this.indicatorElements.CopyTo(arr, 0);
				return arr;
			}
			set
			{
				this.indicatorElements = new List<IndicatorElement>();
				if (value != null)
					this.indicatorElements = new List<IndicatorElement>(value);
			}
		}

		/// <summary>
		/// True: evaluated once for all shares (results under IndicatorsComposed\Results); false:
		/// evaluated for each share
		/// </summary>
		public bool IsGlobal
		{
			get { return this.isGlobal; }
			set { this.isGlobal = value; }
		}

		/// <summary>
		/// Folder of the file
		/// </summary>
		[XmlIgnore]
		public new string Path
		{
			get { return this.path; }
			set { this.path = value; }
		}
	}
}
