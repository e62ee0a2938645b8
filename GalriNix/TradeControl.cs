/*
 * Hosts the trading workbench: a trade grid on top and a tab strip of buttons below for share and
 * portfolio simulation, optimization, trade-system setup, intraday runs and prognosis. Each button
 * handler reads the shared program context, picks the simulation portfolio and data item through
 * GetSelectionsFromUI, rebuilds gridTrade for the needed grid type and hands that grid to the
 * TradeSimulation before calling into it. Most timed actions call SetStartExecutionTime or
 * InitializeSimulations first and WriteExecutionTime last, and WriteExecutionTime also resets the
 * cursor. Optimization copies the trade system first and writes the copy back afterwards, and
 * keepSimulationPortfolio stops selection changes while all portfolios are optimized in turn.
 */
using System;
using CUtil;
using CStock;
using System.IO;
using System.Collections;
using System.Diagnostics;

using System.Drawing;
using System.Windows.Forms;

using CGrid;
using EForms;
using CNeural;

namespace GalriNix
{
	/// <summary>
	/// Dialog/Controls for trading / simulation control
	/// </summary>
	public class TradeControl : System.Windows.Forms.UserControl, ITradeControl, IContextProvider
	{
		#region Declarations
		/// <summary>
		/// Holds five tab pages: trade simulation, optimize, trade system, intraday and prognosis.
		/// </summary>
		protected TabControl tabControl1;
		/// <summary>
		/// Context that nearly every handler dereferences without a null check. The constructor
		/// takes it from MainClass, and the ProgramContext setter replaces it.
		/// </summary>
		protected IProgramContext programContext;
		/// <summary>
		/// Replaced with a new empty list each time InitializeShareData runs.
		/// </summary>
		protected ArrayList tradeEvents ;
		protected TabPage tradeViewSystem;
		public EButton buttonChangeTradeFile;
		public EButton buttonTradeConfiguration;
		public Label Label3;
		protected EButton buttonSimulateSilent;
		public EButton buttonSingleStep;
		protected TabPage tabPageOptimize;
		public EButton buttonOptimizeShare;
		protected EButton buttonPrognosisPortfolio;
		protected EButton buttonPrognosisPortfolioAdvanced;

		/// <summary>
		/// Written by SetStartExecutionTime and read by WriteExecutionTime to compute the elapsed
		/// time shown on the Optimize tab.
		/// </summary>
		private DateTime timeExecutionStart;
		private DateTime timeExecutionStop;
		/// <summary>
		/// When true, GetSelectionsFromUI keeps the current simulation portfolio even in portfolio
		/// mode. buttonOptimizeAllPortfolios_Click sets it around its loop and clears it in a
		/// finally block.
		/// </summary>
		private bool keepSimulationPortfolio;
		protected EButton buttonPrognosisShareAdvanced;
		public EButton buttonReset;
		protected TabPage tabPageShareSimulation;
		public EButton buttonSimulatePortfolio_1_EachShare;
		public EButton buttonSingleStepPortfolio;
		public EButton buttonSharePrognosis;
		public EButton buttonSimulationPortfolio1Reset;
		public EButton buttonSimulateShare;
		public EButton buttonSimulatePortfolioSilent;
		private EButton buttonSimulatePortfolio_1_Overall;
		protected EButton buttonOptimizePortfolio_1_Overall;
		protected EButton buttonOptimizePortfolio_New;
		private EButton buttonSimulatePortfolio_1_OverallSilent;
		public EButton buttonAllPortfoliosSimulate;
		protected EButton buttonOptimizeAllPortfolios;
		private EButton buttonStatisticsShare;
		private Panel panelListView;
		/// <summary>
		/// The one grid that every action writes to. Handlers rebuild it with CreateGrid for the
		/// grid type they need and assign it to TradeSimulation.GridTrade before running.
		/// </summary>
		private GridTrade gridTrade;
		private LinkLabel linkLabel1;
		private TabPage tabPageIntraday;
		protected EButton buttonIntradayTest;
		protected EButton buttonIntradaySilent;
		private EButton buttonTradeStatistics;
		/// <summary>
		/// Receives the minutes, seconds and milliseconds text from WriteExecutionTime.
		/// </summary>
		private TextBox textBoxExecutionTime;
		protected TabPage tabPagePrognosis;
		protected EButton buttonOptimizePortfolioSilent;
		public EButton buttonOptimizeShareSilent;
		private GroupBox gbxPortfolio;
		private GroupBox gbxShare;
		private GroupBox gbxPortfolioOptimize;
		private GroupBox gbxExecutionTime;
		private SplitContainer tradeControlSplitContainer;
		private GroupBox gbxShareOptimize;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components = null;
		#endregion

		#region Constructor / InitializeComponent
		/// <summary>
		/// Registers itself on MainClass.Instance and copies its program context. Any failure there
		/// is swallowed, which leaves programContext null until the ProgramContext setter supplies
		/// one. The controls are built after that.
		/// </summary>
		public TradeControl()
		{
			// This call is required by the Windows Form Designer.
			try
			{
                MainClass.Instance.TradeControl = this;
                programContext = MainClass.Instance.ProgramContext;
			}
			catch
			{
			}
            try
            {
                this.Cursor = Cursors.WaitCursor;
                InitializeComponent();
                // If InitializeComponent throws, this line is skipped and the wait cursor stays on
                // the control.
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // A failure while building the controls goes only to debug output, so the control
                // may be only partly built.
                Debug.WriteLine("Error loading control " + ex.Message);
            }
		}

	
 

		/// <summary>
		/// In case data for program object, e.g. share, is loaded (when normal mode is changed from portfolio mode), 
		/// data is initialized
		/// </summary>
		/// <returns></returns>
        public  bool InitializeShareData()
        {
            // Only replaces tradeEvents with a new empty list. It returns false only if that
            // throws, after a debug assert. The ProgramContext setter calls it whenever a non-null
            // context is assigned.
            try
            {
                tradeEvents = new System.Collections.ArrayList();

                return true;

            }
            catch (Exception ex)
            {
                Debug.Assert(false, "TradeSystem: Error initializing share data " + ex.Message);
                return false;
            }

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer component container only on an explicit dispose, then lets the
			// base class release the child controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );    
		}
	
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageShareSimulation = new System.Windows.Forms.TabPage();
            this.gbxShare = new System.Windows.Forms.GroupBox();
            this.buttonSimulateSilent = new EForms.EButton();
            this.buttonSimulateShare = new EForms.EButton();
            this.buttonStatisticsShare = new EForms.EButton();
            this.buttonSingleStep = new EForms.EButton();
            this.buttonReset = new EForms.EButton();
            this.gbxPortfolio = new System.Windows.Forms.GroupBox();
            this.buttonSimulatePortfolio_1_OverallSilent = new EForms.EButton();
            this.buttonSimulatePortfolio_1_Overall = new EForms.EButton();
            this.buttonSimulatePortfolioSilent = new EForms.EButton();
            this.buttonSimulatePortfolio_1_EachShare = new EForms.EButton();
            this.buttonAllPortfoliosSimulate = new EForms.EButton();
            this.buttonSingleStepPortfolio = new EForms.EButton();
            this.buttonSimulationPortfolio1Reset = new EForms.EButton();
            this.Label3 = new System.Windows.Forms.Label();
            this.tabPageOptimize = new System.Windows.Forms.TabPage();
            this.gbxExecutionTime = new System.Windows.Forms.GroupBox();
            this.textBoxExecutionTime = new System.Windows.Forms.TextBox();
            this.gbxShareOptimize = new System.Windows.Forms.GroupBox();
            this.buttonOptimizeShare = new EForms.EButton();
            this.buttonOptimizeShareSilent = new EForms.EButton();
            this.gbxPortfolioOptimize = new System.Windows.Forms.GroupBox();
            this.buttonOptimizePortfolio_New = new EForms.EButton();
            this.buttonOptimizePortfolioSilent = new EForms.EButton();
            this.buttonOptimizePortfolio_1_Overall = new EForms.EButton();
            this.buttonOptimizeAllPortfolios = new EForms.EButton();
            this.tradeViewSystem = new System.Windows.Forms.TabPage();
            this.buttonTradeStatistics = new EForms.EButton();
            this.buttonChangeTradeFile = new EForms.EButton();
            this.buttonTradeConfiguration = new EForms.EButton();
            this.tabPageIntraday = new System.Windows.Forms.TabPage();
            this.buttonIntradaySilent = new EForms.EButton();
            this.buttonIntradayTest = new EForms.EButton();
            this.tabPagePrognosis = new System.Windows.Forms.TabPage();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.buttonPrognosisShareAdvanced = new EForms.EButton();
            this.buttonPrognosisPortfolioAdvanced = new EForms.EButton();
            this.buttonPrognosisPortfolio = new EForms.EButton();
            this.buttonSharePrognosis = new EForms.EButton();
            this.panelListView = new System.Windows.Forms.Panel();
            this.tradeControlSplitContainer = new System.Windows.Forms.SplitContainer();
            this.gridTrade = new CGrid.GridTrade();
            this.tabControl1.SuspendLayout();
            this.tabPageShareSimulation.SuspendLayout();
            this.gbxShare.SuspendLayout();
            this.gbxPortfolio.SuspendLayout();
            this.tabPageOptimize.SuspendLayout();
            this.gbxExecutionTime.SuspendLayout();
            this.gbxShareOptimize.SuspendLayout();
            this.gbxPortfolioOptimize.SuspendLayout();
            this.tradeViewSystem.SuspendLayout();
            this.tabPageIntraday.SuspendLayout();
            this.tabPagePrognosis.SuspendLayout();
            this.panelListView.SuspendLayout();
            this.tradeControlSplitContainer.Panel1.SuspendLayout();
            this.tradeControlSplitContainer.Panel2.SuspendLayout();
            this.tradeControlSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageShareSimulation);
            this.tabControl1.Controls.Add(this.tabPageOptimize);
            this.tabControl1.Controls.Add(this.tradeViewSystem);
            this.tabControl1.Controls.Add(this.tabPageIntraday);
            this.tabControl1.Controls.Add(this.tabPagePrognosis);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1040, 188);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPageShareSimulation
            // 
            this.tabPageShareSimulation.Controls.Add(this.gbxShare);
            this.tabPageShareSimulation.Controls.Add(this.gbxPortfolio);
            this.tabPageShareSimulation.Controls.Add(this.Label3);
            this.tabPageShareSimulation.Location = new System.Drawing.Point(4, 22);
            this.tabPageShareSimulation.Name = "tabPageShareSimulation";
            this.tabPageShareSimulation.Size = new System.Drawing.Size(1032, 162);
            this.tabPageShareSimulation.TabIndex = 0;
            this.tabPageShareSimulation.Text = "Trade Simulation";
            // 
            // gbxShare
            // 
            this.gbxShare.Controls.Add(this.buttonSimulateSilent);
            this.gbxShare.Controls.Add(this.buttonSimulateShare);
            this.gbxShare.Controls.Add(this.buttonStatisticsShare);
            this.gbxShare.Controls.Add(this.buttonSingleStep);
            this.gbxShare.Controls.Add(this.buttonReset);
            this.gbxShare.Location = new System.Drawing.Point(3, 6);
            this.gbxShare.Name = "gbxShare";
            this.gbxShare.Size = new System.Drawing.Size(245, 139);
            this.gbxShare.TabIndex = 77;
            this.gbxShare.TabStop = false;
            this.gbxShare.Text = "Share";
            // 
            // buttonSimulateSilent
            // 
            this.buttonSimulateSilent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonSimulateSilent.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSimulateSilent.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonSimulateSilent.Location = new System.Drawing.Point(6, 19);
            this.buttonSimulateSilent.Name = "buttonSimulateSilent";
            this.buttonSimulateSilent.Size = new System.Drawing.Size(110, 24);
            this.buttonSimulateSilent.TabIndex = 63;
            this.buttonSimulateSilent.Text = "Simulate silent";
            this.buttonSimulateSilent.Click += new System.EventHandler(this.buttonSimulateSilent_Click);
            // 
            // buttonSimulateShare
            // 
            this.buttonSimulateShare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonSimulateShare.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonSimulateShare.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSimulateShare.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonSimulateShare.Location = new System.Drawing.Point(6, 49);
            this.buttonSimulateShare.Name = "buttonSimulateShare";
            this.buttonSimulateShare.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonSimulateShare.Size = new System.Drawing.Size(110, 24);
            this.buttonSimulateShare.TabIndex = 68;
            this.buttonSimulateShare.Text = "Simulate";
            this.buttonSimulateShare.Click += new System.EventHandler(this.buttonSimulateShare_Click);
            // 
            // buttonStatisticsShare
            // 
            this.buttonStatisticsShare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonStatisticsShare.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonStatisticsShare.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonStatisticsShare.Location = new System.Drawing.Point(122, 79);
            this.buttonStatisticsShare.Name = "buttonStatisticsShare";
            this.buttonStatisticsShare.Size = new System.Drawing.Size(110, 24);
            this.buttonStatisticsShare.TabIndex = 75;
            this.buttonStatisticsShare.Text = "Statistics";
            this.buttonStatisticsShare.Click += new System.EventHandler(this.buttonStatisticsShare_Click);
            // 
            // buttonSingleStep
            // 
            this.buttonSingleStep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonSingleStep.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonSingleStep.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSingleStep.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonSingleStep.Location = new System.Drawing.Point(122, 49);
            this.buttonSingleStep.Name = "buttonSingleStep";
            this.buttonSingleStep.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonSingleStep.Size = new System.Drawing.Size(110, 24);
            this.buttonSingleStep.TabIndex = 55;
            this.buttonSingleStep.Text = "&Single Step";
            this.buttonSingleStep.Click += new System.EventHandler(this.buttonSingleStep_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonReset.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonReset.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonReset.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonReset.Location = new System.Drawing.Point(122, 19);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonReset.Size = new System.Drawing.Size(110, 24);
            this.buttonReset.TabIndex = 64;
            this.buttonReset.Text = "&Reset";
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // gbxPortfolio
            // 
            this.gbxPortfolio.Controls.Add(this.buttonSimulatePortfolio_1_OverallSilent);
            this.gbxPortfolio.Controls.Add(this.buttonSimulatePortfolio_1_Overall);
            this.gbxPortfolio.Controls.Add(this.buttonSimulatePortfolioSilent);
            this.gbxPortfolio.Controls.Add(this.buttonSimulatePortfolio_1_EachShare);
            this.gbxPortfolio.Controls.Add(this.buttonAllPortfoliosSimulate);
            this.gbxPortfolio.Controls.Add(this.buttonSingleStepPortfolio);
            this.gbxPortfolio.Controls.Add(this.buttonSimulationPortfolio1Reset);
            this.gbxPortfolio.Location = new System.Drawing.Point(254, 6);
            this.gbxPortfolio.Name = "gbxPortfolio";
            this.gbxPortfolio.Size = new System.Drawing.Size(357, 142);
            this.gbxPortfolio.TabIndex = 76;
            this.gbxPortfolio.TabStop = false;
            this.gbxPortfolio.Text = "Portfolio";
            // 
            // buttonSimulatePortfolio_1_OverallSilent
            // 
            this.buttonSimulatePortfolio_1_OverallSilent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonSimulatePortfolio_1_OverallSilent.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSimulatePortfolio_1_OverallSilent.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonSimulatePortfolio_1_OverallSilent.Location = new System.Drawing.Point(6, 49);
            this.buttonSimulatePortfolio_1_OverallSilent.Name = "buttonSimulatePortfolio_1_OverallSilent";
            this.buttonSimulatePortfolio_1_OverallSilent.Size = new System.Drawing.Size(110, 24);
            this.buttonSimulatePortfolio_1_OverallSilent.TabIndex = 73;
            this.buttonSimulatePortfolio_1_OverallSilent.Text = "Simulate silent";
            this.buttonSimulatePortfolio_1_OverallSilent.Click += new System.EventHandler(this.buttonSimulatePortfolio_1_OverallSilent_Click);
            // 
            // buttonSimulatePortfolio_1_Overall
            // 
            this.buttonSimulatePortfolio_1_Overall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonSimulatePortfolio_1_Overall.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSimulatePortfolio_1_Overall.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonSimulatePortfolio_1_Overall.Location = new System.Drawing.Point(6, 19);
            this.buttonSimulatePortfolio_1_Overall.Name = "buttonSimulatePortfolio_1_Overall";
            this.buttonSimulatePortfolio_1_Overall.Size = new System.Drawing.Size(110, 24);
            this.buttonSimulatePortfolio_1_Overall.TabIndex = 72;
            this.buttonSimulatePortfolio_1_Overall.Text = "Simulate";
            this.buttonSimulatePortfolio_1_Overall.Click += new System.EventHandler(this.buttonSimulatePortfolio_1_Overall_Click);
            // 
            // buttonSimulatePortfolioSilent
            // 
            this.buttonSimulatePortfolioSilent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonSimulatePortfolioSilent.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonSimulatePortfolioSilent.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSimulatePortfolioSilent.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonSimulatePortfolioSilent.Location = new System.Drawing.Point(6, 79);
            this.buttonSimulatePortfolioSilent.Name = "buttonSimulatePortfolioSilent";
            this.buttonSimulatePortfolioSilent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonSimulatePortfolioSilent.Size = new System.Drawing.Size(226, 24);
            this.buttonSimulatePortfolioSilent.TabIndex = 71;
            this.buttonSimulatePortfolioSilent.Text = "Simulate Silent each share indiv.";
            this.buttonSimulatePortfolioSilent.Click += new System.EventHandler(this.buttonSimulatePortfolioSilent_Click);
            // 
            // buttonSimulatePortfolio_1_EachShare
            // 
            this.buttonSimulatePortfolio_1_EachShare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonSimulatePortfolio_1_EachShare.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonSimulatePortfolio_1_EachShare.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSimulatePortfolio_1_EachShare.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonSimulatePortfolio_1_EachShare.Location = new System.Drawing.Point(6, 109);
            this.buttonSimulatePortfolio_1_EachShare.Name = "buttonSimulatePortfolio_1_EachShare";
            this.buttonSimulatePortfolio_1_EachShare.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonSimulatePortfolio_1_EachShare.Size = new System.Drawing.Size(342, 24);
            this.buttonSimulatePortfolio_1_EachShare.TabIndex = 65;
            this.buttonSimulatePortfolio_1_EachShare.Text = "Simulate 1 - each share individually";
            this.buttonSimulatePortfolio_1_EachShare.Click += new System.EventHandler(this.buttonSimulatePortfolio_1_EachShare_Click);
            // 
            // buttonAllPortfoliosSimulate
            // 
            this.buttonAllPortfoliosSimulate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonAllPortfoliosSimulate.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonAllPortfoliosSimulate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonAllPortfoliosSimulate.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonAllPortfoliosSimulate.Location = new System.Drawing.Point(122, 19);
            this.buttonAllPortfoliosSimulate.Name = "buttonAllPortfoliosSimulate";
            this.buttonAllPortfoliosSimulate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonAllPortfoliosSimulate.Size = new System.Drawing.Size(110, 24);
            this.buttonAllPortfoliosSimulate.TabIndex = 74;
            this.buttonAllPortfoliosSimulate.Text = "Simulate All";
            this.buttonAllPortfoliosSimulate.Click += new System.EventHandler(this.buttonAllPortfoliosSimulate_Click);
            // 
            // buttonSingleStepPortfolio
            // 
            this.buttonSingleStepPortfolio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonSingleStepPortfolio.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonSingleStepPortfolio.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSingleStepPortfolio.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonSingleStepPortfolio.Location = new System.Drawing.Point(122, 49);
            this.buttonSingleStepPortfolio.Name = "buttonSingleStepPortfolio";
            this.buttonSingleStepPortfolio.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonSingleStepPortfolio.Size = new System.Drawing.Size(110, 24);
            this.buttonSingleStepPortfolio.TabIndex = 66;
            this.buttonSingleStepPortfolio.Text = "&Single Step";
            this.buttonSingleStepPortfolio.Click += new System.EventHandler(this.buttonSingleStepPortfolio_Click);
            // 
            // buttonSimulationPortfolio1Reset
            // 
            this.buttonSimulationPortfolio1Reset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonSimulationPortfolio1Reset.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonSimulationPortfolio1Reset.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSimulationPortfolio1Reset.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonSimulationPortfolio1Reset.Location = new System.Drawing.Point(238, 19);
            this.buttonSimulationPortfolio1Reset.Name = "buttonSimulationPortfolio1Reset";
            this.buttonSimulationPortfolio1Reset.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonSimulationPortfolio1Reset.Size = new System.Drawing.Size(110, 24);
            this.buttonSimulationPortfolio1Reset.TabIndex = 67;
            this.buttonSimulationPortfolio1Reset.Text = "&Reset";
            this.buttonSimulationPortfolio1Reset.Click += new System.EventHandler(this.buttonSimulationPortfolio1Reset_Click);
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label3.Location = new System.Drawing.Point(128, 472);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(65, 17);
            this.Label3.TabIndex = 23;
            // 
            // tabPageOptimize
            // 
            this.tabPageOptimize.Controls.Add(this.gbxExecutionTime);
            this.tabPageOptimize.Controls.Add(this.gbxShareOptimize);
            this.tabPageOptimize.Controls.Add(this.gbxPortfolioOptimize);
            this.tabPageOptimize.Location = new System.Drawing.Point(4, 22);
            this.tabPageOptimize.Name = "tabPageOptimize";
            this.tabPageOptimize.Size = new System.Drawing.Size(1032, 185);
            this.tabPageOptimize.TabIndex = 4;
            this.tabPageOptimize.Text = "Optimize";
            // 
            // gbxExecutionTime
            // 
            this.gbxExecutionTime.Controls.Add(this.textBoxExecutionTime);
            this.gbxExecutionTime.Location = new System.Drawing.Point(388, 3);
            this.gbxExecutionTime.Name = "gbxExecutionTime";
            this.gbxExecutionTime.Size = new System.Drawing.Size(135, 51);
            this.gbxExecutionTime.TabIndex = 73;
            this.gbxExecutionTime.TabStop = false;
            this.gbxExecutionTime.Text = "Execution time";
            // 
            // textBoxExecutionTime
            // 
            this.textBoxExecutionTime.Location = new System.Drawing.Point(6, 19);
            this.textBoxExecutionTime.Name = "textBoxExecutionTime";
            this.textBoxExecutionTime.Size = new System.Drawing.Size(123, 20);
            this.textBoxExecutionTime.TabIndex = 67;
            // 
            // gbxShareOptimize
            // 
            this.gbxShareOptimize.Controls.Add(this.buttonOptimizeShare);
            this.gbxShareOptimize.Controls.Add(this.buttonOptimizeShareSilent);
            this.gbxShareOptimize.Location = new System.Drawing.Point(3, 3);
            this.gbxShareOptimize.Name = "gbxShareOptimize";
            this.gbxShareOptimize.Size = new System.Drawing.Size(130, 155);
            this.gbxShareOptimize.TabIndex = 72;
            this.gbxShareOptimize.TabStop = false;
            this.gbxShareOptimize.Text = "Share";
            // 
            // buttonOptimizeShare
            // 
            this.buttonOptimizeShare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonOptimizeShare.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonOptimizeShare.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonOptimizeShare.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonOptimizeShare.Location = new System.Drawing.Point(7, 19);
            this.buttonOptimizeShare.Name = "buttonOptimizeShare";
            this.buttonOptimizeShare.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonOptimizeShare.Size = new System.Drawing.Size(110, 24);
            this.buttonOptimizeShare.TabIndex = 56;
            this.buttonOptimizeShare.Text = "Optimize";
            this.buttonOptimizeShare.Click += new System.EventHandler(this.buttonOptimizeShare_Click);
            // 
            // buttonOptimizeShareSilent
            // 
            this.buttonOptimizeShareSilent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonOptimizeShareSilent.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonOptimizeShareSilent.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonOptimizeShareSilent.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonOptimizeShareSilent.Location = new System.Drawing.Point(7, 46);
            this.buttonOptimizeShareSilent.Name = "buttonOptimizeShareSilent";
            this.buttonOptimizeShareSilent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonOptimizeShareSilent.Size = new System.Drawing.Size(110, 24);
            this.buttonOptimizeShareSilent.TabIndex = 70;
            this.buttonOptimizeShareSilent.Text = "Optimize silent";
            this.buttonOptimizeShareSilent.Click += new System.EventHandler(this.buttonOptimizeShareSilent_Click);
            // 
            // gbxPortfolioOptimize
            // 
            this.gbxPortfolioOptimize.Controls.Add(this.buttonOptimizePortfolio_New);
            this.gbxPortfolioOptimize.Controls.Add(this.buttonOptimizePortfolioSilent);
            this.gbxPortfolioOptimize.Controls.Add(this.buttonOptimizePortfolio_1_Overall);
            this.gbxPortfolioOptimize.Controls.Add(this.buttonOptimizeAllPortfolios);
            this.gbxPortfolioOptimize.Location = new System.Drawing.Point(139, 3);
            this.gbxPortfolioOptimize.Name = "gbxPortfolioOptimize";
            this.gbxPortfolioOptimize.Size = new System.Drawing.Size(243, 155);
            this.gbxPortfolioOptimize.TabIndex = 71;
            this.gbxPortfolioOptimize.TabStop = false;
            this.gbxPortfolioOptimize.Text = "Portfolio";
            // 
            // buttonOptimizePortfolio_New
            // 
            this.buttonOptimizePortfolio_New.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonOptimizePortfolio_New.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonOptimizePortfolio_New.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonOptimizePortfolio_New.Location = new System.Drawing.Point(6, 19);
            this.buttonOptimizePortfolio_New.Name = "buttonOptimizePortfolio_New";
            this.buttonOptimizePortfolio_New.Size = new System.Drawing.Size(110, 24);
            this.buttonOptimizePortfolio_New.TabIndex = 65;
            this.buttonOptimizePortfolio_New.Text = "Optimize";
            this.buttonOptimizePortfolio_New.Click += new System.EventHandler(this.buttonOptimizePortfolio_New_Click);
            // 
            // buttonOptimizePortfolioSilent
            // 
            this.buttonOptimizePortfolioSilent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonOptimizePortfolioSilent.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonOptimizePortfolioSilent.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonOptimizePortfolioSilent.Location = new System.Drawing.Point(6, 49);
            this.buttonOptimizePortfolioSilent.Name = "buttonOptimizePortfolioSilent";
            this.buttonOptimizePortfolioSilent.Size = new System.Drawing.Size(110, 24);
            this.buttonOptimizePortfolioSilent.TabIndex = 69;
            this.buttonOptimizePortfolioSilent.Text = "Optimize silent";
            this.buttonOptimizePortfolioSilent.Click += new System.EventHandler(this.buttonOptimizePortfolioSilent_Click);
            // 
            // buttonOptimizePortfolio_1_Overall
            // 
            this.buttonOptimizePortfolio_1_Overall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonOptimizePortfolio_1_Overall.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonOptimizePortfolio_1_Overall.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonOptimizePortfolio_1_Overall.Location = new System.Drawing.Point(122, 49);
            this.buttonOptimizePortfolio_1_Overall.Name = "buttonOptimizePortfolio_1_Overall";
            this.buttonOptimizePortfolio_1_Overall.Size = new System.Drawing.Size(110, 24);
            this.buttonOptimizePortfolio_1_Overall.TabIndex = 64;
            this.buttonOptimizePortfolio_1_Overall.Text = "Optimize (old)";
            this.buttonOptimizePortfolio_1_Overall.Click += new System.EventHandler(this.buttonOptimizePortfolio_1_Overall_Click);
            // 
            // buttonOptimizeAllPortfolios
            // 
            this.buttonOptimizeAllPortfolios.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonOptimizeAllPortfolios.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonOptimizeAllPortfolios.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonOptimizeAllPortfolios.Location = new System.Drawing.Point(122, 19);
            this.buttonOptimizeAllPortfolios.Name = "buttonOptimizeAllPortfolios";
            this.buttonOptimizeAllPortfolios.Size = new System.Drawing.Size(110, 24);
            this.buttonOptimizeAllPortfolios.TabIndex = 66;
            this.buttonOptimizeAllPortfolios.Text = "Optimize all";
            this.buttonOptimizeAllPortfolios.Click += new System.EventHandler(this.buttonOptimizeAllPortfolios_Click);
            // 
            // tradeViewSystem
            // 
            this.tradeViewSystem.Controls.Add(this.buttonTradeStatistics);
            this.tradeViewSystem.Controls.Add(this.buttonChangeTradeFile);
            this.tradeViewSystem.Controls.Add(this.buttonTradeConfiguration);
            this.tradeViewSystem.Location = new System.Drawing.Point(4, 22);
            this.tradeViewSystem.Name = "tradeViewSystem";
            this.tradeViewSystem.Size = new System.Drawing.Size(1032, 185);
            this.tradeViewSystem.TabIndex = 2;
            this.tradeViewSystem.Text = "Trade System";
            // 
            // buttonTradeStatistics
            // 
            this.buttonTradeStatistics.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonTradeStatistics.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonTradeStatistics.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonTradeStatistics.Location = new System.Drawing.Point(3, 84);
            this.buttonTradeStatistics.Name = "buttonTradeStatistics";
            this.buttonTradeStatistics.Size = new System.Drawing.Size(216, 32);
            this.buttonTradeStatistics.TabIndex = 39;
            this.buttonTradeStatistics.Text = "Trade Statistics";
            this.buttonTradeStatistics.Click += new System.EventHandler(this.buttonTradeStatistics_Click);
            // 
            // buttonChangeTradeFile
            // 
            this.buttonChangeTradeFile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonChangeTradeFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonChangeTradeFile.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonChangeTradeFile.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonChangeTradeFile.Location = new System.Drawing.Point(3, 8);
            this.buttonChangeTradeFile.Name = "buttonChangeTradeFile";
            this.buttonChangeTradeFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonChangeTradeFile.Size = new System.Drawing.Size(216, 32);
            this.buttonChangeTradeFile.TabIndex = 37;
            this.buttonChangeTradeFile.Text = "Change Trade System File";
            this.buttonChangeTradeFile.Click += new System.EventHandler(this.buttonChangeTradeFile_Click);
            // 
            // buttonTradeConfiguration
            // 
            this.buttonTradeConfiguration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonTradeConfiguration.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonTradeConfiguration.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonTradeConfiguration.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonTradeConfiguration.Location = new System.Drawing.Point(3, 46);
            this.buttonTradeConfiguration.Name = "buttonTradeConfiguration";
            this.buttonTradeConfiguration.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonTradeConfiguration.Size = new System.Drawing.Size(216, 32);
            this.buttonTradeConfiguration.TabIndex = 36;
            this.buttonTradeConfiguration.Text = "Create / Change Trade System";
            this.buttonTradeConfiguration.Click += new System.EventHandler(this.buttonTradeConfiguration_Click);
            // 
            // tabPageIntraday
            // 
            this.tabPageIntraday.Controls.Add(this.buttonIntradaySilent);
            this.tabPageIntraday.Controls.Add(this.buttonIntradayTest);
            this.tabPageIntraday.Location = new System.Drawing.Point(4, 22);
            this.tabPageIntraday.Name = "tabPageIntraday";
            this.tabPageIntraday.Size = new System.Drawing.Size(1032, 185);
            this.tabPageIntraday.TabIndex = 5;
            this.tabPageIntraday.Text = "Intraday";
            // 
            // buttonIntradaySilent
            // 
            this.buttonIntradaySilent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonIntradaySilent.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonIntradaySilent.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonIntradaySilent.Location = new System.Drawing.Point(3, 8);
            this.buttonIntradaySilent.Name = "buttonIntradaySilent";
            this.buttonIntradaySilent.Size = new System.Drawing.Size(152, 24);
            this.buttonIntradaySilent.TabIndex = 5;
            this.buttonIntradaySilent.Text = "Intraday Silent";
            this.buttonIntradaySilent.Click += new System.EventHandler(this.buttonIntradaySilent_Click);
            // 
            // buttonIntradayTest
            // 
            this.buttonIntradayTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonIntradayTest.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonIntradayTest.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonIntradayTest.Location = new System.Drawing.Point(3, 38);
            this.buttonIntradayTest.Name = "buttonIntradayTest";
            this.buttonIntradayTest.Size = new System.Drawing.Size(152, 24);
            this.buttonIntradayTest.TabIndex = 4;
            this.buttonIntradayTest.Text = "Intraday";
            this.buttonIntradayTest.Click += new System.EventHandler(this.buttonIntradayTest_Click);
            // 
            // tabPagePrognosis
            // 
            this.tabPagePrognosis.Controls.Add(this.linkLabel1);
            this.tabPagePrognosis.Controls.Add(this.buttonPrognosisShareAdvanced);
            this.tabPagePrognosis.Controls.Add(this.buttonPrognosisPortfolioAdvanced);
            this.tabPagePrognosis.Controls.Add(this.buttonPrognosisPortfolio);
            this.tabPagePrognosis.Controls.Add(this.buttonSharePrognosis);
            this.tabPagePrognosis.Location = new System.Drawing.Point(4, 22);
            this.tabPagePrognosis.Name = "tabPagePrognosis";
            this.tabPagePrognosis.Size = new System.Drawing.Size(1032, 185);
            this.tabPagePrognosis.TabIndex = 3;
            this.tabPagePrognosis.Text = "Prognosis";
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(832, 24);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(56, 24);
            this.linkLabel1.TabIndex = 4;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "WeB";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // buttonPrognosisShareAdvanced
            // 
            this.buttonPrognosisShareAdvanced.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonPrognosisShareAdvanced.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonPrognosisShareAdvanced.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonPrognosisShareAdvanced.Location = new System.Drawing.Point(3, 8);
            this.buttonPrognosisShareAdvanced.Name = "buttonPrognosisShareAdvanced";
            this.buttonPrognosisShareAdvanced.Size = new System.Drawing.Size(288, 24);
            this.buttonPrognosisShareAdvanced.TabIndex = 3;
            this.buttonPrognosisShareAdvanced.Text = "Share all TradeSystems Prognosis";
            this.buttonPrognosisShareAdvanced.Visible = false;
            this.buttonPrognosisShareAdvanced.Click += new System.EventHandler(this.buttonPrognosisShareAdvanced_Click);
            // 
            // buttonPrognosisPortfolioAdvanced
            // 
            this.buttonPrognosisPortfolioAdvanced.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonPrognosisPortfolioAdvanced.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonPrognosisPortfolioAdvanced.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonPrognosisPortfolioAdvanced.Location = new System.Drawing.Point(3, 38);
            this.buttonPrognosisPortfolioAdvanced.Name = "buttonPrognosisPortfolioAdvanced";
            this.buttonPrognosisPortfolioAdvanced.Size = new System.Drawing.Size(288, 24);
            this.buttonPrognosisPortfolioAdvanced.TabIndex = 2;
            this.buttonPrognosisPortfolioAdvanced.Text = "Portfolio all TradeSystems Prognosis";
            this.buttonPrognosisPortfolioAdvanced.Visible = false;
            this.buttonPrognosisPortfolioAdvanced.Click += new System.EventHandler(this.buttonPrognosisPortfolioAdvanced_Click);
            // 
            // buttonPrognosisPortfolio
            // 
            this.buttonPrognosisPortfolio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonPrognosisPortfolio.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonPrognosisPortfolio.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonPrognosisPortfolio.Location = new System.Drawing.Point(3, 99);
            this.buttonPrognosisPortfolio.Name = "buttonPrognosisPortfolio";
            this.buttonPrognosisPortfolio.Size = new System.Drawing.Size(288, 24);
            this.buttonPrognosisPortfolio.TabIndex = 1;
            this.buttonPrognosisPortfolio.Text = "Portfolio TradeSystem Indicators";
            this.buttonPrognosisPortfolio.Visible = false;
            this.buttonPrognosisPortfolio.Click += new System.EventHandler(this.buttonPrognosisPortfolio_Click);
            // 
            // buttonSharePrognosis
            // 
            this.buttonSharePrognosis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.buttonSharePrognosis.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonSharePrognosis.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonSharePrognosis.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonSharePrognosis.Location = new System.Drawing.Point(3, 69);
            this.buttonSharePrognosis.Name = "buttonSharePrognosis";
            this.buttonSharePrognosis.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonSharePrognosis.Size = new System.Drawing.Size(288, 24);
            this.buttonSharePrognosis.TabIndex = 0;
            this.buttonSharePrognosis.Text = "Share TradeSystem Indicators";
            this.buttonSharePrognosis.Visible = false;
            this.buttonSharePrognosis.Click += new System.EventHandler(this.buttonPrognosis_Click);
            // 
            // panelListView
            // 
            this.panelListView.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelListView.Controls.Add(this.gridTrade);
            this.panelListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelListView.Location = new System.Drawing.Point(0, 0);
            this.panelListView.Name = "panelListView";
            this.panelListView.Size = new System.Drawing.Size(1040, 383);
            this.panelListView.TabIndex = 0;
            // 
            // tradeControlSplitContainer
            // 
            this.tradeControlSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tradeControlSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.tradeControlSplitContainer.IsSplitterFixed = true;
            this.tradeControlSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.tradeControlSplitContainer.Name = "tradeControlSplitContainer";
            this.tradeControlSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // tradeControlSplitContainer.Panel1
            // 
            this.tradeControlSplitContainer.Panel1.Controls.Add(this.panelListView);
            // 
            // tradeControlSplitContainer.Panel2
            // 
            this.tradeControlSplitContainer.Panel2.Controls.Add(this.tabControl1);
            this.tradeControlSplitContainer.Size = new System.Drawing.Size(1040, 576);
            this.tradeControlSplitContainer.SplitterDistance = 383;
            this.tradeControlSplitContainer.SplitterWidth = 5;
            this.tradeControlSplitContainer.TabIndex = 78;
            // 
            // gridTrade
            // 
            this.gridTrade.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridTrade.GridType = CUtil.GridTypes.Prognosis;
            this.gridTrade.Initialized = false;
            this.gridTrade.Location = new System.Drawing.Point(0, 0);
            this.gridTrade.Multiline = false;
            this.gridTrade.Name = "gridTrade";
            this.gridTrade.ProgramContext = null;
            this.gridTrade.ReadOnly = false;
            this.gridTrade.Size = new System.Drawing.Size(1040, 383);
            this.gridTrade.TabIndex = 0;
            // 
            // TradeControl
            // 
            this.Controls.Add(this.tradeControlSplitContainer);
            this.Name = "TradeControl";
            this.Size = new System.Drawing.Size(1040, 576);
            this.tabControl1.ResumeLayout(false);
            this.tabPageShareSimulation.ResumeLayout(false);
            this.gbxShare.ResumeLayout(false);
            this.gbxPortfolio.ResumeLayout(false);
            this.tabPageOptimize.ResumeLayout(false);
            this.gbxExecutionTime.ResumeLayout(false);
            this.gbxExecutionTime.PerformLayout();
            this.gbxShareOptimize.ResumeLayout(false);
            this.gbxPortfolioOptimize.ResumeLayout(false);
            this.tradeViewSystem.ResumeLayout(false);
            this.tabPageIntraday.ResumeLayout(false);
            this.tabPagePrognosis.ResumeLayout(false);
            this.panelListView.ResumeLayout(false);
            this.tradeControlSplitContainer.Panel1.ResumeLayout(false);
            this.tradeControlSplitContainer.Panel2.ResumeLayout(false);
            this.tradeControlSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


		#endregion ////////Constructor


		#region Properties
        /// <summary>
        /// Component program context
        /// </summary>
		public IProgramContext ProgramContext
		{
			// Returns the stored context. This is null when the constructor could not read
			// MainClass.Instance and no context has been assigned since.
			get
			{
                return programContext;
			}
			set
			{
				// A null value is ignored and keeps the current context. A non-null value clears
				// the grid and resets the trade event list before the next run.
				if(value != null)
				{
					gridTrade.ClearGridRows();

                   
					programContext = value;
					InitializeShareData();
				}
			}
		}
	

		#endregion /////////Properties

		#region Events
		/// <summary>
		/// Hands trade system creation or editing to MainClass.Instance. An exception raises a
		/// debug assert, which does not show in release builds, and is otherwise ignored.
		/// </summary>
		protected void buttonTradeConfiguration_Click(object sender, System.EventArgs e)
		{
			try
			{
				MainClass.Instance.DoTradeSystemBuySellSystemChange();

			}
			catch(Exception ex)
			{
				Debug.Assert(false, "Error changing indicators " + ex.Message);
			}
		}

		/// <summary>
		/// Hands the choice of the trade system file to MainClass.Instance.
		/// </summary>
		protected void buttonChangeTradeFile_Click(object sender, System.EventArgs e)
		{
			MainClass.Instance.DoMenuTradeSystemBuySellChooseFile();
		}
		#endregion ///////Events

		#region Trade

		/// <summary>
		/// Rebuilds the grid as a trade grid and attaches it to the simulation. The as cast yields
		/// null when the simulation is not a TradeSimulation, and the next assignment then throws.
		/// </summary>
		protected void buttonTrade_Click(object sender, System.EventArgs e)
		{
			gridTrade.CreateGrid(GridTypes.Trade, true);
            TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
           
			tradeSimulator.GridTrade = gridTrade;
		}

       

        /// <summary>
        /// Perform a simulation of one share
        /// </summary>
        /// <param name="myTradeMode">The mode for trade result output: Simulation / Silent / Nothing</param>
        /// <returns></returns>
        private bool SimulateShare(TradeWriteModes myTradeMode)
        {
            // Checks the selection and its quotes, runs the share simulation into a fresh trade
            // grid and, in chart mode, writes the single trade result. It returns false on a
            // missing selection, a failed run or an exception. The checks read the selection
            // through Trader_Simulation, while the run reads it through TradeEconomy.
            try
            {
                IDataItem selectedItem = programContext.Trader_Simulation.Portfolio_Simulation.DataItem_Selected;
                if (selectedItem == null)
                {
                    MessageBox.Show("No data item to simulate is selected or available - plese select one ");
                    return false;
                }
                if (selectedItem.DataClass.QuoteCollection == null || selectedItem.DataClass.QuoteCollection.Count < 1)
                {
                    MessageBox.Show("No quote data for this share available - hint: try with normal (not intraday) data, e.g. by changing this in Tools-Options-Trade-Intraday Trade ! Occured for:   " + selectedItem.DataClass.Name);
                    // Returns true although nothing was simulated, so callers cannot tell a
                    // missing-quotes case from a completed run. The cursor has not yet been
                    // changed, so no reset is needed here.
                    return true;
                }

                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                gridTrade.CreateGrid(GridTypes.Trade, true);

                // Clears any stop request left from an earlier action, so this run does not end at
                // its first check.
                programContext.Configuration.TerminateAction = false;
                // If the simulation is not a TradeSimulation, this yields null and the next line
                // throws. The catch block then asserts and returns false.
                TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
                tradeSimulator.GridTrade = gridTrade;
                bool bOk = tradeSimulator.SimulationShare(programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected,
                 myTradeMode, true, false, gridTrade);
                // Leaves with the wait cursor still set. The cursor is reset only on the success
                // path below.
                if (!bOk)
                {
                    return false;
                }

                // Resets the stop flag and the cursor before any result is written.
                AfterSingleStep();
                // Only DecisionAndTradeCharts, used by buttonSimulateShare_Click, writes the
                // single trade result. The silent button passes NoOutput and skips this step.
                if (myTradeMode == TradeWriteModes.DecisionAndTradeCharts)
                {
                    tradeSimulator.WriteSingleTradeResult(selectedItem, null, true, false);
                }


                this.Cursor = System.Windows.Forms.Cursors.Default;

                return true;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in SimulateShare " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// InitializeSimulations starts the timer, keeps or creates the trade grid and picks the
        /// selection. A default trade system is then set if none exists, and the share is simulated
        /// with no output. The bool returned by SimulateShare is not checked.
        /// </summary>
        protected void buttonSimulateSilent_Click(object sender, System.EventArgs e)
        {
            InitializeSimulations();

            try
            {
                // SimulateShare passes the simulation's trade system into the run, so one must
                // exist beforehand.
                if (programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
                    programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();
                TradeWriteModes myTradeMode = TradeWriteModes.NoOutput;
                SimulateShare(myTradeMode);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error simulating ", ex.Message);
            }

            // Because WriteExecutionTime also resets the cursor, this call clears the wait cursor
            // that a failed SimulateShare run leaves behind.
            WriteExecutionTime() ;
        }

        /// <summary>
        /// perform after a single simulation is completes, in order to reset some mode indicators
        /// </summary>
        protected void AfterSingleStep()
        {
            // Clears any stop request raised during the run, so the next action does not start out
            // already terminated.
            programContext.Configuration.TerminateAction = false;
            // Together with the flag reset, this makes the success paths of the simulate and
            // optimize helpers end with the default cursor.
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        #endregion regioin trade

        #region Optimize Stocks and Portfolio / Simulation
        private void WriteExecutionTime()
        {
            timeExecutionStop = System.DateTime.Now;
            // The start time is set only by SetStartExecutionTime, which InitializeSimulations
            // also calls. A handler that calls neither reports time measured from the last run
            // that did.
            TimeSpan ts = timeExecutionStop - timeExecutionStart;
            // Only the minute, second and millisecond parts are shown, and hours are dropped. A
            // run of 1 h 2 min 3.045 s shows as "2 min 3.45", because milliseconds are not
            // zero-padded: 45 ms becomes ".45".
            textBoxExecutionTime.Text = ts.Minutes.ToString() + " min " + ts.Seconds.ToString() + "." + ts.Milliseconds.ToString();

            // Every handler that ends with this call gets the default cursor back, even after a
            // helper left early with the wait cursor set.
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        /// <summary>
        /// Uses local wall-clock time, so a change of the system clock during a run changes the
        /// reported duration.
        /// </summary>
        private void SetStartExecutionTime()
        {
            timeExecutionStart = System.DateTime.Now;
        }

        /// <summary>
        /// Starts only the timer. Optimize itself calls GetSelectionsFromUI and rebuilds the grid
        /// as a simulation grid, then optimizes the selected share and writes the simulation
        /// result.
        /// </summary>
        protected void buttonOptimizeShare_Click(object sender, System.EventArgs e)
        {
            SetStartExecutionTime();
            
            // Optimize copies the trade system before its try block, so a null trade system would
            // throw straight out of this handler. Setting a default first prevents that.
            if (programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
                programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();
            Optimize(true, TradeWriteModes.WriteSimulationResult);


            WriteExecutionTime();
        }

         /// <summary>
         /// With IsDataClass true, it optimizes the selected data item of the simulation portfolio.
         /// With false, it optimizes the simulation portfolio as a whole. It returns false for a
         /// missing data item or an exception, and true otherwise. The trade system copy is taken
         /// before the try block.
         /// </summary>
         private bool Optimize(bool IsDataClass, TradeWriteModes myTradeWriteMode)
        {
            // The trade system is copied before optimizing and written back at the end, so the
            // settings the optimizer tries do not stay in place once it returns normally.
            ITradeSystem ts_bak = programContext.Trader_Simulation.TradeSimulation.TradeSystem.Copy();

             try
             {
                 // Runs before the data-item check, so in portfolio mode the simulation portfolio
                 // may change here and an unselected item defaults to the first one.
                 GetSelectionsFromUI();

                 this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                 // Optimization results go to a simulation grid, not the trade grid used by the
                 // simulate buttons.
                 gridTrade.CreateGrid(GridTypes.Simulation, true);

                 programContext.Configuration.TerminateAction = false;
                 TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
                 // Clears CSV output flags left from an earlier run. Each branch below then sets
                 // only its own flag, share simulations or portfolio-only.
                 tradeSimulator.TradeCSVOutputOptions.Reset();

                 tradeSimulator.GridTrade = gridTrade;

                 if (IsDataClass)
                 {
                     IDataItem di = programContext.Trader_Simulation.Portfolio_Simulation.DataItem_Selected;
                     if (di == null)
                     {
                         // Leaves with the wait cursor set. The calling handlers'
                         // WriteExecutionTime resets it.
                         MessageBox.Show("Data item not set for optimization - pls. reset ");
                         return false;
                     }
                     // This check only shows a message. The optimization still runs on the item
                     // even when it has no quotes.
                     if (di.DataClass.QuoteCollection == null || di.DataClass.QuoteCollection.Count < 1)
                     {
                         MessageBox.Show("No quote data for this share available - hint: try with normal (not intraday) data, e.g. by changing this in Tools-Options-Trade-Intraday Trade ! Occured for:  " + di.DataClass.Name);
                     }
                     tradeSimulator.TradeCSVOutputOptions.Share_Optimization_Simulations = true;
                     tradeSimulator.Optimize(programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected,
                        null, IsDataClass,
                        myTradeWriteMode, gridTrade);
                 }
                 else
                 {
                     // The portfolio branch passes a null data item together with the simulation
                     // portfolio, so the optimizer works on the portfolio alone.
                     tradeSimulator.TradeCSVOutputOptions.Portfolio_Optimization_OnlyPortfolio = true;
                     tradeSimulator.Optimize(null, programContext.TradeEconomy.Portfolio_Simulation,
                         IsDataClass, myTradeWriteMode, gridTrade);
                 }

                 AfterSingleStep();
             }
             catch (Exception ex)
             {
                 Debug.Assert(false, "Error in optimizing portfolio : " + ex.Message);
                 // The cursor is reset here because the catch returns before the normal reset
                 // below.
                 this.Cursor = System.Windows.Forms.Cursors.Default;
                 return false;
             }

             this.Cursor = System.Windows.Forms.Cursors.Default;

             // Restores the copy taken on entry. The early return for a missing data item and the
             // exception path both leave before this line, so on those paths the trade system
             // stays as the optimizer left it.
             programContext.Trader_Simulation.TradeSimulation.TradeSystem = ts_bak;

             return true;
        }


     
        /// <summary>
        /// Portfolio optimization from the Optimize (old) button. The trade system is copied first.
        /// An empty portfolio only shows a message. Otherwise the overall optimization runs, the
        /// elapsed time is written and the copy is put back. Unlike Optimize, it does not call
        /// GetSelectionsFromUI.
        /// </summary>
        public void OptimizePortfolio_1_Overall()
		{
			// save trade system before optimization
            ITradeSystem ts_bak = programContext.Trader_Simulation.TradeSimulation.TradeSystem.Copy();

            // The grid becomes a simulation grid even when the portfolio is missing or empty and
            // nothing runs.
            gridTrade.CreateGrid(GridTypes.Simulation, true);

            // Debug builds stop at the assert. Release builds just return on a null portfolio.
            Debug.Assert(programContext.Trader_Simulation.Portfolio_Simulation != null);
            if (programContext.Trader_Simulation.Portfolio_Simulation == null)
                return;
            // The emptiness check reads the portfolio through Trader_Simulation, while the
            // optimizer receives it through TradeEconomy.
            if (programContext.Trader_Simulation.Portfolio_Simulation.DataItems.Count < 1)
            {
                MessageBox.Show("No data items available in portfolio ");
            }
            else
            {

                programContext.Configuration.TerminateAction = false;
                // Clears the rows of the grid that was just rebuilt, before the optimizer writes
                // into it.
                gridTrade.ClearGridRows();

                TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
                tradeSimulator.GridTrade = gridTrade;

                tradeSimulator.OptimizePortfolio_1_Overall(programContext.TradeEconomy.Portfolio_Simulation, gridTrade);

                AfterSingleStep();
                // Writes the elapsed time as soon as optimization ends. The click handler writes
                // it again afterwards, and that second value is the one shown.
                WriteExecutionTime();

                // The trade system is restored only in this branch. The empty-portfolio path never
                // ran the optimizer, so it has nothing to restore.
                programContext.Trader_Simulation.TradeSimulation.TradeSystem = ts_bak;
            }
		}

		/// <summary>
		/// Optimize by remembering overall simulation portfolio result and view as chart
		/// </summary>
		protected void buttonOptimizePortfolio_1_Overall_Click(object sender, System.EventArgs e)
		{
            // InitializeSimulations may create a trade grid, and OptimizePortfolio_1_Overall then
            // rebuilds it as a simulation grid. Only the timer start and the selection defaults
            // carry over.
            InitializeSimulations();

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			OptimizePortfolio_1_Overall();
			this.Cursor = System.Windows.Forms.Cursors.Default;
			WriteExecutionTime() ;
		}

		/// <summary>
		/// Initialize data for further actions
		/// </summary>
        private void PreInitializeForPrognosis()
		{

            // Makes sure a trade system exists before any prognosis call, because the prognosis
            // runs against it.
            if (programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
                programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();

			// Only clears rows. The callers have already rebuilt the grid as a prognosis grid, so
			// that call has to come first.
			gridTrade.ClearGridRows();
            ((TradeSimulation)programContext.Trader_Simulation.TradeSimulation).GridTrade = gridTrade;

            // Quote data is loaded only when the selected item has none, and in the configured
            // intraday mode. A null selected item throws here.
            if (programContext.Trader_Simulation.Portfolio_Simulation.DataItem_Selected.DataClass.QuoteCollection.Count <= 0)
            {
                // The count is checked on the simulation portfolio's selection, but the quotes are
                // loaded into the selected portfolio's selected item.
                DataClass.DeSerialize(programContext.Trader_Simulation.Portfolio_Selected.DataItem_Selected.DataClass, programContext.Configuration.IntradayModus);
            }
		}


        /// <summary>
        /// Get the prognosis for a share after adding actual values
        /// </summary>
		protected void buttonPrognosis_Click(object sender, System.EventArgs e)
		{
            // Builds the prognosis grid, prepares the trade system and quotes, then asks for the
            // share prognosis at the configured maximum date, with 0 as the last argument.
            gridTrade.CreateGrid(GridTypes.Prognosis, true);
            PreInitializeForPrognosis();
            ((TradeSimulation)programContext.Trader_Simulation.TradeSimulation).PrognosisShare(programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected, programContext.Configuration.Dates.DateMax,0);
		}

		private void buttonPrognosisShareAdvanced_Click(object sender, System.EventArgs e)
		{
			gridTrade.CreateGrid(GridTypes.Prognosis, true);
           PreInitializeForPrognosis();
         // Uses the same preparation as the plain share prognosis, then runs the advanced
         // prognosis up to the configured maximum date.
         double  result = ((TradeSimulation)programContext.Trader_Simulation.TradeSimulation).PrognosisShareAdvanced(programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected, programContext.Configuration.Dates.DateMax) ;
		}

		private void buttonstopFlag_Click(object sender, System.EventArgs e)
		{
			
		}

		// Portfolio
		protected void buttonPrognosisPortfolio_Click(object sender, System.EventArgs e)
		{
			// PreInitializeForPrognosis reads the selected data item of the simulation portfolio,
			// so even this portfolio prognosis throws when no item is selected.
			gridTrade.CreateGrid(GridTypes.Prognosis, true);
			PreInitializeForPrognosis();
            programContext.Trader_Simulation.TradeSimulation.PrognosisPortfolio(programContext.TradeEconomy.Portfolio_Simulation, programContext.Configuration.Dates.DateMax, 0);
		}

		private void buttonPrognosisPortfolioAdvanced_Click(object sender, System.EventArgs e)
		{
			gridTrade.CreateGrid(GridTypes.Prognosis, true);
            // Skips PreInitializeForPrognosis, so no default trade system is set and no quotes are
            // loaded before the advanced portfolio prognosis.
            programContext.Trader_Simulation.TradeSimulation.PrognosisPortfolioAdvanced(programContext.TradeEconomy.Portfolio_Simulation);
		}
	
		private void textBoxEndDate_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{

		}

		/// <summary>
		/// Resets the trading state of the simulation portfolio, then asks MainClass to redraw the
		/// chart so the cleared trades disappear.
		/// </summary>
		private void buttonResetPortfolio_Click(object sender, System.EventArgs e)
		{
            IPortfolio pf = programContext.Trader_Simulation.Portfolio_Simulation;
			pf.ResetTradings();
            MainClass.Instance.RefreshChartView();
		}

		/// <summary>
		/// Clears the grid rows and resets the selected share's trade step for a new simulation,
		/// using the money type from TradeStepFactory's own program context.
		/// </summary>
		private void buttonReset_Click(object sender, System.EventArgs e)
		{
			gridTrade.ClearGridRows();
            TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
			tradeSimulator.GridTrade = gridTrade;

            TradeStepFactory.Reset_Share_ForSimulation(programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected, tradeSimulator.TradeSystem,
                false, TradeStepFactory.ProgramContext.Configuration.TradeMoneyType, 
                false);
		}

		/// <summary>
		/// Advances the selected share by one date. Because InitializeSimulations keeps an
		/// initialized trade grid, each click adds its rows below the earlier steps. The first
		/// click also initializes the trade step.
		/// </summary>
		protected void buttonSingleStep_Click(object sender, System.EventArgs e)
		{
            try
            {
                InitializeSimulations();

                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
                tradeSimulator.GridTrade = gridTrade;

                // Writes the elapsed time first so the wait cursor is gone before the message box
                // appears.
                if (programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected == null)
                {
                    WriteExecutionTime();
                    MessageBox.Show("NO data item selected ");
                    return;
                }
                ITradeStep ts = programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected.TradeStep;
                // The write mode is set on every click, which overrides any mode a full simulation
                // left on this trade step.
                ts.TradeWriteMode = TradeWriteModes.TW_ADD_TRADE_EVENTS;
                // The first single step initializes the trade step. If that fails, the step is
                // skipped, but the elapsed time is still reported.
                if (ts.TradeSimulationInitiaded == false)
                {
                    if (!TradeStepFactory.FirstInit_TradeStep(programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected, tradeSimulator.TradeSystem))
                    {
                        WriteExecutionTime();
                        return;
                    }
                }
                // Steps the share forward and writes the step's output into the grid.
                TradeStepFactory.StepShareIncreaseDate(programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected, tradeSimulator.TradeSystem,
                    false, gridTrade, false);

                WriteExecutionTime();
                
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error in single trade " + ex.Message);
            }

		}



        private void InitializeSimulations()
        {
            // Timing starts first, so the elapsed time includes grid setup and selection.
            SetStartExecutionTime();

            // The grid is rebuilt only when it is not already an initialized trade grid, so
            // existing trade rows are kept between steps.
            if (gridTrade.GridType != GridTypes.Trade || gridTrade.Initialized == false)
            {
                gridTrade.CreateGrid(GridTypes.Trade, true);
            }

            GetSelectionsFromUI();
        }
		//portfolio /////
		private void buttonSingleStepPortfolio_Click(object sender, System.EventArgs e)
		{
            // Steps the whole simulation portfolio by one date. InitializeSimulations already
            // calls GetSelectionsFromUI, so the second call only repeats that selection.
            InitializeSimulations();
            GetSelectionsFromUI();
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
			tradeSimulator.GridTrade = gridTrade;
			if(programContext.TradeEconomy.Portfolio_Simulation.DataItems.Count < 1)
			{
                // An empty portfolio ends the step with a message. The execution time is not
                // written on this path.
                MessageBox.Show("No data items available in portfolio " + programContext.TradeEconomy.Portfolio_Simulation.Name);
				this.Cursor = System.Windows.Forms.Cursors.Default;
				return ;
			}

            // Steps every share of the portfolio one date forward and writes the results into the
            // trade grid.
            TradeStepFactory.StepPortfolio(programContext.TradeEconomy.Portfolio_Simulation, gridTrade, false);

            // Portfolio state is saved after each step, so the stepped position survives a reload.
            programContext.Trader_Simulation.Portfolio_Simulation.Serialize();
			AfterSingleStep();
			this.Cursor = System.Windows.Forms.Cursors.Default;
			WriteExecutionTime() ;
		
		}

		/// <summary>
		/// Simulates each share of the portfolio on its own, then saves the portfolio.
		/// InitializeSimulations restarts the timer here, so the time shown counts from this call
		/// and not from the button click. Both this method and its callers write the time.
		/// </summary>
		private void SimulatePortfolio_2_EachShare(TradeWriteModes myTradeMode)
		{
			try
			{
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                InitializeSimulations();

                // The flag is reset again unconditionally a few lines below. Both make sure a
                // terminate request from an earlier run does not stop this one at once.
                if (ProgramContext.Configuration.TerminateAction == true)
                    this.ProgramContext.Configuration.TerminateAction = false;

				gridTrade.CreateGrid(GridTypes.Trade, true);

				programContext.Configuration.TerminateAction = false;
				TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
				tradeSimulator.GridTrade = gridTrade;

				// Each share is simulated individually, and the results go to the grid in the
				// given write mode.
				tradeSimulator.SimulationPortfolio_Individual(programContext.TradeEconomy.Portfolio_Simulation,myTradeMode,gridTrade, false);

				AfterSingleStep();

                // Saves the portfolio after the run so the simulated trade state persists.
                programContext.Trader_Simulation.Portfolio_Simulation.Serialize();

				this.Cursor = System.Windows.Forms.Cursors.Default;
				WriteExecutionTime() ;
				
			}
			catch(Exception ex)
			{
				// After an exception the wait cursor stays set until the caller's
				// WriteExecutionTime resets it.
				Debug.Assert(false, "Error simulating portfolio: " + ex.Message);
			}
		}

		/// <summary>
		/// Sets a default trade system if needed, then simulates each share individually and writes
		/// the simulation result.
		/// </summary>
		private void buttonSimulatePortfolio_1_EachShare_Click(object sender, System.EventArgs e)
		{
            InitializeSimulations();

            if (programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
                programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();

			TradeWriteModes myTradeMode = TradeWriteModes.WriteSimulationResult;
			SimulatePortfolio_2_EachShare(myTradeMode);

			WriteExecutionTime() ;
		}

		/// <summary>
		/// Resets the trade step of every share in the portfolio with SimulationAll and the
		/// configured money type, so the next portfolio step or simulation starts again from the
		/// beginning.
		/// </summary>
		private void buttonSimulationPortfolio1Reset_Click(object sender, System.EventArgs e)
		{
            InitializeSimulations();
		
			gridTrade.ClearGridRows();
            TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
			tradeSimulator.GridTrade = gridTrade;

            TradeStepFactory.Reset_Portfolio_TradeStep(programContext.TradeEconomy.Portfolio_Simulation, tradeSimulator.TradeSystem, 
                TradeWriteModes.SimulationAll, false,
                programContext.Configuration.TradeMoneyType, false);
			WriteExecutionTime() ;

		}
		
		/// <summary>
		/// Simulation for a share
		/// </summary>
		private void buttonSimulateShare_Click(object sender, System.EventArgs e)
		{
            // DecisionAndTradeCharts makes SimulateShare also write the single trade result after
            // the run.
            InitializeSimulations();

			if(programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
				programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();
			TradeWriteModes myTradeMode = TradeWriteModes.DecisionAndTradeCharts;
			SimulateShare(myTradeMode);

			WriteExecutionTime() ;
		}

		private void buttonTradeEvents_Click(object sender, System.EventArgs e)
		{
			ShowTradeEventsInList();
		}
		/// <summary>
		/// Rebuilds the grid as a trade-events grid and lists the events collected by the
		/// portfolio's trade step, not by a single share.
		/// </summary>
		public void ShowTradeEventsInList()
		{
			gridTrade.CreateGrid(GridTypes.TradeEvents, true);
            
            TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
			tradeSimulator.GridTrade = gridTrade; 

            gridTrade.WriteTradeEvents(programContext.TradeEconomy.Portfolio_Simulation.TradeStepPortfolio.TradeEvents);
		}

		/// <summary>
		/// Uses the same WriteSimulationResult mode as the each-share button, but sets no default
		/// trade system before the run.
		/// </summary>
		private void buttonSimulatePortfolioSilent_Click(object sender, System.EventArgs e)
		{
			InitializeSimulations();

			TradeWriteModes myTradeMode =TradeWriteModes.WriteSimulationResult;
			SimulatePortfolio_2_EachShare(myTradeMode);

			WriteExecutionTime() ;
							
		}

		/// <summary>
		/// Starts only the timer. SimulatePortfolio_1_Overall calls InitializeSimulations and
		/// restarts it, then runs the portfolio per date with trade and decision charts.
		/// </summary>
		private void buttonSimulatePortfolio_1_Overall_Click(object sender, System.EventArgs e)
		{
			SetStartExecutionTime();
            
			if(programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
				programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();

			TradeWriteModes myTradeMode = TradeWriteModes.DecisionAndTradeCharts;
			SimulatePortfolio_1_Overall(myTradeMode);
			WriteExecutionTime() ;
		}


        /// <summary>
        /// Get Stocks and Portfolio from UI (List View)
        /// </summary>
        private void GetSelectionsFromUI()
        {
            // In portfolio mode the selected portfolio becomes the simulation portfolio, so every
            // run works on whatever is selected at that moment.
            if (!keepSimulationPortfolio && programContext.Configuration.ProgramMode == ProgramModes.PortfolioMode)
            {
                /// in the advanced version of the program, the simulation portfolio is changed
                /// by the control
                programContext.Trader_Simulation.Portfolio_Simulation = programContext.TradeEconomy.Portfolio_Selected ;
            }

            // Reads the selection after any portfolio switch above, so it belongs to the portfolio
            // that will be simulated.
            IDataItem di = programContext.Trader_Simulation.Portfolio_Simulation.DataItem_Selected;
            // Falls back to the first data item when none is selected. An empty portfolio leaves
            // the selection null, and callers check for that themselves.
            if (di == null && programContext.Trader_Simulation.Portfolio_Simulation.DataItems.Count > 0)
            {
                // Example: a portfolio with three items and none selected gets item 0 selected.
                // With zero items, nothing changes.
                programContext.Trader_Simulation.Portfolio_Simulation.DataItem_Selected = programContext.Trader_Simulation.Portfolio_Simulation.DataItems[0];
            }

        }

        /// <summary>
        /// perform simulation of overall portfolio
        /// </summary>
        private void SimulatePortfolio_1_Overall(TradeWriteModes myTradeMode)
        {
            // Runs the simulation portfolio date by date into a freshly built trade grid.
            try
            {
                InitializeSimulations();

                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                if(this.ProgramContext.Configuration.TerminateAction == true)
                    this.ProgramContext.Configuration.TerminateAction = false;

                // Rebuilt even though InitializeSimulations just ensured a trade grid, so rows
                // from an earlier run are cleared.
                gridTrade.CreateGrid(GridTypes.Trade, true);

              

                TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
                tradeSimulator.GridTrade = gridTrade;

                
                // The execution time is written here only when the simulation reports success. The
                // calling button handlers write it again afterwards, and that later value is the
                // one shown.
                if (tradeSimulator.SimulationPortfolio_PerDate(programContext.TradeEconomy.Portfolio_Simulation,
                    myTradeMode, false, gridTrade))
                            WriteExecutionTime();

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                // An exception leaves the wait cursor set until the calling handler's
                // WriteExecutionTime resets it.
                Debug.Assert(false, "Error in simulation " + ex.Message);
            }

        }

		/// <summary>
		/// Same path as the overall Simulate button, but with no output.
		/// </summary>
		private void buttonSimulatePortfolio_1_OverallSilent_Click(object sender, System.EventArgs e)
		{
			InitializeSimulations();

			if(programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
				programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();

			TradeWriteModes myTradeMode = TradeWriteModes.NoOutput;
			SimulatePortfolio_1_Overall(myTradeMode);

			WriteExecutionTime() ;
		}

		/// <summary>
		/// Runs the per-date simulation once on the current simulation portfolio with no output,
		/// after making sure a trade grid and a trade system exist.
		/// </summary>
		private void buttonAllPortfoliosSimulate_Click(object sender, System.EventArgs e)
		{
			InitializeSimulations();
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

			gridTrade.CreateGrid(GridTypes.Trade, true);
			if(programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
				programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();

			TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
			tradeSimulator.GridTrade = gridTrade;

            tradeSimulator.SimulationPortfolio_PerDate(programContext.TradeEconomy.Portfolio_Simulation,
				TradeWriteModes.NoOutput, false,gridTrade);

			this.Cursor = System.Windows.Forms.Cursors.Default;

			WriteExecutionTime() ;

		}

		/// <summary>
		/// For each portfolio in the list, this runs a per-date simulation and then a
		/// whole-portfolio optimization in OptimMeanDev mode. Three portfolios give three
		/// simulations and three optimizations, each with its own trade system copy and restore in
		/// Optimize.
		/// </summary>
		private void buttonOptimizeAllPortfolios_Click(object sender, System.EventArgs e)
		{
			SetStartExecutionTime();

			if(programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
				programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();

			TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
			tradeSimulator.GridTrade = gridTrade;

			// With zero portfolios the loop does nothing and only the execution time is written.
			int recs = programContext.Trader_Simulation.Portfolios.Items.Count; 

			// Without this flag, the GetSelectionsFromUI call inside Optimize would switch back to
			// the selected portfolio in portfolio mode and override the loop's choice.
			keepSimulationPortfolio = true;
			try
			{
			for(int i = 0;i<recs;i++)
			{
				// Each portfolio is made the simulation portfolio in turn, and the last one stays
				// set once the loop ends. Optimize keeps it and does not take the selected portfolio.
				programContext.Trader_Simulation.Portfolio_Simulation = programContext.Trader_Simulation.Portfolios[i];
                // The simulation reads the portfolio through TradeEconomy, while the assignment
                // above goes through Trader_Simulation.
                tradeSimulator.SimulationPortfolio_PerDate(programContext.TradeEconomy.Portfolio_Simulation,
					TradeWriteModes.NoOutput, false, gridTrade);

				Optimize(false, TradeWriteModes.OptimMeanDev);
			}
			}
			finally
			{
				// Cleared in finally so an exception in the loop does not leave later actions
				// stuck on one portfolio.
				keepSimulationPortfolio = false;
			}

			WriteExecutionTime() ;
		}
		#endregion region Optimize Stocks and Portfolio / Simulation


		private void gridTrade_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

        #region Statistics
        /// <summary>
        /// Show trade statistics overall summary and window to set parameters
        /// </summary>
        private void buttonStatisticsPortfolio_Click(object sender, System.EventArgs e)
        {
            try
            { 
                // The per-year collection is built before the dialog opens, because the statistics
                // window reads the portfolio's trade results.
                programContext.TradeEconomy.Portfolio_Simulation.TradeStepPortfolio.CreateListPerYearCollection();

                TradeStatisticType tu = TradeStatisticType.All;
                TradeStatistics tradeStatistics = new TradeStatistics(programContext.Trader_Simulation.Portfolio_Simulation, tu);
                tradeStatistics.ShowDialog();
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error showing trade statistics ! ", ex.Message);
            }

        }

        /// <summary>
        /// Show trade statistics overall summary and window to set parameters
        /// </summary>
        private void buttonStatisticsShare_Click(object sender, System.EventArgs e)
        {
            try
            { 
                // Builds the same per-year data and opens the same portfolio-wide statistics
                // dialog as the portfolio handler. The share button does not narrow the view to
                // one share.
                programContext.TradeEconomy.Portfolio_Simulation.TradeStepPortfolio.CreateListPerYearCollection();

                TradeStatisticType tu = TradeStatisticType.All;
                TradeStatistics tradeStatistics = new TradeStatistics(programContext.Trader_Simulation.Portfolio_Simulation, tu);
                // Modal, so the control stays blocked until the dialog closes.
                tradeStatistics.ShowDialog();
            }
            catch (Exception ex)
            {
                Debug.Assert(false, "Error showing trade statistics ! ", ex.Message);
            }

        }
        /// <summary>
        /// Builds the per-year statistics grid layout. The loops read keys and look up entries, but
        /// they write no cells.
        /// </summary>
        private void FillListPerYearOld(bool onlyRelativePerformance)
        {
            ITradeStep ts = programContext.TradeEconomy.Portfolio_Simulation.TradeStepPortfolio;
            ts.CreateListPerYearCollection();

            gridTrade.CreateGrid(GridTypes.StatisticsTop, true);

            // header
            for (int i = 0; i < ts.PerformancePerYearCollection.Count; i++)
            {
                // Year columns start after the first three grid columns: year index 0 goes to
                // column 3, index 1 to column 4.
                int col = i + 3; 
              
                string key = ts.PerformancePerYearCollection.Keys[i];
            }
            
            for (int i = 0; i < programContext.Trader_Simulation.Portfolio_Simulation.DataItems.Count; i++)
            {
                ts = programContext.Trader_Simulation.Portfolio_Simulation.DataItems[i].TradeStep;

                for (int j = 0; j < ts.PerformancePerYearCollection.Count; j++)
                {
                    string key = ts.PerformancePerYearCollection.Keys[j].ToString();
                    if (onlyRelativePerformance == true)
                    {
                        if (ts.PerformanceRelativePerYearCollection != null && ts.PerformanceRelativePerYearCollection[key] != null)
                        {
                        }

                    }
                    else
                    {
                        if (ts.PerformancePerYearCollection != null && ts.PerformancePerYearCollection[key] != null)
                        {
                        }
                     
                    }
                }
            }

            gridTrade.ClearGridRows();

            // portfolio result line ////
            ts = programContext.TradeEconomy.Portfolio_Simulation.TradeStepPortfolio;
            for (int j = 0; j < ts.PerformancePerYearCollection.Count; j++)
            {
                string key = ts.PerformancePerYearCollection.Keys[j].ToString();
                if (onlyRelativePerformance == true)
                {
                }
                else
                {
                    if (ts.PerformancePerYearCollection[key] != null)
                    {
                    }
                }
            }
        }
        #endregion region Stetistics

        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("www.capital-tools.example/GalriNix.htm");
        }

        #region Intraday

        private void buttonIntradayTest_Click(object sender, System.EventArgs e)
        {
            // TW_ADD_TRADE_EVENTS makes the intraday run collect trade events.
            TradeWriteModes myTradeMode = TradeWriteModes.TW_ADD_TRADE_EVENTS;
            IntradaySimulation(myTradeMode);

        }

        /// <summary>
        /// Runs a share simulation on intraday data into a fresh trade grid. There is no timing,
        /// cursor handling or result check, so the execution time box stays unchanged.
        /// </summary>
        private void IntradaySimulation(TradeWriteModes myTradeMode)
        {
            programContext.Configuration.TerminateAction = false;
            // Intraday mode is switched on here and stays on for later runs, because nothing in
            // this control switches it back off.
            programContext.Configuration.IntradayModus = true;

            gridTrade.CreateGrid(GridTypes.Trade, true);

            // No null check is made on the selection here, unlike in SimulateShare. A missing item
            // throws.
            IDataClass dc = programContext.Trader_Simulation.Portfolio_Simulation.DataItem_Selected.DataClass;
            TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
            tradeSimulator.GridTrade = gridTrade;

            // The bool result of the simulation is not checked, and a failed run shows nothing
            // beyond what the simulation writes itself.
            tradeSimulator.SimulationShare(programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected,
                myTradeMode, true, false, gridTrade);
        }

        #endregion region


        private void buttonIntradaySilent_Click(object sender, System.EventArgs e)
        {
            // Passes DecisionAndTradeCharts, the same mode the Simulate share button uses, to the
            // intraday run.
            TradeWriteModes myTradeMode = TradeWriteModes.DecisionAndTradeCharts;
            IntradaySimulation(myTradeMode);

        }

        private void buttonTradeStatistics_Click(object sender, System.EventArgs e)
        {
            // Only attaches the grid to the simulation.
            TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
            tradeSimulator.GridTrade = gridTrade;
            

        }

        /// <summary>
        /// Optimizes the whole simulation portfolio with no output, after making sure a trade
        /// system exists for Optimize to copy.
        /// </summary>
        private void buttonOptimizePortfolio_New_Click(object sender, System.EventArgs e)
        {
            SetStartExecutionTime();

            if (programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
                programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();

            Optimize(false,TradeWriteModes.NoOutput);

            WriteExecutionTime();
        }

        /// <summary>
        /// Optimizes the whole simulation portfolio in OptimMeanDev mode, the same mode the
        /// optimize-all loop uses for each portfolio.
        /// </summary>
        private void buttonOptimizePortfolioSilent_Click(object sender, System.EventArgs e)
        {
            SetStartExecutionTime();

            if (programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
                programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();

            TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
 
            Optimize(false,TradeWriteModes.OptimMeanDev);
        
            WriteExecutionTime();
        }

        /// <summary>
        /// Optimizes the selected share with the SimulationAll write mode.
        /// </summary>
        private void buttonOptimizeShareSilent_Click(object sender, System.EventArgs e)
        {
            SetStartExecutionTime();

            if (programContext.Trader_Simulation.TradeSimulation.TradeSystem == null)
                programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem();
            Optimize(true, TradeWriteModes.SimulationAll);


            WriteExecutionTime();
            // The time is written before this message appears, so the shown duration does not
            // include the wait for the dialog.
            MessageBox.Show("Optmization done");
        }

 

    }
}
