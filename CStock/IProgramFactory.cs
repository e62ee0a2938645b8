namespace CStock
{
	/// <summary>
	/// Factory creating the program context.
	/// </summary>
	public interface IProgramFactory : IFactory
	{
		/// <summary>
		/// The program context built by the factory.
		/// </summary>
		IProgramContext ProgramContext {get;}
	}
}
