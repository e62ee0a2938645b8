using System;
using System.Collections;
using System.Diagnostics;

namespace CNeural
{
	/// <summary>
	/// A layered feed-forward network of <c>Neuron</c>s, trained by back-propagation with momentum.
	/// Usage: set NumberOfHiddenLayers, call InitializeNewNetwork(inputs, hidden, outputs), set
	/// LearnRate, Momentum, ErrorLimit and MaximumIterations, call Connect(), set TrainingPatterns
	/// and call TrainNetwork(). StepFinished is raised after every pass over the patterns,
	/// LearningFinished when training ends; the outputs for the patterns are then in
	/// GetTrainingResults(). SimulateNetwork(pattern) runs one pattern through the trained network.
	/// </summary>
	[Serializable()]
	public class NetworkBackPropagation
	{
		private int numberOfHiddenLayers = 1;
		private int maximumIterations = 1000;
		private int learnIterations;
		private double errorLimit = 0.0001;
		private double momentum = 0.9;
		private double learnRate = 0.5;
		private bool isLearning;

		private Random random;
		private NeuronLayer inputLayer;
		private ArrayList hiddenLayers;
		private NeuronLayer outputLayer;

		// The training data is not part of the network when it is saved.
		[NonSerialized()]
		private NeuralPatternList trainingPatterns;
		private ArrayList trainingResults;
		private ArrayList simulationResults;

		/// <summary>
		/// Raised when training has finished (error limit or iteration count reached, or stopped).
		/// </summary>
		[field: NonSerialized()]
		public event EventHandler LearningFinished;

		/// <summary>
		/// Raised after every pass over all training patterns.
		/// </summary>
		[field: NonSerialized()]
		public event EventHandler StepFinished;

		/// <summary>
		/// Creates an empty network; InitializeNewNetwork builds its layers.
		/// </summary>
		public NetworkBackPropagation()
		{
			// A fixed seed makes the starting weights, and so every training run, repeat exactly.
			random = new Random(4);
			hiddenLayers = new ArrayList();
			trainingResults = new ArrayList();
			simulationResults = new ArrayList();
		}

		#region Properties

		/// <summary>
		/// Number of hidden layers built by InitializeNewNetwork (each with the given hidden size).
		/// </summary>
		public int NumberOfHiddenLayers
		{
			get { return numberOfHiddenLayers; }
			set { numberOfHiddenLayers = value; }
		}

		/// <summary>
		/// Training stops after this many passes over the patterns.
		/// </summary>
		public int MaximumIterations
		{
			get { return maximumIterations; }
			set { maximumIterations = value; }
		}

		/// <summary>
		/// Number of passes over the patterns made by the last training.
		/// </summary>
		public int LearnIterations
		{
			get { return learnIterations; }
		}

		/// <summary>
		/// Training stops when the summed squared error of a pass, halved, falls below this value.
		/// </summary>
		public double ErrorLimit
		{
			get { return errorLimit; }
			set { errorLimit = value; }
		}

		/// <summary>
		/// Share of the last weight change added to the next one.
		/// </summary>
		public double Momentum
		{
			get { return momentum; }
			set { momentum = value; }
		}

		/// <summary>
		/// Step size of the weight changes.
		/// </summary>
		public double LearnRate
		{
			get { return learnRate; }
			set { learnRate = value; }
		}

		/// <summary>
		/// True while TrainNetwork runs; setting it to false stops the training after the current pass.
		/// </summary>
		public bool IsLearning
		{
			get { return isLearning; }
			set { isLearning = value; }
		}

		/// <summary>
		/// The patterns the network is trained with.
		/// </summary>
		public NeuralPatternList TrainingPatterns
		{
			get { return trainingPatterns; }
			set { trainingPatterns = value; }
		}

		#endregion

		#region Build

		/// <summary>
		/// Builds the layers: an input layer that passes its values on, NumberOfHiddenLayers hidden
		/// layers and an output layer of sigmoid neurons with bias.
		/// </summary>
		/// <param name="numberInputs">Neurons in the input layer</param>
		/// <param name="numberHidden">Neurons in every hidden layer</param>
		/// <param name="numberOutputs">Neurons in the output layer</param>
		public void InitializeNewNetwork(int numberInputs, int numberHidden, int numberOutputs)
		{
			inputLayer = new NeuronLayer(LayerType.Input);
			for (int i = 0; i < numberInputs; i++)
			{
				inputLayer.Add(new Neuron(inputLayer, i, null, null, false, random));
			}

			hiddenLayers = new ArrayList();
			for (int h = 0; h < numberOfHiddenLayers; h++)
			{
				NeuronLayer hidden = new NeuronLayer(LayerType.Hidden);
				for (int i = 0; i < numberHidden; i++)
				{
					hidden.Add(new Neuron(hidden, i, new WeightedSumFunction(), new SigmoidFunction(), true, random));
				}
				hiddenLayers.Add(hidden);
			}

			outputLayer = new NeuronLayer(LayerType.Output);
			for (int i = 0; i < numberOutputs; i++)
			{
				outputLayer.Add(new Neuron(outputLayer, i, new WeightedSumFunction(), new SigmoidFunction(), true, random));
			}
			learnIterations = 0;
		}

		/// <summary>
		/// Connects every neuron of each layer to every neuron of the layer before it.
		/// </summary>
		public void Connect()
		{
			if (inputLayer == null)
			{
				Debug.Assert(false, "Network is not initialized - call InitializeNewNetwork first");
				return;
			}
			NeuronLayer source = inputLayer;
			foreach (NeuronLayer hidden in hiddenLayers)
			{
				ConnectLayers(source, hidden);
				source = hidden;
			}
			ConnectLayers(source, outputLayer);
		}

		private static void ConnectLayers(NeuronLayer source, NeuronLayer destination)
		{
			// Destination first, so that source.OutputConnections[j] leads to destination neuron j.
			foreach (Neuron dest in destination)
			{
				foreach (Neuron src in source)
				{
					dest.Connect(src);
				}
			}
		}

		#endregion

		#region Training

		/// <summary>
		/// Trains the network on TrainingPatterns until the error limit or MaximumIterations is
		/// reached or IsLearning is set to false, then raises LearningFinished.
		/// </summary>
		public void TrainNetwork()
		{
			if (inputLayer == null || trainingPatterns == null || trainingPatterns.Count < 1)
			{
				Debug.WriteLine("Network not initialized or no training patterns");
				return;
			}

			isLearning = true;
			learnIterations = 0;
			while (isLearning && learnIterations < maximumIterations)
			{
				double error = 0;
				for (int p = 0; p < trainingPatterns.Count; p++)
				{
					error += TrainPattern(trainingPatterns[p]);
				}
				learnIterations++;

				if (StepFinished != null)
					StepFinished(this, EventArgs.Empty);

				if (error < errorLimit)
					break;
			}
			isLearning = false;

			trainingResults = new ArrayList();
			for (int p = 0; p < trainingPatterns.Count; p++)
			{
				ComputeOutputs(trainingPatterns[p]);
				for (int i = 0; i < outputLayer.Count; i++)
				{
					trainingResults.Add(outputLayer[i].Output);
				}
			}

			if (LearningFinished != null)
				LearningFinished(this, EventArgs.Empty);
		}

		/// <summary>
		/// One back-propagation step for one pattern; returns half its summed squared error.
		/// </summary>
		private double TrainPattern(INeuralPattern pattern)
		{
			ComputeOutputs(pattern);

			double error = 0;
			for (int i = 0; i < outputLayer.Count; i++)
			{
				double diff = pattern.Output[i] - outputLayer[i].Output;
				error += 0.5 * diff * diff;
				outputLayer[i].ComputeError(pattern.Output[i]);
			}
			for (int h = hiddenLayers.Count - 1; h >= 0; h--)
			{
				foreach (Neuron n in (NeuronLayer)hiddenLayers[h])
				{
					n.ComputeError();
				}
			}

			// All errors are computed with the old weights before any weight changes.
			foreach (NeuronLayer hidden in hiddenLayers)
			{
				AdjustWeights(hidden);
			}
			AdjustWeights(outputLayer);
			return error;
		}

		/// <summary>
		/// Changes the input weights and the bias of every neuron of the layer by
		/// learnRate * error * input + momentum * last change, and keeps the copy of each weight in
		/// the source neuron's output connection equal.
		/// </summary>
		private void AdjustWeights(NeuronLayer layer)
		{
			for (int j = 0; j < layer.Count; j++)
			{
				Neuron n = layer[j];
				ConnectionList inputs = n.InputConnections;
				for (int c = 0; c < inputs.Count; c++)
				{
					Connection con = inputs[c];
					double change = learnRate * n.OutputError * con.OtherNeuron.Output + momentum * con.LastWeightChange;
					con.Weight += change;
					con.LastWeightChange = change;
					Connection mirror = FindOutputConnection(con.OtherNeuron, n, j);
					if (mirror != null)
					{
						mirror.Weight = con.Weight;
						mirror.LastWeightChange = change;
					}
				}
				if (n.IsUsingBias)
				{
					double biasChange = learnRate * n.OutputError + momentum * n.LastBiasChange;
					n.BiasWeight += biasChange;
					n.LastBiasChange = biasChange;
				}
			}
		}

		private static Connection FindOutputConnection(Neuron source, Neuron destination, int index)
		{
			ConnectionList outs = source.OutputConnections;
			if (index < outs.Count && outs[index].OtherNeuron == destination)
				return outs[index];
			foreach (Connection con in outs)
			{
				if (con.OtherNeuron == destination)
					return con;
			}
			return null;
		}

		/// <summary>
		/// Runs the pattern's input forward through all layers.
		/// </summary>
		private void ComputeOutputs(INeuralPattern pattern)
		{
			for (int i = 0; i < inputLayer.Count; i++)
			{
				inputLayer[i].Input = pattern.Input[i];
			}
			inputLayer.ComputeOutput();
			foreach (NeuronLayer hidden in hiddenLayers)
			{
				hidden.ComputeOutput();
			}
			outputLayer.ComputeOutput();
		}

		#endregion

		#region Results

		/// <summary>
		/// Runs one pattern through the network; the outputs are then in GetSimulationResults().
		/// </summary>
		public void SimulateNetwork(INeuralPattern pattern)
		{
			simulationResults = new ArrayList();
			if (inputLayer == null || pattern == null)
			{
				Debug.Assert(false, "Network not initialized or no pattern to simulate");
				return;
			}
			ComputeOutputs(pattern);
			for (int i = 0; i < outputLayer.Count; i++)
			{
				simulationResults.Add(outputLayer[i].Output);
			}
		}

		/// <summary>
		/// The outputs (double) of the last SimulateNetwork call, one per output neuron.
		/// </summary>
		public ArrayList GetSimulationResults()
		{
			return simulationResults;
		}

		/// <summary>
		/// The outputs (double) of the trained network for the training patterns, in pattern order,
		/// one per output neuron.
		/// </summary>
		public ArrayList GetTrainingResults()
		{
			return trainingResults;
		}

		#endregion
	}
}
