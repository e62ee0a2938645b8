using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface for the grids of the program
	/// </summary>
	public interface IGrid : IContextProvider
	{
		/// <summary>				The object shown in the grid</summary>
		object SelectedObject {get; set;}

		/// <summary>
		/// Builds the grid for the given grid type.
		/// </summary>
		bool CreateGrid(GridTypes gridType, bool assembly);

		/// <summary>
		/// Adds one row for the object. Pass true in setCellColor to colour its cells.
		/// </summary>
		void AddRow_Single(object o, bool setCellColor);

		/// <summary>
		/// Adds one row for each property of the object.
		/// </summary>
		void AddRow_ForEachProperty(object o);

		/// <summary>
		/// Adds one row and refreshes the grid straight away.
		/// </summary>
		void AddRowAndRefresh(object o, bool setCellColor);

		/// <summary>
		/// Clears the whole grid.
		/// </summary>
		void ClearGridComplete();

		/// <summary>
		/// Removes only the rows.
		/// </summary>
		void ClearGridRows();

		void RefreshGrid();

		/// <summary>
		/// True once the grid has been created.
		/// </summary>
		bool Initialized {get; set;}

		GridTypes GridType {get; set;}
	}
}
