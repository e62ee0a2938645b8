/*
 * Pattern contract with float input and desired output arrays, implemented by NeuralPattern and
 * stored in NeuralPatternList.
 */
namespace CNeural {
	public interface INeuralPattern
	{
		float[] Input
		{
			get;
		}
		
		/// <summary>
		/// Desired output values paired with Input.
		/// </summary>
		float[] Output
		{
			get;
		}
		
		
	}
}
