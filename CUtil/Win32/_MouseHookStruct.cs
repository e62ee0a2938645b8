namespace CUtil.Win32 {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The data a WH_MOUSE hook receives (MOUSEHOOKSTRUCT): mouse position in screen
	/// coordinates, window, hit-test code and extra information
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct _MouseHookStruct {
		/// <summary>
		/// A point in screen coordinates
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct MousePoint {
			public int xPos;
			public int yPos;
		}

		public MousePoint ptMouse;
		public IntPtr hwnd;
		public int wHitTestCode;
		public IntPtr dwExtraInfo;
	}
}
