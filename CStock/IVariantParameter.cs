namespace CStock
{
	/// <summary>
	/// Named parameter shown in a dynamically built view, ordered by Index.
	/// </summary>
	public interface IVariantParameter
	{
        string Name { get; set; }	        // Name of variant parameter
        string Display { get; set; }		// Name displayed in dynamically build view (treeviewVariantParameters)
        string AlternativName { get; set; }	// alternativ name for name
        int Index { get; set; }		        // display position
        object Value { get; set; }	        // Value of variant parameter (for example 0.1, or 25, ...)
        /// <summary>
        /// Type descriptor of Value, kept as object.
        /// </summary>
        object ValueType { get; set; }
    }
}
