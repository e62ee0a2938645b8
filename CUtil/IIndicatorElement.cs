/*
 * Declares the settable parts of one element of a composed indicator: a factor, two Operators
 * values and two operator strings, and names with integer intervals.
 */
namespace CUtil
{
	/// <summary>
	/// One element of a composed indicator
	/// </summary>
	public interface IIndicatorElement
	{
		double Factor { get; set; }
		Operators OperatoR { get; set; }
		Operators OperatorFactor { get; set; }
		string IndicatorFunction { get; set; }
		int IndicatorFunctionInterval { get; set; }
		string IndicatorOrShare { get; set; }
		int IndicatorInterval { get; set; }
		string OperatorString { get; set; }
		string OperatorFactorString { get; set; }
	}
}
