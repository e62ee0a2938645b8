using System.ComponentModel;

namespace PELSALIA.Windows.Forms
{
	/// <summary>
	/// Represents a SharedPropertyPane control.
	/// A SharedPropertyPane control is a PropertyPane control that is shared between all PaneNodes that uses this SharedPropertyPane control.
	/// </summary>
	[DesignTimeVisible(false)]
	[ToolboxItem(false)]
	[Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
	public class SharedPropertyPane : PropertyPane
	{
		public SharedPropertyPane() 
		{
		}


		/// <summary>
		/// Called when another PaneNode starts using this shared instance; that node becomes the
		/// pane's current owner.
		/// </summary>
		public virtual void OnPaneInstanceChanged(PaneNode paneNode)
		{
			PaneNodeInternal = paneNode;
		}
	}
}
