using System;
using CUtil;

namespace CStock
{
		/// <summary>
		/// Contains land and world news.
		/// </summary>
		public interface INews : IStockObjectBase, IXMLSerializable
		{
			#region ---Public---
			#region ---Properties---
			
			/// <summary>
			/// Date of the news.
			/// </summary>
			DateTime Date {get; set;}
			
			/// <summary>
			/// ID for asset this news possibly belong to. 
			/// Empty if this is no news about a specific assets.
			/// CrossReferrence quote.AssetID
			/// </summary>
			string AssetID {get; set;}
			
			/// <summary>
			/// Increase or decrease in per cent of two percent
			/// </summary>
			double YieldChange {get; set;} 
			
			
			/// <summary>
			/// Increase or decrease in per cent of industrie average.
			/// Used for stocks
			/// </summary>
			double EarningChange {get; set;} 
			
			
			/// <summary>
			/// News: normal message characters.
			/// </summary>
			string NewsText {get; set;}
			#endregion
			#endregion
		}
}
