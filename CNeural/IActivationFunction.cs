namespace CNeural
{
	/// <summary>
	/// Summary description for IActivationFunction.
	/// </summary>
	public interface IActivationFunction
	{

		/// <summary>
		/// Type Information.
		/// </summary>
		string Description
		{
			// Text describing the function for display.
			get;
		}
	
		/// <summary>
		/// Computes the value of this function.
		/// </summary>
		/// <param name="input">The input value</param>
		/// <returns>The function value</returns>
		double Compute(double input);
    
        
		/// <summary>
		///		Derivation of this function.
		///		Only needed when this function is
		///		used by a hidden layer and back propagation
		///		learn rule.
		/// </summary>
		/// <param name="input">The input value</param>
		/// <returns>The derivation of this function</returns>
		double ComputeDerivation(double input);
	}
}
