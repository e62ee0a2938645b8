// Stand-in for the enums of SourceGrid 4 (namespace SourceGrid) that the program's grids use:
// EditableMode, GridSpecialKeys, GridSelectionMode, ClipboardMode, CellOptimizeMode, AutoSizeMode.
// Own code written from the callers; the grid behind them is a DataGridView (see Grid.cs).
using System;

namespace SourceGrid
{
	/// <summary>
	/// The user actions that start editing a cell.
	/// </summary>
	[Flags]
	public enum EditableMode
	{
		None = 0,
		Focus = 1,
		SingleClick = 2,
		DoubleClick = 4,
		AnyKey = 8,
		F2Key = 16,
		Default = DoubleClick | F2Key | AnyKey
	}

	/// <summary>
	/// The keys the grid handles itself.
	/// </summary>
	[Flags]
	public enum GridSpecialKeys
	{
		None = 0,
		Ctrl_C = 1,
		Ctrl_V = 2,
		Ctrl_X = 4,
		Delete = 8,
		Arrows = 16,
		Tab = 32,
		PageDownUp = 64,
		Enter = 128,
		Escape = 256,
		Control = 512,
		Shift = 1024,
		Default = Ctrl_C | Ctrl_V | Ctrl_X | Delete | Arrows | Tab | PageDownUp | Enter | Escape | Control | Shift
	}

	/// <summary>
	/// What a click selects.
	/// </summary>
	public enum GridSelectionMode
	{
		Cell,
		Row,
		Column
	}

	/// <summary>
	/// The clipboard actions the grid allows.
	/// </summary>
	[Flags]
	public enum ClipboardMode
	{
		None = 0,
		Copy = 1,
		Cut = 2,
		Paste = 4,
		Delete = 8,
		All = Copy | Cut | Paste | Delete
	}

	/// <summary>
	/// Hint on how the cells are stored; kept for the callers, the stand-in stores every grid alike.
	/// </summary>
	public enum CellOptimizeMode
	{
		Both,
		ForRows,
		ForColumns
	}

	/// <summary>
	/// How a column takes part in AutoSizeCells and StretchToFit.
	/// </summary>
	[Flags]
	public enum AutoSizeMode
	{
		None = 0,
		EnableAutoSize = 1,
		EnableStretch = 2,
		Default = EnableAutoSize | EnableStretch
	}
}
