/*
 * A Windows Forms dialog for viewing and editing the buy and sell conditions of a trade system,
 * one condition control per row. A trade system is loaded from XML by file dialog or by name, and
 * its conditions are turned into stacked condition controls on the form. On save, the conditions
 * are read back from whatever condition controls the form still holds, split into buy and sell
 * lists, written to XML and handed back to the program context's simulation. The tradeSystem field
 * is shared by all these paths and is replaced on every New, Open or name load.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using EForms;
using CStock;
using CUtil;

namespace CTrading
{

	/// <summary>
	/// Dialog for editing the conditions of a trade system.
	/// </summary>
	public class DialogTradeSystem : System.Windows.Forms.Form
	{
		private MainMenu mainMenu1;
		private EForms.MenuItem menu1;
		private EForms.MenuItem menuNew;
		private EForms.MenuItem menuSave;
		private EForms.MenuItem menuSaveAs;
		private EForms.MenuItem menuNewTradeCondition;

		/// <summary>
		/// System trade conditions
		/// </summary>
		ArrayList tradeConditions;

		/// <summary>
		/// Userctrols of conditions
		/// </summary>
		ArrayList tradeConditionsUserControls;


		/// <summary>
		/// Caption control placed across the top of the form; condition rows start below it at Top
		/// + 50.
		/// </summary>
		CaptionTradeSystem tradeCaptionTradeSystem;

		/// <summary>
		/// Reference to a trading system
		/// </summary>
		ITradeSystem tradeSystem = null;

		private EForms.MenuItem menuOpenFile;
		private EForms.MenuItem menuRemoveLastTradeCondition;
		private IProgramContext programContext = null;
		private EForms.EButton buttonCancel;
		private EForms.EButton buttonOK;
		private System.ComponentModel.IContainer components;
		public DialogTradeSystem( IProgramContext myProgramContext )
		{
			// set the program context
			programContext = myProgramContext;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The lists must exist before the TradeSystemName setter below calls
			// ShowConditionTradeSystemsFromTradeSystem, which adds to tradeConditionsUserControls.
			tradeConditions = new ArrayList();
			tradeConditionsUserControls = new ArrayList();


			// get test 
			if( programContext.TradeEconomy.TradeSimulation.TradeSystem == null )
			{
				// With no trade system in the simulation, a blank one with ID "TestJunk" is
				// created and written out, so the steps below always have an object to read.
				programContext.TradeEconomy.TradeSimulation.TradeSystem = new TradeSystem();
				programContext.TradeEconomy.TradeSimulation.TradeSystem.ID = "TestJunk";
				programContext.TradeEconomy.TradeSimulation.TradeSystem.Serialize();
			}
		
			Debug.Assert( programContext.TradeEconomy.TradeSimulation.TradeSystem != null, " No trade system file specified (or file deleted) - please create a Trade.xml file in the TradeSystem directory");
				
			// assign this dialog to it
			tradeSystem = programContext.TradeEconomy.TradeSimulation.TradeSystem;

			// Assigning the name runs the setter, which looks for Name + ".xml" in the templates
			// folder and, if found, replaces tradeSystem with the loaded copy before showing its
			// conditions.
			TradeSystemName = ((TradeSystem)programContext.TradeEconomy.TradeSimulation.TradeSystem).Name;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				if( tradeConditionsUserControls != null &&
					tradeConditionsUserControls.Count > 0 )
				{
					// Handlers are detached from each control held in the list, including controls
					// already taken off the form by "Remove Last".
					foreach(ConditionTradeSystem conditionTradeSystem in tradeConditionsUserControls )
					{
						conditionTradeSystem.ConditionChanged -= new ConditionChangedEventHandler( TradeConditionChanded );
					}
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(components);
			this.menu1 = new EForms.MenuItem();
			this.menuNew = new EForms.MenuItem();
			this.menuOpenFile = new EForms.MenuItem();
			this.menuSave = new EForms.MenuItem();
			this.menuSaveAs = new EForms.MenuItem();
			this.menuNewTradeCondition = new EForms.MenuItem();
			this.menuRemoveLastTradeCondition = new EForms.MenuItem();
			this.buttonCancel = new EForms.EButton();
			this.buttonOK = new EForms.EButton();
			this.tradeCaptionTradeSystem = new CaptionTradeSystem();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																 this.menu1});
			// 
			// menu1
			// 
			this.menu1.Icon = null;
			this.menu1.Index = 0;
			this.menu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
															 this.menuNew,
															 this.menuOpenFile,
															 this.menuSave,
															 this.menuSaveAs,
															 this.menuNewTradeCondition,
															 this.menuRemoveLastTradeCondition});
			this.menu1.OwnerDraw = true;
			this.menu1.ShortcutText = "";
			this.menu1.Text = "Trade System";
			// 
			// menuNew
			// 
			this.menuNew.Icon = null;
			this.menuNew.Index = 0;
			this.menuNew.OwnerDraw = true;
			this.menuNew.ShortcutText = "";
			this.menuNew.Text = "New Trade System";
			this.menuNew.Click += new System.EventHandler(this.menuNew_Click);
			// 
			// menuOpenFile
			// 
			this.menuOpenFile.Icon = null;
			this.menuOpenFile.Index = 1;
			this.menuOpenFile.OwnerDraw = true;
			this.menuOpenFile.ShortcutText = "";
			this.menuOpenFile.Text = "Open File";
			this.menuOpenFile.Click += new System.EventHandler(this.menuOpenFile_Click);
			// 
			// menuSave
			// 
			this.menuSave.Icon = null;
			this.menuSave.Index = 2;
			this.menuSave.OwnerDraw = true;
			this.menuSave.ShortcutText = "";
			this.menuSave.Text = "Save";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuSaveAs
			// 
			this.menuSaveAs.Icon = null;
			this.menuSaveAs.Index = 3;
			this.menuSaveAs.OwnerDraw = true;
			this.menuSaveAs.ShortcutText = "";
			this.menuSaveAs.Text = "Save As";
			this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
			// 
			// menuNewTradeCondition
			// 
			this.menuNewTradeCondition.Icon = null;
			this.menuNewTradeCondition.Index = 4;
			this.menuNewTradeCondition.OwnerDraw = true;
			this.menuNewTradeCondition.ShortcutText = "";
			this.menuNewTradeCondition.Text = "Add Trade Condition";
			this.menuNewTradeCondition.Click += new System.EventHandler(this.menuNewTradeCondition_Click);
			// 
			// menuRemoveLastTradeCondition
			// 
			this.menuRemoveLastTradeCondition.Icon = null;
			this.menuRemoveLastTradeCondition.Index = 5;
			this.menuRemoveLastTradeCondition.OwnerDraw = true;
			this.menuRemoveLastTradeCondition.ShortcutText = "";
			this.menuRemoveLastTradeCondition.Text = "Remove Last Trade Condition";
			this.menuRemoveLastTradeCondition.Click += new System.EventHandler(this.menuRemoveLastTradeCondition_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(480, 368);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(128, 24);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(240, 368);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(104, 24);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// tradeCaptionTradeSystem
			// 
			this.tradeCaptionTradeSystem.Location = new System.Drawing.Point(0, 0);
			this.tradeCaptionTradeSystem.Name = "tradeCaptionTradeSystem";
			this.tradeCaptionTradeSystem.Size = new System.Drawing.Size(1008, 40);
			this.tradeCaptionTradeSystem.TabIndex = 0;
			// 
			// DialogTradeSystem
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(1008, 416);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tradeCaptionTradeSystem);
			this.Menu = this.mainMenu1;
			this.Name = "DialogTradeSystem";
			this.Text = "Trade System ";
			this.ResumeLayout(false);

		}
		#endregion





		/// <summary>
		/// Receiving trade condition changed messages
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void TradeConditionChanded(object sender, ConditionChangedEvent e)
		{
			int index = e.Index;
			TradeCondition tradeCondition = e.Condition as TradeCondition;
		}

		private void menuNew_Click(object sender, System.EventArgs e)
		{
			CreateDefaultTradeSystem();
		}


		/// <summary>
		/// Creates a new, empty trade system
		/// </summary>
		private void CreateDefaultTradeSystem()
		{
			// remove old
			RemoveAllConditionTradeSystems();

			// The wait cursor covers only the construction of the new TradeSystem.
			this.Cursor = Cursors.WaitCursor;
			tradeSystem = new TradeSystem();
			this.Cursor = Cursors.Default;

			this.Text = "Trade System : " + tradeSystem.FileName;
		}

		
		private void menuNewTradeCondition_Click(object sender, System.EventArgs e)
		{
			// Adding a condition with no trade system loaded first creates an empty one, so later
			// saves have a target.
			if( tradeSystem == null )
				tradeSystem = new TradeSystem();

			TradeCondition tradeCondition = new TradeCondition();

			AddTradeConditionTradeSystem( tradeCondition );

		}


	
		/// <summary>
		/// Creates a condition control for the given condition, passes it the current list count as
		/// its index, wires its change event and adds it to both the list and the form.
		/// </summary>
		private void AddTradeConditionTradeSystem( TradeCondition MytradeCon )
		{
			ConditionTradeSystem conditionTradeSystem = null;
			if( tradeConditionsUserControls.Count < 1 )
			{
				// The first row is placed 10 pixels in from the left and 50 down from the top of
				// the client area, below the caption.
				conditionTradeSystem = new ConditionTradeSystem( 
					0, MytradeCon );
						
				conditionTradeSystem.Left = this.ClientRectangle.Left + 10;
				conditionTradeSystem.Top = this.ClientRectangle.Top + 50;
			}
			else
			{
				conditionTradeSystem = new ConditionTradeSystem( 
					tradeConditionsUserControls.Count, MytradeCon );


				ConditionTradeSystem prevCondition = tradeConditionsUserControls[tradeConditionsUserControls.Count - 1] as ConditionTradeSystem;
				conditionTradeSystem.Left = prevCondition.Left;
				// Each later row copies the previous row's Left and sits 25 pixels lower; with the
				// first at Top 50, the third lands at Top 100.
				conditionTradeSystem.Top = prevCondition.Top + 25;
			}


			conditionTradeSystem.ConditionChanged += new ConditionChangedEventHandler( TradeConditionChanded );

			tradeConditionsUserControls.Add( conditionTradeSystem );
			this.Controls.Add( conditionTradeSystem );
			
		}

		/// <summary>
		/// Creates a trade system in the member class from the usercontrol set
		/// </summary>
		private void CreateTradeSystemFromUserControls()
		{
			// clear it all
			tradeSystem.BuyConditions = new TradeCondition[0];
			// Both lists are emptied first, so the rebuilt system holds exactly the conditions of
			// the controls now on the form.
			tradeSystem.SellConditions = new TradeCondition[0];

			// The walk is over the form's Controls rather than the list, so controls taken off the
			// form are left out; the order follows the Controls collection.
			foreach ( Control control in this.Controls )
			{
				ConditionTradeSystem conTradeSystem = control as ConditionTradeSystem;
				if( conTradeSystem != null )
				{
					TradeCondition tradeCondition = ((TradeCondition)conTradeSystem.TradeCondition);
					// Only the exact string "Buy" makes a buy condition; any other value,
					// including an empty one, is added as a sell condition.
					if( tradeCondition.BuyOrSell == "Buy" )
						tradeSystem.AddBuyCondition( tradeCondition );

					else
						tradeSystem.AddSellCondition( tradeCondition );
				}
			}
		}


		/// <summary>
		/// Adds a userControl for each condition of the trade system - clears the preivous setup
		/// </summary>
		private void ShowConditionTradeSystemsFromTradeSystem()
		{
			// Fresh lists restart the row index and layout at the first position; existing
			// controls are not removed here, so callers clear the form first.
			tradeConditions = new ArrayList();
			tradeConditionsUserControls = new ArrayList();

			// Get the list of buy rules
			for( int i = 0; i < tradeSystem.BuyConditions.GetLength(0); i++ )
			{
				// Buy conditions are added before sell conditions, so buy rows appear above sell
				// rows.
				ITradeCondition tempTradeCondition = tradeSystem.BuyConditions[i];
				AddTradeConditionTradeSystem( tempTradeCondition as TradeCondition );
			}

			// Get the list of sell rules
			for( int i = 0; i < tradeSystem.SellConditionsCollection.Count; i++ )
			{
				TradeCondition tempTradeCondition = tradeSystem.SellConditionsCollection[i] as TradeCondition;
				AddTradeConditionTradeSystem( tempTradeCondition );
			}

			
		} // ShowTradeConditionTradeSystem


		/// <summary>
		/// Save settings
		/// </summary>
		private void SaveTradeSystem()
		{

			// The trade system is rebuilt from the controls before serializing, so edits on the
			// form are what gets written.
			CreateTradeSystemFromUserControls();

			if( tradeSystem != null )
			{
				this.Cursor = Cursors.WaitCursor;
				// saves the rules file to its file name
				tradeSystem.Serialize();
				this.Cursor = Cursors.Default;

				//program
				programContext.TradeEconomy.TradeSimulation.TradeSystem = tradeSystem;

			}
			else
			{
				MessageBox.Show("No trade system specified");
			}

			this.Text = "Trade System : " + tradeSystem.FileName;
		}


		/// <summary>
		/// Saves back the current file
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuSave_Click(object sender, System.EventArgs e)
		{
			SaveTradeSystem();
		}


		/// <summary>
		/// Uses a file dialog to load a tradesystem file and show its conditions
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuOpenFile_Click(object sender, System.EventArgs e)
		{
			// Condition rows are cleared before the file dialog opens, so cancelling also leaves
			// the form without rows.
			RemoveAllConditionTradeSystems();

			// create dialog
			System.IO.Stream stream;

			OpenFileDialog openFileDialog = new OpenFileDialog();

			openFileDialog.InitialDirectory = programContext.Configuration.Directories.ApplicationPath + "\\TradeSystems\\" ;
			openFileDialog.Filter = "Trade System files (*.xml)|*.xml|All files (*.*)|*.*";
			openFileDialog.FilterIndex = 1 ;
			openFileDialog.RestoreDirectory = true ;

			if(openFileDialog.ShowDialog() == DialogResult.OK )
			{
				if((stream = openFileDialog.OpenFile()) != null)
				{
					// DeSerializeObject takes a ref object, so a new TradeSystem is passed in and
					// the result is cast back.
					object myObj = new TradeSystem();

					// gets the settings file
					XMLSerializable.DeSerializeObject(ref myObj, stream);
					tradeSystem = myObj as TradeSystem;
					stream.Close();
				
					this.Text = "Trade System : " + openFileDialog.FileName;
					tradeSystem.SetIDFromLongFileName( openFileDialog.FileName );
				}

				// Rows are rebuilt from tradeSystem after any OK result from the dialog.
				ShowConditionTradeSystemsFromTradeSystem();
			}
		}

		private void menuSaveAs_Click(object sender, System.EventArgs e)
		{
			CreateTradeSystemFromUserControls();

			if( tradeSystem != null )
			{
				System.IO.Stream stream;
				// save the trade system
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.InitialDirectory = programContext.Configuration.Directories.TradeSystemsTemplatesPath  ;
				saveFileDialog.Filter = "Trade System files (*.xml)|*.xml|All files (*.*)|*.*";
				saveFileDialog.FilterIndex = 1 ;
				saveFileDialog.RestoreDirectory = true ;

				if(saveFileDialog.ShowDialog() == DialogResult.OK )
				{
					if((stream = saveFileDialog.OpenFile()) != null)
					{
						this.Cursor = Cursors.WaitCursor;

						this.Text = "Trade System : " + saveFileDialog.FileName;
						
						// The ID is set from the chosen path, then built again below from
						// FileName.
						tradeSystem.SetIDFromLongFileName( saveFileDialog.FileName );

						// build the id from the filename
						string[] baseFileName = tradeSystem.FileName.Split(new char[] { '\\' }, 100);

						string[] id = baseFileName[baseFileName.Length-1].Split(new char[] { '.' }, 100);

						tradeSystem.ID = id[0];

						// just checking
						object mm = tradeSystem.BuyConditions;
						mm = tradeSystem.SellConditions;
						mm = ((TradeSystem)tradeSystem).TradeConditions;
						
						// Save As writes to the chosen file's stream; it does not call Serialize
						// and does not update the program context.
						XMLSerializable.SerializeObject(tradeSystem, stream);
						this.Cursor = Cursors.Default;
						stream.Close();

					}
				}
			}

		}

		private void menuRemoveLastTradeCondition_Click(object sender, System.EventArgs e)
		{
			ConditionTradeSystem conditionTradeSystem = null;
			// The loop keeps the last ConditionTradeSystem in Controls order, so it removes the
			// most recently added row.
			foreach ( Control control in this.Controls )
			{
				conditionTradeSystem = control as ConditionTradeSystem;
			}

			if( conditionTradeSystem != null )
			{
				// The control leaves only the form; it stays in tradeConditionsUserControls and is
				// not disposed.
				this.Controls.Remove( conditionTradeSystem );
			}
		}

		private void RemoveAllConditionTradeSystems()
		{
			// Walking backwards keeps the remaining indices valid while items are removed from
			// Controls.
			for(int i = this.Controls.Count - 1; i > -1; i--)
			{
				ConditionTradeSystem conditionTradeSystem = this.Controls[i] as ConditionTradeSystem;
				if( conditionTradeSystem != null )
				{
					this.Controls.Remove( conditionTradeSystem );
					// Removed rows are disposed as well as taken off the form.
					conditionTradeSystem.Dispose();
				}
			}
		}


		/// <summary>
		/// Saves the trade system and closes the dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// DialogResult is set before saving so the caller sees OK once the form closes.
			this.DialogResult = DialogResult.OK;
			SaveTradeSystem();
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		public CStock.ITradeSystem TradeSystem
		{
			get{ return tradeSystem; }
			set{ tradeSystem = value; }
		}

		public string TradeSystemName
		{
			get
			{
				// The getter returns FileName, while the constructor assigns the setter from Name.
				return tradeSystem.FileName;
			}
			set
			{
				try
				{
					string filename = value;
					FileStream fileStream =  null;
					// The name is turned into a path in the templates folder: "Alpha" becomes
					// TradeSystemsTemplatesPath + "\Alpha.xml".
					filename = programContext.Configuration.Directories.TradeSystemsTemplatesPath + "\\" + filename + ".xml";
					if( !File.Exists( filename ) )
					{
						MessageBox.Show("TradeSystem not set correct : " + filename + " - opening default dialog" );
						// If no such file exists, the current tradeSystem's conditions are shown
						// instead, after a message box.
						ShowConditionTradeSystemsFromTradeSystem();
						return;
					}
					
					// The file is opened for read and write, though only reading takes place here.
					fileStream = new FileStream( filename, FileMode.Open, FileAccess.ReadWrite);

					if(fileStream != null)
					{
						object myObj = new TradeSystem();

						// gets the settings file
						XMLSerializable.DeSerializeObject(ref myObj, fileStream);
						tradeSystem = myObj as TradeSystem;
						fileStream.Close();
				
						this.Text = "Trade System : " + filename;
						tradeSystem.SetIDFromLongFileName( filename );
					}

					ShowConditionTradeSystemsFromTradeSystem();
				}
				catch( Exception ex)
				{
					// Any failure while loading is reported through Debug.Assert, which shows only
					// in debug builds; otherwise the dialog keeps its previous state.
					Debug.Assert( false, "Error setting trade system name " + value.ToString(), ex.Message );
				}
			}
		}


	}
}
