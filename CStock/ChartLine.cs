using System;
using System.Xml.Serialization;

namespace CStock
{
	/// <summary>
	/// A line of a chart profile: the indicator or share drawn in the chart with the number
	/// given. Saved in Profile.ChartLines.
	/// </summary>
	public class ChartLine
	{
		private int chartNumber;
		private string indicatorOrShareName;
		private bool isEquity;

		/// <summary>
		/// Creates an empty chart line.
		/// </summary>
		public ChartLine()
		{
		}

		/// <summary>Number of the chart the line is drawn in</summary>
		public int ChartNumber
		{
			get { return this.chartNumber; }
			set { this.chartNumber = value; }
		}

		/// <summary>Name (with interval) of the indicator, or ID of the share</summary>
		public string IndicatorOrShareName
		{
			get { return this.indicatorOrShareName; }
			set { this.indicatorOrShareName = value; }
		}

		/// <summary>true: the line is a share (equity), not an indicator</summary>
		public bool IsEquity
		{
			get { return this.isEquity; }
			set { this.isEquity = value; }
		}

		/// <summary>
		/// Name of the indicator or share
		/// </summary>
		public override string ToString()
		{
			return this.indicatorOrShareName;
		}
	}
}
