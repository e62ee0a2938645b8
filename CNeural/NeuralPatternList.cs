using System;
using System.Collections;
using System.Xml;
using System.Diagnostics;
using System.Globalization;

namespace CNeural
{
	
	/// <summary>
	/// Collection of neural patterns.
	/// </summary>
	[System.Serializable]
	public class NeuralPatternList : ArrayList
	{
		/// <summary>
		/// gets or sets a certain element of the collection
		/// </summary>
		public new INeuralPattern this[int index]	// [ ] - Operator
		{
			get
			{
				// An element that is not an INeuralPattern reads back as null, because the base
				// ArrayList still accepts any object.
				return( base[index] as INeuralPattern );
			}
		
			set
			{
				base[index]=value;
			}
		}
		
		/// <summary>
		/// Adds an object of the type INeuralPattern to the collection.
		/// </summary>
		/// <param name="pattern"> The object that shall be added</param>
		public void Add(INeuralPattern pattern)
		{
			base.Add(pattern);
		}

		/// <summary>
		/// Loads the patterns from an xml-file.
		/// </summary>
		/// <param name="filename">The filename of the xml-file</param>
		/// <returns>NeuralPatternList, or null when the file cannot be read</returns>
		public static NeuralPatternList Load(string filename)
		{
			XmlTextReader reader = new XmlTextReader(filename);
			// No resolver is set on reader or document, so external entities and DTDs are not
			// fetched.
			reader.XmlResolver = null;
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			int NumberOfPatterns = 0;
			int NumberOfInputs = 0;
			int NumberOfOutputs = 0;
			
			NeuralPatternList PatternList = new NeuralPatternList();
			INeuralPattern Pattern;
			
			try
			{
				document.Load(reader);
				// The number, inputs and outputs attributes must be present and numeric, but their
				// values are not checked against what is read.
				NumberOfPatterns = int.Parse(document.DocumentElement.Attributes["number"].Value);
				NumberOfInputs = int.Parse(document.DocumentElement.Attributes["inputs"].Value);
				NumberOfOutputs = int.Parse(document.DocumentElement.Attributes["outputs"].Value);

				// loop over all patterns
				foreach(XmlNode PatternNode in document.DocumentElement.ChildNodes)
				{
					// Every child of the root is read as a pattern with input and output elements
					// whose child nodes are numeric text; anything else throws.
					ArrayList inputs = new ArrayList();
					
					// loop over all inputs
					foreach (XmlNode input in PatternNode["input"].ChildNodes)
						inputs.Add(double.Parse(input.Value, CultureInfo.InvariantCulture));

					// loop over all outputs
					ArrayList outputs = new ArrayList();
					foreach (XmlNode output in PatternNode["output"].ChildNodes)
						outputs.Add(double.Parse(output.Value, CultureInfo.InvariantCulture));
				
					// create a new pattern
					Pattern = new NeuralPattern((double[])inputs.ToArray(typeof(double)), (double[])outputs.ToArray(typeof(double)));
					// ...and add it to the list
					PatternList.Add(Pattern);
				}
			}
				
			catch(Exception e)
			{
				// Any failure is logged and gives null, so a bad file never passes for a partial or
				// empty list.
				Debug.WriteLine(e.Message);
				PatternList = null;
			}
			
			// close!
			reader.Close();

			return(PatternList);
		}
	}
}
