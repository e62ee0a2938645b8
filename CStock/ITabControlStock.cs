namespace CStock
{
	/// <summary>
	/// The main tab control of the program window (marker interface, implemented by
	/// GalriNix.TabControlStock, a System.Windows.Forms.TabControl).
	/// </summary>
	public interface ITabControlStock
	{
	}
}
