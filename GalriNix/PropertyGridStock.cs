namespace GalriNix {
    using System.Windows.Forms;

	using CStock;
    using CUtil;

    using CGraph;

	/// <summary>
	/// PropertyGridStock is a PropertyGrid that registers itself with the main class.
	/// </summary>
	public class PropertyGridStock : PropertyGrid {
        private IMainClass mainClass;

		/// <summary>
		/// Registers as the main class's property grid. Exceptions are ignored so the control can
		/// still be created.
		/// </summary>
		public PropertyGridStock() {
            try {
                mainClass = MainClass.Instance;
                mainClass.PropertyGrid = this;
            } catch {               
            }
        }
    }
}
