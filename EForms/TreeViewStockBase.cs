/*
 * Tree view that lists each portfolio as a top-level node with one child node per data item, and
 * remembers the data item of the last selected share node. FillTreeFromProgramContext rebuilds the
 * whole tree through AddPortfolioNode, which fills a node's children through FillPortfolioNode
 * before adding it to the view. UpdatePortfolioNode refills one existing portfolio node by name.
 * Selection flows through OnAfterSelect into SetDataClass, which updates DataItem.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using CUtil;
using CStock;
namespace EForms
{
	/// <summary>
	/// Summary description for TreeViewStockBase.
	/// </summary>
	public class TreeViewStockBase : TreeView
	{
	#region Variables & Constructors
		
		/// <summary>
		/// Set only when a share node with a TreeNodeStock parent is selected; selecting a
		/// portfolio node leaves the previous value.
		/// </summary>
		private IDataItem dataItem;

		public TreeViewStockBase()
		{
		}
	#endregion
	#region properties
		public IDataItem DataItem
		{
			get{ return dataItem;}
		}
	#endregion
	#region overrides/event handlers
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect (e);
			try
			{
				// A node that is not a TreeNodeStock throws here; the catch reports it through
				// Debug.Assert and DataItem is left as it was.
				TreeNodeStock mySelectedNode=(TreeNodeStock)e.Node;

				SetDataClass(mySelectedNode);
			}
			catch(Exception er)
			{
				Debug.Assert(false,"Error selecting node "+er.Message);
			}
			
		}


		/// <summary>
		/// Always returns true; its only effect is on dataItem.
		/// </summary>
		private bool SetDataClass(TreeNodeStock mySelectedNode)
		{	
			switch(mySelectedNode.TreeNodeBase)
			{
				case TreeNodeInfo.SHARE:
					TreeNodeStock TParentNode=(mySelectedNode.Parent as TreeNodeStock);
					if(TParentNode!=null)
					{
						IDataItem dataClass=(IDataItem)mySelectedNode.PortfolioOrDataItem;
						dataItem=dataClass;
					}// end-if
					break;				
				default:
					break;
			} //end switch
			return true;
		}

		
	#endregion
	#region Static Util Code

		public static void FillTreeFromProgramContext(IProgramContext myprogramContext,TreeViewStockBase myTreeView)
		{
			try
			{
				if(myprogramContext.TradeEconomy!=null)
				{
					IPortfolios portfolios=myprogramContext.TradeEconomy.Portfolios;
					Debug.Assert(portfolios!=null,"Portfolios not set");
					// Returning here skips the Clear, so the previously shown nodes stay.
					if(portfolios==null) return;
				
					myTreeView.Nodes.Clear();
				
					for(int index=0;index<portfolios.Items.Count;index++)
					{
						IPortfolio portf=portfolios[index];
						if(portf!=null)
						{
							AddPortfolioNode(portf,myTreeView);
						}// end-if
					}//end-for
				}// end-if PrgramContext!=null
				else
				{
					myTreeView.Nodes.Clear();
				}
				// Expanes all the child nodes in the tree
				// so that the user can view the full tree.
				if(myTreeView.Nodes.Count>0)
					myTreeView.Nodes[myTreeView.Nodes.Count-1].ExpandAll();
			}
			catch(Exception e)
			{
				Debug.Assert(false,"Error filling treeview from programContext ",e.Message);
			}
			
		}
		
	/// <summary>
	/// Add  a  "Global" datafields node to the main Programcontext. This 
	/// will be useful for efficient iterative programs
	/// </summary>
	/// <param name="dc"></param>
		public static void AddShareNode(IPortfolio portf,IDataClass dc)
		{
			// A bare "Share" string parses to BaseType "Share" with an empty portfolio name.
			TreeNodeInfo childNodeInfo=new TreeNodeInfo(TreeNodeInfo.SHARE,dc);
			
			TreeNodeStock childNode=new TreeNodeStock(((IXMLSerializable)dc).Name,
				childNodeInfo);

			childNode.ImageIndex=2;
			childNode.SelectedImageIndex=2;
		}

		public void UpdatePortfolioNode(IPortfolio portf)
		{
			for(int index=0;index<Nodes.Count;index++)
			{
				TreeNodeStock node=this.Nodes[index] as TreeNodeStock;
				// Matches on the node text, which AddPortfolioNode sets to the portfolio's Name;
				// only the first match is rebuilt, and no match changes nothing.
				if(node.Text==((IXMLSerializable)portf).Name)
				{
					node.Nodes.Clear();
					FillPortfolioNode(node,portf);
					break;
				}// end-if
			}//end-for	
		}
		
		
		
		
		public static void AddPortfolioNode(IPortfolio portf,TreeViewStockBase myTreeView)
		{
			// One token, so the node's BaseType is "Portfolio" and its PortfolioTreeNode resolves
			// to itself.
			TreeNodeInfo portfNodeInfo=new TreeNodeInfo(TreeNodeInfo.PORTFOLIO,portf);
			string portfName=((IXMLSerializable)portf).Name;
			TreeNodeStock portfolioNode=new TreeNodeStock(portfName,portfNodeInfo);

			portfolioNode.ImageIndex=0;
			portfolioNode.SelectedImageIndex=0;

			// Now fill portfolio node with all the children.
			FillPortfolioNode(portfolioNode,portf);

			myTreeView.Nodes.Add(portfolioNode);
		}

		public static void FillPortfolioNode(TreeNodeStock portfolioNode,IPortfolio portf)
		{
			try
			{
				if(portfolioNode!=null)
				{
					// Clearing first lets repeated calls rebuild the children without duplicates.
					portfolioNode.Nodes.Clear();
					// Now iterate through the DataClass nodes, creating them one-by-one.
					if(portf.DataItems!=null && portf.DataItems.Count>0)
					{
						for(int index=0;index<portf.DataItems.Count;index++)
						{
							IDataItem dc=portf.DataItems[index];

							// The info string is the portfolio's text plus ".Share", e.g.
							// "Growth.Share", so the child's PortfolioName is "Growth" and its
							// BaseType "Share".
							TreeNodeInfo dcNodeInfo=new TreeNodeInfo(portfolioNode.Text+"."+TreeNodeInfo.SHARE,dc);
							string dcName=((IXMLSerializable)dc).Name;
						
							TreeNodeStock dcNode=new TreeNodeStock(dcName,dcNodeInfo);
							dcNode.ImageIndex=2;
							dcNode.SelectedImageIndex=2;

							// Only the portfolio parent is stored; a Share node resolves
							// ShareTreeNode to itself, so no share node is needed.
							dcNode.SetParentTreeNodes(portfolioNode,null);
							
							// Now adding the TreeView node...
							portfolioNode.Nodes.Add(dcNode);

						}// end-for DataClasses
					}// end-if dataclasses in tree
				}
			}
			catch(Exception er)
			{
				Debug.Assert(false,"Error filling portfolio node for : "+portfolioNode.Text
					+" ;message is "+er.Message);
			}

		}
		#endregion
	}
}
