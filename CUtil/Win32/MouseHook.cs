namespace CUtil.Win32 {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Windows.Forms;

	/// <summary>
	/// Thread-level mouse hook notifying the attached handlers of the mouse position
	/// </summary>
	/// <remarks>
	/// This code uses interop to export Win32 API's used by the hook. SetMouseHook calls
	/// SetWindowsHookEx to register the callback function and receive events. The event
	/// calls two additional imports to manage the event, CallNextHookEx, which calls the
	/// next hook in the chain, and UnhookWindowsHookEx, which removes the callback function.
	/// 
	/// Handlers are registered through Attach and removed through Detach. The MouseHookProc
	/// function is the callback and fires the custom hook to the application.
	/// </remarks>
	[ToolboxItem(false)]
	public class MouseHook {
		/// <summary>
		/// Shared instance, created on the first MouseHookObject access.
		/// </summary>
		private static MouseHook GlobalMouseHook;

		/// <summary>
		/// Zero means no hook is installed. Attach and Detach test it to decide when to install or
		/// remove the hook.
		/// </summary>
		private IntPtr hookHandle = IntPtr.Zero;

		/// <summary>
		/// Holds the callback delegate so the garbage collector cannot reclaim it while native code
		/// still holds its function pointer.
		/// </summary>
		private System.Runtime.InteropServices.GCHandle gcMouseHookObjectHandle;

		[DllImport("user32", EntryPoint = "SetWindowsHookEx")]
		private static extern IntPtr Win32_SetMouseHook(int idHook, MouseHook_Delegate callBackProc, IntPtr hMod, uint threadID);

		[DllImport("user32", EntryPoint = "CallNextHookEx")]
		private static extern IntPtr Win32_CallNextHook(IntPtr hookHandle, int idHookCode, IntPtr wParam, ref _MouseHookStruct hookStruct);

		[DllImport("user32", EntryPoint = "UnhookWindowsHookEx")]
		private static extern bool Win32_UnhookWindowsHook(IntPtr hookHandle);

		[DllImport("kernel32", EntryPoint = "GetCurrentThreadId")]
		private static extern uint Win32_GetCurrentThreadID();

		public static MouseHook MouseHookObject {
			get {
				if (null == GlobalMouseHook) {
					GlobalMouseHook = new MouseHook();
				}
				return GlobalMouseHook;
			}
		}

		/// <summary>
		/// The hook covers only the calling thread, so only that thread's mouse messages are
		/// reported.
		/// </summary>
		public static IntPtr SetMouseHook(MouseHook_Delegate callBackProc) {
			uint dwThreadID = MouseHook.Win32_GetCurrentThreadID();

			/* Exported from dll */
			/* 7 is WH_MOUSE */
			return Win32_SetMouseHook(7, callBackProc, IntPtr.Zero, dwThreadID);
		}

		/// <summary>
		/// MouseHook event used to notify delegates of a mouse move
		/// </summary>
		private event MouseNotifyEventHandler MouseNotification;

		/// <summary>
		/// Exported event method. This method actually applies the handlers from
		/// MouseNotification and handles an arbitrary number of delegates supporting
		/// functions of type MouseNotifyEventHandler
		/// </summary>
		/// <param name="ptMouse">Mouse position</param>
		protected virtual void OnMouseNotification(System.Drawing.Point ptMouse) {
			if (null != MouseNotification) {
				MouseNotification(ptMouse);
			}
		}

		/// <summary>
		/// Attach method allows any caller to register their notification events with the
		/// hook. The inserted function is added to the list of handles and applied.
		/// </summary>
		/// <param name="notifyHandler">Handler to add</param>
		public void Attach(MouseNotifyEventHandler notifyHandler) {
			// A handler attached twice is invoked twice and needs two Detach calls to be removed.
			MouseNotification += notifyHandler;

			/* Install the mouse hook if this is the first call.
			 * When this is triggered previously added notification delgates will
			 * fire until they are removed from the list of events. */
			if (null != this.MouseNotification && IntPtr.Zero == hookHandle) {
				MouseHook_Delegate callBackProc = new MouseHook_Delegate(MouseHookProc);
				// The handle is allocated before installing, so the delegate cannot be collected
				// between creation and registration.
				gcMouseHookObjectHandle = System.Runtime.InteropServices.GCHandle.Alloc(callBackProc);
				hookHandle = MouseHook.SetMouseHook(callBackProc);
			}
		}

		/// <summary>
		/// Detach removes the handler and destroys the hook once no handler is left
		/// </summary>
		/// <param name="notifyHandler">Handler to remove</param>
		public void Detach(MouseNotifyEventHandler notifyHandler) {
			// Removing a handler that was never attached leaves the list unchanged.
			MouseNotification -= notifyHandler;

			/* Uninstall hook if this is the last subscriber */
			if (null == MouseNotification && IntPtr.Zero != hookHandle) {
				// Unhook before freeing the GCHandle so native code never calls a delegate that
				// may already have been collected.
				Win32_UnhookWindowsHook(hookHandle);
				// Reset so that a later Attach installs a fresh hook.
				hookHandle = IntPtr.Zero;
				gcMouseHookObjectHandle.Free();
			}

		}

		/// <summary>
		/// Internal mouse hook function. This attaches the Win32 callback and dispatches
		/// the handler for received events.
		/// </summary>
		private IntPtr MouseHookProc(int nCode, IntPtr wParam, ref _MouseHookStruct hookStruct) {
			/* nCode = 0 will cause calls to fire, other codes go straight to the next hook */
			if (0 == nCode) {
				OnMouseNotification(new System.Drawing.Point(hookStruct.ptMouse.xPos, hookStruct.ptMouse.yPos));
			}

			// Every code is forwarded, so other hooks in the chain still receive the message.
			return Win32_CallNextHook(hookHandle, nCode, wParam, ref hookStruct);
		}
	}
}
