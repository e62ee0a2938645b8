using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace CStock
{
	/// <summary>
	/// Interface declaration for OptimizationResult.
	/// It very important that only doubles are serialized,
	/// because ArrayList and List<> is not serialized!!!
	/// </summary>
	public interface IOptimizationResult
	{
		#region IOptimizationResult Member

		/// <summary>
		/// Thresholds is the serialized copy of ThresholdCollection.
		/// </summary>
		double[] Thresholds
		{
			get;set;
		}
		
		/// <summary>
		/// ThresholdCollection is the working list and is not serialized.
		/// </summary>
		ArrayList ThresholdCollection
		{
			get;set;
		}
		
		double Performance
		{
			get;set;
		}

		double PerformanceRelative
		{
			get;set;
		}

		
		/// <summary>
		/// PerformancePerYear is the serialized copy of PerformancePerYearList.
		/// </summary>
		double[] PerformancePerYear
		{
			get;set;
		}
		
		
		double PerformancePerYearAverage
		{
			get;set;
		}
		
		/// <summary>
		/// PerformancePerYearList is the working list and is not serialized.
		/// </summary>
		IList<double> PerformancePerYearList
		{
			get;set;
		}
		
		#endregion
	}
}
