using System.Windows.Forms;

namespace CStock
{
	/// <summary>
	/// Interface for funktuionality of the grid displaying class.
	/// It is the datagrid on configuration.
	/// </summary>
	public interface IDataGridClass
	{
		#region ---Publics---
		
		#region Properties
		
		/// <summary>				The dataGridCurrent</summary>
		DataGrid DataGrid
		{
			// The grid this class fills and formats.
			get;
			set;
		}		
		#endregion
		#region Public Methods & Functions
		
		/// <summary>
		/// This function sets the default viewing properties of largeGrid.
		/// </summary>
		void SetLargeDefaultView();

		/// <summary>
		/// Sets the simple default layout of the grid.
		/// </summary>
		void SimpleDefaultGrid();
		#endregion
		#region ---Save---
		/// <summary>
		/// Save the configuration we saw in the grid.
		/// </summary>
		bool SaveOptionsGrid();

		#endregion		
		#endregion ---Publics---		
	}
}
