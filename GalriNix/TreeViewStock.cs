/*
 * Shows the loaded portfolios as a tree and turns user gestures on it into changes to the
 * portfolio model. InitTree reads the program context from the main class, registers this view
 * there as either the stock-market tree or the custom-portfolio tree, and fills it. Mouse,
 * keyboard, drag-and-drop, label-edit and delete handlers change portfolios, save them with
 * Serialize and then rebuild the nodes involved. Most handlers first write customPortfolioTree
 * into mainClass.CustomPortfolioTreeViewActive, so the main class knows which of the two trees was
 * used last. InitTree must run before any handler, because mainClass and programContext are only
 * set there.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using EForms;
using CUtil;
using CStock;
using GalriNix;

namespace GalriNix
{
	/// <summary>
	/// Tree view listing portfolios and their shares.
	/// </summary>
	public class TreeViewStock : TreeViewStockBase, ITreeViewStock
	{
		#region Variables
		/// <summary>
		/// Cached in InitTree and re-read from mainClass at each FillTreeFromProgramContext call.
		/// </summary>
		IProgramContext programContext;
		/// <summary>
		/// Set only in InitTree; until then every handler that uses it throws a
		/// NullReferenceException.
		/// </summary>
		IMainClass mainClass;
		/// <summary>
		/// Chooses which portfolios this tree lists: true keeps only portfolios with
		/// CustomPortfolio set, false keeps only the others.
		/// </summary>
		protected bool customPortfolioTree = false;
		/// <summary>
		/// Screen coordinates of the last right-click, or (-1, -1) after InitTree until the first
		/// right-click.
		/// </summary>
		private Point contextMenuOrigin;


		#endregion

		/// <summary>
		/// Pass true for the stock-market tree and false for the custom-portfolio tree; the flag
		/// decides both the filter and the main-class slot this view registers in.
		/// </summary>
		public void InitTree(bool stockMarketType)
		{
			// Any failure while wiring up the context is swallowed, but the property settings
			// after the block still apply.
			try
			{
				//---------------------------------------
				mainClass = MainClass.Instance;	
				//---------------------------------------
				programContext = mainClass.ProgramContext;
				if (stockMarketType == true)
				{
					customPortfolioTree = false;
					mainClass.TreeViewStock = this;
				}
				else
				{
					customPortfolioTree = true;
					mainClass.TreeViewCustomPortfolios = this;
				}
				// Filling needs customPortfolioTree and mainClass, so it has to come after the
				// assignments above.
				FillTreeFromProgramContext();
				programContext.HelpProvider.SetShowHelp(this,true);
				// (-1, -1) means no right-click has happened yet.
				contextMenuOrigin = new Point(-1, -1);

			}
			catch {}
			//---------------------------------------
			this.AllowDrop  = true;
			//---------------------------------------
			this.LabelEdit = true;
			// Keeps the selection visible when focus moves to the grid or property grid.
			this.HideSelection = false;
			this.HotTracking = true;
		}
		/// <summary>
		/// Node kept as the copy source for Ctrl+V and plain C; set by Ctrl+C and also by
		/// OnDragEnter, so a paste after a drag uses the node that was selected when the drag
		/// entered.
		/// </summary>
		private TreeNode oldSelectedNode = null;

		public TreeViewStock() : base()
		{
		}

		#region ContextMenuOrigin
		/// <summary>
		/// Lets the context menu's handlers find where the right-click happened.
		/// </summary>
		public Point ContextMenuOrigin { get { return contextMenuOrigin; } }
		#endregion

		/// <summary>
		/// Rebuilds all top-level nodes from the model; a portfolio is added only when its
		/// CustomPortfolio flag matches customPortfolioTree, so the two trees split the same
		/// collection between them.
		/// </summary>
		public void FillTreeFromProgramContext()
		{
			try
			{
				programContext = mainClass.ProgramContext;
				// With no trade economy loaded the tree is simply emptied.
				if (programContext.TradeEconomy != null)
				{
					// Clearing only after this check leaves the old nodes in place when the
					// collection is missing.
					Portfolios portfolios = (Portfolios)programContext.TradeEconomy.Portfolios;
					Debug.Assert(portfolios != null,"Portfolios not set");
					if (portfolios == null) return;
					//---------------------------------------
					Nodes.Clear();
					//---------------------------------------
					for (int portfolioIndex = 0;portfolioIndex<portfolios.Items.Count;portfolioIndex++)
					{
						IPortfolio portfolio=portfolios[portfolioIndex];
						// A portfolio goes into exactly one of the two trees, depending on its
						// flag.
						if (customPortfolioTree)
						{
							if (portfolio.CustomPortfolio==true)
							{
								if (portfolio != null)
								{
									AddPortfolioNode(portfolio,this);
								}
							}
						}
						else
						{
							if (portfolio.CustomPortfolio==false)
							{	
								if (portfolio != null)
								{
									AddPortfolioNode(portfolio,this);
								}
							}
						}
					}
				}
				else Nodes.Clear();
			}
			catch(Exception exp)
			{
				Debug.Assert(false ,"Error filling treeview from programContext ",exp.Message);
			}
		}
		/// <summary>
		/// A refresh always reloads the nodes from the model before repainting.
		/// </summary>
		public override void Refresh()
		{
			FillTreeFromProgramContext();
			base.Refresh();
		}
		public void Refresh(string portfolio,string share)
		{
		}

		/// <summary>
		/// Selects the first top-level node whose text matches exactly and returns true; returns
		/// false and leaves the selection alone when none matches.
		/// </summary>
		public bool Select_MainNode(string strText)
		{
			int iStocks=	Nodes.Count;
			for (int iStock=0; iStock<iStocks; iStock++)
			{
				TreeNode iTN=Nodes[iStock];
				if (iTN.Text == strText)
				{
					SelectedNode = iTN;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Searches only the children of the current selection, so it is meant to follow
		/// Select_MainNode; with nothing selected it throws a NullReferenceException.
		/// </summary>
		public bool Select_SubNode(string strText)
		{
			int iQuotes=	SelectedNode.Nodes.Count;
			for (int iQuote=0; iQuote<iQuotes; iQuote++)
			{
				TreeNode iQ=SelectedNode.Nodes[iQuote];
				if (iQ.Text == strText)
				{
					SelectedNode = iQ;
					return true;
				}
			}
			return false;
		}
		#region Drag and Drop
		/// <summary>
		/// Text data is marked as a copy here, but OnDragOver overrides the effect, which stays
		/// Copy only while a tree node is dragged over a node.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter(drgevent);
			if (drgevent.Data.GetDataPresent(DataFormats.Text))
			{
				drgevent.Effect = DragDropEffects.Copy;
			}
			else
			{
				drgevent.Effect = DragDropEffects.None;
			}
			// Remembers the selection at drag entry as the node a later Ctrl+V will paste.
			oldSelectedNode = this.SelectedNode;
		}
		/// <summary>
		/// Walks the visible nodes from TopNode downwards and returns the first whose bounds
		/// contain the client point, or null.
		/// </summary>
		protected TreeNode FindTreeNode(Point pt)
		{
			for(TreeNode treeNode=this.TopNode; treeNode != null; treeNode=treeNode.NextVisibleNode)
			{
				if(treeNode.Bounds.Contains(pt))
				{
					return treeNode;
				}
			}
			return null;
		}
		/// <summary>
		/// Inserts a top-level node in text order: it goes before the first node whose text
		/// compares greater, or at the end if none does.
		/// </summary>
		private void AddStockNode(TreeNode insertTreeNode)
		{
			int insertIndex = this.Nodes.Count;
			for(int i=0; i<this.Nodes.Count; i++)
			{
				// Example: with nodes "Alpha" and "Delta", inserting "Beta" stops at i = 1 and
				// lands between them; inserting "Zulu" keeps insertIndex = 2 and is appended.
				if(insertTreeNode.Text.CompareTo(this.Nodes[i].Text)<0)
				{
					insertIndex=i;
					break;
				}
			}
			this.Nodes.Insert(insertIndex, insertTreeNode);
		}

		/// <summary>
		/// Looks a portfolio node up by the Name of the portfolio in its tag rather than by node
		/// text; returns null if there is no match or if a node or tag has an unexpected type.
		/// </summary>
		private TreeNodeStock GetPortfolioNode(string nodeName)
		{
			TreeNodeStock portfolioNode = null;
			try
			{
				for ( int n=0; n<Nodes.Count; n++)
				{
					TreeNodeStock nodePortfolio = (TreeNodeStock)this.Nodes[n];
					TreeNodeInfo tag = (TreeNodeInfo)nodePortfolio.Tag;
					// A node whose tag holds something other than an IPortfolio throws here, which
					// ends the search with null.
					IPortfolio portfolio = (IPortfolio)tag.PortfolioOrDataItem;
					if (nodeName.Equals(portfolio.Name))
					{
						portfolioNode = nodePortfolio;
						break;
					}
				}
			}
			catch(Exception exp)
			{
				System.Diagnostics.Debug.WriteLine("TreeViewStock - Error getting PortfolioNode: "+exp.Message);
			}
			return portfolioNode;
		}
		
		/// <summary>
		/// Ctrl+C stores the selection as the copy source, and Ctrl+V pastes that source into the
		/// selected node.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Both the live modifier state and KeyData must show Control alone plus the letter.
			if (Control.ModifierKeys == Keys.Control && e.KeyData ==  (Keys.C|Keys.Control))
			{
				oldSelectedNode = this.SelectedNode;
				Debug.WriteLine("Control - C pressed for node "+oldSelectedNode.Text);
			}
			if (Control.ModifierKeys == Keys.Control && e.KeyData ==  (Keys.V|Keys.Control))
			{
				Debug.WriteLine("Control - V pressed for node " + this.SelectedNode.Text);
				// The paste only happens when both nodes are TreeNodeStock; CopyPasteProcedure
				// then accepts only a share pasted onto a portfolio.
				TreeNodeStock copyNode = oldSelectedNode as TreeNodeStock;
				TreeNodeStock pasteNode = SelectedNode as TreeNodeStock;
				if (copyNode != null && pasteNode != null) CopyPasteProcedure(copyNode, pasteNode);
			} 
			Keys keydata = e.KeyData;
			switch (keydata)
			{
				// Matches only a bare C without modifiers and puts the stored copy source on the
				// clipboard, kept there after the program exits.
				case Keys.C:
					Debug.WriteLine("Default-Ctrl-C");
					if (oldSelectedNode != null) System.Windows.Forms.Clipboard.SetDataObject(oldSelectedNode, true);
					break;
			}
		}


		// Drag and Drop, Editieren
		private void CopyPasteProcedure(TreeNodeStock copyNode, TreeNodeStock pasteNode)
		{
			string copyType = copyNode.TreeNodeBase;
			// Only a share pasted onto a portfolio node goes ahead; every other pairing does
			// nothing.
			if (copyType != "Share" || pasteNode.TreeNodeBase != "Portfolio") return;
			string parentNodeName = ((Portfolio)pasteNode.PortfolioTreeNode.PortfolioOrDataItem).Name;
			Portfolio portfolio = (Portfolio)pasteNode.PortfolioOrDataItem;
			// The share is cloned, so the source portfolio keeps its own item and the target gets
			// an independent copy.
			DataItem dataItem = (DataItem)(((DataItem)copyNode.PortfolioOrDataItem).Clone());
			// The copy's buy date is set to the configured maximum date instead of keeping the
			// source's date.
			dataItem.BuyDate =programContext.Configuration.Dates.DateMax;
			portfolio.DataItems.Add((IDataItem)dataItem, (IPortfolio)portfolio);
			// The portfolio is saved before its node is rebuilt, so the tree shows what was
			// stored.
			portfolio.Serialize();
			FillPortfolioNode(pasteNode,portfolio);
		}
		
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			Keys keyuptype = e.KeyData;
			if (keyuptype == Keys.C && e.Control) 
			{
				MessageBox.Show("Control clicked");
			}
			switch (keyuptype)
			{
				case Keys.C:
				{
					if (e.Control)
					{
						TreeNodeStock copyNode = (TreeNodeStock)this.SelectedNode;
					}
					break;
				}
				case Keys.V:
				break;
				// Delete removes the selected node after DeleteCondition allows it, with
				// sellShares true so a share's Number is set to 0 first.
				case Keys.Delete:
					TreeNodeStock deleteNode = (TreeNodeStock)this.SelectedNode;
					if (deleteNode != null && DeleteCondition(deleteNode)) 
					{
						DeleteProcedure(deleteNode, true);
					}
					break;
				default:
					Debug.WriteLine("Key-Default-Up = "+keyuptype.ToString());
					break;
			}
		}
		/// <summary>
		/// The flag is written to the main class on every mouse-up, before the base handler raises
		/// its events.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// to determine which portfolio is selected, we take the selected portfolio and set a flag in the mainClass
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			base.OnMouseUp (e);
			//---------------------------------------
			if (e.Button == MouseButtons.Right)
			{
				Point pt = new Point (e.X, e.Y);
				Point screenPt = PointToScreen (pt);
				// Saved in screen coordinates for ContextMenuOrigin, while the menu itself is
				// shown at the client point.
				contextMenuOrigin = screenPt;
				try
				{
					// Selecting the node under the cursor first makes the context menu act on the
					// clicked node; the selection change also runs OnAfterSelect.
					TreeNode tn = GetNodeAt(pt);
					if (tn != null)
					{
						//---------------------------------------
						SelectedNode = tn;	
						TreeNodeStock myNode = tn as TreeNodeStock;
						//---------------------------------------
						if (mainClass.View.ContextMenuTreeView != null)	mainClass.View.ContextMenuTreeView.Show(this,pt);
					}
				}
				catch(Exception exp)
				{
					Debug.Assert(false ,"Error at click : "+exp.Message);
				}
			}
		}
		// Delete
		private bool DeleteCondition(TreeNodeStock deleteNode)
		{
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			// Write-protected portfolios, and shares inside them, cannot be deleted. Parameters
			// never can. A share with a positive Number has it set to 0 in DeleteProcedure (Delete key
			// only), once the user has confirmed the delete.
			switch(deleteNode.TreeNodeBase)
			{
				case "Portfolio" :
				{
					Portfolio portfolio = (Portfolio)deleteNode.PortfolioOrDataItem;
					if (portfolio.WriteProtect) return false;
					else return true;
				}
				case "Share":
				{
					Portfolio portfolio = (Portfolio)deleteNode.PortfolioTreeNode.PortfolioOrDataItem;
					if (portfolio.WriteProtect) return false;
					else
					{
						DataItem dataItem = (DataItem)deleteNode.PortfolioOrDataItem;
						if (dataItem.Number>0)
						{
							return true;
						}
						return true;
					}
				}
				case "Parameter" :
				{
					return false;
				}
			}
			// Reached only for a node type other than the three handled above.
			Debug.Assert(false ,"TreeView-DeleteCondition()","Error due to unknown Node Type");
			return false;
        }
        
        /// <summary>
        /// Asks the user to confirm, then deletes a portfolio through the trade economy or removes
        /// a share from its portfolio; errors are shown in a message box rather than rethrown.
        /// </summary>
        private void DeleteProcedure(TreeNodeStock deleteNode, bool sellShares)
        {
            // Declining the confirmation leaves both the model and the tree unchanged.
            if (DialogUtils.ShowDeleteBox(deleteNode.Text))
            {
                try
                {
                    switch (deleteNode.TreeNodeBase)
                    {
                        case "Portfolio":
                            {
                                Portfolio portfolio = (Portfolio)deleteNode.PortfolioOrDataItem;
                                if (portfolio.WriteProtect)
                                {
                                    MessageBox.Show("This Portfolio is write protected and cannot be changed or deleted and cannot be deleted");
                                }
                                else
                                {
                                    Debug.WriteLine("TreeViewStock-DeleteProcedure()-Portfolio: " + portfolio.Name + " deleted");
                                    // After the portfolio is removed from the model, the whole
                                    // tree is rebuilt.
                                    programContext.TradeEconomy.Portfolio_Delete(portfolio);
                                    FillTreeFromProgramContext();
                                }
                                break;
                            }
                        case "Share":
                            {
                                DataItem dataItem = (DataItem)deleteNode.PortfolioOrDataItem;
                                Portfolio portfolio = (Portfolio)deleteNode.PortfolioTreeNode.PortfolioOrDataItem;
                                if (portfolio.WriteProtect)
                                {
                                    MessageBox.Show("This Portfolio is write protected and cannot be changed");
                                    break;
                                }
                                // Only the Delete-key path passes sellShares = true;
                                // DeleteSelectedNode passes false and leaves Number as it is.
                                if (sellShares && dataItem.Number > 0) dataItem.Number = 0;
                                IDataClass dataClass = dataItem.DataClass;
                                if (dataClass.Delete() == false)
                                {
                                }
                                // The item's data class is asked to delete itself first; the item
                                // is removed from the portfolio and the portfolio saved whatever
                                // that call returns.
                                portfolio.DataItems.Remove(dataItem);
                                portfolio.Serialize();
                                // Only the affected portfolio node is rebuilt, found again by
                                // portfolio name.
                                FillPortfolioNode(GetPortfolioNode(portfolio.Name), portfolio);
                                Debug.WriteLine("TreeViewStock-DeleteProcedure()-Share: " + dataItem.ToString() + " deleted");
                                break;
                            }
                        case "Parameter":
                            {
                                break;
                            }
                        default:
                            {
                                Debug.Assert(false, "TreeViewStock-DeleteProcedure()", "Error due to unknown Node Type");
                                break;
                            }
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show("Error deleting entry: " + exp.Message);
                }
            }
                
        }

        
        /// <summary>
        /// Deletes the selected node without selling its shares; returns true even when nothing is
        /// selected or the user declines, and false only if an exception reaches the catch.
        /// </summary>
        public bool DeleteSelectedNode()
        {
            // to determine which portfolio is selected, we take the selected portfolio and set a flaf in the mainClass
            mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
            //---------------------------------------
    		try
			{
                TreeNodeStock deleteNode = SelectedNode as TreeNodeStock;
                Debug.Assert(deleteNode != null);
                if (deleteNode!=null) 
                    DeleteProcedure(deleteNode, false);
                return true;

            }
			catch(Exception exp)
			{
				Debug.WriteLine("Error deleting", exp.Message);
                return false;
			}
        }

		/// <summary>
		/// Starts a drag carrying the node object itself; OnDragOver and OnDragDrop look for the
		/// type TreeNodeStock in the data.
		/// </summary>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			// to determine which portfolio is selected, we take the selected portfolio and set a flaf in the mainClass
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			//---------------------------------------
			TreeNodeStock itemDragNode = (TreeNodeStock)e.Item;
			Debug.WriteLine("TreeViewStock-OnItemDrag["+itemDragNode.Text+"]");
			try
			{
				// Exceptions from ItemDragCondition, such as an unknown node type, end up in the
				// catch below and no drag starts.
				if (ItemDragCondition(itemDragNode) == true)
				{
					ItemDragProcedure(itemDragNode, DragDropEffects.Copy);
				}
				else
				{
					ItemDragProcedure(itemDragNode, DragDropEffects.None);
				}
			}
			catch(Exception exp)
			{
				Debug.WriteLine("TreeViewStock - Error in OnItemDrag: "+exp.Message);
			}
		}
		/// <summary>
		/// Portfolio and parameter nodes are dragged with no effect allowed; share nodes return
		/// true whichever portfolio holds them; unknown types throw.
		/// </summary>
		private bool ItemDragCondition(TreeNodeStock itemDragNode)
		{
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			switch(itemDragNode.TreeNodeBase)
			{
				case "Portfolio" :
				case "Parameter":
				{
					return false;
				}
				case "Share":
				{
					Portfolio portfolio = (Portfolio)itemDragNode.PortfolioTreeNode.PortfolioOrDataItem;
					if (portfolio.Name.Equals("DefaultPortfolio")) return true;
					else break;
				}
				default:
					throw new Exception("TreeViewStock-ItemDragCondition()-UnknownNodeType");
			}
			return true;
		}
		private void ItemDragProcedure(TreeNodeStock itemDragNode, DragDropEffects dragDropEffects)
		{
			// With DragDropEffects.None no target may accept the drop.
			DoDragDrop(itemDragNode, dragDropEffects);
		}

		// Drag and Drop, Editieren
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			// to determine which portfolio is selected, we take the selected portfolio and set a flaf in the mainClass
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			base.OnDragOver(drgevent);
			// Drops are accepted only while a dragged tree node is present. The node under the
			// cursor is looked up from screen coordinates converted to client coordinates.
			if(drgevent.Data.GetDataPresent(typeof(TreeNodeStock)))
			{
				Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
				TreeNodeStock overNode = (TreeNodeStock)this.GetNodeAt(p.X, p.Y);
				// Over empty space there is no node, and no drop.
				if (overNode != null)
					Debug.WriteLine("TreeViewStock-OnDragOver() Node: "+overNode.Text+" Type: "+ overNode.TreeNodeBase+" Parent: "+((Portfolio)(overNode.PortfolioTreeNode.PortfolioOrDataItem)).Name);
				// A node under the cursor is enough; whether it can take the drop is checked in
				// DragDropCondition.
				if (DragOverCondition(overNode))
				{
					drgevent.Effect = System.Windows.Forms.DragDropEffects.Copy;
					DragOverProcedure(overNode, DragDropEffects.Copy);
				}
				else 
				{
					drgevent.Effect = DragDropEffects.None;
				}
			}
			else
			{
				drgevent.Effect = System.Windows.Forms.DragDropEffects.None;
			}
		}
		/// <summary>
		/// True for any node under the cursor, whatever its type.
		/// </summary>
		private bool DragOverCondition(TreeNodeStock dragOverTreeNode)
		{
			return dragOverTreeNode != null;
		}
		private void DragOverProcedure(TreeNodeStock dragOverNode, DragDropEffects dragDropEffekts)
		{
		}
		
		// Drag and Drop, Editieren
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			// to determine which portfolio is selected, we take the selected portfolio and set a flaf in the mainClass
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			//---------------------------------------
            base.OnDragDrop(drgevent);
			Debug.WriteLine("TreeViewStock-OnDragDrop()");
			try
			{
				// Only a dragged tree node is handled; any other data, such as text, is refused.
				if(drgevent.Data.GetDataPresent(typeof(TreeNodeStock)))
				{
					drgevent.Effect = DragDropEffects.Copy;
					Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
					TreeNodeStock targetNode = (TreeNodeStock)this.GetNodeAt(p.X, p.Y);
					// The dragged node may come from this tree or the other portfolio tree, as
					// both put a TreeNodeStock into the drag data.
					Object nodeObject = drgevent.Data.GetData(typeof(TreeNodeStock));
					TreeNodeStock dragDropNode = (TreeNodeStock)nodeObject;
					// The target is found from the drop point; dropping on empty space gives null,
					// which DragDropCondition refuses.
					if (DragDropCondition(targetNode, dragDropNode))
					{
						DragDropProcedure(targetNode, dragDropNode);
					}
					else
					{
						drgevent.Effect = DragDropEffects.None;
					}
				}
				else
				{
					drgevent.Effect = DragDropEffects.None;
				}
			}
			catch(Exception exp)
			{
				Debug.Assert(false, "TreeViewStock-OnDragDrop()", "Exception"+ exp.Message);
			}
            // Runs after every drop, including refused ones and ones that failed with an
            // exception.
            mainClass.Print();
		}

		/// <param name="targetNode">According node in the tree</param>
		/// <param name="dragDropNode">The data from draghandled node to be processed</param>
		/// <returns>Is dropping allowed at this time</returns>
		private bool DragDropCondition(TreeNodeStock targetNode, TreeNodeStock dragDropNode)
		{
			// Only a portfolio node that does not already hold this same node object accepts the
			// drop; share and parameter targets refuse.
			try
			{
				switch(targetNode.TreeNodeBase)
				{
					case "Portfolio":
					{
						// Contains compares node references, so a copy of the same share with a
						// different node is still accepted.
						if (!targetNode.Nodes.Contains(dragDropNode))	return true;
						else break;
					}
					case "Share":
					{
						return false;
					}
					case "Parameter":
					{
						return false;
					}
					default:
						throw new Exception("TreeViewStock-DragDropCondition()-Unknown NodeType");
				}
				return false;
			}
			catch(NullReferenceException exp)
			{
				// A null target or dragged node ends up here and the drop is refused.
				Debug.Assert(false ,"TreeViewStock-DragDropCondition()","targetNode==null or dragDropNode==null"+exp.Message);
				return false;
			}
		}
		private void DragDropProcedure(TreeNodeStock targetNode, TreeNodeStock dragDropNode)
		{
			try
			{
				// clone is necessary for serialisation, because it seems to be corrupted without
				Portfolio portfolio = (Portfolio)targetNode.PortfolioOrDataItem;
				// Example: dragging share X from portfolio A onto portfolio B adds a clone of X to
				// B, leaves A unchanged, saves B and rebuilds B's node.
				DataItem dataItem = 
					(DataItem)(((DataItem)dragDropNode.PortfolioOrDataItem).Clone());
				portfolio.DataItems.Add((IDataItem)dataItem, (IPortfolio)portfolio);
				portfolio.Serialize();
				// Rebuilding the target node makes the new share visible without refilling the
				// whole tree.
				FillPortfolioNode(targetNode, (IPortfolio)portfolio);										
			}
			catch(Exception exp)
			{
				Debug.WriteLine("TreeViewStock - DragDropProcedure: "+this.ToString(), exp.Message);
				Debug.Assert(false ,"TreeViewStock-DragDropProcedure()","targetNode==null or dragDropNode==null"+exp.Message);
			}
		}
		//---------------------------------------
		#endregion

		#region Selecting

		private bool SetSelection(TreeNodeStock mySelectedNode)
		{
			// to determine which portfolio is selected, we take the selected portfolio and set a flaf in the mainClass
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			//---------------------------------------
			switch(mySelectedNode.TreeNodeBase)
			{
				// Selecting a portfolio also makes its first item the selected data item, if it
				// has any, before the grid and property grid are refreshed.
				case "Portfolio" :
				{
					programContext.TradeEconomy.Portfolio_Selected = (IPortfolio)((Portfolio)mySelectedNode.PortfolioOrDataItem);
					if (programContext.TradeEconomy.Portfolio_Selected != null && programContext.TradeEconomy.Portfolio_Selected.DataItems != null
						&& programContext.TradeEconomy.Portfolio_Selected.DataItems.Count>0)
					{
						// Example: a portfolio with items [S1, S2] ends with Portfolio_Selected =
						// that portfolio and DataItem_Selected = S1.
						programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected = programContext.TradeEconomy.Portfolio_Selected.DataItems[0];
					}
					//---------------------------------------
					mainClass.DoMenuPortfolioShowInGrid();	
					//---------------------------------------
					mainClass.PropertyGrid.SelectedObject = programContext.TradeEconomy.Portfolio_Selected;	
					break;
				}
				case "Share":
				{
					// A share is handled only under a TreeNodeStock parent; otherwise nothing is
					// selected in the model.
					if (mySelectedNode.Parent as TreeNodeStock !=null)
					{
						//---------------------------------------
						DataItem dataItem 		= (DataItem)mySelectedNode.PortfolioOrDataItem;
						//---------------------------------------
						mainClass.PropertyGrid.SelectedObject=dataItem;
						//---------------------------------------
						TreeNodeStock portfolioNode	= (TreeNodeStock)mySelectedNode.PortfolioTreeNode;
						// The owning portfolio comes from PortfolioTreeNode, so selecting a share
						// also switches the selected portfolio.
						programContext.TradeEconomy.Portfolio_Selected = (IPortfolio)(Portfolio)(portfolioNode.PortfolioOrDataItem);
						programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected = dataItem;
						//---------------------------------------
						mainClass.DoMenuShareShowInGrid();	
					}
					break;
				}
				case "Parameter" :
				{
					break;
				}
			}
			// Returns true whether or not anything was selected in the model.
			return true;
		}
		/// <summary>
		/// Copies every node selection into the model's selection and the property grid, with the
		/// wait cursor shown while it runs.
		/// </summary>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			// to determine which portfolio is selected, we take the selected portfolio and set a flaf in the mainClass
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			//---------------------------------------
            MainClass.Instance.View.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			base.OnAfterSelect(e);
			try
			{
				// A node that is not a TreeNodeStock fails this cast and is only reported by the
				// assertion.
				TreeNodeStock mySelectedNode	= (TreeNodeStock)e.Node;
				SetSelection(mySelectedNode);
			}
			catch(Exception exp)
			{
				Debug.Assert(false ,"Error selecting node "+exp.Message);
			}
      MainClass.Instance.View.Cursor = System.Windows.Forms.Cursors.Default;
		}

		#endregion

		#region Edit TreeNodes

		/// <summary>
		/// Validates a new portfolio label and renames the portfolio with its file and directory.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
		{
			// Label is null when the edit ends without a change, and then nothing is checked or
			// renamed.
			if (e.Label != null)
			{
				if(e.Label.Length > 0)
				{
					// Names containing '@', '.', ',' or '!' are refused and editing starts again
					// on the same node.
					if(e.Label.IndexOfAny(new Char[]{'@','.', ',', '!'})==-1) 
					{
						// A name already used by another portfolio is refused; renames of shares
						// or parameters never reach the model.
						if (!programContext.TradeEconomy.ContainPortfolio(e.Label))
						{
							// The edit is closed before the model is changed, so the messages
							// below cannot interrupt an open edit.
							e.Node.EndEdit(false);
							TreeNodeStock mySelectedNode = (TreeNodeStock)e.Node;
							TreeNodeInfo nodeInfo = (TreeNodeInfo)mySelectedNode.Tag;
							if (nodeInfo.BaseType == "Portfolio")
							{
								Portfolio portfolio = (Portfolio)nodeInfo.PortfolioOrDataItem;
								string oldPortfolioName = portfolio.Name;
								// A write-protected portfolio keeps its old name and the new label
								// is discarded.
								if (portfolio.WriteProtect == true)
								{
									portfolio.Name=oldPortfolioName;
									e.CancelEdit = true;
								}
								else
								{
									string oldFileName = portfolio.FileName;
									portfolio.Name  = e.Label;
									//---------------------------------------
									if (portfolio.Serialize()==true)
									{
										// The portfolio is re-added only after the new file was
										// saved, and its old file is deleted after that; a failed
										// save restores the old name and keeps the old file.
										programContext.TradeEconomy.Portfolios.Items.Remove(portfolio);
										// The old file name was read before the rename, so this
										// removes the file stored under the previous name.
										System.IO.File.Delete(programContext.Configuration.Directories.PortfolioPath+"\\"+oldFileName);
										programContext.TradeEconomy.Portfolios.Items.Add(portfolio);
										//---------------------------------------
										portfolio.RenamePortfolioDirectory(oldPortfolioName,portfolio.Name,programContext.Configuration.Directories.QuotesDataPath);
									}
									else
									{
										// If saving under the new name fails, both the name and
										// the label go back to their old values.
										portfolio.Name  = oldPortfolioName;
										e.CancelEdit = true;
									}
								}
							}
						}
						else
						{
							// Cancel and reopen the edit so the user can type another name at
							// once.
							e.CancelEdit = true;
							System.Windows.Forms.MessageBox.Show("Existing LabelName", "Node Label Edit");
							e.Node.BeginEdit();
						}
					}
					else 
					{
						e.CancelEdit = true;
						System.Windows.Forms.MessageBox.Show("Invalid tree node label.\nThe invalid characters are: '@','.', ',', '!'", "Node Label Edit");
						e.Node.BeginEdit();
					}
				}
				else
				{
					e.CancelEdit = true;
					System.Windows.Forms.MessageBox.Show("Invalid tree node label.\nThe label cannot be blank", "Node Label Edit");
					e.Node.BeginEdit();
				}
			}
			base.OnAfterLabelEdit(e);
		}

		/// <summary>
		/// Cancels editing for shares, parameters, DefaultPortfolio and unknown node types; other
		/// portfolio nodes stay editable.
		/// </summary>
		protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
		{
			// to determine which portfolio is selected, we take the selected portfolio and set a flaf in the mainClass
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			//---------------------------------------
			base.OnBeforeLabelEdit(e);
			TreeNodeStock mySelectedNode = (TreeNodeStock)e.Node;
			switch(mySelectedNode.TreeNodeBase)
			{
				case "Parameter" :
				{
					e.Node.EndEdit(true);
					break;
				}
				case "Share" :
				{
					e.Node.EndEdit(true);
					break;
				}
				case "Portfolio":
				{
					// DefaultPortfolio is matched by node text and can never be renamed.
					if (mySelectedNode.Text.Equals("DefaultPortfolio"))	e.Node.EndEdit(true);
					break;
				}
				default:
				{
					e.Node.EndEdit(true);
					break;
				}
			}
		}
		/// <summary>
		/// Start editing the currently selected node
		/// </summary>
		public void BeginEditNode()
		{
			// Needs a selected node; OnBeforeLabelEdit may cancel the edit right away.
			SelectedNode.BeginEdit();
		}

		#endregion

		/// <summary>
		/// Selects the collapsed node, which runs OnAfterSelect when the selection changes, then
		/// shows the closed icon for portfolios and shares.
		/// </summary>
		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			// to determine which portfolio is selected, we take the selected portfolio and set a flaf in the mainClass
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			//---------------------------------------
            MainClass.Instance.View.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// Setting SelectedNode runs OnAfterSelect, so collapsing a node also updates the model
			// selection and the grids.
			SelectedNode = e.Node;
			base.OnAfterCollapse(e);
			TreeNodeStock  selectedNode=SelectedNode as TreeNodeStock;
			// The node type is read from TreeNodeInfo here, while most other handlers use
			// TreeNodeBase.
			switch (selectedNode.TreeNodeInfo.BaseType)
			{
				case "Portfolio" :
				{
					selectedNode.ImageIndex         = (int)PortfolioTreeNode.ImageType.PORTFOLIO_CLOSED;
					selectedNode.SelectedImageIndex = (int)PortfolioTreeNode.ImageType.PORTFOLIO_CLOSED;
					break;
				}
				case "Share" :
				{
					selectedNode.ImageIndex         = (int)PortfolioTreeNode.ImageType.SHARE_CLOSED;
					selectedNode.SelectedImageIndex = (int)PortfolioTreeNode.ImageType.SHARE_CLOSED;
					break;
				}
				case "Parameter" :
				{
					break;
				}
				default:
				{
					Debug.Assert(false ,"TreeView-after select() + Error due to unknown Node Type");
					break;
				}
			}
            MainClass.Instance.View.Cursor = System.Windows.Forms.Cursors.Default;
		}
		/// <summary>
		/// Mirrors OnAfterCollapse: selects the expanded node and shows the open icon for
		/// portfolios and shares.
		/// </summary>
		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			// to determine which portfolio is selected, we take the selected portfolio and set a flaf in the mainClass
			mainClass.CustomPortfolioTreeViewActive = customPortfolioTree;
			//---------------------------------------
            MainClass.Instance.View.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// As with collapse, expanding a node also selects it and updates the grids through
			// OnAfterSelect.
			SelectedNode = e.Node;
			base.OnAfterExpand(e);
			TreeNodeStock  selectedNode=SelectedNode as TreeNodeStock;
			switch (selectedNode.TreeNodeInfo.BaseType)
			{
				case "Portfolio" :
				{
					selectedNode.ImageIndex         = (int)PortfolioTreeNode.ImageType.PORTFOLIO_OPEN;
					selectedNode.SelectedImageIndex = (int)PortfolioTreeNode.ImageType.PORTFOLIO_OPEN;
					break;
				}
				case "Share" :
				{
					selectedNode.ImageIndex         = (int)PortfolioTreeNode.ImageType.SHARE_OPEN;
					selectedNode.SelectedImageIndex = (int)PortfolioTreeNode.ImageType.SHARE_OPEN;
					break;
				}
				case "Parameter" :
				{
					break;
				}
				default:
				{
					Debug.Assert(false ,"TreeView-after select() + Error due to unknown Node Type");
					break;
				}
			}
            MainClass.Instance.View.Cursor = System.Windows.Forms.Cursors.Default;
		}
	}
}
