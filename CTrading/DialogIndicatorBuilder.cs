/*
 * Lets the user build an indicator as a row of elements, each edited in its own
 * ConditionIndicatorBuilder control stacked down the form. The indicator comes from the program
 * context (or is created and stored there), from an XML file, or from the IndicatorComposedName
 * setter. ShowAllConditionControls turns its elements into builder controls through
 * AddConditionFromElement. Whenever a builder raises ConditionChanged, or Check Formula is
 * clicked, the element list is rebuilt from the builder controls now on the form and the formula
 * text is redrawn. Save, Save As and OK always rebuild from the controls before writing, so the
 * form's Controls collection, not the ArrayList, decides which elements are kept.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using EForms;
using CUtil;
using CStock;

namespace CTrading
{
    public partial class DialogIndicatorBuilder : Form
    {
        #region Fields

        /// <summary>
        /// Text built by the last CreateIndicatorComposedFromUserControls call: one
        /// BuildFormulaFromElement string per builder, joined in Controls order.
        /// </summary>
        private string indicatorFormula;
        
        private ArrayList indicatorConditions;
	    /// <summary>
	    /// Builders in the order they were added. AddConditionFromElement uses the last entry to
	    /// place the next builder, and Dispose walks this list to detach ConditionChanged handlers.
	    /// </summary>
	    private ArrayList indicatorElementConditionsUserControls;
	    /// <summary>
	    /// At construction this is the same object as programContext.IndicatorComposed. Later
	    /// replacements (Create New, Open, the IndicatorComposedName setter) are held only here.
	    /// </summary>
	    private IIndicatorComposed indicatorComposed;
        
        private IProgramContext programContext;

        #endregion

        #region Constructors

        public DialogIndicatorBuilder(IProgramContext myProgramContext)
        {
            // The field is kept for the Open and Save As dialogs, which build their starting
            // folder from it.
            programContext = myProgramContext;
            this.InitializeComponent();
            indicatorConditions = new ArrayList();
            // Both lists must exist before ShowAllConditionControls adds builders at the end of
            // the constructor.
            indicatorElementConditionsUserControls = new ArrayList();
            
            if(myProgramContext.IndicatorComposed != null)
            {
                indicatorComposed = myProgramContext.IndicatorComposed;
            }
            else
            {
                indicatorComposed = new IndicatorComposed();
                // Stored back so the program context and this dialog share one indicator object.
                myProgramContext.IndicatorComposed = indicatorComposed ;
            }

            this.Text = "New Indicator name: " + indicatorComposed.Name;

            // A held indicator shows its elements, so OK does not save an empty formula over it.
            if (indicatorComposed.IsGlobal)
                this.comboGlobalType.SelectedIndex = 1;
            this.ShowAllConditionControls();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called when one of the indicatorBuilder has changed
        /// Mandatory so the indicator can be checkedd while building
        ///  </summary>
        public void ConditionIndicatorBuilderChanded(object sender, ConditionChangedEvent e)
        {
            // The index is not used; any change in any builder triggers a full rebuild.
            int index = e.Index;
            
            this.EvaluateFormula();
        }
        /// <summary>
        /// Recalculate the condition and the formula if any
        /// </summary>
        private void EvaluateFormula()
        {
            // Rebuilds the element list and indicatorFormula together, so the text box always
            // matches the elements just collected.
            this.CreateIndicatorComposedFromUserControls();
            this.textBoxFormula.Text = indicatorFormula;
        }

        /// <summary>
        /// No conditions are specified
        /// </summary>
        private void CreateDefaultIndicatorComposed()
        {
            // Builders go first so that none of the old elements is collected into the new
            // indicator on the next rebuild.
            this.RemoveAllConditionIndicatorBuilders();
            
            this.Cursor = Cursors.WaitCursor;
            // The combo box is not reset here, so the new indicator takes whatever
            // Global/ShareType choice is showing when it is next rebuilt.
            indicatorComposed = new IndicatorComposed();
            this.Cursor = Cursors.Default;
            
            this.Text = "New Indicator name: " + indicatorComposed.Name;
        }

        /// <summary>
        /// Add an other conditionIndicatorBuilder
        /// </summary>
        private void AddConditionFromElement(IndicatorElement MyindicatorElementCon)
        {
            ConditionIndicatorBuilder conditionIndicatorBuilder = null;
            
            // The first builder is placed 10 px in and 50 px down, below the caption row that the
            // designer puts at Top 12 with height 40.
            if (this.indicatorElementConditionsUserControls.Count < 1)
            {
                conditionIndicatorBuilder =
                    new ConditionIndicatorBuilder(0, MyindicatorElementCon);

                conditionIndicatorBuilder.Left = ClientRectangle.Left + 10;
                conditionIndicatorBuilder.Top = ClientRectangle.Top + 50;
            }
            else
            {
                // The constructor index equals the list count, so builders are numbered 0, 1, 2…
                // in add order.
                conditionIndicatorBuilder =
                    new ConditionIndicatorBuilder(
                    this.indicatorElementConditionsUserControls.Count, MyindicatorElementCon);

                ConditionIndicatorBuilder lastConditionIndicatorBuilder =
                    this.indicatorElementConditionsUserControls[
                    this.indicatorElementConditionsUserControls.Count - 1] as ConditionIndicatorBuilder;

                conditionIndicatorBuilder.Left = lastConditionIndicatorBuilder.Left;
                // Each builder sits 25 px below the previous one. For example the third builder
                // gets Top = 50 + 25 + 25 = 100.
                conditionIndicatorBuilder.Top = lastConditionIndicatorBuilder.Top + 25;
            }

            // This subscription lets edits in the builder refresh the formula. Dispose removes it
            // only for builders still in indicatorElementConditionsUserControls.
            conditionIndicatorBuilder.ConditionChanged += new ConditionChangedEventHandler(this.ConditionIndicatorBuilderChanded);

            this.indicatorElementConditionsUserControls.Add(conditionIndicatorBuilder);
            Controls.Add(conditionIndicatorBuilder);
        }

        /// <summary>
        /// Create an IndicatorComposed from the contents 
        /// of the IndicatorComposedUserControl
        /// </summary>
        private bool CreateIndicatorComposedFromUserControls()
        {
            // A fresh list each time, so elements from removed builders do not survive and
            // repeated calls do not duplicate entries.
            this.indicatorComposed.IndicatorElements = new List<IndicatorElement>();
            this.indicatorFormula = string.Empty;
            
            // When the combo has no selected item, only its designer Text, SelectedItem is null
            // and the indicator is saved as not global.
            if(comboGlobalType.SelectedItem != null && comboGlobalType.SelectedItem.ToString() == "Global")
            {
                this.indicatorComposed.IsGlobal = true;
            }else
            {
                this.indicatorComposed.IsGlobal = false;
            }

            this.indicatorFormula = string.Empty;
            // Iterates Controls rather than the ArrayList, so a builder taken off the form by
            // Remove last element is left out even though it is still listed. Controls.Add
            // appends, so elements keep their add order.
            foreach(Control item in this.Controls)
            {
                ConditionIndicatorBuilder conditionBuilder = item as ConditionIndicatorBuilder;
                if(conditionBuilder != null)
                {
                    // The builder's element object itself is added, so later edits in that builder
                    // are picked up on the next rebuild.
                    IndicatorElement element = conditionBuilder.IndicatorElement;
                    indicatorComposed.IndicatorElements.Add(element);
                    string elementformula = this.BuildFormulaFromElement(element);
                    indicatorFormula = indicatorFormula + elementformula;
                }
            }
            // Returns true on every path; callers still branch on the result.
            return true;
        }

        /// <summary>
        /// Create formula
        /// </summary>
        private string BuildFormulaFromElement(IndicatorElement element)
        {
            // Pieces are joined with no separators, apart from the leading two spaces and the
            // space after the factor. For example, operator "+", factor 2.5, factor operator "*",
            // function "F" with interval 3 and share "S" with interval 10 give "  +2.5 *F3(S10)".
            string elementString = "  ";

            elementString = elementString + element.OperatorString;
            // A factor of exactly 1.0 is left out of the text together with its operator. Other
            // values are written with the current culture's number format.
            if (element.Factor != 1.0)
            {
                elementString = elementString + element.Factor.ToString();
                elementString = elementString + " ";
                elementString = elementString + element.OperatorFactorString;
            }
            if (element.IndicatorFunction != null &&
                element.IndicatorFunction != string.Empty)
            {
                elementString = elementString + element.IndicatorFunction;
                elementString = elementString + element.IndicatorFunctionInterval.ToString();
                elementString = elementString + "(";
            }
            if (element.IndicatorOrShare != null &&
                element.IndicatorOrShare != string.Empty)
            {
                elementString = elementString + element.IndicatorOrShare;
                elementString = elementString + element.IndicatorInterval.ToString();
            }
            // The closing bracket depends only on the function, so a function with no indicator or
            // share still gives "F3()".
            if (element.IndicatorFunction != null &&
                element.IndicatorFunction != string.Empty)
            {
                elementString = elementString + ")";
            }

            return elementString;
        }

        /// <summary>
        /// Show all conditions, operators and interval controls
        /// </summary>
        private void ShowAllConditionControls()
        {
            try
            {
                // Only the lists are renewed; builder controls already on the form stay there.
                // Open From File clears them first through RemoveAllConditionIndicatorBuilders.
                this.indicatorConditions = new ArrayList();
                this.indicatorElementConditionsUserControls = new ArrayList();

                for (int i = 0; 
                    i < this.indicatorComposed.IndicatorElements.Count; i++)
                {
                    IndicatorElement indicatorEle =
                                    indicatorComposed.IndicatorElements[i];

                    this.AddConditionFromElement(indicatorEle);
                }
            }
            catch
            {
                // Any exception while adding builders, such as null IndicatorElements, ends here
                // with this message, and builders added before the failure stay on the form.
                MessageBox.Show("Invalid file - does not contain a custom indicator ");
            }
        }

        /// <summary>
        /// Save all as an xmnlfile 
        /// </summary>
        private bool SaveIndicatorComposed()
        {
            bool ok = this.CreateIndicatorComposedFromUserControls();
            if (ok)
            {
                if (indicatorComposed != null)
                {
                    Cursor = Cursors.WaitCursor;
                    // With no path yet, the indicator goes into the application's
                    // composed-indicators folder, read from ProgramContext.Instance rather than
                    // from the programContext field.
                    if (String.IsNullOrEmpty(indicatorComposed.Path))
                        this.indicatorComposed.Path = ProgramContext.Instance.Configuration.Directories.ApplicationPath +
                                     ProgramContext.Instance.Configuration.Directories.IndicatorsComposedDir;

                    indicatorComposed.Serialize();

                    Cursor = Cursors.Default;
                }
                else
                {
                    MessageBox.Show("No custom indicator specified");
                }

                // Runs after either branch, so with a null indicator the Name access comes after
                // the message box.
                Text = "Custom Indicator : " +
                            this.indicatorComposed.Name;
                textBoxFormula.Text = indicatorFormula;
                return true;
            }
            else
            {
                MessageBox.Show("The indicator formula is not yet correct");
                return false;
            }
        }

        /// <summary>
        /// Remove all indicatorBuilders
        /// </summary>
        private void RemoveAllConditionIndicatorBuilders()
        {
            // Walks backwards because Remove shifts later controls down, and a forward loop would
            // skip the control after each one removed.
            for (int i = this.Controls.Count - 1; i > -1; i--)
            {
                ConditionIndicatorBuilder conditionIndicatorBuilder =
                    this.Controls[i] as ConditionIndicatorBuilder;
                if (conditionIndicatorBuilder != null)
                {
                    Controls.Remove(conditionIndicatorBuilder);
                    // Removed builders are disposed here, unlike Remove last element, which only
                    // takes one off the form.
                    conditionIndicatorBuilder.Dispose();
                }
            }
            // Cleared so the next AddConditionFromElement starts again at the first-builder
            // position with index 0.
            this.indicatorElementConditionsUserControls.Clear();
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// OK-button Click event handler
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // The dialog stays open when saving reports failure, so the user can correct the
            // indicator.
            if (this.SaveIndicatorComposed())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // The designer also sets DialogResult.Cancel on this button and makes it the form's
            // CancelButton, so Escape acts the same.
            this.Close();
        }

        private void buttonBuildFormula_Click(object sender, System.EventArgs e)
        {
            this.EvaluateFormula();
        }
        #endregion

        /// <summary>
        /// Publicly accessibel properties
        /// </summary>
        public IIndicatorComposed IndicatorComposed
        {
            get { return indicatorComposed; }
            // Only the field is replaced; the builder controls are not refreshed to show the new
            // indicator.
            set { indicatorComposed = value; }
        }

        public string IndicatorComposedName
        {
            // Reading returns the file name, while writing takes a path and loads the indicator
            // from that file.
            get { return indicatorComposed.FileName; }
            set
            {
                string fileName = value;
                System.IO.FileStream aFileStream = null;
                // FileMode.Open with ReadWrite access, so a missing file or a read-only file
                // throws here and nothing below runs.
                aFileStream =
                    new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
                if (aFileStream != null)
                {
                    object indiComList = new IndicatorComposed();
                    XMLSerializable.DeSerializeObject(ref indiComList, aFileStream);
                    this.indicatorComposed = indiComList as IIndicatorComposed;

                    aFileStream.Close();

                    this.Text = "Custom Indicator : " + fileName;
                    // The ID is taken from the file name after deserializing, so it replaces any
                    // ID stored in the file.
                    indicatorComposed.ID = IOUtil.ExtractNameFromFileName(fileName);
                }

                // Builder controls already on the form are not removed before the loaded elements
                // are added.
                ShowAllConditionControls();
            }
        }

        private void menuCreateNew_Click(object sender, EventArgs e)
        {
            this.CreateDefaultIndicatorComposed();
        }

        private void openFromFile_Click(object sender, EventArgs e)
        {
            System.IO.Stream myStream;
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // Starts in the composed-indicators folder, built from the program context passed to
            // the constructor.
            openFileDialog.InitialDirectory = programContext.Configuration.Directories.ApplicationPath +
                          programContext.Configuration.Directories.IndicatorsComposedDir + "\\";
            openFileDialog.Filter = "Custom Indicator System files (*.xml)|*.xml|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Existing builders are cleared as soon as a file is chosen, before it is read.
                this.RemoveAllConditionIndicatorBuilders();
                if ((myStream = openFileDialog.OpenFile()) != null)
                {
                    object indiComList = new IndicatorComposed();
                    XMLSerializable.DeSerializeObject(ref indiComList, myStream);
                    // The cast is to the concrete IndicatorComposed. If the XML yields anything
                    // else the field becomes null, the combo is left as it was and no builders are
                    // shown.
                    this.indicatorComposed = indiComList as IndicatorComposed;
                    myStream.Close();
                    
                    this.Text = "Custom Indicator : " +
                                openFileDialog.FileName;

                    if (this.indicatorComposed != null)
                    {
                        // The combo is set from the file before the builders are shown, so the
                        // next rebuild keeps the loaded global setting rather than the previous
                        // one.
                        if(this.indicatorComposed.IsGlobal)
                        {
                            this.comboGlobalType.SelectedIndex = 1;
                        }
                        else
                        {
                            this.comboGlobalType.SelectedIndex = 0;
                        }
                        this.ShowAllConditionControls();
                    }

                }
            }
        }

        private void menuSave_Click_1(object sender, EventArgs e)
        {
            this.SaveIndicatorComposed();
        }

        private void menuSaveAs_Click_1(object sender, EventArgs e)
        {
            System.IO.Stream myStream;
            // Rebuilding first makes the saved XML hold exactly the elements and global setting
            // now shown on the form.
            if (this.CreateIndicatorComposedFromUserControls())
            {
                if (this.indicatorComposed != null)
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.InitialDirectory = programContext.Configuration.Directories.ApplicationPath +
                                          programContext.Configuration.Directories.IndicatorsComposedDir;
                    saveFileDialog.Filter = "Custom Indicator files (*.xml)|*.xml|All files (*.*)|*.*";
                    saveFileDialog.FilterIndex = 1;
                    saveFileDialog.RestoreDirectory = true;

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // SaveFileDialog.OpenFile creates the file, or overwrites it, when the
                        // user confirms.
                        if ((myStream = saveFileDialog.OpenFile()) != null)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            this.Text = "Custom Indicator : " +
                                        saveFileDialog.FileName;

                            // The ID is the file name up to its first dot. For example,
                            // "C:\dir\abc.xml" or "/dir/abc.xml" gives "abc", and "a.b.xml" gives "a".
                            string[] tokens = saveFileDialog.FileName.Split(new char[] { '\\', '/' }, 100);
                            string name = tokens[tokens.GetLength(0) - 1];
                            tokens = name.Split(new char[] { '.' }, 100);

                            indicatorComposed.ID = tokens[0];
                            // This writes to the chosen stream and leaves indicatorComposed.Path
                            // unchanged, so a later Save still uses the earlier path.
                            XMLSerializable.SerializeObject(
                            this.indicatorComposed, myStream);
                            this.Cursor = Cursors.Default;
                            myStream.Close();
                        }
                    }
                }
            }
        }

        private void menuAddElement_Click(object sender, EventArgs e)
        {
            // A default element is only shown as a builder here. It joins
            // indicatorComposed.IndicatorElements when the list is next rebuilt from the controls.
            if (this.indicatorComposed == null)
                this.indicatorComposed = new IndicatorComposed();
            
            IndicatorElement indicatorElement = new IndicatorElement();
            this.AddConditionFromElement(indicatorElement);

        }

        private void menuRemoveElementLast_Click(object sender, EventArgs e)
        {
            ConditionIndicatorBuilder conditionIndicatorBuilder = null;
            // Keeps the last ConditionIndicatorBuilder found in Controls order, which is the most
            // recently added one.
            foreach(Control control in this.Controls)
            {
                conditionIndicatorBuilder = control as ConditionIndicatorBuilder;
            }

             if (conditionIndicatorBuilder != null)
             {
                 // Only the form's Controls change; the builder stays in
                 // indicatorElementConditionsUserControls and keeps its event handler.
                 Controls.Remove(conditionIndicatorBuilder);
             }
            // The rebuild reads Controls, so the removed element disappears from the indicator and
            // from the formula text.
            this.EvaluateFormula();
        }

        /// <summary>
        /// Empty on purpose: the combo's value is read only when the indicator is rebuilt from the
        /// controls.
        /// </summary>
        private void comboGlobalType_Click(object sender, EventArgs e)
        {
            
        }
    }
}
