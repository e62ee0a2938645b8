namespace CUtil
{
	/// <summary>
	/// Objects which can be written to and read from xml files
	/// </summary>
	public interface IXMLSerializable
	{
		string Name { get; }
		string ID { get; set; }
		bool Serialize();
		/// <summary>
		/// One overload fills the object passed by reference and reports success. The other returns
		/// the result.
		/// </summary>
		bool DeSerialize(ref object iser);
		bool ResetPathFromConfiguration();
		object DeSerialize();
		string FileName { get; }
		string Path { get; }
		bool Exists();
		bool RemoveAllInstances();
	}
}
