using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace CUtil
{
	/// <summary>
	/// Base of every stored object: the object is written with the XmlSerializer to the file
	/// &lt;Path&gt;\&lt;ID&gt;.xml and read back from there. The folder is created where it is missing.
	/// Not abstract: View.menuXMLGet_Click creates plain instances.
	/// </summary>
	public class XMLSerializable : IXMLSerializable
	{
		/// <summary>
		/// ID of the object; also the name of its file
		/// </summary>
		protected string iD;
		/// <summary>
		/// Folder of the object's file
		/// </summary>
		protected string path;
		/// <summary>
		/// File name (ID + ".xml") as set by derived classes
		/// </summary>
		protected string fileName;

		/// <summary>
		/// Raised by RaiseObjectChangedEvent when a property of the object changed
		/// </summary>
		public event ObjectChangedEvent ObjectChanged;

		/// <summary>
		/// Creates the object
		/// </summary>
		public XMLSerializable()
		{
		}

		#region properties

		/// <summary>
		/// ID of the object; the object is stored as &lt;Path&gt;\&lt;ID&gt;.xml
		/// </summary>
		public virtual string ID
		{
			get { return this.iD; }
			set { this.iD = value; }
		}

		/// <summary>
		/// Name of the object: the same as its ID (renaming the object renames its file)
		/// </summary>
		[XmlIgnore]
		public virtual string Name
		{
			get { return this.ID; }
			set { this.ID = value; }
		}

		/// <summary>
		/// Name of the file (ID + ".xml")
		/// </summary>
		public virtual string FileName
		{
			get { return this.ID + ".xml"; }
		}

		/// <summary>
		/// Folder of the file
		/// </summary>
		public virtual string Path
		{
			get { return this.path; }
		}

		#endregion

		#region serialization

		/// <summary>
		/// The base knows no configuration: it keeps its path. Derived classes set the path from
		/// the program's configuration.
		/// </summary>
		public virtual bool ResetPathFromConfiguration()
		{
			return true;
		}

		/// <summary>
		/// Writes the object to &lt;Path&gt;\&lt;ID&gt;.xml, creating the folder where it is missing.
		/// </summary>
		public virtual bool Serialize()
		{
			try
			{
				Debug.Assert(!String.IsNullOrEmpty(this.ID), "Please set the ID of the object " + this.GetType().ToString() + " before serializing");
				string dir = this.Path;
				if (!String.IsNullOrEmpty(dir) && !Directory.Exists(dir))
					Directory.CreateDirectory(dir);

				// Written to memory first, so a failing serialization leaves an existing file as it
				// was.
				XmlSerializer serializer = new XmlSerializer(this.GetType());
				using (MemoryStream ms = new MemoryStream())
				{
					serializer.Serialize(ms, this);
					File.WriteAllBytes(CombinePath(dir, this.FileName), ms.ToArray());
				}
				return true;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error serializing " + this.GetType().ToString() + " " + this.iD, ExceptionText(ex));
				return false;
			}
		}

		/// <summary>
		/// Reads the object stored under &lt;Path&gt;\&lt;ID&gt;.xml into a new object and returns it;
		/// null if there is none.
		/// </summary>
		public virtual object DeSerialize()
		{
			object obj = null;
			if (this.DeSerialize(ref obj))
				return obj;
			return null;
		}

		/// <summary>
		/// Reads the object stored under &lt;Path&gt;\&lt;ID&gt;.xml into obj (a new object of the type
		/// of obj, or of this object's type where obj is null). False if there is no such file or
		/// it cannot be read.
		/// </summary>
		public virtual bool DeSerialize(ref object obj)
		{
			Type type = obj != null ? obj.GetType() : this.GetType();
			string file = CombinePath(this.Path, this.FileName);
			if (!File.Exists(file))
				return false;
			object result;
			if (!ReadFile(type, file, out result))
				return false;
			obj = result;
			SetPathIfEmpty(obj, this.Path);
			return true;
		}

		/// <summary>
		/// True if the file of the object exists
		/// </summary>
		public virtual bool Exists()
		{
			return File.Exists(CombinePath(this.Path, this.FileName));
		}

		/// <summary>
		/// Removes the files of all objects stored in the object's folder
		/// </summary>
		public virtual bool RemoveAllInstances()
		{
			return RemoveAllXML(this.Path);
		}

		/// <summary>
		/// Raises ObjectChanged with this object as sender; the arguments name the changed object,
		/// the property and its old and new value.
		/// </summary>
		public virtual void RaiseObjectChangedEvent(object sender, string property, object oldValue, object newValue)
		{
			ObjectChangedEvent handler = this.ObjectChanged;
			if (handler != null)
				handler(this, new ObjectChangedEventArgs(sender, property, oldValue, newValue));
		}

		#endregion

		#region static

		/// <summary>
		/// Reads &lt;path&gt;\&lt;id&gt;.xml into obj (a new object of the type of obj). False if the file is
		/// missing or cannot be read.
		/// </summary>
		protected static bool DeSerializeStatic(ref object obj, string myPath, string id)
		{
			Debug.Assert(obj != null, "Give an object of the type to read");
			if (obj == null)
				return false;
			string file = CombinePath(myPath, id + ".xml");
			if (!File.Exists(file))
				return false;
			object result;
			if (!ReadFile(obj.GetType(), file, out result))
				return false;
			obj = result;
			SetPathIfEmpty(obj, myPath);
			return true;
		}

		/// <summary>
		/// Reads the file into obj: obj gives the type and is replaced by the object read.
		/// </summary>
		public static bool DeSerializeObject(ref object obj, string file)
		{
			Debug.Assert(obj != null, "Give an object of the type to read");
			if (obj == null)
				return false;
			if (!File.Exists(file))
			{
				Debug.WriteLine("File to deserialize does not exist: " + file);
				return false;
			}
			object result;
			if (!ReadFile(obj.GetType(), file, out result))
				return false;
			obj = result;
			return true;
		}

		/// <summary>
		/// Reads the stream into obj: obj gives the type and is replaced by the object read. The
		/// stream is left open.
		/// </summary>
		public static bool DeSerializeObject(ref object obj, Stream stream)
		{
			try
			{
				Debug.Assert(obj != null, "Give an object of the type to read");
				if (obj == null || stream == null)
					return false;
				XmlSerializer serializer = new XmlSerializer(obj.GetType());
				object result = serializer.Deserialize(stream);
				if (result == null)
					return false;
				obj = result;
				return true;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error deserializing " + obj.GetType().ToString(), ExceptionText(ex));
				return false;
			}
		}

		/// <summary>
		/// Writes obj to the stream. The stream is left open.
		/// </summary>
		public static bool SerializeObject(object obj, Stream stream)
		{
			try
			{
				if (obj == null || stream == null)
					return false;
				XmlSerializer serializer = new XmlSerializer(obj.GetType());
				serializer.Serialize(stream, obj);
				stream.Flush();
				return true;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error serializing " + obj.GetType().ToString(), ExceptionText(ex));
				return false;
			}
		}

		/// <summary>
		/// Removes all files and subfolders in the folder (the folder itself stays). True if the
		/// folder is empty afterwards or did not exist.
		/// </summary>
		public static bool RemoveAllData(string myPath)
		{
			return RemoveFiles(myPath, "*", true, "Error removing data in ");
		}

		/// <summary>
		/// Removes all XML files in the folder. True if none is left or the folder did not exist.
		/// </summary>
		public static bool RemoveAllXML(string myPath)
		{
			return RemoveFiles(myPath, "*.xml", false, "Error removing XML files in ");
		}

		/// <summary>
		/// Removes the files of the folder matching the pattern, and with subfolders its
		/// subfolders. True if they are gone or the folder did not exist.
		/// </summary>
		private static bool RemoveFiles(string myPath, string pattern, bool subfolders, string error)
		{
			if (!IsRemovablePath(myPath))
				return false;
			try
			{
				if (!Directory.Exists(myPath))
					return true;
				DirectoryInfo di = new DirectoryInfo(myPath);
				foreach (FileInfo fi in di.GetFiles(pattern))
					fi.Delete();
				if (subfolders)
					foreach (DirectoryInfo sub in di.GetDirectories())
						sub.Delete(true);
				return true;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, error + myPath, ex.Message);
				return false;
			}
		}

		#endregion

		#region helpers

		private static bool ReadFile(Type type, string file, out object result)
		{
			result = null;
			try
			{
				XmlSerializer serializer = new XmlSerializer(type);
				using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					result = serializer.Deserialize(fs);
				}
				return result != null;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error deserializing " + file, ExceptionText(ex));
				return false;
			}
		}

		private static string CombinePath(string myPath, string file)
		{
			if (String.IsNullOrEmpty(myPath))
				return file;
			return myPath + "\\" + file;
		}

		private static void SetPathIfEmpty(object obj, string myPath)
		{
			XMLSerializable ser = obj as XMLSerializable;
			if (ser != null && String.IsNullOrEmpty(ser.path))
				ser.path = myPath;
		}

		/// <summary>
		/// Refuses an empty path and the root of a drive or file system.
		/// </summary>
		private static bool IsRemovablePath(string myPath)
		{
			Debug.Assert(!String.IsNullOrEmpty(myPath), "No path given to remove the data from");
			if (String.IsNullOrEmpty(myPath))
				return false;
			string trimmed = myPath.TrimEnd('\\', '/');
			if (trimmed.Length == 0 || (trimmed.Length == 2 && trimmed[1] == ':'))
			{
				Debug.Assert(false, "Refusing to remove the data of a root folder: " + myPath);
				return false;
			}
			return true;
		}

		private static string ExceptionText(Exception ex)
		{
			string text = ex.Message;
			Exception inner = ex.InnerException;
			while (inner != null)
			{
				text += "; " + inner.Message;
				inner = inner.InnerException;
			}
			return text;
		}

		#endregion
	}
}
