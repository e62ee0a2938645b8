using System.Windows.Forms;

namespace CStock
{
	/// <summary>
    /// Interface for StreamWriter
	/// </summary>
	public interface IStreamWriter
	{
		/// <summary>
		/// Minimal writer abstraction; Close ends further writing.
		/// </summary>
		void Close();
		void Write(string parLineString);
        void WriteLine(string parLineString);
    }
}
