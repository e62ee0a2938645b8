using System;

namespace CIndicators
{
	/// <summary>
	/// Marks a built-in indicator class with the group it belongs to (e.g. "Moving Average") and a
	/// short description, as in [Indicator("Moving Average", "Moving average")].
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class IndicatorAttribute : Attribute
	{
		private string group;
		private string description;

		/// <summary>
		/// Creates the attribute with the indicator's group and description.
		/// </summary>
		public IndicatorAttribute(string group, string description)
		{
			this.group = group;
			this.description = description;
		}

		/// <summary>
		/// The group of indicators this one belongs to.
		/// </summary>
		public string Group
		{
			get { return group; }
		}

		/// <summary>
		/// A short description of the indicator.
		/// </summary>
		public string Description
		{
			get { return description; }
		}
	}
}
