using System;
using System.Xml.Serialization;

namespace CUtil
{
	/// <summary>
	/// One element of a composed (custom) indicator: an indicator or a share with its interval,
	/// optionally a function of it (e.g. MA10 of the share), a factor and the operators joining
	/// it to the result, e.g. "+ 2 * MA10(X5)".
	/// </summary>
	public class IndicatorElement : IIndicatorElement
	{
		private double factor = 1.0;
		private Operators operatoR = Operators.Add;
		private Operators operatorFactor = Operators.Multiply;
		private string indicatorFunction = String.Empty;
		private int indicatorFunctionInterval;
		private string indicatorOrShare = String.Empty;
		private int indicatorInterval;
		private bool isShare;

		/// <summary>
		/// Creates an element: plus, factor 1, no indicator yet
		/// </summary>
		public IndicatorElement()
		{
		}

		/// <summary>
		/// Factor applied to the element (1 leaves it unchanged)
		/// </summary>
		public double Factor
		{
			get { return this.factor; }
			set { this.factor = value; }
		}

		/// <summary>
		/// Operator joining the element to the result
		/// </summary>
		public Operators OperatoR
		{
			get { return this.operatoR; }
			set { this.operatoR = value; }
		}

		/// <summary>
		/// Operator applying the factor to the element
		/// </summary>
		public Operators OperatorFactor
		{
			get { return this.operatorFactor; }
			set { this.operatorFactor = value; }
		}

		/// <summary>
		/// Name of the indicator function applied to the indicator or share (empty: none)
		/// </summary>
		public string IndicatorFunction
		{
			get { return this.indicatorFunction; }
			set { this.indicatorFunction = value; }
		}

		/// <summary>
		/// Interval of the indicator function
		/// </summary>
		public int IndicatorFunctionInterval
		{
			get { return this.indicatorFunctionInterval; }
			set { this.indicatorFunctionInterval = value; }
		}

		/// <summary>
		/// Name of the indicator (base name) or ID of the share the element is built on
		/// </summary>
		public string IndicatorOrShare
		{
			get { return this.indicatorOrShare; }
			set { this.indicatorOrShare = value; }
		}

		/// <summary>
		/// Interval of the indicator
		/// </summary>
		public int IndicatorInterval
		{
			get { return this.indicatorInterval; }
			set { this.indicatorInterval = value; }
		}

		/// <summary>
		/// True if IndicatorOrShare names a share, false if it names an indicator
		/// </summary>
		public bool IsShare
		{
			get { return this.isShare; }
			set { this.isShare = value; }
		}

		/// <summary>
		/// OperatoR as text: "+", "-", "*" or "/"
		/// </summary>
		[XmlIgnore]
		public string OperatorString
		{
			get { return OperatorToString(this.operatoR); }
			set { this.operatoR = OperatorFromString(value, this.operatoR); }
		}

		/// <summary>
		/// OperatorFactor as text: "+", "-", "*" or "/"
		/// </summary>
		[XmlIgnore]
		public string OperatorFactorString
		{
			get { return OperatorToString(this.operatorFactor); }
			set { this.operatorFactor = OperatorFromString(value, this.operatorFactor); }
		}

		private static string OperatorToString(Operators op)
		{
			switch (op)
			{
				case Operators.Add:
					return "+";
				case Operators.Subtract:
					return "-";
				case Operators.Multiply:
					return "*";
				case Operators.Divide:
					return "/";
			}
			return op.ToString();
		}

		/// <summary>
		/// Reads "+", "-", "*" (or "x"), "/" (or ":") or an Operators name; anything else keeps
		/// the current operator.
		/// </summary>
		private static Operators OperatorFromString(string text, Operators current)
		{
			if (String.IsNullOrEmpty(text))
				return current;
			string t = text.Trim();
			switch (t)
			{
				case "+":
					return Operators.Add;
				case "-":
					return Operators.Subtract;
				case "*":
				case "x":
					return Operators.Multiply;
				case "/":
				case ":":
					return Operators.Divide;
			}
			try
			{
				return (Operators)Enum.Parse(typeof(Operators), t, true);
			}
			catch (ArgumentException)
			{
				System.Diagnostics.Debug.Assert(false, "Unknown operator: " + text);
				return current;
			}
		}
	}
}
