/*
 * Parses a dotted node-description string into a node's type, portfolio name and data-item name,
 * and pairs it with the object the tree node stands for. Each constructor chains to the one before
 * it. The fields are first set to empty strings, then filled from the string, then the data object
 * is attached. Parse failures are reported through Debug.Assert instead of being thrown, and the
 * fields keep whatever was already set.
 */
using System;
using System.Diagnostics;
using CUtil;
using CStock;

using System.Runtime.CompilerServices;
namespace EForms
{
	/// <summary>
	/// Summary description for TreeNodeInfo.
	/// {TreeNodeInfo}:={Portfolio}|{Portfolio}."."{Share}"."{Parameter}
	/// i.e TreeNodeInfo:="SANBFFMM.Detail.ITXT"
	/// </summary>
	public class TreeNodeInfo :  ITreeNodeInfo
	{
		string baseType;
		string dataClassItemName;
		string portfolioName;
		object portfolioOrDataItem;

		#region Constants
		public const string PORTFOLIO="Portfolio";
		public const string SHARE="Share";
		public const string PARAMETER="Parameter";
		#endregion

		/// <summary>
		/// Gates the trace written by TreeNodeInfoToscreen; while false, parsing writes nothing.
		/// </summary>
		bool DEBUG=false;

	#region Constructors
	public TreeNodeInfo()
		{
			initTreeNodeInfo();
		}

		public TreeNodeInfo(string newNodeInfo):this()
		{
			initTreeNodeInfo(newNodeInfo);
		}

		public TreeNodeInfo(string newNodeInfo,object newNodeData):this(newNodeInfo)
		{
			initTreeNodeInfo(newNodeData);
		}
		#endregion
	#region Properties

		public string BaseType
		{
			get { return baseType; }
			set { baseType = value; }
		}

		public string DataItemName
		{
			get { return dataClassItemName; }
			set { dataClassItemName = value; }
		}

		public string PortfolioName
		{
			get { return portfolioName; }
			set { portfolioName = value; }
		}

		public object PortfolioOrDataItem
		{
			get { return portfolioOrDataItem; }
			set { portfolioOrDataItem = value; }
		}

		#endregion

		public override string ToString()
		{
			return "[Type="+BaseType+"Share="+DataItemName+"Portfolio="+PortfolioName+"]";
		}

		#region PrivateMainRoutines
		private void initTreeNodeInfo()
		{ 
			// Constructs empty or default Infoobject.

			BaseType="";
			DataItemName="";
			PortfolioName="";
		}
		

		private void initTreeNodeInfo(string newNodeInfo)
		{
			try
			{
				newNodeInfo=newNodeInfo.Trim();
				// With a limit of 3, any further dots stay in the last token: "P.D.X.Y" gives "P",
				// "D" and then "X.Y" as the base type.
				string[] tokens=newNodeInfo.Split(new Char[] { '.' },3);
				if(tokens.Length>3) throw new Exception("Error due to Number of Tokens of TreeNodeInfoString!");
				// The base type is always the last token; e.g. "Growth.Share" sets PortfolioName
				// "Growth" and BaseType "Share", leaving DataItemName empty.
				switch(tokens.Length)
				{
					case 1:
						BaseType=tokens[0];
						break;
					case 2:  
						PortfolioName=tokens[0];
						BaseType=tokens[1];
						break;
					case 3: 
						PortfolioName=tokens[0];
						DataItemName=tokens[1];
						BaseType=tokens[2];
						break;
					default:
						throw new Exception("Error due to Number of Tokens of TreeNodeInfoString!");
				}// end-switch
				TreeNodeInfoToscreen(newNodeInfo);
			}
			catch(Exception e)
			{
				// A null string makes Trim throw and lands here, so the fields keep their empty
				// defaults.
				Debug.Assert(false,"TreeNodeInfo-TreeNodeInfo(): "+"Error creating TreeNodeInfo["+newNodeInfo+"]"+e.Message);
			}
		}

		private void initTreeNodeInfo(Object newNodeData)
		{ 
			portfolioOrDataItem=newNodeData;
		}

		#endregion

		#region PrivateDebugRoutines
		private void TreeNodeInfoToscreen(string treeNodeInfo)
		{
			if(DEBUG) Debug.WriteLine("TreeNodeInfo-TreeNodeInfo(): ["+treeNodeInfo+"]"
				+"->"+this.ToString());
		}

		#endregion



	}
}
