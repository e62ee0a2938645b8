// Stand-in for DevAge.Drawing.ContentAlignment (DevAge library shipped with SourceGrid 4).
namespace DevAge.Drawing
{
	/// <summary>
	/// Alignment of the text in a cell.
	/// </summary>
	public enum ContentAlignment
	{
		TopLeft = 1,
		TopCenter = 2,
		TopRight = 4,
		MiddleLeft = 16,
		MiddleCenter = 32,
		MiddleRight = 64,
		BottomLeft = 256,
		BottomCenter = 512,
		BottomRight = 1024
	}
}
