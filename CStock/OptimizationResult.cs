using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace CStock
{
	/// <summary>
	/// This class stores the results after optimization.
	/// Only needed parameters are stored.
	/// </summary>
	public class OptimizationResult : IOptimizationResult
	{		
		/// <summary>
		/// Thresholds stay in an untyped ArrayList. Every element must be a boxed double, or the
		/// Thresholds getter throws InvalidCastException.
		/// </summary>
		ArrayList thresholdCollection;
		double performancePerYearAverage;
		double performancePerYear_Relative;

		double performanceRelative;
		double performance;
		IList<double> performancePerYearList;
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public OptimizationResult()
		{
			// Both lists are created here so that the array getters return empty arrays, not null,
			// for a fresh result.
			thresholdCollection = new ArrayList();
			performancePerYearList = new List<double>();
		}

		#region "Properties"
		

		/// <summary>
		/// Holds the differnet thresholds in an array 
		/// </summary>
		public double[] Thresholds
		{
			// The getter builds a new array on each call, so writing into the returned array does
			// not change the stored thresholds.
			get { return (double[])thresholdCollection.ToArray(typeof(double)); }
			// The setter is empty so that XmlSerializer still writes this property. Values read
			// back from XML are dropped, so the collection stays as it was.
			set {}
		}
		
		/// <summary>
		/// Only needed for serialisation/persistance
		/// </summary>
		public double[] PerformancePerYear
		{
			get	
			{
				// The list must be a List<double>. If PerformancePerYearList is set to another
				// IList<double> type or to null, this cast gives null and ToArray throws.
				List<double> list = performancePerYearList as List<double>;
				return list.ToArray();
			}
			// The setter is empty so that XmlSerializer still writes this property. Deserialized
			// yearly figures are not stored.
			set {}
		}

		/// <summary>
		/// List of performance complex calculations
		/// e.g. Each year performance
		/// </summary>
		[XmlIgnore()]
		public IList<double> PerformancePerYearList
		{
			// This returns the live list, so callers add yearly figures directly to the stored
			// data.
			get{return performancePerYearList;}
			set{performancePerYearList = value;}
		}
		
		/// <summary>
		/// Holds the different thresholds in an ArrayList 
		/// </summary>
		[XmlIgnore()]
		public ArrayList ThresholdCollection
		{
			// This returns the live ArrayList. Adding a value that is not a double makes the
			// Thresholds getter throw.
			get{return thresholdCollection;}
			set{thresholdCollection = value;}
		}
		
		public double Performance
		{
			get{return performance;}
			set{performance = value;}
		}

		/// <summary>
		/// Performance relative to the profil performance.
		/// </summary>
		public double PerformanceRelative
		{
			get{return performanceRelative;}
			set{performanceRelative = value;}
		}
		
		public double PerformancePerYearAverage
		{
			get{return performancePerYearAverage;}
			set{performancePerYearAverage = value;}
		}
		
		public double PerformancePerYear_Relative
		{
			get{return performancePerYear_Relative;}
			set{performancePerYear_Relative = value;}
		}

		#endregion
	}
}
