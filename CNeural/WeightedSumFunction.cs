using System;

namespace CNeural
{
	/// <summary>
	/// The usual input function of a neuron: the sum of the outputs of the neurons it reads from,
	/// each multiplied by the weight of its link.
	/// </summary>
	[Serializable()]
	public class WeightedSumFunction : IInputFunction
	{
		/// <summary>
		/// Computes the weighted sum of the inputs.
		/// </summary>
		/// <param name="input">The input connections of the neuron</param>
		public double Compute(ConnectionList input)
		{
			double sum = 0;
			for (int i = 0; i < input.Count; i++)
			{
				Connection connection = input[i];
				sum += connection.Weight * connection.OtherNeuron.Output;
			}
			return sum;
		}
	}
}
