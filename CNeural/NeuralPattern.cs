namespace CNeural
{
	using System;

	/// <summary>
	/// Summary description for NeuralPattern.
	/// </summary>
	public class NeuralPattern : INeuralPattern
	{
		/// <summary>
		/// Das Input-Pattern zum Zeitpunkt t
		/// </summary>
		protected float[] input;

		/// <summary>
		/// Das dazugehörige gewünschte Output-Pattern
		/// </summary>
		protected float[] output;

		/// <summary>
		/// Das Input-Pattern zum Zeitpunkt t
		/// </summary>
		public float[] Input
		{
			get {return input;}
		}

		/// <summary>
		/// Das dazugehörige gewünschte Output-Pattern
		/// </summary>
		public float[] Output
		{
			get {return output;}
		}

		/// <summary>
		/// Creates a new neural pattern
		/// </summary>
		/// <param name="input">The input</param>
		/// <param name="output">The desired output</param>
		public NeuralPattern(double[] input, double[] output)
		{
			// Values are narrowed to float, so precision beyond single precision is lost.
			this.input = new float[input.GetLength(0)];
			for (int i = 0; i < input.GetLength(0); i++)
				this.input[i] = (float)input[i];

			this.output = new float[output.GetLength(0)];
			for (int i = 0; i < output.GetLength(0); i++)
				this.output[i] = (float)output[i];
		}

		/// <summary>
		/// Creates a new neural pattern 
		/// </summary>
		/// <param name="input">The input for the network</param>
		/// <param name="output">The desired output of the network</param>
		public NeuralPattern(float[] input, float[] output)
		{
			// The arrays are kept as given, not copied, so the caller's later changes show
			// through.
			this.input = input;
			this.output=output;
		}

		/// <summary>
		/// Creates a new neural pattern from two ArrayLists
		/// </summary>
		/// <param name="inpArr">The input values</param>
		/// <param name="outArr">The output values</param>
		public NeuralPattern(System.Collections.ArrayList inpArr, System.Collections.ArrayList outArr)
		{
			// Convert.ToSingle accepts any boxed numeric element; a non-numeric one throws.
			input = new float[inpArr.Count];
			for (int i=0; i<inpArr.Count; i++)
				input[i] = Convert.ToSingle(inpArr[i]);
			output = new float[outArr.Count];
			for (int i=0; i<outArr.Count; i++)
				output[i] = Convert.ToSingle(outArr[i]);
		}

	}
}
