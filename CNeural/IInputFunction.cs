namespace CNeural
{
	/// <summary>
	/// Summary description for IInputFunction.
	/// </summary>
	public interface IInputFunction
	{
		/// <summary>
		/// Compute the output
		/// </summary>
		/// <param name="input">The input for this function</param>
		double Compute(ConnectionList input);
	}
}
