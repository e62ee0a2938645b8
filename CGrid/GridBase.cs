/*
 * Hosts a SourceGrid grid whose row 0 holds column headers and whose column 0 holds a row index,
 * and fills and reads it back through reflection. Columns are built either from an XML layout (an
 * embedded resource or a file beside the program) or from the keys of a NameObjectCollection.
 * Column creation fills the parallel editors and views arrays and the columnHeader key list, and
 * every row method reads them afterwards, so a CreateGrid call has to come first. Rows come from
 * an object's public properties, matched to columns by header key, or laid out one property per
 * row. The SelectedObject getter copies edited values from that per-property layout back into the
 * object.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using CUtil;
using CStock;

using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;

using ColumnHeader = SourceGrid.Cells.ColumnHeader;

namespace CGrid
{
	/// <summary>
	/// Summary description for SourceGridBase.
	/// </summary>
	public class GridBase : UserControl, IGrid, IContextProvider
	{
		#region variables
		/// <summary>
		/// Only stored and handed out through ProgramContext.
		/// </summary>
		protected IProgramContext programContext;
		
		/// <summary>
		/// Object shown in the one-property-per-row layout; the SelectedObject getter writes grid
		/// values back into it.
		/// </summary>
		private object selectedObject;
		/// <summary>
		/// Editor for each column, indexed by column number and filled during column creation.
		/// Several columns may share one instance, so changing EnableEdit on one changes them all.
		/// </summary>
		protected EditorBase[] editors;
		/// <summary>
		/// View for each column, parallel to editors.
		/// </summary>
		private SourceGrid.Cells.Views.Cell[] views;

		protected SourceGrid.Grid grid1;
		protected EditorBase editorInt;
		protected EditorBase editorString;
		protected SourceGrid.Cells.Editors.TextBoxUITypeEditor editorDateTime;
		protected EditorBase editordouble;
		protected EditorBase editorCurrency;

		private SourceGrid.Cells.Views.Cell viewCell;
		private SourceGrid.Cells.Views.Cell viewCellDouble;
		private SourceGrid.Cells.Views.Cell viewCellString;
		private SourceGrid.Cells.Views.Cell viewCellRed;
		private SourceGrid.Cells.Views.Cell viewCellGreen;
		private SourceGrid.Cells.Views.ColumnHeader viewColumnHeader;
		private Type typeEditorDouble;

		/// <summary>
		/// Scratch array rebuilt by the row methods.
		/// </summary>
		protected ICellVirtual[] row;
		/// <summary>
		/// Header keys in column order. Duplicate keys merge into one entry, so the "index" key
		/// added for the first columns counts only once.
		/// </summary>
		protected NameValueCollection columnHeader;

		private Boolean readOnly;
		private Boolean multiline;
		private bool initialized;
		/// <summary>
		/// Backing field of CellsReadOnly, also read directly when column editors are created.
		/// </summary>
		protected bool cellsReadOnly;
		private GridTypes gridType;
		#endregion

		/// <summary>
		/// Builds one shared editor per value type and the shared cell views. The column-creation
		/// methods only assign these instances, never copy them.
		/// </summary>
		public GridBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The int and string editors open on focus, single click, double click or F2, and
			// accept null.
			editorInt = SourceGrid.Cells.Editors.Factory.Create(typeof(int)); 
			editorInt.EditableMode = SourceGrid.EditableMode.DoubleClick|SourceGrid.EditableMode.F2Key|
									 SourceGrid.EditableMode.Focus|SourceGrid.EditableMode.SingleClick;
			editorInt.AllowNull = true;
			editorInt.AllowStringConversion = true;


			editorString = SourceGrid.Cells.Editors.Factory.Create(typeof(string));
			editorString.EditableMode = SourceGrid.EditableMode.DoubleClick|SourceGrid.EditableMode.F2Key|
									    SourceGrid.EditableMode.Focus|SourceGrid.EditableMode.SingleClick;
			editorString.AllowNull = true;

			editorDateTime = new TextBoxUITypeEditor(typeof(DateTime));
			DevAge.ComponentModel.Converter.DateTimeTypeConverter tc = new DevAge.ComponentModel.Converter.DateTimeTypeConverter();
			editorDateTime.TypeConverter = tc;
			editorDateTime.EditableMode = SourceGrid.EditableMode.DoubleClick|SourceGrid.EditableMode.F2Key|
				SourceGrid.EditableMode.Focus|SourceGrid.EditableMode.SingleClick;


			// The converter format "#.00" gives two decimals and no leading zero, so 2.5 becomes
			// 2.50 and 0.5 becomes .50.
			editordouble = new SourceGrid.Cells.Editors.TextBox(typeof(double));

			DevAge.ComponentModel.Converter.NumberTypeConverter tcd = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(double));
			tcd.Format = "#.00";
			editordouble.TypeConverter = tcd;
			editordouble.AllowNull = true;
			editordouble.AllowStringConversion = true;

			columnHeader = new NameValueCollection();

			// viewCell is shared by int, DateTime and double columns and by colour resets, so
			// changing its alignment affects all of them.
			viewCell = new SourceGrid.Cells.Views.Cell();
			viewCell.BackColor = Color.Snow;
			viewCell.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
			viewCellDouble = new SourceGrid.Cells.Views.Cell();
			viewCellRed = new SourceGrid.Cells.Views.Cell();
			viewCellRed.BackColor = Color.Red;
			viewCellRed.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
			viewCellGreen = new SourceGrid.Cells.Views.Cell();
			viewCellGreen.BackColor = Color.Green;
			viewCellGreen.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
			
			viewCellString = new SourceGrid.Cells.Views.Cell();
			viewCell.BackColor = Color.Snow;
			viewCellString.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;

			viewColumnHeader = new SourceGrid.Cells.Views.ColumnHeader();
			viewColumnHeader.BackColor = Color.DarkGray;

			// Kept so SetBackColorOfCell can recognise double-editor cells by their runtime type.
			typeEditorDouble = editordouble.GetType();
		

			grid1.SpecialKeys = GridSpecialKeys.Arrows | GridSpecialKeys.Tab | GridSpecialKeys.PageDownUp | GridSpecialKeys.Enter |
				GridSpecialKeys.Escape | GridSpecialKeys.Control | GridSpecialKeys.Shift;
		}

		public IProgramContext ProgramContext
		{
			get
			{
				return programContext;
			}
			set
			{
				programContext = value;
			}
		}

		public SourceGrid.Grid Grid
		{
			get
			{
				return grid1;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		public GridTypes GridType
		{
			get
			{
				return gridType;
			}
			set
			{
				gridType = value;
			}
		}
		
		public Object SelectedObject
		{
			get
			{
				// Pushes grid edits into the object before returning it. A failure raises a debug
				// assertion, but the object is still returned.
				try
				{
					GetObjectFromGrid();
				}
				catch(Exception ex)
				{
					Debug.Assert(false, "Error in setting selected object " + ex.Message);
				}
				return selectedObject;
			}
			set
			{
				selectedObject = value;
			}
		}

		#region special settings
		public bool CellsReadOnly
		{
			get
			{
				return cellsReadOnly;
			}
			set
			{
				// Runs only when the value changes. Every cell's editor in columns 1 and up is
				// toggled, so the index column stays non-editable.
				if(cellsReadOnly != value)
				{
					cellsReadOnly = value;
					for(int k = 0; k < grid1.RowsCount;k++)
					{
						for(int c = 0; c < grid1.ColumnsCount;c++)
						{
							// the index column's cells keep readonly
							if(grid1[k,c].Editor != null)
							{
								if(c > 0)
									grid1[k,c].Editor.EnableEdit = !cellsReadOnly;
							}

						}
					}
				}
			}
		}
		#endregion 

		#region Create Grid
		/// <summary>
		/// The XML name is the GridType value plus ".xml". With assembly true it is loaded as a
		/// manifest resource under the "EForms.Grid_ConfigXML." prefix, otherwise as a file in the
		/// program's base directory. initialized is set only when building succeeds.
		/// </summary>
		public bool CreateGrid(GridTypes myGridType, bool assembly)
		{
			ClearGridComplete();
			gridType = myGridType;
			if(assembly)
			{
				Type type = this.GetType();
				System.Reflection.Assembly lib = type.Assembly;
				
				string xmlResource = "EForms.Grid_ConfigXML."; 
				xmlResource += gridType.ToString() + ".xml";
				if(CreateGridFromXMLFile(xmlResource))
				{
					initialized = true;
					return true;
				}
			}
			else
			{
				try
				{
					// This path is rooted, so ReadXMLFile opens it as a file rather than as a
					// resource.
					string xmlResource = System.AppDomain.CurrentDomain.BaseDirectory + "" + @"\";
					xmlResource += gridType.ToString() + ".xml";
					if(CreateGridFromXMLFile(xmlResource))
					{
						initialized = true;
						return true;
					}
				}
				catch(Exception ex)
				{
					Debug.Assert(false, ex.Message);
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds column 0. Its header view is shared by all header cells, so the alignment set
		/// here is overwritten by later column creation.
		/// </summary>
		private void CreateColumn_Number()
		{
			ColumnHeader cell0 = new ColumnHeader("No");
			cell0.Value = "Number";
			cell0.View = viewColumnHeader;
			cell0.View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
			grid1[0,0] = cell0;

			grid1.Columns[0].AutoSizeMode = SourceGrid.AutoSizeMode.None;
			grid1.Columns[0].Width = 30;

			columnHeader.Add("index","No");

			// Index cells get a TextBox editor that can never edit, and they are drawn with the
			// header view.
			editors[0] = new SourceGrid.Cells.Editors.TextBox(typeof(string));
			editors[0].EditableMode = EditableMode.Focus | EditableMode.DoubleClick;
			editors[0].EnableEdit = false;
			views[0] = viewColumnHeader;
		}

		private void CreateColumn_Name()
		{
			ColumnHeader cell0 = new ColumnHeader("Name");
			cell0.View = viewColumnHeader;
			cell0.View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
			grid1[0,1] = cell0;

			grid1.Columns[1].AutoSizeMode = SourceGrid.AutoSizeMode.None;
			grid1.Columns[1].Width = 30;

			// "index" is already a key, so this only appends a value to entry 0 and adds no key.
			columnHeader.Add("index","Name");
			editors[1] = editorString;
			views[1] = viewColumnHeader;
		}

		/// <summary>
		/// Column i takes its header from collection key i-2, since columns 0 and 1 are No and
		/// Name.
		/// </summary>
		private void CreateColumn_Custom(int i,NameObjectCollection nameObjectColl)
		{
			string headerName = nameObjectColl.Keys[i - 2].ToString();
			
			columnHeader.Add(headerName,headerName);
			ColumnHeader cell0 = new ColumnHeader(i);
			cell0.Value = headerName;
			cell0.View = viewColumnHeader;
			cell0.View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			grid1[0,i] = cell0;

			grid1.Columns[i].AutoSizeMode = SourceGrid.AutoSizeMode.None; 
			grid1.Columns[i].Width = 30;

			editors[i] = editorString;
			views[i] = viewCell;	

			// This merges into the existing "index" entry, so the keys stay in column order:
			// index, then one header per custom column.
			columnHeader.Add("index","No");
		}

		/// <summary>
		/// Called after ColumnsCount is set; clearing leaves the column count alone. The editors
		/// and views arrays are sized to it, and RowsCount 1 keeps only the header row.
		/// </summary>
		private void GridInitFirst(Int32 numberOfColumns)
		{
			ClearGridComplete();
			grid1.RowsCount = 1;
			editors = new EditorBase[numberOfColumns];
			views = new SourceGrid.Cells.Views.Cell[numberOfColumns];
			
			grid1.SelectionMode = GridSelectionMode.Column;
			grid1.AutoStretchColumnsToFitWidth = true;
		}

		private void Grid_LastInits()
		{
			grid1.AutoStretchColumnsToFitWidth = true;
			grid1.AutoSizeCells();
			grid1.Columns.StretchToFit();
		}

		/// <summary>
		/// With collection keys A and B there are 4 columns: No, Name, A and B. columnHeader
		/// becomes [index, A, B], which is why AddRowsFromCollection uses key i-1 for column i.
		/// </summary>
		public bool CreateGrid(NameObjectCollection nameObjectColl)
		{
			grid1.ColumnsCount = nameObjectColl.Count + 2;
			GridInitFirst(grid1.ColumnsCount);

			// first two columns, No and Name
			CreateColumn_Number();
			CreateColumn_Name();

			for(int i = 2; i < grid1.Columns.Count;i++)
			{
				CreateColumn_Custom(i, nameObjectColl);
			}

			Grid_LastInits();
			return true;
		}
		
		/// <summary>
		/// Attribute 0 of the XML node is the header text and attribute 1 is the value type. The
		/// element name becomes the header key that FindRowIndex matches to property names.
		/// </summary>
		private void CreateColumn_Custom(Int32 i, XmlNode xmlNode)
		{
			string name = xmlNode.Name;
			string headerName = xmlNode.Attributes[0].Value.ToString();

			columnHeader.Add(name,headerName);
			ColumnHeader cell0 = new ColumnHeader(i);
			cell0.Value = headerName;
			cell0.View = viewColumnHeader;
			cell0.View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			grid1[0,i] = cell0;
			
			string type = xmlNode.Attributes[1].Value.ToString();

			switch (type)
			{
				case "int":
					editors[i] = editorInt;
					views[i] = viewCell;
					break;
				case "string":
					editors[i] = editorString;
					views[i] = viewCellString;
					break;
				case ("DateTime"):
					editors[i] = editorDateTime;
					views[i] = viewCell;
					// This sets alignment on the shared viewCell, not on a per-column copy.
					views[i].TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
					break;
				case "double":
					editors[i] = editordouble;
					views[i] = viewCell;
					views[i].TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
					break;
				default: 
					break;
			}
			// Editors are shared, so this applies the current read-only state to every column
			// using the same editor.
			editors[i].EnableEdit = !cellsReadOnly;
		}

		/// <summary>
		/// The first CellModel element defines the columns, one per child, plus the index column.
		/// Three children give 4 columns, and column i uses child i-1.
		/// </summary>
		private bool CreateGridFromXMLFile (string xmlResource)
		{
			XmlDocument xmlDoc = ReadXMLFile(xmlResource);
			if(xmlDoc == null)
				return false;

			XmlNodeList xList2 = xmlDoc.SelectNodes("//CellModel");
			XmlNode xCountColumn = xList2.Item(0);

			XmlNodeList xCellHeader = xCountColumn.ChildNodes;

			grid1.ColumnsCount = xCellHeader.Count + 1; // first column, No
			GridInitFirst(grid1.ColumnsCount);
			grid1.RowsCount = 1;
			
			XmlNodeList xRow = xmlDoc.SelectNodes("//row");

			CreateColumn_Number();

			for(int i = 1; i < grid1.Columns.Count; i++)
			{
				XmlNode xColumnHeader = xCellHeader[i-1];
				CreateColumn_Custom(i,xColumnHeader);
			}

			Grid_LastInits();
			return true;
		}

		/// <summary>
		/// Rooted paths are read as files; others name a manifest resource of the executing
		/// assembly. When that resource is missing the reader constructor throws, the message box
		/// appears and null is returned.
		/// </summary>
		private XmlDocument ReadXMLFile(string xmlResource)
		{
			StreamReader reader = null;
			try
			{
				reader = Path.IsPathRooted(xmlResource) ? new StreamReader(xmlResource) : new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlResource));
			}
			catch (Exception e)
			{
				MessageBox.Show("Software error - there is a file missing for the grid creation " + xmlResource + " ; " + e.Message);
				return null;
			}

			XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the XML document.
			// Without a resolver, external entities or DTDs referenced by the XML are not fetched.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(reader.ReadToEnd());
			reader.Close();
			return xmlDoc;
		}

		#endregion


		#region Add Row
		public void AddRowAndRefresh(Object o, bool setCellColor)
		{
			AddRow_Single(o, setCellColor);
			RefreshGrid();
		}

		/// <summary>
		/// A null object still adds a row, but an empty one.
		/// </summary>
		public void AddRow_Single(Object o, bool setCellColor)
		{
			if(o != null)
			{
				AddRow_SingleHelper(o, setCellColor);
			}
			else
			{
				AddRowEmpty();
			}
		}

		/// <summary>
		/// rowindex counts from 1, so row rowindex-1 is rewritten. A null object appends an empty
		/// row instead of clearing that row.
		/// </summary>
		public void AddRow_Single_Update(Object o,Int32 rowindex)
		{
			if(o != null)
				AddRow_SingleHelper_Update(o, rowindex, true);
			else
				AddRowEmpty();
		}

		public void AddRow_ForEachProperty(Object o)
		{
			selectedObject = o;
			if(o != null)
				AddRow_AllSerializableProperties(o);
			else
				AddRowEmpty();
		}

		/// <summary>
		/// Returns the position of the key in columnHeader, or -1. In the XML layout key i names
		/// column i, so the position is used directly as the column number.
		/// </summary>
		private int FindRowIndex(string name)
		{
			for(int i = 0; i < columnHeader.Count;i++)
			{
				if(name == columnHeader.GetKey(i).ToString())
				{
					return i;
				}
			}
			return -1;
		}

		private void AddRowsFromXML(string xmlResource)
		{
			XmlDocument xmlDoc = ReadXMLFile(xmlResource); // xmlDoc is the XML document.
			if(xmlDoc == null)
				return;
			
			XmlNodeList xList2 = xmlDoc.SelectNodes("//CellModel");
			
			//------------------grid model
			row = new ICellVirtual[grid1.Columns.Count];
			Int32 count = grid1.Rows.Count;
			//------------------XML Model

			//first reading------------------XML Model row1
			XmlNodeList xList_row1 = xmlDoc.SelectNodes("//row1");
			grid1.Rows.Insert(grid1.RowsCount);
			foreach  (XmlNode xnod in xList_row1)
			{
				for(int i = 1; i < editors.GetLength(0); i++)
				{
					grid1[grid1.RowsCount,i].Value = xnod.Attributes[i-1].InnerText;
					grid1[grid1.RowsCount, i].Editor = editors[i];
					grid1[grid1.RowsCount, i].View = views[i];	
				} 
			}
			//second reading------------------XML Model row2
			grid1.Rows.Insert(grid1.RowsCount);
			xList_row1 = xmlDoc.SelectNodes("//row2");
			foreach  (XmlNode xnod in xList_row1)
			{
				for(int i = 1; i <= editors.GetLength(0); i++)
				{
					grid1[grid1.RowsCount,i].Value = xnod.Attributes[i-1].InnerText;
					grid1[grid1.RowsCount, i].Editor = editors[i];
					grid1[grid1.RowsCount, i].View = views[i];	
				} 
			}
		}

		public void RefreshGrid()
		{
			this.grid1.AutoSizeCells();
		}

		/// <summary>
		/// After the insert, RowsCount-1 is the new row. CreateIndexCell subtracts one again, so
		/// with a header and two rows the new row 3 shows index 3.
		/// </summary>
		private void AddRowEmpty()
		{
			row = new ICellVirtual[grid1.Columns.Count];

			grid1.Rows.Insert(grid1.RowsCount);

			for(Int32 i = 0; i < grid1.Columns.Count;i++)
			{
				grid1[grid1.RowsCount - 1, i].Value = null;
			}

			Cell cell0 = CreateIndexCell(grid1.RowsCount);
			grid1[grid1.RowsCount - 1, 0] = cell0;
		}


		/// <summary>
		/// Writes one row per property whose type is serializable: the name goes in column 1 and
		/// the value in column 2, with the double editor. This needs at least three columns. A
		/// failing property is written to debug output and skipped.
		/// </summary>
		private void AddRow_AllSerializableProperties(Object o)
		{
			Type t = o.GetType();
			PropertyInfo[] p = t.GetProperties();

			string name = string.Empty;
			object val=null;

			try
			{
				for(Int32 i = 0; i < p.GetLength(0);i++)
				{
					try
					{
						PropertyInfo pi = p[i];
						if(pi.PropertyType.IsSerializable)
						{
							name = p[i].Name;
							val = p[i].GetValue(o,null);
							
							row = new ICellVirtual[3];

							Cell cell_name = new Cell();
							//index column
							cell_name = CreateIndexCell(grid1.RowsCount);


							//display column 
							cell_name = new Cell();
							cell_name.Value = name;
							cell_name.View.BackColor = Color.WhiteSmoke;
							row[1] = cell_name;
				
							grid1.Rows.Insert(grid1.RowsCount);
							grid1[grid1.RowsCount - 1, 1] = cell_name;

							Cell cellVal = CreateCellWithCustomFormat();
							cellVal.Editor = editordouble;
							cellVal.Editor.EnableEdit = !cellsReadOnly;
							cellVal.View = views[2];
							grid1[grid1.RowsCount - 1, 2] = cellVal;
							
							// Values whose type's base type is ArrayList get a row with an empty
							// value cell.
							if(val == null || val.GetType().BaseType != typeof(ArrayList))
							{
								grid1[grid1.RowsCount - 1, 2].Value = val;
								row[2] = cell_name;
							}
							Debug.WriteLine(val.GetType().BaseType.ToString());
						}
					}
					catch(Exception ex)
					{
						Debug.WriteLine(ex.Message);
					}
				}
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error while setting " + name, ex.Message);
			}
		}
		
		#endregion


		#region Read Rows
		/// <summary>
		/// Reverse of AddRow_AllSerializableProperties. For each serializable property, any row
		/// whose column 1 text equals the property name supplies the column 2 value. The first
		/// exception (for example a value of the wrong type) stops the loop and returns false, and
		/// properties already set keep their new values.
		/// </summary>
		private bool GetObjectFromGrid()
		{
			if (selectedObject == null)
			{
				return false;
			}

			Type t = selectedObject.GetType();
			PropertyInfo[] p = t.GetProperties();

			string name = string.Empty;
			try
			{
				for(int i = 0; i < p.GetLength(0);i++)
				{
					try
					{
						PropertyInfo pi = p[i];
						Debug.WriteLine("Serializable " + pi.PropertyType.IsSerializable);
						
						string current = pi.Name;
						if(pi.PropertyType.IsSerializable)
						{
							for(int k = 1;k < grid1.RowsCount;k++)
							{
								string strName = grid1[k,1].Value.ToString();
								if(strName == current)
								{
									object val = grid1[k,2].Value;
									pi.SetValue(selectedObject, val, null );
								}
							}
						}
					}
					catch(Exception ex)
					{
						Debug.WriteLine(ex.Message);
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error while setting " + name, ex.Message);
				return false;
			}
			return true;
			
		}

		#endregion

		#region ADD ROW


		/// <summary>
		/// Fills the last row, which the caller must already have inserted, with an index cell and
		/// blank cells.
		/// </summary>
		private void InsertEmptyRow()
		{
			try
			{
				row = new ICellVirtual[grid1.Columns.Count];

				Cell cell0 = new Cell();
				cell0 = CreateIndexCell(grid1.RowsCount);

				grid1[grid1.RowsCount - 1, 0] = cell0;			

				for(int i = 1; i < grid1.Columns.Count;i++)
				{
					cell0 = CreateCellWithCustomFormat();
					grid1[grid1.RowsCount - 1, i] = cell0;
				}
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error inserting empty row in grid : " + ex.Message);
			}
		}


		/// <summary>
		/// An empty collection adds nothing. Otherwise a row is appended and column i gets the
		/// collection value under header key i-1.
		/// </summary>
		public void AddRowsFromCollection(string name, NameObjectCollection coll)
		{
			if(coll.Count < 1)
				return;

			row = new ICellVirtual[grid1.Columns.Count];

			//index column
			Cell cell0 = new Cell(); 
			cell0 = CreateIndexCell(grid1.RowsCount);


			//display column 
			Cell cellName = new Cell();
			cellName.Editor = editors[1];
			cellName.View = views[1];
			cellName.Value = name;
			row[1] = cellName;

			for(Int32 i = 2; i < grid1.Columns.Count;i++)
			{
				cell0 = CreateCellWithCustomFormat();
				cell0.Value = null;
				row[i] = cell0;
			}

			//insert the whole row
			grid1.Rows.Insert(grid1.RowsCount);


			// set now the cells with contents; key 0 is the "index" key of the first two columns
			for(Int32 i = 2; i < grid1.Columns.Count;i++)
			{
				string fieldName = columnHeader.GetKey(i-1).ToString();
				object val = coll[fieldName];

				grid1[grid1.RowsCount - 1, i].Editor = editors[i];

				Cell cell_val_pan2 = CreateCellWithCustomFormat();
				cell_val_pan2.View = views[i];
				cell_val_pan2.Value = val;
				grid1[grid1.RowsCount - 1, i] = cell_val_pan2;
			}
		}

		private Cell CreateCellWithCustomFormat()
		{
			Cell c = new Cell();
			return c;
		}

		/// <summary>
		/// Double-editor columns start with the text "Format #.00", which SetCellColor treats as
		/// zero.
		/// </summary>
		private Cell CreateCellWithCustomFormat_CheckEditor(Int32 indexOfEditor)
		{
			Cell c;

			if(editors[indexOfEditor] ==  editordouble)
			{
				c = new Cell("Format #.00");
			}
			else
			{
				c = new Cell();
			}

			return c;
		}

		/// <summary>
		/// The cell shows index-1 with the index column's editor and view. It returns null if it
		/// fails, for example when no grid has been created yet.
		/// </summary>
		private Cell CreateIndexCell(Int32 index)
		{
			try
			{
				Cell cell0 = new Cell();
				cell0.Editor = editors[0];
				cell0.View = views[0];
				cell0.Value= index - 1;
				return cell0;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "error in Creating Index Cell : " + ex.Message);
				return null;
			}
		}
		
		/// <summary>
		/// Green when the new value is higher, red when lower, the plain view when equal. Null
		/// converts to 0, so going from empty to 7 turns green.
		/// </summary>
		protected void SetCellValueWithColor(Int32 i, Int32 j, Object val)
		{
			Double val_old = Convert.ToDouble(grid1[i,j].Value);

			Double val_double = Convert.ToDouble(val);

			grid1[i,j].Value = val;
			if(val_double > val_old)
			{
				grid1[i,j].View = viewCellGreen;
			}
			else if(val_double < val_old)
			{
				grid1[i,j].View = viewCellRed;
			}
			else
			{
				grid1[i,j].View = viewCell;
			}
		}
		#endregion

		private void InitializeComponent()
		{
			this.grid1 = new SourceGrid.Grid();
			this.SuspendLayout();
			// 
			// grid1
			// 
			this.grid1.AutoStretchColumnsToFitWidth = false;
			this.grid1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid1.FixedRows = 0;
			this.grid1.Location = new System.Drawing.Point(0, 0);
			this.grid1.Name = "grid1";
			this.grid1.Size = new System.Drawing.Size(624, 320);
			this.grid1.TabIndex = 1;
			// 
			// SourceGridBase
			// 
			this.Controls.Add(this.grid1);
			this.Name = "SourceGridBase";
			this.Size = new System.Drawing.Size(624, 320);
			this.ResumeLayout(false);
		}

		#region Clear

		public void ClearGridComplete()
		{
			try
			{
				if((grid1.Rows != null) && (grid1.Rows.Count > 0))
					if(grid1.Rows.Count == 1)
						grid1.Rows.Remove(0);
					else
					{
						grid1.Rows.RemoveRange( 0, grid1.Rows.Count - 1 );
					}
			}
			catch(Exception ex)
			{
				Debug.Assert(false, "Error removing grid rows " + ex.Message);
			}
			columnHeader = new NameValueCollection();
		} 

		public void ClearGridRows()
		{
			if ((grid1.Rows != null) && (grid1.Rows.Count > 1))
				grid1.Rows.RemoveRange( 1, grid1.Rows.Count - 1 );
		} 
		#endregion

		#region IChart interface
		
#region IGrid Members

	
		

		public Boolean ReadOnly
		{
			get
			{
				return readOnly;
			}
			set
			{
				readOnly = value;
			}
		}

		public bool Initialized
		{
			get
			{
				return initialized;
			}
			set
			{
				initialized = value;
			}
		}

		public Boolean Multiline
		{
			get
			{
				return multiline;
			}
			set
			{
				multiline = value;
			}
		}
		#endregion


		#endregion

		
		/// <summary>
		/// Creates an instance of the class named like this control's runtime type from its own
		/// assembly. It returns null if creation throws.
		/// </summary>
		public Object GetFromAssembly()
		{
			Object obj = null;
			try
			{
				Type t = this.GetType();
				Assembly assem = t.Assembly;
				string objectName = t.Name;
				obj = ReflectionClass.CreateInstanceOfClassFromAssembly(assem,objectName);
				PropertyInfo pi;

				PropertyInfo[] p = obj.GetType().GetProperties();
				for (int i = 0; i < p.Length; i++)
				{
					pi = p[i];
					try 
					{
					}
					catch ( Exception ex ) 
					{
						Debug.WriteLine(ex.Message);
					}
				}
			}
			catch ( Exception ex ) 
			{
				Debug.WriteLine(ex.Message);
			}
			return obj;
		}

		/// <summary>
		/// Same comparison as SetCellValueWithColor, but on a detached cell. From "Format #.00" to
		/// 1.5 compares 0 with 1.5 and gives green. Conversion errors are only written to the
		/// console.
		/// </summary>
		protected void SetCellColor(Object oldVal, Object nevVal, Cell c)
		{
			Double old = 0;
			Double nev = 0;
			try
			{
				
				if(oldVal != null)
					if(oldVal.ToString() == "Format #.00")
						oldVal = 0;
			
				old = Convert.ToDouble(oldVal);
				nev = Convert.ToDouble(nevVal);

				if(nev > old)
				{
					c.View = viewCellGreen;
				}
				else if(nev < old)
				{
					c.View = viewCellRed;
				}
				else
				{
					c.View = viewCell;
				}
			}
			catch
			{
				Console.WriteLine("Exception setting color in Grid for cell: "+ c.Value.ToString());
			}
		}
		/// <summary>
		/// Colours only cells in columns headed "Change%" or "Performance" whose editor is a double
		/// editor. The comparison is with the value in the grid's last row, whatever row is being
		/// written.
		/// </summary>
		private void SetBackColorOfCell(int index, object val, Cell c)
		{
			if( grid1[0,index].Value.ToString() == "Change%"
				|| grid1[0,index].Value.ToString() == "Performance" )
			{
				if(c.Editor.GetType() == typeEditorDouble)
				{
					SetCellColor(grid1[grid1.RowsCount -1, index].Value, val, c);
				}
			}
		}


		/// <summary>
		/// Writes the index cell and, for each property whose name is a header key, a new cell with
		/// that column's editor and view. Colouring runs before the new cell is placed, so it still
		/// sees the old value.
		/// </summary>
		private void AddRow_SingleHelper_Update(Object o,Int32 rowindex, bool setColor)
		{
			string parname = string.Empty;
			try
			{
				Type t = o.GetType();
				PropertyInfo[] p = t.GetProperties();

				//index column
				Cell cell0 = CreateIndexCell(rowindex);

				// Rows beyond the grid are skipped silently.
				if(grid1.RowsCount >= rowindex)
				{
					grid1[rowindex - 1, 0] = cell0;

					for(Int32 j = 0; j < p.GetLength(0);j++)
					{
						parname = p[j].Name;
						if(parname == null || parname == string.Empty || parname == "")
							Debug.WriteLine("parname = empty " + parname);
						else
						{
							//fetch the value
							int index = FindRowIndex(parname);
							if(index > -1)
							{
								object val = p[j].GetValue(o,null);

								cell0 = CreateCellWithCustomFormat();
								cell0.Editor = editors[index];
								cell0.View = views[index];
								cell0.Value = val;
								if(setColor)
								{
									SetBackColorOfCell(index, val, cell0);
								}
								grid1[rowindex - 1, index] = cell0; 
							}
						}
					}
				}
			}
			catch ( Exception ex ) 
			{
				Debug.Assert(false, "Error in writing grid result for: " + parname + "; " + ex.Message);
			}
		}

		/// <summary>
		/// Appends a row, fills it with blanks, then fills it from the object. On a fresh row the
		/// old value is empty (0), so positive values turn green and negative ones red.
		/// </summary>
		private void AddRow_SingleHelper(Object o,Boolean setCellColor)
		{
			grid1.Rows.Insert(grid1.RowsCount);

			InsertEmptyRow();

			AddRow_SingleHelper_Update( o, grid1.RowsCount, setCellColor);
		}


		/// <summary>
		/// Column i takes list[i-2], so the list needs at least ColumnsCount-2 items, or indexing
		/// throws to the caller.
		/// </summary>
		public void AddRows_IList(string name, IList<double> list) 
		{
			if(list == null || list.Count < 1)
				return;

			row = new ICellVirtual[grid1.Columns.Count];

			//index column
			Cell cell0 = new Cell();
			cell0 = CreateIndexCell(grid1.RowsCount);


			//display column 
			Cell cellName = new Cell();
			cellName.Editor = editors[1];
			cellName.View = views[1];
			cellName.Value = name;
			row[1] = cellName;

			for(Int32 i = 2; i < grid1.Columns.Count;i++)
			{
				cell0 = CreateCellWithCustomFormat();
				cell0.Value = null;
				row[i] = cell0;
			}

			//insert the whole row
			grid1.Rows.Insert(grid1.RowsCount);


			// set now the cells with contents
			for(Int32 i = 2; i < grid1.Columns.Count;i++)
			{
				string fieldName = columnHeader.GetKey(i-2).ToString();
				object val = list[i-2];

				grid1[grid1.RowsCount - 1, i].Editor = editors[i];

				Cell cell_val_pan2 = CreateCellWithCustomFormat();
				cell_val_pan2.View = views[i];
				cell_val_pan2.Value = val;
				grid1[grid1.RowsCount - 1, i] = cell_val_pan2;
			}
		}
		#region GridConfigXml read/Write
		#region Load Grid Config

		#endregion
		#region Write into gridconfigXml

		/// <summary>
		/// Produces one List&lt;double&gt; per data row, with columns 1 and up in order: two rows
		/// of three columns give two lists of two. The first value that cannot be converted gives
		/// false, with the rows read so far left in arrlist.
		/// </summary>
		public bool ReadGridToArrayList(out ArrayList arrlist)
		{
			arrlist = new ArrayList();
			try
			{
				Cell cell;
				for(Int32 i = 1; i < grid1.RowsCount; i++)
				{
					IList<Double> vals = new List<Double>();
					for(Int32 j = 1; j < grid1.ColumnsCount; j++)
					{
						cell = grid1[i,j] as Cell;
						Double d = Convert.ToDouble(cell.Value);
						vals.Add(d);
					}
					arrlist.Add(vals);
				}
				return true;
			}
			catch(Exception ex)
			{
				Debug.Assert(false, "Error saving Grid " + ex.Message);
				return false;
			}
		}
		#endregion


		#endregion
		#region IChart Members


		/// <summary>
		/// Switches to whole-row selection with clipboard support, and re-enables editing for every
		/// column but the index.
		/// </summary>
		public void InitListGrid()
		{
			this.Grid.OptimizeMode = CellOptimizeMode.ForRows;
			this.Grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.Grid.ClipboardMode = SourceGrid.ClipboardMode.Copy | SourceGrid.ClipboardMode.Cut | SourceGrid.ClipboardMode.Paste | SourceGrid.ClipboardMode.Delete;
			CellsReadOnly = false;
		}

		#endregion
	}

}
