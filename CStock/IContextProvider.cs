namespace CStock
{
	/// <summary>
	/// Interface provider for IProgramContext
	/// </summary>
    public interface IContextProvider
	{
		/// <summary>
		/// Program Context object
		/// </summary>
		IProgramContext ProgramContext {get; set;}
	}
}
