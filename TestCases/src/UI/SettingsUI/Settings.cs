using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using CUtil ;
using CStock ;
using System.ComponentModel;

namespace TestCases.UI.SettingsUI
{
	/// <summary>
	/// Summary description for Settings.
	/// </summary>
	[System.Serializable]
	
	public class Settings : ICloneable
	{
		public Settings()
		{
		}


		//do not use MyProp as variable name!!
		private DriveTypes anchorStyles ;
		/// <summary>
		/// Each setter below that writes to the console does so on every assignment, including the
		/// ones made by Clone.
		/// </summary>
		[Description("Color")]
		[Category("Extended\\Color")]
		public Color Color
		{ 
			get { return color; }
			set { color = value; }
		}
		private Color color;

		[Category("Extended\\Flags Enum")]
		[Description("Flags Enum")]
		public Keys Keys
		{ 
			get { return keys; }
			set { keys = value; }
		}
		private Keys keys;

		[Description("Flags Enum")]
		[Category("Extended\\Flags Enum")]
		public DriveTypes AnchorStyles
		{ 
			get { return anchorStyles; }
			set 
			{ 
				anchorStyles = value; 
				Console.Write("anchorStyles has changed");
			}
		}
		/// <summary>
		/// This function is called whenever the property (any value)is changed.<BR/>
		/// Use <c>newValue</c> to get the current selected value.<BR/>
		/// Return <c>string.Empty</c> when the changed value is valid or otherwise an errormessage.<BR/>
		/// Return <c>null</c> if you don't want to change the value.<BR/>
		/// This function <b>must</b> have the same name as get/set plus Validating.<BR/>
		/// <b>Note:</b><BR/>
		/// By preseeing Cancel in the PropertyGrid the old value will be set again - no matter if indide this function
		/// null,string.Empty or any other value is returned.
		/// </summary>
		/// <param name="newValue"></param>
		/// <returns></returns>
		public string AnchorStylesValidating(AnchorStyles newValue)
		{
			return string.Empty ;
		}

		[Description("String")]
		[Category("DataTypes\\String")]
		public string String
		{ 
			get { return s; }
			set 
			{ 
				s = value;
				Console.Write("string has changed");
			}
		}
		private string s = "";

		[Description("Boolean")]
		[Category("DataTypes\\Boolean")]
		public bool Boolean
		{ 
			get { return b; }
			set 
			{ 
				b = value; 
				Console.Write("boolean has changed");
			}
		}
		public string BooleanValidating(bool newValue)
		{
			return string.Empty ;
		}
		private  bool b = false;

		[Description("int")]
		[Category("DataTypes\\Int")]
		public int Int
		{ 
			get { return i; }
			set 
			{ 
				i = value;
				Console.Write("int has changed");
			}
		}
		/// <summary>
		/// Values above 12 are rejected with the message. 12 and below, negatives included, pass.
		/// </summary>
		public string IntValidating(int newValue)
		{
			if(newValue>12)
				return "Zahl zu gross";
			else
				return string.Empty ;
		}
		private int i=0 ;

		[Description("DateTime")]
		[Category("DataTypes\\DateTime")]
		public DateTime DateTime
		{ 
			get { return dt; }
			set 
			{ 
				dt = value;
				Console.Write("datetime has changed");
			}
		}
		public string DateTimeValidating(DateTime newValue)
		{
			return string.Empty ;
		}
		/// <summary>
		/// Defaults to the time of construction. Clone overwrites it with the source's value.
		/// </summary>
		private DateTime dt = DateTime.Now;

		[Description("Enum")]
		[Category("DataTypes\\Enum")]
		public DockStyle DockStyle
		{ 
			get { return uriPartial; }
			set { uriPartial = value; }
		}
		public string DockStyleValidating(DockStyle newValue)
		{
            // Every dock style except None passes, and None returns the message.
            return (newValue != DockStyle.None) ? "" : "None is not a valid item" ;
		}
		private DockStyle uriPartial;

		[Category("DataTypes\\Decimal")]
		[Description("Decimal")]
		public decimal Decimal
		{ 
			get { return dec; }
			set { dec = value; }
		}
		private decimal dec;

		/// <summary>
		/// Copies every public property by reflection through its getter and setter, so each public
		/// property needs a public setter. Setters that log write to the console during the copy.
		/// Value-type properties are copied, and the string is shared by reference.
		/// </summary>
		public object Clone() {
			Settings	newS = new Settings() ;
			System.Reflection.PropertyInfo[]	infos = newS.GetType().GetProperties() ;
			
			foreach (System.Reflection.PropertyInfo	info in infos ) {	// info.sets/gets (newS, property...)
				info.SetValue(newS,
					GetType().GetProperty(info.Name).GetValue(this, null),
					null	) ;
			}
			return newS ;
		}
	}


}
