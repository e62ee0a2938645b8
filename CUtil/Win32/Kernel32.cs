/*
 * Declares P/Invoke bindings for a few kernel32 functions: thread id, drive type, debugger output,
 * the high-resolution counter and long path expansion.
 */
namespace CUtil.Win32 {
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Text;

	/// <summary>
	/// Classe encapsulant les API non managées de KERNEL32
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public class Kernel32 {
		/// <summary>
		/// Mapping for the GetDriveType Win32 function
		/// </summary>
		public enum DriveTypes {
			/// <summary>
			/// GetDriveType can also return 0 or 1, which have no names here and come back as
			/// unnamed enum values.
			/// </summary>
			DRIVE_CDROM = 5, DRIVE_FIXED = 3, DRIVE_RAMDISK = 6, DRIVE_REMOTE = 4, DRIVE_REMOVABLE = 2
		}

		[DllImport("KERNEL32.DLL")]
		public static extern int GetCurrentThreadId();

		[DllImport("Kernel32.dll", SetLastError = false)]
		public static extern DriveTypes GetDriveType(string nDrive);

		[DllImport("KERNEL32.DLL")]
		public static extern void OutputDebugString(string s);

		/// <summary>
		/// Elapsed seconds are the counter difference divided by the frequency, e.g. 3,000,000
		/// ticks at 10,000,000 Hz gives 0.3 s.
		/// </summary>
		[DllImport("KERNEL32.DLL")]
		public static extern bool QueryPerformanceCounter(ref long performanceCount);

		[DllImport("KERNEL32.DLL")]
		public static extern bool QueryPerformanceFrequency(ref long frequency);

		/// <summary>
		/// Returns the length copied, or the required size if bufferSize is too small, or 0 on
		/// failure.
		/// </summary>
		[DllImport("KERNEL32.dll")]
		public static extern uint GetLongPathName(string shortName, StringBuilder longNameBuffer, uint bufferSize);

		private Kernel32() { }
	}
}
