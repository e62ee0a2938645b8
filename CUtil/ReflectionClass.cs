using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace CUtil
{
	/// <summary>
	/// Finds assemblies and types and creates objects of a class given by name.
	/// </summary>
	public class ReflectionClass
	{
		/// <summary>
		/// Creates an object of the class with the given name (short or full name) from the
		/// assembly, through its constructor without parameters; null if there is none.
		/// </summary>
		public static object CreateInstanceOfClassFromAssembly(Assembly assembly, string className)
		{
			try
			{
				if (assembly == null || String.IsNullOrEmpty(className))
					return null;
				Type type = assembly.GetType(className, false);
				if (type == null)
				{
					foreach (Type t in GetAvailableTypes(assembly))
					{
						if (t.Name == className)
						{
							type = t;
							break;
						}
					}
				}
				if (type == null)
				{
					Debug.WriteLine("Class not found in assembly: " + className);
					return null;
				}
				return Activator.CreateInstance(type);
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error creating instance of class " + className, ex.Message);
				return null;
			}
		}

		/// <summary>
		/// The types of an assembly; those that cannot be loaded are left out.
		/// </summary>
		public static Type[] GetAvailableTypes(Assembly assembly)
		{
			if (assembly == null)
				return new Type[0];
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException ex)
			{
				return Array.FindAll(ex.Types, delegate(Type t) { return t != null; });
			}
		}

		/// <summary>
		/// Finds the assembly with the given name: among the loaded assemblies first, else loaded
		/// from the given directory (name with or without ".dll"/".exe").
		/// </summary>
		public static Assembly FindAssembly(string path, string name)
		{
			try
			{
				if (String.IsNullOrEmpty(name))
					return null;
				string simpleName = name;
				if (simpleName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || simpleName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
					simpleName = simpleName.Substring(0, simpleName.Length - 4);

				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (String.Equals(a.GetName().Name, simpleName, StringComparison.OrdinalIgnoreCase))
						return a;
				}

				string[] candidates = new string[] { name, simpleName + ".dll", simpleName + ".exe" };
				foreach (string candidate in candidates)
				{
					string file = String.IsNullOrEmpty(path) ? candidate : path + "\\" + candidate;
					if (File.Exists(file))
						return Assembly.LoadFrom(file);
				}
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error loading assembly " + name, ex.Message);
			}
			return null;
		}
	}
}
