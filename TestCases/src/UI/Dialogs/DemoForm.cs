using System.Data;
using System.Windows.Forms;

namespace TestCases.UI.Dialogs
{
	/// <summary>
	/// Shows the tables of a workbook read by the Excel reader in a grid.
	/// </summary>
	public class DemoForm : Form
	{
		private DataGrid dataGrid;

		public DemoForm()
		{
			this.Text = "Excel";
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.dataGrid = new DataGrid();
			this.dataGrid.Dock = DockStyle.Fill;
			this.Controls.Add(this.dataGrid);
		}

		/// <summary>
		/// The workbook's tables, one a sheet.
		/// </summary>
		public DataSet DataSetExcel
		{
			get { return this.dataGrid.DataSource as DataSet; }
			set { this.dataGrid.DataSource = value; }
		}
	}
}
