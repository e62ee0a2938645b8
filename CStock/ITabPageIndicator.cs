using System.Windows.Forms;
using CUtil;

namespace CStock
{
    /// <summary>
    /// Fills an indicator tab page from a data class or an indicator.
    /// </summary>
    public interface ITabPageIndicator
    {
        void AddTabPageDataClass(CStock.IDataClass newDataClass, CStock.IProgramContext newGalriNixView);
        void SetTabPageIndicatorClass(CStock.IIndicator viewIndicator);
    }
}
