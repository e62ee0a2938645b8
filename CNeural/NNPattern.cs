using System;
using System.Collections;

namespace CNeural
{
	/// <summary>
	///		Text book definition for neural net pattern. The pattern is class based and 
	///		equivelant to a record in a database.
	///	</summary>
	public class NNPattern
	{
	/// <summary>
	///	Member variables.
	/// </summary>
		private ArrayList						arrayInput;					
		private ArrayList						arrayOutput;				
		private ArrayList						arrayCalculated;			
		private int								nCurrentID;					
		/// <summary>
		/// The counter is shared by every instance and only the parameterless constructor advances
		/// it, so IDs start at 1 and go up by one per such construction.
		/// </summary>
		private static int						nPatternID = 0;				

	/// <summary>
	/// 	Constructor for the pattern object.
	/// </summary>
	public NNPattern()
	{
		arrayInput = new ArrayList();
		arrayOutput = new ArrayList();
		arrayCalculated = new ArrayList();

		// Increment before copying, so the first pattern gets ID 1 and an ID of 0 means this
		// constructor was not run.
		nPatternID++;
		nCurrentID = nPatternID;
	}

	/// <summary>
	/// 	Constructor for the pattern object.
	/// </summary>
	/// <param name="arrayInput">vector input data to the nodes</param>
	/// <param name="arrayOutput">vector output data to the nodes</param>
	public NNPattern(ArrayList arrayInput, ArrayList arrayOutput)
	{
		// The lists are stored as given, not copied, so later changes by the caller show through
		// this pattern. This constructor leaves arrayCalculated null and the ID at 0, and does not
		// touch the shared counter.
		this.arrayInput = arrayInput;
		this.arrayOutput = arrayOutput;
	}

	/// <summary>
	/// 	Returns the pattern vector input stored within
	/// </summary>
	public ArrayList ArrayInput
	{
		get{ return arrayInput; }
	}

	/// <summary>
	/// Returns the pattern vector array of output desired results.
	/// </summary>
	public ArrayList ArrayOutputDesired
	{
		get{ return arrayOutput; }
	}

	/// <summary>
	/// 	Stores the array calculated by neural net after running. 
	/// </summary>
	public ArrayList ArrayCalculated
	{
		get{ return arrayCalculated; }
		set{ arrayCalculated = value; }
	}

	/// <summary>
	/// Unique pattern identification number.
	/// </summary>
	public int PatternID
	{
		get{ return nCurrentID;}
	}

	/// <summary>
	/// 	Method to be implemented saving a record of this pattern.
	/// </summary>
	public virtual void Save()
	{
	}

	/// <summary>
	/// 	Method to load a record of this pattern.
	/// </summary>
	public virtual void Load()
	{
	}

	/// <summary>
	/// 	Method to copy the input of the pattern, output and calculated data.
	/// </summary>
	/// <param name="pattern">The pattern to copy from</param>
	public void Copy(NNPattern pattern)
	{
		// Clone gives new lists that share their elements, so changes to the source lists after
		// this call do not reach this pattern.
		arrayInput = (ArrayList)pattern.ArrayInput.Clone();
		arrayOutput = (ArrayList)pattern.ArrayOutputDesired.Clone();
		arrayCalculated = pattern.arrayCalculated == null ? null : (ArrayList)pattern.arrayCalculated.Clone();

		// The copy takes the pattern's ID; the shared counter is left as it is.
		nCurrentID = pattern.PatternID;
	}

	/// <summary>
	/// 	Sets a value for a specific data input a ssociated with a single NN
	/// 	Node.
	/// </summary>
	/// <param name="nIndex">The index number to be associated with the PE Node</param>
	/// <param name="dValue">the value of the input, double, floating point</param>
	public void SetInValue(int nIndex, double dValue)
	{
		// The index must already exist in the list; the ArrayList indexer does not grow it.
		arrayInput[nIndex] = dValue;
	}

	/// <summary>
	/// 	Sets a desired value or output for a specific NN node, by index number
	/// </summary>
	/// <param name="nIndex">the index number of the node</param>
	/// <param name="dValue">The desired value of the node output</param>
	public void SetOutValue(int nIndex, double dValue)
	{
		arrayOutput[nIndex] = dValue;
	}

	/// <summary>
	/// 	Returns the input value for a specific connection.
	/// </summary>
	/// <param name="nIndex">the connection index number</param>
	/// <returns>returns a double floating point value</returns>
	public double InputValue(int nIndex)
	{
		return Convert.ToDouble(arrayInput[nIndex]);
	}

	/// <summary>
	/// 	Returns the desired output value.
	/// </summary>
	/// <param name="nIndex">the output index number</param>
	/// <returns>the desired output value</returns>
	public double OutputValue(int nIndex)
	{
		return Convert.ToDouble(arrayOutput[nIndex]);
	}

	/// <summary>
	/// Returns the size of the input array.
	/// </summary>
	/// <returns>the number of inputs</returns>
	public int InputSize()
	{
		return arrayInput.Count;
	}

	/// <summary>
	/// Returns the output size of the pattern.
	/// </summary>
	/// <returns>the number of outputs</returns>
	public int OutputSize()
	{
		return arrayOutput.Count;
	}

	}
}
