/*
 * Builds DataGrid table styles from the first table of a data set, and saves or restores the
 * column layout as XML under the application's Options folder. Each method that sets a layout
 * removes the grid's last table style. It then creates a new style mapped to the first table's
 * name, with light-gray alternating rows and text-box columns, and appends it to the grid.
 * SaveOptionsGrid writes the mapping name, header and width of each column in the grid's first
 * table style, and ReadOptionsDataGrid rebuilds a style from those rows. The grid must be assigned
 * before any of these methods run.
 */
namespace GalriNix {
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using System.Xml.Schema;

	using CStock;
	using CUtil;

	/// <summary>
	/// Zusammenfassung für DataGridClass.
	/// </summary>
	public class DataGridClass : IDataGridClass {
        /// <summary>
        /// mainClass and programContext are set only by the parameterless constructor; the other
        /// constructor leaves them null.
        /// </summary>
        private IMainClass mainClass;
        private IProgramContext programContext;
        private DataGrid dataGrid;
        private DataSet dataSet;
        private string path;

        /// <summary>
        /// Takes the grid, data set and base path directly; the ref parameter is only read, and the
        /// caller's variable is not reassigned here.
        /// </summary>
        public DataGridClass(ref DataGrid myDataGrid, DataSet myDataSet, string myPath) {
            dataGrid = myDataGrid;
            dataSet = myDataSet;
            path = myPath;
        }

        /// <summary>
        /// Takes the selected portfolio's data set and the application path from the singleton's
        /// program context; DataGrid stays null until it is set through the property.
        /// </summary>
        public DataGridClass() {
            mainClass = MainClass.Instance;
            programContext = mainClass.ProgramContext;        
            dataSet = programContext.TradeEconomy.Portfolio_Selected.DataSet;
            path = programContext.Configuration.Directories.ApplicationPath;  
        }

        public DataGrid DataGrid {
            get { return dataGrid; }
            set { dataGrid = value; }
        }

        public IProgramContext ProgramContext {
            get { return programContext;}
            set { programContext = value; }
        }

        // Default UI

        public void SetLargeDefaultView() {
            // Only the last table style is removed, so a grid holding several styles keeps the
            // others.
            if (dataGrid.TableStyles.Count>0) 
                dataGrid.TableStyles.Remove(dataGrid.TableStyles[dataGrid.TableStyles.Count-1]);

            DataGridTableStyle gridStyle = new DataGridTableStyle();
            gridStyle.MappingName = dataSet.Tables[0].TableName;
            gridStyle.AlternatingBackColor = Color.LightGray;

            // Adds one 150-pixel column per data column, in table order, each headed by its column
            // name.
            for(int i=0; i<dataSet.Tables[0].Columns.Count; i++) {
                DataGridColumnStyle col = new DataGridTextBoxColumn();
                col.MappingName = dataSet.Tables[0].Columns[i].ColumnName;
                col.HeaderText = dataSet.Tables[0].Columns[i].ColumnName;
                col.Width = 150;
                gridStyle.GridColumnStyles.Add(col);
            }
            dataGrid.TableStyles.Add(gridStyle);
        }

        /// <summary>
        /// Shows the first two columns and the last three, so with 10 columns it shows columns 0,
        /// 1, 7, 8 and 9. The table needs at least two columns, because indexes 0 and 1 are read
        /// without a check.
        /// </summary>
        public void SimpleDefaultGrid() {
             
            if (dataGrid.TableStyles.Count>0)
                dataGrid.TableStyles.Remove(dataGrid.TableStyles[dataGrid.TableStyles.Count-1]);

            DataGridTableStyle gridStyle = new DataGridTableStyle();
            gridStyle.MappingName = dataSet.Tables[0].TableName;
            gridStyle.AlternatingBackColor = Color.LightGray;

            int i;
            DataGridColumnStyle col;

            for(i=0; i<2; i++) {
                col = new DataGridTextBoxColumn();
                col.MappingName = dataSet.Tables[0].Columns[i].ColumnName;
                col.HeaderText = dataSet.Tables[0].Columns[i].ColumnName;
                col.Width = 150;
                gridStyle.GridColumnStyles.Add(col);
            }

            // Math.Max keeps the start at 2, so the tail never repeats the first two columns: with
            // 4 columns it starts at 2 and shows 2 and 3, giving all four.
            for(i=Math.Max(2, dataSet.Tables[0].Columns.Count-3); i<dataSet.Tables[0].Columns.Count; i++) {
                col = new DataGridTextBoxColumn();
                col.MappingName = dataSet.Tables[0].Columns[i].ColumnName;
                col.HeaderText = dataSet.Tables[0].Columns[i].ColumnName;
                col.Width = 150;

                try {
                    if (!gridStyle.GridColumnStyles.Contains(col))                  
                        gridStyle.GridColumnStyles.Add(col);
                } 
                catch{
                }
            }
            dataGrid.TableStyles.Add(gridStyle);
        }

        /// <summary>
        /// Returns false when the grid has no table style, and otherwise returns the result of the
        /// XML write.
        /// </summary>
        public bool SaveOptionsGrid() {
            // This local data set hides the field, so only the column layout is written, not the
            // grid's data.
            DataSet dataSet = new DataSet("DataGridOptions");
            dataSet.Namespace="NetFrameWork";
            DataTable table = new DataTable("DataGridColumn");
            
            if (dataGrid.TableStyles.Count < 1)
                return false;

            // Reads the first table style, while the layout methods replace the last one.
            DataGridTableStyle gridStyle = dataGrid.TableStyles[0];

            DataColumn dc = new DataColumn("Mapping Name");
            table.Columns.Add(dc);
            dc = new DataColumn("Header Text");
            table.Columns.Add(dc);
            dc = new DataColumn("Width");
            table.Columns.Add(dc);

            dataSet.Tables.Add(table);

            try {
                int count = gridStyle.GridColumnStyles.Count;
                for(int i=0; i<count; i++) {
                    DataRow row = table.NewRow();
                    DataGridColumnStyle style = gridStyle.GridColumnStyles[i];

                    string cc = style.MappingName;
                    row[0] = cc;
                    cc = style.HeaderText;
                    row[1] = cc;
                    // Width is stored as text and turned back into an int by ReadOptionsDataGrid.
                    cc = style.Width.ToString();
                    row[2] = cc;
                
                    table.Rows.Add(row);
                }
            } catch (Exception ex){
                throw ex;
            }
            // AcceptChanges marks the new rows as unchanged before they are written.
            dataSet.AcceptChanges();

            // Uses the same file that ReadOptionsDataGrid reads: the base path followed by
            // \Options\DataGridOptions.xml.
            string filename = path + "\\Options\\" + "DataGridOptions.xml";
            XMLAccessData xmlAccess = new XMLAccessData(filename);
            if (xmlAccess.WriteXML(dataSet)) {
                return true;
            } else {
                return false;
            } 
        }

        /// <summary>
        /// Returns false when the file cannot be read or holds no rows; both checks come before any
        /// style is removed, so a failed read leaves the current layout in place.
        /// </summary>
        public bool ReadOptionsDataGrid() {
            string filename = path + "\\Options\\" + "DataGridOptions.xml";

            XMLAccessData xmlAccess = new XMLAccessData(filename);
            DataTable table = null; DataSet optionsDataSet = null;

            if (!xmlAccess.ReadXMLFile(ref table, ref optionsDataSet)) {
                return false;
            }

            // DataGrid parameters
            if (table.Rows.Count <= 0) {
                return false;
            }

            string mappingName = " ";
            string headerText = " ";
            string width = " ";

            if (dataGrid.TableStyles.Count > 0)
                dataGrid.TableStyles.Remove(dataGrid.TableStyles[dataGrid.TableStyles.Count-1]);

            DataGridTableStyle gridStyle = new DataGridTableStyle();
            // The style maps to the current data set's first table, not to any name stored in the
            // file.
            gridStyle.MappingName = dataSet.Tables[0].TableName;
            gridStyle.AlternatingBackColor = Color.LightGray;

            // Each row is read as mapping name, header text and width, in that order; a width that
            // is not an integer makes Convert.ToInt32 throw.
            foreach (DataRow dr in table.Rows) {
                mappingName = dr[0].ToString();
                headerText = dr[1].ToString();
                width = dr[2].ToString();

                DataGridColumnStyle col = new DataGridTextBoxColumn();
                col.MappingName = mappingName;
                col.HeaderText = headerText;
                col.Width = Convert.ToInt32(width);
                gridStyle.GridColumnStyles.Add(col);
            }
            dataGrid.TableStyles.Add(gridStyle);
            return true;         
        }
	}
}
