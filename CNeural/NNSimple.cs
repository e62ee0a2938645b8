using System;
using System.Collections;
using System.Diagnostics;

namespace CNeural
{
	/// <summary>
	///		A simple NN for testing.
	/// </summary>
	public class NNSimple
	{
		private int numberNodesInput;					/// Number of nodes in the input layer.

		private int numberNodesHidden;					/// Number of nodes in the hidden layer.

		private int numberNodesOutput;					/// Number of nodes in the output layer.

		private int numberNNPatterns;					/// Number of patterns to use when training.

		private Random randomClass;						/// Pseudo rando number generator

		private double learningRate = 0.1f;				/// Leanring rate

		private double momentum = 0.9f;					/// Momentum

		private int numberOfLearningCycles = 1000;		/// Number of times the network will be cycled.

		private ArrayList						patterns;					// The list of patterns used to train the NN.

		private neuron_type[]					inputLayer;					// nodes in the input layer

		private neuron_type[]					hiddenLayer;				// nodes in the hidden layer.

		private neuron_type[]					outputLayer;				// nodes in the output layer.

		private double[]						test_pat;					// Test pattern.

		private double[]						desired;					// Desired results.

	/// <summary>
	/// 	The constructor.
	/// </summary>
	public NNSimple()
	{
		// A fixed seed makes the starting weights, and so every run, repeat exactly.
		randomClass = new Random(4);
	}

	/// <summary>
	/// Number of nodes in the input layer.
	/// </summary>
	public int NumberNodeInput
	{
		get
		{
			return numberNodesInput;
		}

		set
		{
			numberNodesInput = value;
		}

	}

	public int NumberNodesHidden
	{
		get
		{
			return numberNodesHidden;
		}

		set
		{
			numberNodesHidden = value;
		}
	}

	public int NumberNodesOutput
	{
		get
		{
			return numberNodesOutput;
		}

		set
		{
			numberNodesOutput = value;
		}
	}

	public int NumberPatterns
	{
		get
		{
			return numberNNPatterns;
		}
		set
		{
			numberNNPatterns = value;
		}
	}

	/// <summary>
	///	Method to run the test.
	/// </summary>
	public void Test()
	{

		// Node counts and NumberPatterns must be set before Test is called; the arrays are sized
		// from them here.
		test_pat = new double[numberNodesInput];	/// Sets the size.
		desired = new double[numberNodesOutput];	/// Sets the size.

		inputLayer = new neuron_type[numberNodesInput];
		for(int i=0; i<numberNodesInput; ++i)
			inputLayer[i] =new neuron_type(numberNodesInput);

		hiddenLayer = new neuron_type[numberNodesHidden];
		for(int i=0; i<numberNodesHidden; ++i)
			hiddenLayer[i] = new neuron_type(numberNodesInput);

		outputLayer = new neuron_type[numberNodesOutput];
		for(int i=0; i<numberNodesOutput; ++i)
			outputLayer[i] = new neuron_type(numberNodesHidden);

		// first we need to add some patterns for testing
		SetNNPatterns();

		// Patterns and weights must exist before the first test pass, which shows the untrained
		// outputs.
		random_weights();
		Debug.WriteLine("Start");
		Debug.WriteLine("To start with, you should type in a few test patterns to see" +
			"how the network performs before it is trained.");
		test_the_network();

		train_the_network();

		Debug.WriteLine("Now you should type in a few more test patterns to see how the" +
			"network performs after it has been trained.");
		test_the_network();
	}

	/// <summary>
	/// 	Method to add the training patterns.
	/// </summary>
	private void SetNNPatterns()
	{
		patterns = new ArrayList();
		ArrayList inp = new ArrayList();

		// The four samples are an OR truth table: output 1 whenever either input is 1.
		inp.Add(0.0);
		inp.Add(0.0);

		ArrayList output = new ArrayList();
		output.Add(0.0);

		patterns.Add(new NNPattern(inp, output));

		inp = new ArrayList();

		inp.Add(0.0);
		inp.Add(1.0);

		output = new ArrayList();
		output.Add(1.0);

		patterns.Add(new NNPattern(inp, output));

		inp = new ArrayList();

		inp.Add(1.0);
		inp.Add(0.0);
		
		output = new ArrayList();
		output.Add(1.0);

		patterns.Add(new NNPattern(inp, output));

		inp = new ArrayList();
		
		inp.Add(1.0); 
		inp.Add(1.0);
		
		output = new ArrayList();
		output.Add(1.0);

		patterns.Add(new NNPattern(inp, output));
	}

	/// <summary>
	/// 	Calulates the sigmoid of a node output value.
	/// </summary>
	/// <param name="x">Value to be filtered using the sigmoid.</param>
	/// <returns>the sigmoid filtered value</returns>
	double sigmoid(double x)
	{
		// Outside plus or minus 38 the curve is within rounding of 1 or 0, so the result is fixed
		// there and Math.Exp is not called. At x = 0 the result is 0.5.
		if(Math.Abs(x) < 38)
			return(1 / (1 + (double)Math.Exp(-x)));
		if(x >= 38)
			return(1);
		else
			return(0);
	}

	/// <summary>
	/// 	Method to execute the input layer and propagate the results to the hidden
	/// 	layer.
	/// </summary>
	private void run_input_layer()
	{
		double x; /* activations */
		for(int i=0; i<numberNodesInput; ++i) 
		{
			x = 0.0;
			// The input layer is a full layer of its own: each node weights every raw input, so it
			// holds numberNodesInput squared weights.
			for(int j=0; j<numberNodesInput; ++j) 
				x += (inputLayer[i].Weights[j] * test_pat[j]);
			// The threshold is subtracted, so a larger threshold pulls the node's output down.
			inputLayer[i].Result = sigmoid(x - inputLayer[i].Threshold);
           
		} /* i */	
	}

	/// <summary>
	/// 	method to run the hideen layer and propagate the results to the output layer.
	/// </summary>
	private void run_hidden_layer()
	{
		double x; /* activations */
		for(int i=0; i<numberNodesHidden; ++i) 
		{
			x = 0.0;
			for(int j=0; j<numberNodesInput; ++j) 
				x += (hiddenLayer[i].Weights[j] * inputLayer[j].Result);
			hiddenLayer[i].Result = sigmoid(x - hiddenLayer[i].Threshold);
           
		} /* i */	
	}

	/// method to run the output layer, the final outputs.
	private void run_output_layer()
	{
		double x; /* activations */
		for(int i=0; i<numberNodesOutput; ++i) 
		{
			x = 0.0;
			for(int j=0; j<numberNodesHidden; ++j) 
				x += (outputLayer[i].Weights[j] * hiddenLayer[j].Result);
			outputLayer[i].Result = sigmoid(x - outputLayer[i].Threshold);
           
		} /* i */	
	}

	private void run_the_network()
	{
		run_input_layer(); 	
		run_hidden_layer(); 	
		run_output_layer();
	}

	private void display_the_results()
	{
		Debug.WriteLine("Inputs: ");
		for(int i=0; i<numberNodesInput; ++i)
			Debug.WriteLine(test_pat[i].ToString());
		Debug.WriteLine("Desired :       Outputs: ");
		for(int i=0; i<numberNodesOutput; ++i) 
			Debug.WriteLine(desired[i].ToString() + " ; " + outputLayer[i].Result.ToString());
	}

	private void test_the_network()
	{
		Debug.WriteLine("I will ask you for test patterns. At the end of each test you will be asked if you " +
			"want to do another test.");

		for(int index = 0; index < patterns.Count; ++index)
		{
			// Only inputs are loaded here; desired is not refreshed, so the displayed desired
			// values are whatever the last training step left.
			NNPattern pattern = patterns[index] as NNPattern;
			
			for(int j=0; j < numberNodesInput; ++j) 
				test_pat[j] = pattern.InputValue(j); 
			run_the_network();
			display_the_results();

		}
	}

	private void calculate_output_layer_errors()
	{
		for(int i=0; i<numberNodesOutput; ++i) 
		{
			// Result times (1 - Result) is the slope of the sigmoid at the node's output. With
			// desired 1 and result 0.5: 0.5 * 0.5 * 0.5 = 0.125.
			double e = (desired[i] - outputLayer[i].Result) * outputLayer[i].Result * (1-outputLayer[i].Result);
			outputLayer[i].Error= e;
		}	
	}

	private void calculate_hidden_layer_errors()
	{
		double x;
		for(int i=0; i<numberNodesHidden; ++i) 
		{
			x = 0.0;
			for(int j=0; j<numberNodesOutput; ++j) 
				x += (outputLayer[j].Error * outputLayer[j].Weights[i]);
			hiddenLayer[i].Error = hiddenLayer[i].Result * (1 - hiddenLayer[i].Result) * x;
		}
	}

	private void calculate_input_layer_errors()
	{
		double x;
		for(int i=0; i<numberNodesInput; ++i) 
		{
			x = 0.0;
			for(int j=0; j<numberNodesHidden; ++j) 
				x += (hiddenLayer[j].Error * hiddenLayer[j].Weights[i]);
			inputLayer[i].Error= inputLayer[i].Result * (1 - inputLayer[i].Result) * x;
		}
	}

	private void weight_change()
	{
		/* output weights */
		for(int i=0; i<numberNodesOutput; ++i)
		{
			for(int j=0; j<numberNodesHidden; ++j)
			{
				// Each change adds a momentum share of the previous change: with rate 0.1,
				// momentum 0.9, error 0.125 and result 0.5, a previous change of 0.01 gives
				// 0.00625 + 0.009 = 0.01525.
				outputLayer[i].WeightChanges[j] = (learningRate * outputLayer[i].Error * hiddenLayer[j].Result) + (momentum * outputLayer[i].WeightChanges[j]);
				outputLayer[i].Weights[j] += outputLayer[i].WeightChanges[j];
			
				// t_change is updated but never applied to Threshold, so thresholds keep their
				// random starting values.
				outputLayer[i].t_change= (learningRate * outputLayer[i].Error * 1) + (momentum * outputLayer[i].t_change);
			}
		}
		
		/* hidden weights */
		for(int i=0; i<numberNodesHidden; ++i)
		{
			for(int j=0; j<numberNodesInput; ++j)
			{
				hiddenLayer[i].WeightChanges[j] = (learningRate * hiddenLayer[i].Error * inputLayer[j].Result) + (momentum * hiddenLayer[i].WeightChanges[j]);
				hiddenLayer[i].Weights[j] += hiddenLayer[i].WeightChanges[j];
			}
			
			hiddenLayer[i].t_change= (learningRate*hiddenLayer[i].Error*1) + (momentum * hiddenLayer[i].t_change);
		}
		
		/* input weights */
		for(int i=0; i<numberNodesInput; ++i)
		{
			for(int j=0; j<numberNodesInput; ++j)
			{
				// The input layer's own inputs are the raw pattern values, so test_pat takes the
				// place of a previous layer's results.
				inputLayer[i].WeightChanges[j] = (learningRate * inputLayer[i].Error * test_pat[j]) + (momentum * inputLayer[i].WeightChanges[j]);
				inputLayer[i].Weights[j] += inputLayer[i].WeightChanges[j];
			}
			
			inputLayer[i].t_change= (learningRate * inputLayer[i].Error * 1) + (momentum * inputLayer[i].t_change);
		}
	}

	private void back_propagate()
	{
		// Order matters: hidden errors read the output errors, and input errors read the hidden
		// errors, all before any weight moves.
		calculate_output_layer_errors();
		calculate_hidden_layer_errors();
		calculate_input_layer_errors();
		weight_change();
	}

	private double r()	/* returns a random number between 0 and 1 */
	{
		double ret;
		ret = (double)randomClass.NextDouble();
		return(ret);
	}

	private void random_weights()
	{
		for(int i=0; i<numberNodesInput; ++i)
		{
			for(int j=0; j<numberNodesInput; ++j)
				inputLayer[i].Weights[j] = r();
			inputLayer[i].Threshold = r();
		}
		
		for(int i=0; i<numberNodesHidden; ++i)
		{
			for(int j=0; j<numberNodesInput; ++j)
				hiddenLayer[i].Weights[j] = r();
			hiddenLayer[i].Threshold = r();
		}
		
		for(int i=0; i<numberNodesOutput; ++i)
		{
			for(int j=0; j<numberNodesHidden; ++j)
				outputLayer[i].Weights[j] = r();
			outputLayer[i].Threshold = r();
		}
	}

	private void blank_changes()
	{
		for(int i=0; i<numberNodesInput; ++i)
		{
			for(int j=0; j<numberNodesInput; ++j)
				inputLayer[i].WeightChanges[j] = 0.0;
			inputLayer[i].t_change = 0.0;
		}

		for(int i=0; i<numberNodesHidden; ++i)
		{
			for(int j=0; j<numberNodesInput; ++j)
				hiddenLayer[i].WeightChanges[j] = 0.0;
			hiddenLayer[i].t_change = 0.0;
		}

		for(int i=0; i<numberNodesOutput; ++i)
		{
			for(int j=0; j<numberNodesHidden; ++j)
				outputLayer[i].WeightChanges[j] = 0.0;
			outputLayer[i].t_change = 0.0;

		}	
	}

	private void train_the_network()
	{
		// Momentum terms start from zero, so the first update of each weight is the plain gradient
		// step.
		blank_changes();
		
		for(long i=0; i<numberOfLearningCycles; ++i)
		{
			// numberNNPatterns must not exceed the four patterns built, or the list index fails.
			for(int j=0; j<numberNNPatterns; ++j)
			{
				for(int k=0; k< numberNodesInput; ++k)
				{
					NNPattern pattern = patterns[j] as NNPattern;
					test_pat[k] =pattern.InputValue(k); 
				}
				
				for(int k=0; k<numberNodesOutput; ++k)
				{
					NNPattern pattern = patterns[j] as NNPattern;
					desired[k] = Convert.ToDouble(pattern.ArrayOutputDesired[k]);
				}
					
				run_the_network();
				back_propagate();
			}
			
		}	
	}


		/// 	Class for nodes.
		private class neuron_type
		{
			/// <summary>
			/// Weights and WeightChanges have one slot per incoming node and are indexed alike.
			/// </summary>
			public double[]	Weights;
			public double[]	WeightChanges;
			public double	Threshold;
			public double	Result;
			public double	t_change;
			/// <summary>
			/// Error holds the back-propagated term, already multiplied by the sigmoid slope.
			/// </summary>
			public double	Error;
				
			public neuron_type(int numberNodesInput)
			{
				Weights = new double[numberNodesInput];
				WeightChanges = new double[numberNodesInput];
			}
		}
	};
}
