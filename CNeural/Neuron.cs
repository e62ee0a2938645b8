using System;
using System.ComponentModel;

namespace CNeural
{
	/// <summary>
	/// This is probably the most important class of the neural network implementation. It requires two sorts of function implementations, one for
	/// the Input processing (Input function), and the output processing (Activation function). Instances of Neurons are bundled in <c>NeuronLayer</c>.
	/// </summary>
	[Serializable()]
	 [TypeConverter(typeof(ExpandableObjectConverter))] 

	public class Neuron
	{
		protected int id;
		protected Random random;
		protected bool isUsingBias;
		protected double biasWeight;
		protected double lastBiasChange;
		protected double input;
		/// <summary>
		/// Kept after ComputeOutput because both ComputeError overloads take the derivative at the
		/// net input, not at the output.
		/// </summary>
		protected double netInput;
		protected double activation;
		protected double output;
		protected double error;
		protected int index;
		protected IActivationFunction activationFunction;
		protected IActivationFunction outputFunction; // output function
		protected IInputFunction inputFunction;
		protected ConnectionList inputConnections; 
		protected ConnectionList outputConnections;
		protected NeuronLayer layer; // used rarely, only if the Neuron instance is part of a NeuronLayer list

		#region Metodos Publicos

		public int Id
		{
			get { return id; }
			set { id = value; }
		}
		
		/// <summary>
		/// Get/Set access to the activation function. It is of type IActivationFunction.
		/// </summary>
		public IActivationFunction ActivationFunction
		{
			get { return activationFunction; }
			set { activationFunction = value; }
		}

		/// <summary>
		/// Get/Set access to the Input function. It is of type IInputFunction.
		/// </summary>
		public IInputFunction InputFunction
		{
			get { return inputFunction; }
			set { inputFunction = value; }
		}

		/// <summary>
		/// Access to the weight associated with the Bias.
		/// </summary>
		public double BiasWeight
		{
			get { return biasWeight; }
			set { biasWeight = value; }
		}

		/// <summary>
		/// Access to the last change in the weight associated with the Bias. Needed by the backpropagation algorithm for learning.
		/// </summary>
		public double LastBiasChange
		{
			get { return lastBiasChange; }
			set { lastBiasChange = value; }
		}

		/// <summary>
		/// The instance variable index was used heavily in previous incarnations of this code. It is redundant when neurons are included in <c>NeuronLayer</c>
		/// instances. Generally obsolete.
		/// </summary>
		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		/// <summary>
		/// Get/set access to the layer instance. Needed only if the neuron instance is part of a NeuronLayer.
		/// </summary>
		[Browsable(false)]
		public NeuronLayer Layer
		{
			get { return layer; }
			set { layer = value; }
		}

		/// <summary>
		/// Get/set access to the list of input connections of this neuron instance. Each connection is represented by a <c>Connection</c>
		/// instance. Note that each connection object has a numeric weight. A typical use of this list is to traverse all its links:
		/// <code>
		/// Connection con;
		/// IEnumerator eCons;
		/// eCons = myNeuron.InputConnections.GetEnumerator();
		/// while (eCons.MoveNext()) 
		/// {
		///		con = (Connection) eCons.Current;
		///		double weight = con.Weight;
		///		double otherOutput = con.OtherNeuron.Output;
		///		// Do something
		/// }
		/// </code>
		/// </summary>
		public ConnectionList InputConnections
		{
			get { return inputConnections; }
			set { inputConnections = value; }
		}
		
		/// <summary>
		/// Similar to <c>InputConnections</c>; get/set access to the list of output connections of this neuron instance. Each connection is represented by a 
		/// <c>Connection</c> instance. Note that each connection object has a numeric weight.
		/// A typical use of this list is to traverse all its links:
		/// <code>
		/// Connection con;
		/// IEnumerator eCons;
		/// eCons = myNeuron.OutputConnections.GetEnumerator();
		/// while (eCons.MoveNext()) 
		/// {
		///		con = (Connection) eCons.Current;
		///		double weight = con.Weight;
		///		double otherOutput = con.OtherNeuron.Output;
		///		// Do something
		/// }
		/// </code>
		/// </summary>
		public ConnectionList OutputConnections
		{
			get { return outputConnections; }
			set { outputConnections = value; }
		}

		/// <summary>
		/// Get/Set access to the output of the Neuron.
		/// </summary>
		public double Output
		{
			get { return output; }
			set { output = value; }
		}

		public double OutputError
		{
			get { return error; }
			set { error = value; }
		}
		
		/// <summary>
		/// Get access only to the activation of the Neuron. This activation is computed by the out Activation function.
		/// The activation is regarded as an intermediate product when processing the neuron's output.
		/// </summary>
		public double Activation
		{
			get { return activation; }
		}

		/// <summary>
		/// Get access only to the input variable of the Neuron. If not directly provided, this is just a non-meaningful default input of 0.
		/// The input is the variable allowing values to flow as input to the neurons. In most cases is is redundant to the 
		/// <c>InputConnections</c> property.
		/// </summary>
		public double Input
		{
			get { return input; }
			set { input = value; }
		}

		/// <summary>
		/// Get/Set access to the boolean flag for bias implementation inside the Neuron. Whereas this property is obsolete for some back-propagation implementations,
		/// it is the only way to include bias for the majority of cases (a.k.a. etal algorithms).
		/// </summary>
		public bool IsUsingBias
		{
			get { return isUsingBias; }
			set { isUsingBias = value; }
		}

		/// <summary>
		/// Main constructor for Neurons.
		/// </summary>
		/// <param name="layer">The layer this Neuron belongs to, if any.</param>
		/// <param name="index">The index of the Neuron. Certain neural algorithms require an index to do some operations</param>
		/// <param name="inputFunction">The Input function. Optional; in most cases not necessary.</param>
		/// <param name="activationFunction">The Activation function. Required for most of the back-propagation algorithms</param>
		/// <param name="isUsingBias">Whether this neuron would be including a bias computation or not in its output.</param>
		/// <param name="randomGenerator">System.Random instance passed along from the caller (e.g. network) instance to init the neuron with.</param>
		public Neuron(NeuronLayer layer, int index, IInputFunction inputFunction,  IActivationFunction activationFunction, bool isUsingBias, Random randomGenerator)
		{
			this.layer = layer;
			this.index = index;
			this.activationFunction = activationFunction;
			this.inputFunction = inputFunction;
			outputFunction = null;
			// Shared with the caller, so every weight drawn by this neuron comes from the same
			// sequence as the rest of the network.
			random = randomGenerator;
			this.isUsingBias = isUsingBias; // try to optimize a bit the amount of the process by using either a random bias or not
			if (this.isUsingBias)
			{
				// NextDouble is in [0, 1), so the bias starts in [-1, 1); a draw of 0.75 gives
				// 0.5. Without bias it stays 0.
				biasWeight = this.random.NextDouble() * 2.0 - 1.0;
			}
			inputConnections = new ConnectionList();
			outputConnections = new ConnectionList();
		}

		/// <summary>
		/// Create a connection from a given neuron instance (source) to the current neuron instance (destination)
		/// </summary>
		/// <param name="source">The source neuron instance</param>
		public void Connect(Neuron source)
		{ // create the connection and add it to both lists :)
			// One draw, stored in two separate Connection objects. The input side points back at
			// source, and the output side points at this neuron so that ComputeError() can walk
			// forward links.
			double weight = (random.NextDouble() * 2.0) - 1.0;
			inputConnections.Add(new Connection(source, weight));
			source.outputConnections.Add(new Connection(this, weight));
		}

		/// <summary>
		/// Compute the output by first aggregating the inputs from the input Connections, include the Bias weight, call a processing function
		/// (Activation function, usually), and finally call the output function that was provided by the output Connections.
		/// </summary>
		public void ComputeOutput()
		{ 
			// The input function is used only when it exists and there is at least one incoming
			// link. Otherwise the Input property is taken as is, which is how values enter the
			// first layer. Input defaults to 0.
			if (inputFunction != null && inputConnections.Count > 0)
			{
				netInput = inputFunction.Compute(inputConnections);
			}
			else
			{
				netInput = input; // this network does not use an input function. The "net input" is the only input we have, and our "activation" will be based solely on this "net input" value.
			}
			if (isUsingBias) 
			{
				// The bias acts as a weight on a constant input of 1.
				netInput += biasWeight; // If the neuron uses a bias, add its weighted value to the "net input"
			}

			if (activationFunction != null)
			{
				// we have an activation function and an net ;inputs" value, so calculate the "activation" value of this Neuron
				activation = activationFunction.Compute(netInput);
			}
			else
			{
				// this Neuron does not have an activation function, so the "net input" is the Neuron's activation, too.
				activation = netInput;
			}
			// Within this class outputFunction is only ever set to null by the constructor, so
			// here output equals activation unless a derived class assigns it.
			if (outputFunction != null)
			{
				// We have a dedicated output function, so apply the "activation" value to it, and save the output
				output = outputFunction.Compute(activation);
			}
			else
			{
				// We do not have a dedicated output function, so whatever the "activation" function says is our output value.
				output = activation;
			}
			
		}
		
		// This method computes the output error for this neuron when it is
		// a neuron on an output layer.
		public void ComputeError(double expectedOutput) 
		{
			// Output-layer delta: (target - output) times f'(netInput). ComputeOutput must run
			// first, and a null activation function throws here. Example: target 1, output 0.5 at
			// net input 0 gives 0.5 * 0.25 = 0.125.
			error = (expectedOutput - output)
				*
				activationFunction.ComputeDerivation(netInput);
		}

		// This method computes the error for a hidden layer.  Specifically, it gets the
		// weighted sum of the errors of the layer in front of it.
		public void ComputeError() 
		{
			// The errors of the following layer must already be computed, so layers are processed
			// from the output backwards. A neuron with no output connections gets 0.
			double sum = 0;
			foreach (Connection connection in outputConnections) 
			{
				// Example: errors 0.1 and -0.2 on weights 0.5 and 1 sum to -0.15. At net input 0
				// this is multiplied by 0.25, giving -0.0375.
				sum += connection.OtherNeuron.OutputError * connection.Weight;
			}
			sum *= activationFunction.ComputeDerivation(netInput);
			error = sum;
		}

		public void Randomize()
		{ // randomize weights of inputConnections and biasWeight
			foreach (Connection con in inputConnections) 
			{
				con.Weight = (random.NextDouble() * 2.0) - 1.0;
				// The remembered change is zeroed so the next training step does not build on an
				// update made to the discarded weights.
				con.LastWeightChange = 0;
				// Keep the source's output-side copy of this link in step with the new weight.
				foreach (Connection back in con.OtherNeuron.outputConnections)
				{
					if (back.OtherNeuron == this)
					{
						back.Weight = con.Weight;
						break;
					}
				}
			}
			if (isUsingBias)
			{
				biasWeight = (random.NextDouble() * 2.0) - 1.0;
				lastBiasChange = 0;
			}
		}

		public override String ToString()
		{
			// Weights, net input, activation and output are rounded to 4 places; the derivative
			// and the error are printed unrounded.
			String result = "Neuron " + index + ":\n";
			for (int i = 0; i < InputConnections.Count; ++i)
				result += "   Input connection " + i + ": " + Math.Round(InputConnections[i].Weight, 4) + " (last change : " + Math.Round(InputConnections[i].LastWeightChange, 4) + ")\n";
			if (isUsingBias)
				result += "   Bias (Last Change) : " + Math.Round(BiasWeight, 4) + " (" + Math.Round(LastBiasChange, 4) + ")\n";
			result += "   Net Input     : " + Math.Round(netInput, 4) + "\n";
			if (activationFunction != null)
			{
				result += "   f-Activation  : " + ActivationFunction.Description + "\n";
				// Recomputed from the stored net input, so it reflects the last ComputeOutput
				// call.
				result += "   f'(A)         : " + activationFunction.ComputeDerivation(netInput) + "\n";
			}
			result += "   Activation    : " + Math.Round(Activation, 4) + "\n";
			result += "   Output = f(A) : " + Math.Round(Output, 4) + "\n";
			result += "   Error         : " + OutputError + "\n";

			return result;
		}
		#endregion
	}

}
