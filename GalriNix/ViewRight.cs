/*
 * Builds the right-hand tab area of the main window and connects its controls to the MainClass
 * singleton. The constructor lays out seven tab pages in InitializeComponent, then
 * RegisterWithMainClass gives the data controls the program context and stores the controls on
 * MainClass. Errors in either step go to debug output and are not thrown, so the control is still
 * created.
 */
namespace GalriNix {
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	using CStock;
	using CUtil;
	using CGrid;

	/// <summary>
	/// The right-hand part of the main window: a TabControlStock whose pages are named after
	/// ViewsAvailable (MainClass.SelectTabPage finds them by name). The pages hold the stock grid,
	/// the share details grid (with a PropertyGridStock), the indicator value list with the intraday
	/// list, the TradeControl, the trade results grid, the intraday grid and the fundamental data
	/// grid. Each control is handed to MainClass, whose handlers use them.
	/// </summary>
	public class ViewRight : System.Windows.Forms.UserControl {
		private TabControlStock tabControlStock;
		private TabPage tabPageDataGridView;
		private TabPage tabPageDataView;
		private TabPage tabPageSelectedIndicatorsView;
		private TabPage tabPageTradeSystemView;
		private TabPage tabPageUserTradeView;
		private TabPage tabPageIntradayView;
		private TabPage tabPageFundamentalDataView;
		private GridStockData gridStockData;
		private GridShareDetails gridShareDetails;
		private PropertyGridStock propertyGridStock;
		private ListViewShareData listViewShareData;
		private Splitter splitterIntraday;
		private ListViewIntraday listViewIntraday;
		private TradeControl tradeControl;
		private GridTrade gridTrade;
		private GridIntraday gridIntraday;
		private GridFundamentalData gridFundamentalData;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// TabControlStock, ListViewIntraday, PropertyGridStock and TradeControl register
		/// themselves with MainClass when they are created; the grids and the share data list are
		/// handed over here. Without a MainClass (e.g. in a designer) the controls are only built.
		/// </summary>
		public ViewRight() {
			try {
				// If this throws part way, fields stay null, and the NullReferenceException that
				// follows in RegisterWithMainClass is caught there.
				InitializeComponent();
			}
			catch(Exception ex) {
				Debug.Assert(false, "Error creating ViewRight", ex.Message);
			}
			RegisterWithMainClass();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Tabs appear in the order they are added, so Trade comes before Trade Results. Within a
		/// page, the last control added is docked first. On the indicator page, listViewIntraday
		/// therefore takes the bottom 120 pixels, the splitter sits above it and listViewShareData
		/// fills the rest. On the share details page, propertyGridStock takes 240 pixels on the
		/// right.
		/// </summary>
		private void InitializeComponent() {
			this.tabControlStock = new GalriNix.TabControlStock();
			this.tabPageDataGridView = new System.Windows.Forms.TabPage();
			this.tabPageDataView = new System.Windows.Forms.TabPage();
			this.tabPageSelectedIndicatorsView = new System.Windows.Forms.TabPage();
			this.tabPageTradeSystemView = new System.Windows.Forms.TabPage();
			this.tabPageUserTradeView = new System.Windows.Forms.TabPage();
			this.tabPageIntradayView = new System.Windows.Forms.TabPage();
			this.tabPageFundamentalDataView = new System.Windows.Forms.TabPage();
			this.gridStockData = new CGrid.GridStockData();
			this.gridShareDetails = new CGrid.GridShareDetails();
			this.propertyGridStock = new GalriNix.PropertyGridStock();
			this.listViewShareData = new CGrid.ListViewShareData();
			this.splitterIntraday = new System.Windows.Forms.Splitter();
			this.listViewIntraday = new GalriNix.ListViewIntraday();
			this.tradeControl = new GalriNix.TradeControl();
			this.gridTrade = new CGrid.GridTrade();
			this.gridIntraday = new CGrid.GridIntraday();
			this.gridFundamentalData = new CGrid.GridFundamentalData();
			this.tabControlStock.SuspendLayout();
			this.tabPageDataGridView.SuspendLayout();
			this.tabPageDataView.SuspendLayout();
			this.tabPageSelectedIndicatorsView.SuspendLayout();
			this.tabPageTradeSystemView.SuspendLayout();
			this.tabPageUserTradeView.SuspendLayout();
			this.tabPageIntradayView.SuspendLayout();
			this.tabPageFundamentalDataView.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlStock
			// 
			this.tabControlStock.Controls.Add(this.tabPageDataGridView);
			this.tabControlStock.Controls.Add(this.tabPageDataView);
			this.tabControlStock.Controls.Add(this.tabPageSelectedIndicatorsView);
			this.tabControlStock.Controls.Add(this.tabPageUserTradeView);
			this.tabControlStock.Controls.Add(this.tabPageTradeSystemView);
			this.tabControlStock.Controls.Add(this.tabPageIntradayView);
			this.tabControlStock.Controls.Add(this.tabPageFundamentalDataView);
			this.tabControlStock.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlStock.Location = new System.Drawing.Point(0, 0);
			this.tabControlStock.Name = "tabControlStock";
			this.tabControlStock.SelectedIndex = 0;
			this.tabControlStock.Size = new System.Drawing.Size(704, 372);
			this.tabControlStock.TabIndex = 0;
			// 
			// tabPageDataGridView: the stock grid (portfolio in grid)
			// 
			this.tabPageDataGridView.Controls.Add(this.gridStockData);
			this.tabPageDataGridView.Name = ViewsAvailable.dataGridView.ToString();
			this.tabPageDataGridView.Text = "Stock Data";
			this.tabPageDataGridView.UseVisualStyleBackColor = true;
			// 
			// tabPageDataView: the share details of a portfolio
			// 
			this.tabPageDataView.Controls.Add(this.gridShareDetails);
			this.tabPageDataView.Controls.Add(this.propertyGridStock);
			this.tabPageDataView.Name = ViewsAvailable.dataView.ToString();
			this.tabPageDataView.Text = "Share Details";
			this.tabPageDataView.UseVisualStyleBackColor = true;
			// 
			// tabPageSelectedIndicatorsView: indicator values, intraday quotes below
			// 
			this.tabPageSelectedIndicatorsView.Controls.Add(this.listViewShareData);
			this.tabPageSelectedIndicatorsView.Controls.Add(this.splitterIntraday);
			this.tabPageSelectedIndicatorsView.Controls.Add(this.listViewIntraday);
			this.tabPageSelectedIndicatorsView.Name = ViewsAvailable.SelectedIndicatorsView.ToString();
			this.tabPageSelectedIndicatorsView.Text = "Indicator Values";
			this.tabPageSelectedIndicatorsView.UseVisualStyleBackColor = true;
			// 
			// tabPageUserTradeView: the trade control (simulate, optimize, trade system, prognosis)
			// 
			this.tabPageUserTradeView.Controls.Add(this.tradeControl);
			this.tabPageUserTradeView.Name = ViewsAvailable.UserTradeView.ToString();
			this.tabPageUserTradeView.Text = "Trade";
			this.tabPageUserTradeView.UseVisualStyleBackColor = true;
			// 
			// tabPageTradeSystemView: the results of the trade system (trades, trade events)
			// 
			this.tabPageTradeSystemView.Controls.Add(this.gridTrade);
			this.tabPageTradeSystemView.Name = ViewsAvailable.TradeSystemView.ToString();
			this.tabPageTradeSystemView.Text = "Trade Results";
			this.tabPageTradeSystemView.UseVisualStyleBackColor = true;
			// 
			// tabPageIntradayView
			// 
			this.tabPageIntradayView.Controls.Add(this.gridIntraday);
			this.tabPageIntradayView.Name = ViewsAvailable.IntradayView.ToString();
			this.tabPageIntradayView.Text = "Intraday";
			this.tabPageIntradayView.UseVisualStyleBackColor = true;
			// 
			// tabPageFundamentalDataView
			// 
			this.tabPageFundamentalDataView.Controls.Add(this.gridFundamentalData);
			this.tabPageFundamentalDataView.Name = ViewsAvailable.FundamentalDataView.ToString();
			this.tabPageFundamentalDataView.Text = "Fundamental Data";
			this.tabPageFundamentalDataView.UseVisualStyleBackColor = true;
			// 
			// gridStockData
			// 
			this.gridStockData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridStockData.Name = "gridStockData";
			// 
			// gridShareDetails
			// 
			this.gridShareDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridShareDetails.Name = "gridShareDetails";
			// 
			// propertyGridStock
			// 
			this.propertyGridStock.Dock = System.Windows.Forms.DockStyle.Right;
			this.propertyGridStock.Name = "propertyGridStock";
			this.propertyGridStock.Size = new System.Drawing.Size(240, 346);
			this.propertyGridStock.ToolbarVisible = false;
			// 
			// listViewShareData
			// 
			this.listViewShareData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewShareData.Name = "listViewShareData";
			// 
			// splitterIntraday
			// 
			this.splitterIntraday.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitterIntraday.Name = "splitterIntraday";
			this.splitterIntraday.Size = new System.Drawing.Size(696, 3);
			// 
			// listViewIntraday
			// 
			this.listViewIntraday.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.listViewIntraday.Name = "listViewIntraday";
			this.listViewIntraday.Size = new System.Drawing.Size(696, 120);
			// 
			// tradeControl
			// 
			this.tradeControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tradeControl.Name = "tradeControl";
			// 
			// gridTrade
			// 
			this.gridTrade.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridTrade.Name = "gridTrade";
			// 
			// gridIntraday
			// 
			this.gridIntraday.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridIntraday.Name = "gridIntraday";
			// 
			// gridFundamentalData
			// 
			this.gridFundamentalData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridFundamentalData.Name = "gridFundamentalData";
			// 
			// ViewRight
			// 
			this.Controls.Add(this.tabControlStock);
			this.Name = "ViewRight";
			this.Size = new System.Drawing.Size(704, 372);
			this.tabPageDataGridView.ResumeLayout(false);
			this.tabPageDataView.ResumeLayout(false);
			this.tabPageSelectedIndicatorsView.ResumeLayout(false);
			this.tabPageTradeSystemView.ResumeLayout(false);
			this.tabPageUserTradeView.ResumeLayout(false);
			this.tabPageIntradayView.ResumeLayout(false);
			this.tabPageFundamentalDataView.ResumeLayout(false);
			this.tabControlStock.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Hands the grids and the share data list to MainClass with its program context. The
		/// trade grid goes last: setting MainClass.GridTrade also applies the default trade system.
		/// </summary>
		private void RegisterWithMainClass() {
			MainClass mainClass = MainClass.Instance;
			// Returns when there is no MainClass instance.
			if(mainClass == null)
				return;
			try {
				IProgramContext programContext = mainClass.ProgramContext;

				// Every context is set before any MainClass setter runs, so each control already
				// holds it when MainClass receives it.
				gridStockData.ProgramContext = programContext;
				gridShareDetails.ProgramContext = programContext;
				listViewShareData.ProgramContext = programContext;
				listViewIntraday.ProgramContext = programContext;
				gridTrade.ProgramContext = programContext;
				gridIntraday.ProgramContext = programContext;
				gridFundamentalData.ProgramContext = programContext;

				mainClass.TabControlStock = tabControlStock;
				mainClass.TradeControl = tradeControl;
				mainClass.ListViewIntraday = listViewIntraday;
				mainClass.GridStockData = gridStockData;
				mainClass.GridDataView = gridShareDetails;
				mainClass.ListViewShareData = listViewShareData;
				mainClass.GridIntraday = gridIntraday;
				mainClass.GridFundamentalData = gridFundamentalData;
				mainClass.GridTrade = gridTrade;
			}
			catch(Exception ex) {
				// Registration may be left partial: setters that ran before the failure keep their
				// values.
				Debug.WriteLine("ViewRight - Error registering with MainClass: " + ex.Message);
			}
		}
	}
}
