/*
 * Tree-view node whose Tag carries a TreeNodeInfo. The Tag's BaseType decides how the node
 * resolves its enclosing portfolio and share nodes, which callers store with SetParentTreeNodes
 * after building the node.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using CUtil;
using CStock;

namespace EForms
{
	/// <summary>
	/// Summary description for TreeNodeStock.
	/// </summary>
	public class TreeNodeStock : TreeNode,ITreeNode,ISerializable
	{
		ITreeNode portfolioTreeNode;
		ITreeNode shareTreeNode;

	#region Constructors

		private TreeNodeStock()
		{
		}

		private TreeNodeStock(string nodeName):base(nodeName)
		{
		}

		public TreeNodeStock(string nodeName, TreeNodeInfo myTreeNodeInfo):this(nodeName)
		{
			this.Tag=myTreeNodeInfo;
		}
 #endregion
	#region Serialization

		private TreeNodeStock(SerializationInfo info,
			StreamingContext context)
		{
			Text=info.GetString("text");
			Tag=info.GetValue("tag",typeof(TreeNodeStock));
		}

		public void SerializationData(SerializationInfo info,
			StreamingContext context)

		{
			info.AddValue("text",this.Text);
			info.AddValue("tag",this.Tag);

		}
 #endregion
	#region Properties
		/// <summary>
		/// Yields null when Tag is not a TreeNodeInfo, so TreeNodeBase and PortfolioOrDataItem then
		/// throw a NullReferenceException.
		/// </summary>
		public ITreeNodeInfo TreeNodeInfo
		{
			get
			{
				return this.Tag as TreeNodeInfo;
			}
		}

		public string TreeNodeBase
		{
			get
			{
				ITreeNodeInfo myTreeNodeInfo=this.TreeNodeInfo;
				return myTreeNodeInfo.BaseType;
			}
		}

		public object PortfolioOrDataItem
		{
			get
			{
				ITreeNodeInfo myTreeNodeInfo=this.TreeNodeInfo;
				return myTreeNodeInfo.PortfolioOrDataItem;
			}
		}

		/// <summary>
		/// A Portfolio node answers itself; Share and Parameter nodes answer the node stored by
		/// SetParentTreeNodes, which is null until that has been called; any other base type
		/// throws.
		/// </summary>
		public ITreeNode PortfolioTreeNode
		{
			get
			{
				ITreeNodeInfo myTreeNodeInfo=this.TreeNodeInfo;
				
				switch(this.TreeNodeBase)
				{
					case EForms.TreeNodeInfo.PORTFOLIO:
						return this;
					case EForms.TreeNodeInfo.SHARE:
					case EForms.TreeNodeInfo.PARAMETER:
						return this.portfolioTreeNode;
				}
				throw new Exception("TreeNodeStock-TreeNodePortfolio-Unknown TreeNode Type");
			}
		}

		/// <summary>
		/// Works like PortfolioTreeNode one level down: a Portfolio node has no share, a Share node
		/// is its own share, and a Parameter node returns the stored share node.
		/// </summary>
		public ITreeNode ShareTreeNode
		{
			get
			{
				ITreeNodeInfo myTreeNodeInfo=this.TreeNodeInfo;
				
				switch(this.TreeNodeBase)
				{
					case EForms.TreeNodeInfo.PORTFOLIO:
						return null;
					case EForms.TreeNodeInfo.SHARE:
						return this;
					case EForms.TreeNodeInfo.PARAMETER:
						return this.shareTreeNode;
				}
				throw new Exception("TreeNodeStock-TreeNodePortfolio-Unknown TreeNode Type");
			}
		}
		

	#endregion
	#region Utility
		/// <summary>
		/// Both arguments are cast to TreeNodeStock, so another ITreeNode implementation throws
		/// InvalidCastException, while null passes and is stored as null.
		/// </summary>
		public void SetParentTreeNodes(ITreeNode portfolioTreeNode,ITreeNode shareTreeNode)
		{
			this.portfolioTreeNode=(TreeNodeStock)portfolioTreeNode;
			this.shareTreeNode=(TreeNodeStock)shareTreeNode;
		}
	#endregion
	}
}
