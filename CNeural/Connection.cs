using System;

namespace CNeural
{
	/// <summary>
	/// A weighted link from one neuron to another. A neuron keeps one in its InputConnections for
	/// every neuron it reads from (OtherNeuron is the source) and one in its OutputConnections for
	/// every neuron that reads from it (OtherNeuron is the destination).
	/// </summary>
	[Serializable()]
	public class Connection
	{
		private Neuron otherNeuron;
		private double weight;
		private double lastWeightChange;

		/// <summary>
		/// Creates a link to the given neuron with the given weight.
		/// </summary>
		/// <param name="otherNeuron">The neuron at the other end of the link</param>
		/// <param name="weight">The starting weight</param>
		public Connection(Neuron otherNeuron, double weight)
		{
			this.otherNeuron = otherNeuron;
			this.weight = weight;
			lastWeightChange = 0;
		}

		/// <summary>
		/// The neuron at the other end of the link.
		/// </summary>
		public Neuron OtherNeuron
		{
			get { return otherNeuron; }
			set { otherNeuron = value; }
		}

		/// <summary>
		/// The weight of the link.
		/// </summary>
		public double Weight
		{
			get { return weight; }
			set { weight = value; }
		}

		/// <summary>
		/// The last change made to the weight, needed for the momentum term of back-propagation.
		/// </summary>
		public double LastWeightChange
		{
			get { return lastWeightChange; }
			set { lastWeightChange = value; }
		}
	}
}
