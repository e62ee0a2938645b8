namespace CStock
{
	/// <summary>
	/// Indicator computed as a function of another indicator.
	/// </summary>
	public interface IIndicatorFunctionOf
	{
		/// <summary>
		/// Computes this indicator as a function of the given indicator.
		/// </summary>
		bool FunctionOf(IIndicator ind, bool isShareType);
	}
}
