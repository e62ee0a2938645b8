/*
 * Modal WinForms dialog for editing a data item's chart profiles: a combo box lists the stored
 * profile names, and a tree holds three fixed chart nodes with their indicator and share lines
 * beneath them. Changing the combo selection sets dataItem.ProfileName and rebuilds the tree from
 * dataItem.Profile. New, Copy, Rename and Delete call Serialize or Delete on profiles at once
 * rather than waiting for OK. The edited tree becomes a profile only on OK, which serializes it
 * under the current name and closes the dialog when that works; otherwise OnFormClosed puts back
 * the name held when the dialog opened. comboBoxSelectionOld and doNotRefreshTree together decide
 * whether a selection change rebuilds the tree.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Diagnostics;

using CStock;
using CUtil;

namespace CTrading {
    public class DialogProfile : Form {
        IDataItem dataItem;
        /// <summary>
        /// Captured at the end of construction; OK compares the current profile against it by
        /// reference, and a non-OK close restores its ID.
        /// </summary>
        IProfile profileOld;    // because of OK/Cancel button - to restore old Profile
        /// <summary>
        /// While true, the next SelectedIndexChanged skips RefreshAll; the handler resets it to
        /// false after every selection change.
        /// </summary>
        bool doNotRefreshTree;
        /// <summary>
        /// Name selected before the current change, recorded on DropDown and after each selection
        /// change; RefreshAll rebuilds only when the new selection differs from it, and Rename
        /// removes this name from the list.
        /// </summary>
        string comboBoxSelectionOld;
        private ComboBox comboBoxProfileSelector;
        private Label label1;
        private Label label2;
        private TreeView treeViewStockBase1;
        private Button buttonProfileNew;
        private Button buttonProfileCopy;
        private Button buttonProfileRename;
        private Button buttonProfileDelete;
        private Button buttonOK;
        private Button buttonCancel;
        private ContextMenuStrip contextMenuTree;
        private ToolStripMenuItem toolStripMenuItemAddLine;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private ToolStripMenuItem toolStripMenuIModify;
        private ToolStripMenuItem toolStripMenuMoveUp;
        private ToolStripMenuItem toolStripMenuMoveDown;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// If Profile.CheckProfile rejects the item, the message is shown and the rest of the setup
        /// is skipped.
        /// </summary>
        public DialogProfile(IDataItem myDataItem) {
            this.dataItem = myDataItem;

            if(!Profile.CheckProfile(this.dataItem)) {
                MessageBox.Show("SW Error: No valid Profile found");
                return;
            }

            InitializeComponent();

            // Set up the DialogProfile window.
            InitializeCustom();
            // Read after InitializeCustom, so it holds the profile in place once the combo
            // selection has been applied.
            this.profileOld = this.dataItem.Profile;
        }

        public IDataItem DataItem {
            get { return this.dataItem; }
        }

        /// <summary>
        /// Compares each item's ToString with sel and does not stop at a match, so if a name
        /// appears twice the last one is selected.
        /// </summary>
        void SetSelectionInCombo(string sel) {
            for(int i = 0; i < this.comboBoxProfileSelector.Items.Count; i++) {
                if(this.comboBoxProfileSelector.Items[i].ToString() == sel)
                    this.comboBoxProfileSelector.SelectedIndex = i;
            }
        }   // SetSelectionInCombo()

        /// <summary>
        /// The list starts empty and each name is appended in order, so index i is the position of
        /// profiles[i]. Selecting it raises SelectedIndexChanged, which already runs RefreshAll. If
        /// no name equals ProfileName, nothing is selected.
        /// </summary>
        bool InitComboBox() {
            string existingProfile = this.dataItem.ProfileName;

            IList<string> profiles = Profile.GetProfiles();

            for(int i = 0; i < profiles.Count; i++) {
                this.comboBoxProfileSelector.Items.Add(profiles[i]);

                if(profiles[i] == existingProfile) {
                    this.comboBoxProfileSelector.SelectedIndex = i;
                }
            }

            return true;
        }   // InitComboBox()


        /// <summary>
        /// Clears the tree and adds the three chart nodes in a fixed order. Their index 0, 1 or 2
        /// is the ChartNumber that SaveProfile writes and FillTreeFromProfile reads back.
        /// </summary>
        bool InitTree() {
            this.treeViewStockBase1.Nodes.Clear();

            TreeNode TopNode = new TreeNode("MainChart: " + this.dataItem.Name);
            TopNode.Tag = "ChartNode";
            this.treeViewStockBase1.Nodes.Add(TopNode);

            TopNode = new TreeNode("2nd Chart");
            TopNode.Tag = "ChartNode";
            this.treeViewStockBase1.Nodes.Add(TopNode);

            TopNode = new TreeNode("3rd Chart");
            TopNode.Tag = "ChartNode";
            this.treeViewStockBase1.Nodes.Add(TopNode);

            return true;
        }   // InitTree()

        /// <summary>
        /// Delete and Rename stay disabled while there are fewer than two profiles or "Default" is
        /// selected. This keeps Delete from ever emptying the list.
        /// </summary>
        void CheckButtons() {
            // for now do not let the user delete or rename the name profil "Default" or the only profile
            if((this.comboBoxProfileSelector.Items.Count < 2) ||
               ((this.comboBoxProfileSelector.SelectedItem != null) && (this.comboBoxProfileSelector.SelectedItem.ToString() == "Default"))) {        // programmed value for default profile
                this.buttonProfileDelete.Enabled = false;
                this.buttonProfileRename.Enabled = false;
            }
            else {
                this.buttonProfileDelete.Enabled = true;
                this.buttonProfileRename.Enabled = true;
            }
        }

        /// <summary>
        /// Order matters: the list and selection come first, then the chart nodes, which must exist
        /// before lines are added to them, then the buttons. Any exception is only reported through
        /// Debug.Assert and returns false.
        /// </summary>
        bool InitializeCustom() {
            try {
                InitComboBox();
                InitTree();
                FillTreeFromProfile();
                CheckButtons();

                return true;
            }
            catch(Exception ex) {
                Debug.Assert(false, "Error initializing custom properties of Dialog Profile : " + ex.Message);
                return false;
            }
        }

        void ModifyChartLine() {
        }

        /// <summary>
        /// Opens DialogChartLine modally and adds its result under the selected node. Callers have
        /// checked that this node is a level-0 chart node. An indicator takes precedence over a
        /// share; a share node is labelled with the item's ID. The Tag marks the line type for
        /// SaveProfile.
        /// </summary>
        void AddNewChartLine() {
            DialogChartLine dlg = new DialogChartLine(this.dataItem);

            if(dlg.ShowDialog() == DialogResult.OK) {
                IIndicator newIndicator = dlg.Indicator;
                IDataItem newDataItem = dlg.DataItemNew;
                TreeNode newNode;

                if(newIndicator != null) {
                    newNode = new TreeNode(newIndicator.Name);
                    newNode.Tag = "INDICATOR";
                    this.treeViewStockBase1.SelectedNode.Nodes.Add(newNode);
                }
                else if(newDataItem != null) {
                    newNode = new TreeNode(newDataItem.ID);
                    newNode.Tag = "SHARE";
                    this.treeViewStockBase1.SelectedNode.Nodes.Add(newNode);
                }
                else {
                    MessageBox.Show("SW Error - in configuring Chart line");
                }

                this.treeViewStockBase1.SelectedNode.ExpandAll();
            }
        }   // AddNewChartLine()


        // toolStripMenuItemAddLine_Click ()
        //
        //============================================================================================
        void toolStripMenuItemAddLine_Click(object sender, EventArgs e) {
            // Lines can only be added to a chart node (level 0), never under another line.
            if(this.treeViewStockBase1.SelectedNode.Level == 0)
                AddNewChartLine();
        }   // toolStripMenuItemAddLine_Click()


        // toolStripMenuItemDelete_Click ()
        //
        //============================================================================================
        void toolStripMenuItemDelete_Click(object sender, EventArgs e) {
            // Only line nodes (level above 0) are removed; the three chart nodes must stay,
            // because their positions are the chart numbers.
            if(this.treeViewStockBase1.SelectedNode.Level > 0)
                this.treeViewStockBase1.SelectedNode.Remove();
        }   // toolStripMenuItemDelete_Click()


        // toolStripMenuIModify_Click ()
        //
        //============================================================================================
        void toolStripMenuIModify_Click(object sender, EventArgs e) {
            if(this.treeViewStockBase1.SelectedNode.Level > 0)
                ModifyChartLine();
        }   // toolStripMenuIModify_Click()


        // toolStripMenuMoveUp_Click()  - Event Handler
        //
        //============================================================================================
        void toolStripMenuMoveUp_Click(object sender, EventArgs e) {

        }   // toolStripMenuMoveUp_Click()


        // toolStripMenuMoveDown_Click()  - Event Handler
        //
        //============================================================================================
        void toolStripMenuMoveDown_Click(object sender, EventArgs e) {
        }   // toolStripMenuMoveDown_Click()


        // contextMenuTree_Opening () - Event Handler
        //
        //============================================================================================
        void contextMenuTree_Opening(object sender, CancelEventArgs e) {
            // A right click does not select the node, so the node under the mouse is selected
            // here and the menu acts on it.
            TreeNode clickedNode = this.treeViewStockBase1.GetNodeAt(this.treeViewStockBase1.PointToClient(Cursor.Position));
            if(clickedNode != null)
                this.treeViewStockBase1.SelectedNode = clickedNode;

            // Chart nodes offer only Add Line; line nodes offer Delete, Modify and the move
            // entries instead.
            if(this.treeViewStockBase1.SelectedNode.Level == 0) {
                this.toolStripMenuItemAddLine.Enabled = true;
                this.toolStripMenuItemDelete.Enabled = false;
                this.toolStripMenuIModify.Enabled = false;
                this.toolStripMenuMoveDown.Enabled = false;
                this.toolStripMenuMoveUp.Enabled = false;
            }
            else {
                this.toolStripMenuItemAddLine.Enabled = false;

                this.toolStripMenuItemDelete.Enabled = true;
                this.toolStripMenuIModify.Enabled = true;
                this.toolStripMenuMoveDown.Enabled = true;
                this.toolStripMenuMoveUp.Enabled = true;

                if(this.treeViewStockBase1.SelectedNode.Text.Contains("MainChart:"))
                    this.toolStripMenuMoveUp.Enabled = false;

                if(this.treeViewStockBase1.SelectedNode.Text.Contains("3rd Chart"))
                    this.toolStripMenuMoveDown.Enabled = false;
            }
        }   // contextMenuTree_Opening()


        // treeViewStockBase1_KeyUp ()
        //
        //============================================================================================
        private void treeViewStockBase1_KeyUp(object sender, KeyEventArgs e) {
            base.OnKeyUp(e);

            // KeyData contains the pressed key combined with any modifier flags.
            Keys pressedKey = e.KeyData;

            if((ModifierKeys == Keys.Control) && (pressedKey == Keys.C)) {
                MessageBox.Show("Ctrl-C");
            }

            switch(pressedKey) {
                case Keys.ControlKey:
                    Debug.WriteLine("Key-Control-Up = " + pressedKey);
                    break;

                case Keys.C:
                    if(e.Control) {
                    }
                    break;

                // The same level check as the context menu: Delete removes only lines, and Insert
                // adds only to chart nodes.
                case Keys.Delete:
                    if(this.treeViewStockBase1.SelectedNode != null && this.treeViewStockBase1.SelectedNode.Level > 0)
                        this.treeViewStockBase1.SelectedNode.Remove();
                    break;

                case Keys.Insert:
                    if(this.treeViewStockBase1.SelectedNode.Level == 0)
                        AddNewChartLine();
                    break;

                case Keys.V:
                    break;

                default:
                    Debug.WriteLine("Key-Default-Up = " + pressedKey);
                    break;
            }

            // Redraws the tree so that a removed or added node shows immediately.
            this.treeViewStockBase1.Refresh();
        }   // treeViewStockBase1_KeyUp()


        // SaveProfile ()
        //
        //============================================================================================
        void SaveProfile(string newID) {
            try {
                IProfile profile = new Profile();
                profile.ID = newID;
                profile.ChartLine = new List<ChartLine>();

                for(int i = 0; i < this.treeViewStockBase1.Nodes.Count; i++) {
                    TreeNode topNode = this.treeViewStockBase1.Nodes[i];

                    for(int j = 0; j < topNode.Nodes.Count; j++) {
                        TreeNode lineNode = topNode.Nodes[j];
                        ChartLine chartLine = new ChartLine();
                        chartLine.ChartNumber = i;
                        chartLine.IndicatorOrShareName = lineNode.Text;

                        if(lineNode.Tag != null) {
                            if(lineNode.Tag.ToString() == "SHARE") {
                                chartLine.IsEquity = true;
                            }
                            else {
                                chartLine.IsEquity = false;
                            }
                        }

                        profile.ChartLine.Add(chartLine);
                    }
                }

                // Serialize returning false is turned into an exception, so it takes the same path
                // as any other failure: a message is shown, ProfileName is left unchanged and
                // DialogResult is not set.
                if(!profile.Serialize())    // and save it
                    throw new System.IO.IOException("Profile " + newID + " could not be written");

                this.dataItem.ProfileName = newID;
                // Setting DialogResult on a modal form closes it; OnFormClosed sees OK and
                // therefore does not restore the old profile name.
                this.DialogResult = DialogResult.OK;    // closes the dialog
            }
            catch(Exception ex) {
                // A failed save is shown, and the dialog stays open so the edited lines are not lost.
                MessageBox.Show("Error saving Profile : " + ex.Message);
            }
        }   // SaveProfile()

        /// <summary>
        /// Adds lines to the chart nodes without clearing them first, so InitTree must run before
        /// it. ChartNumber indexes the top-level nodes and must lie between 0 and 2; any other
        /// value throws. A null ChartLine list leaves only the chart nodes, and the tree is
        /// expanded in either case.
        /// </summary>
        void FillTreeFromProfile() {
            if(this.dataItem.Profile.ChartLine != null) {
                for(int i = 0; i < this.dataItem.Profile.ChartLine.Count; i++) {
                    ChartLine chart = this.dataItem.Profile.ChartLine[i];

                    TreeNode newNode = new TreeNode(chart.IndicatorOrShareName);
                    if(chart.IsEquity)
                        newNode.Tag = "SHARE";
                    else
                        newNode.Tag = "INDICATOR";

                    this.treeViewStockBase1.Nodes[chart.ChartNumber].Nodes.Add(newNode);
                }
            }

            this.treeViewStockBase1.ExpandAll();
        }   // FillTreeFromProfile()

        void buttonOK_Click(object sender, EventArgs e) {
            // A different profile object means the selection changed while the dialog was open;
            // the name is stored and the parent portfolio is serialized before the tree is saved.
            if((this.profileOld != this.dataItem.Profile)) {
                this.dataItem.ProfileName = this.dataItem.Profile.ID;

                IPortfolio portfolio = this.dataItem.Parent;
                portfolio.Serialize();
            }

            // The tree is saved under the name now selected. A successful save sets DialogResult.OK,
            // so the form closes and OnFormClosed keeps the change; a failed one leaves it open.
            SaveProfile(this.dataItem.ProfileName);
        }   // buttonOK_Click()


        /// <summary>
        /// Runs for Cancel, the window's close box and Escape alike. Each of these leaves
        /// DialogResult other than OK.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e) {
            // returns only modified profile if the user gave an OK
            // A profile deleted in the dialog is no longer listed and is not restored.
            if(this.DialogResult != DialogResult.OK && this.comboBoxProfileSelector.Items.Contains(this.profileOld.ID)) {
                this.dataItem.ProfileName = this.profileOld.ID;    // restore old Profile settings
            }
            base.OnFormClosed(e);
        }   // OnFormClosed()



        /// <summary>
        /// Stops at the first item whose string value equals selection, and does nothing if there
        /// is none. Setting SelectedIndex raises SelectedIndexChanged.
        /// </summary>
        void SelectInComboBox(string selection) {
            for(int i = 0; i < this.comboBoxProfileSelector.Items.Count; i++) {
                string item = this.comboBoxProfileSelector.Items[i] as string;

                if(item == selection) {
                    this.comboBoxProfileSelector.SelectedIndex = i;
                    return;
                }
            }
        }   // SelectInComboBox()


        // CreateNewProfileName ()
        //
        // RECURSIVELY checks whether a name already exists
        //
        //============================================================================================
        string CreateNewProfileName(string nameBase, ref int i) {
            i++;
            string newName = nameBase + i.ToString() + ")";

            if(this.comboBoxProfileSelector.Items.Contains(newName))
                return CreateNewProfileName(nameBase, ref i);
            else
                return newName;
        }   // CreateNewProfileName()


        // RefreshAll ()
        //
        // - Refresh the tree
        // - Set Portfolio Profile if the combobox selection has changed
        // - does NOT Save the changed Profile to disc 
        // - CheckButtons()
        // - doNotRefreshTree = false
        //
        //============================================================================================
        void RefreshAll() {
            // Deleting the selected profile removes it from the list, which leaves no selection
            // while the list raises SelectedIndexChanged.
            if(this.comboBoxProfileSelector.SelectedItem == null) return;
            // A selection identical to comboBoxSelectionOld, for example after scrolling the list
            // and choosing the same entry, leaves the tree and its unsaved edits alone.
            string comboBoxSelectionNow = this.comboBoxProfileSelector.SelectedItem.ToString();

            if(this.comboBoxSelectionOld != comboBoxSelectionNow) {
                // The tree is rebuilt from dataItem.Profile right after this assignment, so it
                // shows the profile named by the new selection.
                this.dataItem.ProfileName = comboBoxSelectionNow;

                InitTree();
                FillTreeFromProfile();
                CheckButtons();

                this.doNotRefreshTree = false;
            }
        }   // RefreshAll()


        // comboBoxProfileSelector_SelectedIndexChanged ()
        //
        //============================================================================================
        void comboBoxProfileSelector_SelectedIndexChanged(object sender, EventArgs e) {
            // goes here if ...
            //  ... selected another Profile and ...
            //  ... if the item is NOT generated by user pressing "New" or "Copy" buttons

            if(!doNotRefreshTree) {
                // RefreshAll runs before comboBoxSelectionOld is updated, so it can still compare
                // the new selection with the previous one.
                RefreshAll();
            }

            this.doNotRefreshTree = false;

            if(this.comboBoxProfileSelector.SelectedItem != null)
                this.comboBoxSelectionOld = this.comboBoxProfileSelector.SelectedItem.ToString();
        }   // comboBoxProfileSelector_SelectedIndexChanged()


        // comboBoxProfileSelector_DropDown ()
        //
        //============================================================================================
        void comboBoxProfileSelector_DropDown(object sender, EventArgs e) {
            // to check whether it has been changed at all (if user only scrolls around...)

            if(this.comboBoxProfileSelector.SelectedItem != null)
                this.comboBoxSelectionOld = this.comboBoxProfileSelector.SelectedItem.ToString();
        }   // comboBoxProfileSelector_DropDown()


        // buttonProfileDelete_Click ()
        //
        // RefreshTree if necessary
        //
        //============================================================================================
        void buttonProfileDelete_Click(object sender, EventArgs e) {
            // CheckButtons keeps this button disabled for "Default" and for the last profile, so
            // the list still has at least one item afterwards.
            MessageBoxButtons buttonsOk = MessageBoxButtons.YesNo;

            string comboSelection = this.comboBoxProfileSelector.SelectedItem.ToString();

            if(MessageBox.Show("Really delete: " + comboSelection, "Delete?? ", buttonsOk) == DialogResult.Yes) {
                this.dataItem.Profile.Delete();
                // The deleted name is kept as the previous selection so that the following
                // selection change counts as a change and rebuilds the tree.
                this.comboBoxSelectionOld = this.comboBoxProfileSelector.SelectedItem.ToString();
                // Removing the selected item leaves no selection while SelectedIndexChanged fires;
                // RefreshAll returns early in that case.
                this.comboBoxProfileSelector.Items.Remove(this.comboBoxProfileSelector.SelectedItem);

                // select the first profile if it exists:
                if(this.comboBoxProfileSelector.Items.Count > 0) {
                    // Assigning SelectedItem raises SelectedIndexChanged, whose RefreshAll
                    // compares against the deleted name and reloads the tree for the first
                    // profile.
                    this.comboBoxProfileSelector.SelectedItem = this.comboBoxProfileSelector.Items[0];
                    this.dataItem.ProfileName = this.comboBoxProfileSelector.SelectedItem.ToString();
                    RefreshAll();
                }
            }
        }   // buttonProfileDelete_Click()


        // buttonProfileNew_Click ()
        //
        // Create a new empty profile in file
        //
        //============================================================================================
        void buttonProfileNew_Click(object sender, EventArgs e) {
            // The new profile is written at once as an empty profile; its chart lines come from
            // the tree only when OK calls SaveProfile.
            IProfile newProfile = new Profile();

            int i = 0;
            // and set a new, not yet existing name
            newProfile.ID = CreateNewProfileName("New(", ref i);

            // all names should be unique...
            if(this.comboBoxProfileSelector.Items.Contains(newProfile.ID)) {
                MessageBox.Show("New profile already in list - please rename");
            }
            else {
                newProfile.Serialize();                     // and save the empty new profile
                this.dataItem.ProfileName = newProfile.ID;         // this will be saved new later

                this.comboBoxProfileSelector.Items.Add(newProfile.ID);
                // Selecting the new name raises SelectedIndexChanged, which switches the tree to
                // the new profile.
                SelectInComboBox(newProfile.ID);

                CheckButtons();
            }
        }   // buttonProfileNew_Click()


        // buttonProfileCopy_Click ()
        //
        //============================================================================================
        void buttonProfileCopy_Click(object sender, System.EventArgs e) {
            // Copies the current profile as it is stored, not the unsaved tree; Clone is reached
            // through ICloneable, so the profile type must implement it.
            ICloneable profileClone = this.dataItem.Profile as ICloneable;

            IProfile newProfile = profileClone.Clone() as IProfile;

            int i = 0;
            // Names follow the same numbering as New: "Copy(1)", "Copy(2)" and so on.
            newProfile.ID = CreateNewProfileName("Copy(", ref i);

            // all names should be unique...
            if(this.comboBoxProfileSelector.Items.Contains(newProfile.ID)) {
                MessageBox.Show("This profile is already in list - please rename");
            }
            else {
                newProfile.Serialize();            // and save the cloned profile
                this.dataItem.ProfileName = newProfile.ID;      // this will be saved new later

                // add the item to the combobox
                this.comboBoxProfileSelector.Items.Add(newProfile.ID);
                SelectInComboBox(newProfile.ID);

                CheckButtons();
            }
        }   // buttonProfileCopy_Click()


        void buttonProfileRename_Click(object sender, EventArgs e) {
            // This is the edit text the user typed after comboBoxProfileSelector_KeyDown switched
            // the combo to Simple style.
            string text = this.comboBoxProfileSelector.Text;
            bool nameExists = false;

            // check whether a profile of the same name already exists
            for(int i = 0; i < this.comboBoxProfileSelector.Items.Count; i++) {
                // A name equal to any listed name is refused, including the profile's own current
                // name.
                if(this.comboBoxProfileSelector.Items[i].ToString() == text) {
                    MessageBox.Show("Please choose another name - name already set");
                    nameExists = true;
                    break;
                }
            }

            if(!nameExists) {
                // The entry under the old ID is deleted before the ID changes; the profile is then
                // serialized under the new ID, and the parent is serialized so that it holds the
                // new name.
                this.dataItem.Profile.Delete();

                this.dataItem.Profile.ID = text;

                this.dataItem.Profile.Serialize();

                this.dataItem.Parent.Serialize();

                // remove the old name from combo box
                this.comboBoxProfileSelector.Items.Remove(this.comboBoxSelectionOld);

                // and add the new one
                this.comboBoxProfileSelector.Items.Add(text);

                // Returns the combo to drop-down mode and re-enables the buttons that KeyDown
                // turned off, ending the editing state.
                this.comboBoxProfileSelector.DropDownStyle = ComboBoxStyle.DropDown;
                this.buttonProfileCopy.Enabled = true;
                this.buttonProfileDelete.Enabled = true;
                this.buttonProfileNew.Enabled = true;

                // Selecting the new name raises SelectedIndexChanged; because it differs from
                // comboBoxSelectionOld, RefreshAll sets ProfileName to it and reloads the tree.
                SetSelectionInCombo(text);
            }
        }   // buttonProfileRename_Click()

        // comboBoxProfileSelector_KeyDown ()
        //
        // User presses key? Set the combo to text mode
        // (to be able to edit the text) and start editing ...
        //
        //============================================================================================
        void comboBoxProfileSelector_KeyDown(object sender, KeyEventArgs e) {
            // CheckButtons disabled Rename for "Default" and for the only profile: no editing then.
            if(!this.buttonProfileRename.Enabled) return;

            // Simple style makes the text editable. New, Copy and Delete stay off until Rename
            // finishes, so the list cannot change while the old name is still recorded in
            // comboBoxSelectionOld.
            this.comboBoxProfileSelector.DropDownStyle = ComboBoxStyle.Simple;

            this.buttonProfileRename.Enabled = true;
            this.buttonProfileCopy.Enabled = false;
            this.buttonProfileDelete.Enabled = false;
            this.buttonProfileNew.Enabled = false;
        }   // comboBoxProfileSelector_KeyDown()

        /// <summary>
        /// components owns the context menu created in InitializeComponent, so disposing it also
        /// releases the menu.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Builds and places the controls and wires every event handler. The OK button has
        /// DialogResult.None, so clicking it does not close the form by itself; only a successful
        /// SaveProfile does. AcceptButton and CancelButton map Enter and Escape to OK and Cancel.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.comboBoxProfileSelector = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.treeViewStockBase1 = new System.Windows.Forms.TreeView();
            this.contextMenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuIModify = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonProfileNew = new System.Windows.Forms.Button();
            this.buttonProfileCopy = new System.Windows.Forms.Button();
            this.buttonProfileRename = new System.Windows.Forms.Button();
            this.buttonProfileDelete = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.contextMenuTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxProfileSelector
            // 
            this.comboBoxProfileSelector.FormattingEnabled = true;
            this.comboBoxProfileSelector.Location = new System.Drawing.Point(12, 288);
            this.comboBoxProfileSelector.Name = "comboBoxProfileSelector";
            this.comboBoxProfileSelector.Size = new System.Drawing.Size(251, 21);
            this.comboBoxProfileSelector.TabIndex = 0;
            this.comboBoxProfileSelector.SelectedIndexChanged += new System.EventHandler(this.comboBoxProfileSelector_SelectedIndexChanged);
            this.comboBoxProfileSelector.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxProfileSelector_KeyDown);
            this.comboBoxProfileSelector.DropDown += new System.EventHandler(this.comboBoxProfileSelector_DropDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 263);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Chart Profile";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Chart Configuration";
            // 
            // treeViewStockBase1
            // 
            this.treeViewStockBase1.ContextMenuStrip = this.contextMenuTree;
            this.treeViewStockBase1.Location = new System.Drawing.Point(12, 25);
            this.treeViewStockBase1.Name = "treeViewStockBase1";
            this.treeViewStockBase1.Size = new System.Drawing.Size(248, 228);
            this.treeViewStockBase1.TabIndex = 3;
            this.treeViewStockBase1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeViewStockBase1_KeyUp);
            // 
            // contextMenuTree
            // 
            this.contextMenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddLine,
            this.toolStripMenuItemDelete,
            this.toolStripMenuIModify,
            this.toolStripMenuMoveUp,
            this.toolStripMenuMoveDown});
            this.contextMenuTree.Name = "contextMenuTree";
            this.contextMenuTree.Size = new System.Drawing.Size(139, 114);
            this.contextMenuTree.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuTree_Opening);
            // 
            // toolStripMenuItemAddLine
            // 
            this.toolStripMenuItemAddLine.Name = "toolStripMenuItemAddLine";
            this.toolStripMenuItemAddLine.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemAddLine.Text = "Add Line";
            this.toolStripMenuItemAddLine.Click += new System.EventHandler(this.toolStripMenuItemAddLine_Click);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItemDelete.Text = "Delete Line";
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // toolStripMenuIModify
            // 
            this.toolStripMenuIModify.Name = "toolStripMenuIModify";
            this.toolStripMenuIModify.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuIModify.Text = "Modify";
            this.toolStripMenuIModify.Click += new System.EventHandler(this.toolStripMenuIModify_Click);
            // 
            // toolStripMenuMoveUp
            // 
            this.toolStripMenuMoveUp.Name = "toolStripMenuMoveUp";
            this.toolStripMenuMoveUp.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuMoveUp.Text = "Move Up";
            this.toolStripMenuMoveUp.Click += new System.EventHandler(this.toolStripMenuMoveUp_Click);
            // 
            // toolStripMenuMoveDown
            // 
            this.toolStripMenuMoveDown.Name = "toolStripMenuMoveDown";
            this.toolStripMenuMoveDown.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuMoveDown.Text = "Move Down";
            this.toolStripMenuMoveDown.Click += new System.EventHandler(this.toolStripMenuMoveDown_Click);
            // 
            // buttonProfileNew
            // 
            this.buttonProfileNew.Location = new System.Drawing.Point(281, 288);
            this.buttonProfileNew.Name = "buttonProfileNew";
            this.buttonProfileNew.Size = new System.Drawing.Size(63, 22);
            this.buttonProfileNew.TabIndex = 4;
            this.buttonProfileNew.Text = "New";
            this.buttonProfileNew.UseVisualStyleBackColor = true;
            this.buttonProfileNew.Click += new System.EventHandler(this.buttonProfileNew_Click);
            // 
            // buttonProfileCopy
            // 
            this.buttonProfileCopy.Location = new System.Drawing.Point(351, 288);
            this.buttonProfileCopy.Name = "buttonProfileCopy";
            this.buttonProfileCopy.Size = new System.Drawing.Size(63, 22);
            this.buttonProfileCopy.TabIndex = 5;
            this.buttonProfileCopy.Text = "Copy";
            this.buttonProfileCopy.UseVisualStyleBackColor = true;
            this.buttonProfileCopy.Click += new System.EventHandler(this.buttonProfileCopy_Click);
            // 
            // buttonProfileRename
            // 
            this.buttonProfileRename.Location = new System.Drawing.Point(30, 315);
            this.buttonProfileRename.Name = "buttonProfileRename";
            this.buttonProfileRename.Size = new System.Drawing.Size(63, 22);
            this.buttonProfileRename.TabIndex = 6;
            this.buttonProfileRename.Text = "Rename";
            this.buttonProfileRename.UseVisualStyleBackColor = true;
            this.buttonProfileRename.Click += new System.EventHandler(this.buttonProfileRename_Click);
            // 
            // buttonProfileDelete
            // 
            this.buttonProfileDelete.Location = new System.Drawing.Point(99, 315);
            this.buttonProfileDelete.Name = "buttonProfileDelete";
            this.buttonProfileDelete.Size = new System.Drawing.Size(63, 22);
            this.buttonProfileDelete.TabIndex = 7;
            this.buttonProfileDelete.Text = "Delete";
            this.buttonProfileDelete.UseVisualStyleBackColor = true;
            this.buttonProfileDelete.Click += new System.EventHandler(this.buttonProfileDelete_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonOK.Location = new System.Drawing.Point(121, 384);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(63, 22);
            this.buttonOK.TabIndex = 13;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(249, 384);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(63, 22);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(266, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 16);
            this.label3.TabIndex = 15;
            this.label3.Text = "Use the context menu";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(266, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(155, 16);
            this.label4.TabIndex = 16;
            this.label4.Text = " to add / remove / modify ";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(266, 134);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 16);
            this.label5.TabIndex = 17;
            this.label5.Text = "chart lines";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(266, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(129, 16);
            this.label6.TabIndex = 18;
            this.label6.Text = "(Right mouse button)";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(267, 80);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(147, 16);
            this.label7.TabIndex = 19;
            this.label7.Text = "on Main - or \"2nd Chart\"";
            // 
            // DialogProfile
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(442, 420);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.treeViewStockBase1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonProfileDelete);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonProfileRename);
            this.Controls.Add(this.buttonProfileCopy);
            this.Controls.Add(this.buttonProfileNew);
            this.Controls.Add(this.comboBoxProfileSelector);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogProfile";
            this.Text = "Chart Profile";
            this.contextMenuTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }    // public class DialogProfile ()

    /// <summary>
    /// Signature for handlers that receive the sender and a ConditionChangedEvent argument.
    /// </summary>
    public delegate void ConditionChangedEventHandler(object sender, ConditionChangedEvent e);
}
