using System.Windows.Forms;
using CUtil;

namespace CStock
{
    /// <summary>
    /// Klasse TraderFactory
    /// </summary>
    public interface ITraderFactory : IFactory 
    {
        /// <summary>
        /// Both add a default item and report the outcome as a bool.
        /// </summary>
        bool AddDefaultPortfolio();
        bool AddDefaultSystem();
    }
}
