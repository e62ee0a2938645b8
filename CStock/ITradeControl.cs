namespace CStock
{
    /// <summary>
    /// Gives a trading control access to the program context.
    /// </summary>
    public interface ITradeControl
	{
        IProgramContext ProgramContext { get; set; }    
   }
}
