/*
 * Stores a named set of chart lines as an XML file in the configured profile directory, and finds
 * profiles by name or picks a default. GetProfileDir creates the directory on demand, and the
 * static lookups list its file names without extensions. Loading works by setting an ID on a new
 * Profile and deserializing through a ref object. CheckProfile uses these lookups to point a data
 * item at an existing profile, falling back to the default.
 */
using System;
using System.Collections.Generic;
using CUtil;
using System.Xml.Serialization;
using System.Diagnostics;
using System.IO;

namespace CStock
{
    [Serializable()]
    public class Profile : StockObjectBase, IProfile, ICloneable
    {
        protected IList<ChartLine> chartLine;
        /// <summary>
        /// Only the chart lines are copied, and the same ChartLine objects are shared with the
        /// source. The clone keeps the constructor's default ID rather than this profile's ID.
        /// </summary>
        public override object Clone()
        {
            IProfile profileOut = new Profile();

            for (int i = 0; i < chartLine.Count; i++)
            {
                profileOut.ChartLine.Add(chartLine[i]);
            }

            return profileOut;
        }

        public Profile()
        {
            this.ResetPathFromConfiguration();
            this.chartLine = new List<ChartLine>();

            // ID and file name derive from the same value, the file name adding ".xml".
            this.iD = TradeSystemFiles.Normal.ToString();
            this.fileName = TradeSystemFiles.Normal.ToString() + ".xml";
        }

        public override bool Serialize()
        {
            this.ResetPathFromConfiguration();
            return base.Serialize();
        }

        public override bool ResetPathFromConfiguration()
        {
            ProgramContext pc = ProgramContext.Instance;

            Debug.Assert(pc != null);
            if (pc != null)
                this.path = pc.Configuration.Directories.ProfilePath;
           return true;
        }

        /// <summary>
        /// Not written to XML itself; ChartLines below is the serialized form of the same list.
        /// </summary>
        [XmlIgnore()]
        public IList<ChartLine> ChartLine
        {
            get
            {
                return this.chartLine;
            }
            set
            {
                this.chartLine = value;
            }
        }

        public ChartLine[] ChartLines
        {
            get
            {
                // Gives null both when the list is empty and when ChartLine was set to an IList
                // that is not a List<ChartLine>.
                List<ChartLine> cl = this.chartLine as List<ChartLine>;
                if (cl != null && cl.Count > 0)
                {
                    return cl.ToArray();
                }
                return null;
            }
            set
            {
                ChartLine[] b = value;
                // A null array leaves an empty list, never a null one.
                this.chartLine = new List<ChartLine>();
                if (b != null)
                {
                    for (int i = 0; i < b.GetLength(0); i++)
                    {
                        chartLine.Add(b[i]);
                    }
                }
            }
        }

        public static bool CheckProfile(IDataItem di)
        {
            IList<string> profileNames = Profile.GetProfiles();
            // A profile counts as existing when any file in the profile directory has its name
            // without extension.
            if (profileNames.Contains(di.ProfileName))
            {
                return true;
            }

            IProfile p = Profile.GetProfileDefault();
            if (p != null)
            {
                // Otherwise the item is switched to the default profile and its parent portfolio
                // is saved, so Parent must already be set.
                di.ProfileName = p.ID;
                di.Parent.Serialize();
                return true;
            }
            return false;
        }

        public static IProfile GetProfileByName(string myName)
        {
            // Called for its side effect of creating the profile directory if it is missing.
            string myDir = Profile.GetProfileDir();
            IProfile p = new Profile();
            p.ID = myName;
            Object obj = p as Object;
            p.DeSerialize(ref obj);
            return obj as IProfile;
        }

		public static IList<string> GetProfiles()
		{
			string myDir = Profile.GetProfileDir();
			IList<string> result = new List<string>();
			// Takes every file in the directory, not only XML files.
			string[] files = Directory.GetFiles(myDir);
			for (int i = 0; i < files.GetLength(0); i++)
			{
				string newFile = IOUtil.ExtractNameWithoutExtensionFromFileName(files[i]);
                result.Add(newFile);
			}
            return result;
		}

        private static string GetProfileDir()
        {
            ProgramContext pc = ProgramContext.Instance;
            Debug.Assert(pc != null);
            string myDir = pc.Configuration.Directories.ProfilePath;
            Debug.Assert(!String.IsNullOrEmpty(myDir));
            if (!String.IsNullOrEmpty(myDir))
            {
                if (!Directory.Exists(myDir))
                {
                    Directory.CreateDirectory(myDir);
                }
                return myDir;
            }
            return String.Empty;
        }

        public static IProfile GetProfileDefault()
        {
            string myDir = Profile.GetProfileDir();
            IList<string> result = new List<string>();
            string[] files = Directory.GetFiles(myDir);
            string fileResult = string.Empty;
            // Search order: an exact "Default" wins and stops the loop; otherwise the first name
            // containing "Default" is used. For example, files Alpha and MyDefault give MyDefault.
            for (int i = 0; i < files.GetLength(0); i++)
            {
                string name = IOUtil.ExtractNameWithoutExtensionFromFileName(files[i]);
                if (name == "Default")
                {
                    fileResult = name;
                    break;
                }
                if (fileResult.Length == 0 && name.Contains("Default"))
                    fileResult = name;
            }
            // With no match the first file is used; with an empty directory a new "Default"
            // profile is written first so the load below finds a file.
            if (string.IsNullOrEmpty(fileResult))
                if (files.GetLength(0) > 0)
                {
                    fileResult = IOUtil.ExtractNameWithoutExtensionFromFileName(files[0]);
                }
                else
                {
                    fileResult = "Default";
                    IProfile pDefault = new Profile();
                    pDefault.ID = fileResult;
                    pDefault.Serialize();
                }

            IProfile p = new Profile();
            p.ID = fileResult;
            Object obj = p as Object;
            p.DeSerialize(ref obj);
            return obj as IProfile;
        }
    }
}
