using System;

namespace CUtil
{
	/// <summary>
	/// Arguments of the TickEvent (a new tick or the end of the ticks of a quote feed).
	/// </summary>
	public class TickEventArgs : EventArgs
	{
		/// <summary>
		/// Creates empty tick arguments.
		/// </summary>
		public TickEventArgs()
		{
		}
	}
}
