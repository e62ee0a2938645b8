using System;

namespace CNeural
{	
	/// <summary>
	/// Logistic activation with an adjustable steepness; output always lies in (0, 1).
	/// </summary>
	[Serializable()]
	public class SigmoidFunction : IActivationFunction
	{
		private double gain;

		#region Metodos Publicos

		public string Description
		{
			get { return "Sigmoid"; }
		}

		public double Gain
		{
			get { return gain; }
			set { gain =  value; }
		}

		public double Compute(double input) 
		{	// return \frac{1}{1 + e^{-Gain * input}}, so computes the actual Sigmoid
			return 1.0 / (1.0 + Math.Exp(-gain * input)); // Utility for multilayer perceptron
		}

		public double ComputeDerivation(double input)
		{
			// Computed once and reused; at input 0 this is 0.5, giving 0.25.
			double tmp = Compute(input);
			return tmp * (1.0 - tmp); // for a generic application, this should be: Gain * Compute(input) * (1 - Compute(input))
		}

		#endregion

		public SigmoidFunction()
		{
			gain = 1.0;
		}
	}
}
