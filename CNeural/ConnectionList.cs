using System;
using System.Collections;

namespace CNeural
{
	/// <summary>
	/// The list of connections of a neuron (its input or its output links).
	/// </summary>
	[Serializable()]
	public class ConnectionList : ArrayList
	{
		/// <summary>
		/// Access to a connection by its index.
		/// </summary>
		public new Connection this[int index]
		{
			get { return base[index] as Connection; }
			set { base[index] = value; }
		}

		/// <summary>
		/// Adds a connection to the list.
		/// </summary>
		public int Add(Connection connection)
		{
			return base.Add(connection);
		}
	}
}
