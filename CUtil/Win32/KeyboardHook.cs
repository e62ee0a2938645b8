/*
 * Holds a lazily created single instance and a helper that installs a hook scoped to the calling
 * thread.
 */
namespace CUtil.Win32 {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Security.Permissions;
	using System.Windows.Forms;

	/// <summary>KeyboardHook.</summary>
	class KeyboardHook {

		private static KeyboardHook GlobalKeyboardHook;
		
		[DllImport("user32", EntryPoint = "SetWindowsHookEx")]
		private static extern IntPtr Win32_SetKeyboardHook(int idHook, KeyboardHook_Delegate callBackProc, IntPtr hMod, uint threadID);
		
		[DllImport("user32", EntryPoint = "CallNextHookEx")]
		private static extern IntPtr Win32_CallNextHook(int idHookCode, IntPtr wParam, ref _MouseHookStruct hookStruct);
		
		[DllImport("user32", EntryPoint = "UnhookWindowsHookEx")]
		private static extern bool Win32_UnhookWindowsHook(IntPtr hookHandle);
		
		[DllImport("kernel32", EntryPoint = "GetCurrentThreadId")]
		private static extern uint Win32_GetCurrentThreadID();

		/// <summary>
		/// The first access creates the instance, and every later access returns that same object.
		/// </summary>
		internal static KeyboardHook KeyboardHookObject {
			get {
				if (null == GlobalKeyboardHook) {
					GlobalKeyboardHook = new KeyboardHook();
				}
				return GlobalKeyboardHook;
			}
		}
		
		private static IntPtr SetKeyboardHook(KeyboardHook_Delegate callBackProc) {
			// The hook is bound to the current thread with no module handle. The callback delegate
			// must stay referenced for as long as the hook is installed.
			uint dwThreadID = KeyboardHook.Win32_GetCurrentThreadID();
			return Win32_SetKeyboardHook(2, callBackProc, IntPtr.Zero, dwThreadID);
		}
	}
}
