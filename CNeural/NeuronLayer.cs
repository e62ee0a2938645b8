using System;
using System.Collections;
using System.ComponentModel;

namespace CNeural
{	
	/// <summary>
	/// This class implements a generic list for holding the neurons of a given layer. It scales nicely, as it is a <c>System.Collections.ArrayList</c>
	/// and indexes it for convenient access to individual neurons. Typical usage for this class is to traverse the whole layer with the help of an iterator:
	/// <code>
	/// NeuronLayer myNeurons = new NeuronLayer(); // Alternatively: new NeuronLayer(LayerType.Hidden)
	/// Neuron ni;
	/// IEnumerator eNeurons = myNeurons.GetEnumerator();
	/// while (eNeurons.MoveNext()) 
	/// {
	///		ni = (Neuron) eNeurons.Current;
	///		// Do something
	/// }
	/// </code>
	/// Each layer also has type information attached to it, so that things like topology verification can be easily done by the neural network classes.
	/// </summary>
	[Serializable()]
	 [TypeConverter(typeof(ExpandableObjectConverter))] 
	public class NeuronLayer :  ArrayList
	{
		private LayerType type;

		/// <summary>
		/// The type of the layer; can be quite useful for topology checking.
		/// </summary>
		public LayerType Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>
		/// Overloading the [] indexing operator for easier access to the neurons inside a layer
		/// </summary>
		[Browsable(false)]
		public Neuron this[int index]
		{   
			// An element that is not a Neuron comes back as null rather than throwing.
			get { return base[index] as Neuron; }
			set { base[index] = value; }
		} // leave get/set generic for future transparent derivation

		/// <summary>
		/// Returns just the outputs of all the neurons separated in a nice double array
		/// </summary>
		public double[] Output
		{
			get
			{ 
				// One slot per neuron, in list order; an empty layer gives an empty array.
				double[] temp = new double[this.Count]; 
				for (int i=0; i<this.Count; i++)
				{
					temp[i] = this[i].Output;
				}
				return temp;
			}
		}
		
		public NeuronLayer(LayerType type)
		{ // overloaded constructor with the Type option
			this.type = type;
		}

		public NeuronLayer()
		{ // default constructor
		}

		/// <summary>
		/// Add a neuron to the layer.
		/// </summary>
		public void Add(Neuron n) 
		{
			// Only appends; the neuron's Layer property is not set here.
			base.Add(n);
		}
		
		/// <summary>
		/// Traverse all neurons in the layer and compute their output
		/// </summary>
		public void ComputeOutput() 
		{
			// The cast in foreach throws InvalidCastException if the list holds anything other
			// than a Neuron.
			foreach (Neuron n in this) 
			{
				n.ComputeOutput();
			}
		}
	}
}
