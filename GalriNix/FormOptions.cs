using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CStock;
using CSettingsUI;
using PELSALIA.Windows.Forms;

namespace GalriNix
{
	/// <summary>
	/// Tools > Options: the configuration dialog. Its pages are the program configuration, the
	/// configured dates and the layout of the data grid of the selected portfolio (read with
	/// DataGridClass.ReadOptionsDataGrid, saved with SaveOptionsGrid). OK saves the configuration
	/// and the grid layout and refreshes the grid handed in.
	/// </summary>
	public class FormOptions : PropertyConverterForm
	{
		private IProgramContext programContext;
		private IGrid grid;
		private DataGridClass dataGridClass;
		private PropertyGrid propertyGridConfiguration;
		private PropertyGrid propertyGridDates;
		private DataGrid dataGridOptions;
		private PropertyPane paneStart;

		/// <summary>
		/// startPane names the page shown first ("Configuration", "Dates" or "Data grid"); an empty
		/// name shows the first page.
		/// </summary>
		public FormOptions(string startPane, IGrid myGrid, DataGridClass myDataGridClass, IProgramContext myProgramContext)
		{
			programContext = myProgramContext;
			grid = myGrid;
			dataGridClass = myDataGridClass;

			IConfiguration configuration = programContext.Configuration;

			propertyGridConfiguration = new PropertyGrid();
			propertyGridConfiguration.ToolbarVisible = false;
			propertyGridConfiguration.SelectedObject = configuration;
			PropertyPane paneConfiguration = AddPane("Configuration", propertyGridConfiguration);

			propertyGridDates = new PropertyGrid();
			propertyGridDates.ToolbarVisible = false;
			propertyGridDates.SelectedObject = configuration.Dates;
			PropertyPane paneDates = AddPane("Dates", propertyGridDates);

			PropertyPane paneGrid = null;
			DataSet dataSet = null;
			if (programContext.TradeEconomy != null && programContext.TradeEconomy.Portfolio_Selected != null)
				dataSet = programContext.TradeEconomy.Portfolio_Selected.DataSet;
			if (dataGridClass != null && dataSet != null && dataSet.Tables.Count > 0)
			{
				dataGridOptions = new DataGrid();
				dataGridOptions.DataSource = dataSet;
				dataGridOptions.DataMember = dataSet.Tables[0].TableName;
				dataGridClass.DataGrid = dataGridOptions;
				try
				{
					// A saved layout is used when there is one, else the default view (one column
					// per column of the table).
					if (!dataGridClass.ReadOptionsDataGrid())
						dataGridClass.SetLargeDefaultView();
				}
				catch (Exception ex)
				{
					Debug.WriteLine("FormOptions - grid layout not read: " + ex.Message);
				}
				paneGrid = AddPane("Data grid", dataGridOptions);
			}

			paneStart = paneConfiguration;
			if (startPane == "Dates")
				paneStart = paneDates;
			else if (startPane == "Data grid" && paneGrid != null)
				paneStart = paneGrid;
		}

		private PropertyPane AddPane(string name, Control content)
		{
			PropertyPane pane = new PropertyPane();
			pane.Name = name;
			pane.Text = name;
			content.Dock = DockStyle.Fill;
			pane.Controls.Add(content);
			propertyTree.PaneNodes.Add(pane);
			return pane;
		}

		/// <summary>
		/// Shows the start page once the window is there.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (paneStart != null && paneStart.PaneNode != null)
				propertyTree.SelectedPaneNode = paneStart.PaneNode;
		}

		/// <summary>
		/// Saves the configuration (with its dates) and the data grid layout; the dialog stays
		/// open when the configuration cannot be saved.
		/// </summary>
		protected override void OnAcceptChanges(CancelEventArgs e)
		{
			IConfiguration configuration = programContext.Configuration;
			if (!configuration.Serialize())
			{
				MessageBox.Show("Could not save the configuration " + configuration.FileName);
				e.Cancel = true;
				return;
			}

			if (dataGridOptions != null && dataGridOptions.TableStyles.Count > 0)
			{
				try
				{
					string optionsPath = configuration.Directories.ApplicationPath + "\\Options";
					if (!Directory.Exists(optionsPath))
						Directory.CreateDirectory(optionsPath);
					dataGridClass.SaveOptionsGrid();
				}
				catch (Exception ex)
				{
					Debug.Assert(false, "Error saving the grid options ", ex.Message);
				}
			}

			if (grid != null && grid.Initialized)
				grid.RefreshGrid();
		}
	}
}
