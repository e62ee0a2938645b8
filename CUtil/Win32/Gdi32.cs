/*
 * Declares P/Invoke bindings for GDI drawing and bitmap functions, plus DrawText from user32,
 * along with the enums and structs those calls take. The class only holds static externs. Handles
 * returned by CreateCompatibleDC, CreateCompatibleBitmap and CreateDIBSection are owned by the
 * caller and must be released with DeleteDC or DeleteObject.
 */
namespace CUtil.Win32 {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	// API GDI32 : http://msdn2.microsoft.com/fr-fr/library/ms532272.aspx

	/// <summary>
	/// Classe encapsulant les API non managées de GDI32
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public class Gdi32 {

		/// <summary>
		/// Flags used the the DrawText Win32 API.
		/// </summary>
		public enum DrawTextFormatFlags {
			/// <summary>
			/// DT_TOP and DT_LEFT are both zero, so they are the default when no alignment bit is
			/// set, and testing for them with a bitwise AND always yields zero.
			/// </summary>
			DT_TOP = 0x00000000,
			DT_LEFT = 0x00000000,
			DT_CENTER = 0x00000001,
			DT_RIGHT = 0x00000002,
			DT_VCENTER = 0x00000004,
			DT_BOTTOM = 0x00000008,
			DT_WORDBREAK = 0x00000010,
			DT_SINGLELINE = 0x00000020,
			DT_EXPANDTABS = 0x00000040,
			DT_TABSTOP = 0x00000080,
			DT_NOCLIP = 0x00000100,
			DT_EXTERNALLEADING = 0x00000200,
			/// <summary>
			/// With DT_CALCRECT, DrawText only measures the text and adjusts the rectangle passed
			/// by ref, without drawing.
			/// </summary>
			DT_CALCRECT = 0x00000400,
			DT_NOPREFIX = 0x00000800,
			DT_INTERNAL = 0x00001000,
			DT_EDITCONTROL = 0x00002000,
			DT_PATH_ELLIPSIS = 0x00004000,
			DT_END_ELLIPSIS = 0x00008000,
			DT_MODIFYSTRING = 0x00010000,
			DT_RTLREADING = 0x00020000,
			DT_WORD_ELLIPSIS = 0x00040000
		}

		/// <summary>
		/// Pixel raster operations
		/// </summary>
		public enum RasterOps : int {
			/// <summary>
			/// These values are passed as dwRop to BitBlt, either through the RasterOps overload or
			/// cast to int.
			/// </summary>
			SRCCOPY = 0x00CC0020,
			SRCPAINT = 0x00EE0086,
			SRCAND = 0x008800C6,
			SRCINVERT = 0x00660046,
			SRCERASE = 0x00440328,
			NOTSRCCOPY = 0x00330008,
			NOTSRCERASE = 0x001100A6,
			MERGECOPY = 0x00C000CA,
			MERGEPAINT = 0x00BB0226,
			PATCOPY = 0x00F00021,
			PATPAINT = 0x00FB0A09,
			PATINVERT = 0x005A0049,
			DSTINVERT = 0x00550009,
			BLACKNESS = 0x00000042,
			WHITENESS = 0x00FF0062,
			/// <summary>
			/// 0x80000000 exceeds int.MaxValue, so the unchecked cast stores it as -2147483648;
			/// this flag and CAPTUREBLT are modifiers OR'ed with one operation code.
			/// </summary>
			NOMIRRORBITMAP = unchecked((int)0x80000000),
			CAPTUREBLT = 0x40000000
		}

		/// <summary>
		/// Background modes.
		/// </summary>
		public enum BackgroundMode : int {
			/// <summary>
			/// Passed to SetBkMode; TRANSPARENT leaves the existing pixels behind text, while
			/// OPAQUE fills them with the background colour.
			/// </summary>
			TRANSPARENT = 1,
			OPAQUE = 2
		}

		/// <summary>
		/// BITMAP structure used by the CreateDIBSection function (gdi32.dll)
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct BITMAPINFO {
			public Int32 biSize;
			public Int32 biWidth;
			public Int32 biHeight;
			public Int32 biPlanes;
			public Int32 biBitCount;
			public Int32 biCompression;
			public Int32 biSizeImage;
			public Int32 biXPelsPerMeter;
			public Int32 biYPelsPerMeter;
			public Int32 biClrUsed;
			public Int32 biClrImportant;

			/// <summary>
			/// ByValArray inlines 256 Int32 colour entries into the marshaled struct after the
			/// header fields.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
			public Int32[] bmiColors;
		}

		/// <summary>
		/// BITMAPINFOHEADER structure used by the CreateDIBSection function (gdi32.dll)
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct BITMAPINFOHEADER {
			/// <summary>
			/// biSize is normally set to Marshal.SizeOf of this struct, 40 bytes: nine Int32 fields
			/// (36) plus two Int16 fields (4).
			/// </summary>
			public Int32 biSize;
			public Int32 biWidth;
			/// <summary>
			/// A positive height describes a bottom-up bitmap and a negative height a top-down one.
			/// </summary>
			public Int32 biHeight;
			public Int16 biPlanes;
			public Int16 biBitCount;
			public Int32 biCompression;
			public Int32 biSizeImage;
			public Int32 biXPelsPerMeter;
			public Int32 biYPelsPerMeter;
			public Int32 biClrUsed;
			public Int32 biClrImportant;
		}

		/// <summary>
		/// BITMAPINFO2 structure used by the ant GetDIBits function (gdi32.dll)
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct BITMAPINFO2 {
			[MarshalAs(UnmanagedType.Struct)]
			public BITMAPINFOHEADER bmiHeader;

			/// <summary>
			/// With the 40-byte header, the marshaled struct takes 40 + 256 * 4 = 1064 bytes.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
			public Int32[] bmiColors;
		}

		/// <summary>
		/// Ensemble des importations de l'API Win32
		/// </summary>
		[DllImport("gdi32", SetLastError = false)]
		public static extern bool BitBlt(IntPtr hDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, int dwRop);

		/// <summary>
		/// Binds the same gdi32 entry point as the int overload, so a RasterOps value can be passed
		/// without a cast.
		/// </summary>
		[DllImport("gdi32", SetLastError = false)]
		public static extern bool BitBlt(IntPtr hDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, RasterOps dwRop);

		[DllImport("gdi32", SetLastError = false)]
		public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height);
		[DllImport("gdi32", SetLastError = false)]
		public static extern IntPtr CreateCompatibleDC(IntPtr hDC);
		/// <summary>
		/// ppvBits receives a pointer to the pixel memory, which stays valid until the returned
		/// bitmap is passed to DeleteObject.
		/// </summary>
		[DllImport("gdi32", SetLastError = false)]
		public static extern IntPtr CreateDIBSection(IntPtr hdc, [MarshalAs(UnmanagedType.Struct)] ref BITMAPINFO2 bmi, int iUsage, ref IntPtr ppvBits, IntPtr hSection, int dwOffset);
		[DllImport("gdi32", SetLastError = false)]
		public static extern bool DeleteDC(IntPtr hDC);
		[DllImport("gdi32", SetLastError = false)]
		public static extern bool DeleteObject(IntPtr hObject);
		/// <summary>
		/// DrawText is exported by user32, not gdi32. CharSet.Auto selects the Unicode entry point
		/// on NT systems. uFormat is an int, so DrawTextFormatFlags values must be cast.
		/// </summary>
		[DllImport("user32.dll", SetLastError = false, CharSet = CharSet.Auto)]
		public static extern int DrawText(IntPtr hdc, string lpString, int nCount, ref User32.RECT lpRect, int uFormat);
		[DllImport("gdi32", SetLastError = false)]
		public static extern int GetDIBits(IntPtr hdc, IntPtr hbm, int arg1, int arg2, int arg3, [MarshalAs(UnmanagedType.Struct)] ref BITMAPINFO2 bmi, int arg5);
		[DllImport("gdi32.dll")]
		public static extern uint GetPixel(IntPtr hDC, int XPos, int YPos);
		[DllImport("gdi32", SetLastError = false)]
		public static extern int GetObjectType(IntPtr hobject);
		/// <summary>
		/// Returns the previously selected object, which should be selected back before the DC or
		/// the new object is deleted.
		/// </summary>
		[DllImport("gdi32", SetLastError = false)]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);
		[DllImport("gdi32", SetLastError = false)]
		public static extern int SetMapMode(IntPtr hdc, int fnMapMode);
		[DllImport("gdi32", SetLastError = false)]
		public static extern int SetBkMode(IntPtr hDC, BackgroundMode mode);
		/// <summary>
		/// prev is an IntPtr, so passing IntPtr.Zero skips retrieving the previous origin.
		/// </summary>
		[DllImport("gdi32.dll", SetLastError = false, CharSet = CharSet.Auto)]
		public static extern bool OffsetViewportOrgEx(IntPtr hdc, int ofsX, int ofsY, IntPtr prev);

		private Gdi32() { }
	}
}
