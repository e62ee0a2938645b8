/*
 * A TabControl that registers itself as the singleton main class's TabControlStock when it is
 * constructed, and ignores any failure while doing so.
 */
namespace GalriNix {
    using System.Windows.Forms;

	using CStock;
    using CUtil;

    using CGraph;


/// <summary>
/// Summary description for TabControlStock.
/// </summary>
public class TabControlStock : System.Windows.Forms.TabControl, ITabControlStock {
    private IMainClass mainClass;
    public TabControlStock() {
        try {
            mainClass = MainClass.Instance;
            mainClass.TabControlStock = this;
        } catch {               
        }
    }
}
}
