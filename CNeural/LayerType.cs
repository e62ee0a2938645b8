namespace CNeural
{
	/// <summary>
	///		Different layers of this framework.
	/// </summary>
	public enum LayerType
	{
		/// <summary>
		///		Input Layer
		/// </summary>
		Input,
		
		/// <summary>
		///		Output Layer
		/// </summary>
		Output,

		/// <summary>
		///		Hidden Layers
		/// </summary>
		Hidden
	}
}
