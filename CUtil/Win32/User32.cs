namespace CUtil.Win32 {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	/// <summary>
	/// The unmanaged user32 calls and structures used by Gdi32 and GraphicsHelper
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public class User32 {

		/// <summary>
		/// WM_USER + 57: a rich edit control formats (or measures) a range of its text for a
		/// device
		/// </summary>
		public const int EM_FORMATRANGE = 0x0400 + 57;

		/// <summary>
		/// Rectangle by its edges
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT {
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		/// <summary>
		/// Range of characters (first and last position) of a rich edit control
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct CHARRANGE {
			public int cpMin;
			public int cpMax;
		}

		/// <summary>
		/// Parameters of EM_FORMATRANGE: device contexts, area to render to, page area and the
		/// range of characters
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct FORMATRANGE {
			public IntPtr hdc;
			public IntPtr hdcTarget;
			public RECT rc;
			public RECT rcPage;
			public CHARRANGE chrg;
		}

		/// <summary>
		/// Sends a message to a window and returns its result
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Sends one of the WindowsMessages to a window and returns its result
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hWnd, WindowsMessages msg, IntPtr wParam, IntPtr lParam);
	}
}
